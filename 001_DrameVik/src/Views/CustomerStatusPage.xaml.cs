/*
 * Page code-behind that recolors the main page's bar from an app resource, loads its XAML, then
 * optionally forces capital-letter input on nota1.
 */
using DrameVik.Modules;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerStatusPage : ContentPage
    {
        public CustomerStatusPage()
        {
            ((App)App.Current).MainPageReference.BarBackgroundColor =
                    (Color)Application.Current.Resources["BackgroudHomeColor"];
            InitializeComponent();
            // This must follow InitializeComponent, because nota1 is only assigned when the XAML
            // loads.
            if (Global.Default.Sesion.TextInputUpperCaseRule)
                nota1.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeCharacter);
        }

    }
}
