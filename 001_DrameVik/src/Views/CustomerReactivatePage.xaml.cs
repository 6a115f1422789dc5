/*
 * Builds the page from XAML, then switches nota1 to an all-capitals keyboard when the session's
 * uppercase rule is on.
 */
using Xamarin.Forms;

namespace DrameVik.Views
{
    public partial class CustomerReactivatePage : ContentPage
    {
        public CustomerReactivatePage()
        {
            // Must run first, because it assigns nota1 from the XAML.
            InitializeComponent();
            if (Global.Default.Sesion.TextInputUpperCaseRule)
            {
                nota1.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeCharacter);
            }
        }
    }
}
