/*
 * Xamarin.Forms view whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerGralCell : ContentView
    {
        public CustomerGralCell()
        {
            // Builds the XAML-declared children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
