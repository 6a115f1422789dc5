/*
 * Code-behind for a reusable view; its markup is compiled at build time and loaded on
 * construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CustomerFilterData : ContentView
	{
		public CustomerFilterData ()
		{
			InitializeComponent ();
		}
	}
}
