/*
 * Code-behind for a XAML-defined view whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerCell : ContentView
    {
        public CustomerCell()
        {
            // Builds the child elements declared in the paired XAML markup.
            InitializeComponent();
        }


    }
}
