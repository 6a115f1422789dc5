/*
 * Page that tints the app's navigation bar and shows a shared title when built, then normalises
 * editor text as it is typed.
 */
using DrameVik.Modules;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToDoEditPage : ContentPage
    {
        public ToDoEditPage()
        {
            InitializeComponent();
            ((App)App.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            lblTitle.Text = Global.Default.EventListTitle;
        }

        private void Editor_TextChanged(object sender, TextChangedEventArgs e)
        {
            ((Editor)sender).Text = ((string)e.NewTextValue).ToCleanString().ToUpperOrOriginal();
        }
    }
}
