/*
 * Colors the main page's navigation bar, loads the XAML, then points an image at a CRM URL built
 * from session values; focusing the editor scrolls the view.
 */
using Xamarin.Forms;
using DrameVik.ViewModels;
using DrameVik.Modules;

namespace DrameVik.Views
{
    public partial class EventNonVisitedPage : ContentPage
    {
        private EventNonVisitedViewModel _viewModel => BindingContext as EventNonVisitedViewModel;

        public EventNonVisitedPage()
        {
            (App.Current as App).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            // Must run before theImage is used, because it creates the named XAML elements.
            InitializeComponent();
            var urlTest = string.Format(Constants.UrlCrmImage, Global.Default.Sesion.Service, Global.Default.Sesion.SalesForceId);
            theImage.Source = urlTest + Global.Default.Custimg + ".png";

        }

        private void Editor_Focused(object sender, FocusEventArgs e)
        {
            // Scrolls to y = 100 with animation; the returned task is not awaited.
            test.ScrollToAsync(0, 100, true);
        }
    }
}
