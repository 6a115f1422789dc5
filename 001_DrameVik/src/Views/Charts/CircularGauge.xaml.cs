/*
 * Content view with no behaviour of its own; its constructor loads the view's XAML layout, which
 * is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Charts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CircularGauge : ContentView
    {
        public CircularGauge()
        {
            InitializeComponent();
        }
    }
}
