using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    /// <summary>
    /// The returning user's login (LoginViewModel): user, password and the way to recover it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
        }
    }
}
