/*
 * Builds a page that, before loading its layout, recolors the main navigation bar from a shared
 * app resource and hides the back button.
 */
using Xamarin.Forms;

namespace DrameVik.Views
{
    public partial class ShipmentSampleDetailPage : ContentPage
    {
        public ShipmentSampleDetailPage()
        {
            (Application.Current as App).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
        }
    }
}
