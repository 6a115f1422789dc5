/*
 * Code-behind for a chart content view; the constructor loads its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Charts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultipleSeries : ContentView
    {
        public MultipleSeries()
        {
            InitializeComponent ();
        }
    }
}
