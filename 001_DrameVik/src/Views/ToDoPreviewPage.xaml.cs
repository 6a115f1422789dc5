/*
 * Loads the page's XAML layout, then sets the main page's bar background color from the
 * application resource "BackgroudHomeColor".
 */
using Xamarin.Forms;

namespace DrameVik.Views
{
	public partial class ToDoPreviewPage : ContentPage
	{
		public ToDoPreviewPage()
		{
			InitializeComponent();

	        ( (App) App.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
	    }
	}
}
