/*
 * Builds a compiled XAML page that recolors the app's main navigation bar from a shared color
 * resource and titles itself from global settings.
 */
using DrameVik.Modules;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToDoDetailPage : ContentPage
    {
        public ToDoDetailPage()
        {
            // Must run first, since it creates lblTitle from the XAML before the title text is
            // assigned.
            InitializeComponent();
            ((App)App.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            lblTitle.Text = Global.Default.EventListTitle;
        }
    }
}
