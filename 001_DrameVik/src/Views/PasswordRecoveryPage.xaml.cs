/*
 * Password recovery page that recolors the shared navigation bar from an app resource and hides
 * the back button before loading its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordRecoveryPage : ContentPage
    {
        /// <summary>
        /// Needs App.Current to be an App with MainPageReference set, and the color resource key
        /// present.
        /// </summary>
        public PasswordRecoveryPage()
        {
            ((App)App.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
        }
    }
}
