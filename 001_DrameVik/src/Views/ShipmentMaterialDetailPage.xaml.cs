/*
 * Builds a page that recolors the main navigation bar from an app resource and hides the back
 * button, then loads its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace DrameVik.Views 
{
	public partial class ShipmentMaterialDetailPage : global::Xamarin.Forms.ContentPage
	{
		public ShipmentMaterialDetailPage ()
		{
			((App)Application.Current).MainPageReference.BarBackgroundColor = (Color)App.Current.Resources["BackgroudHomeColor"];
			NavigationPage.SetHasBackButton(this, false);
			InitializeComponent ();
		}
	}
}
