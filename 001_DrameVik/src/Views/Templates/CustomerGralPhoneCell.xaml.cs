/*
 * Code-behind for a content view whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerGralPhoneCell : ContentView
    {
        public CustomerGralPhoneCell()
        {
            // Named XAML elements stay null until this call.
            InitializeComponent();
        }
    }
}
