using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaterialPage : ContentPage
    {
        public MaterialPage()
        {
            ((App)Application.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            // Default back button is hidden; the title view's back icon, bound to CloseCommand,
            // replaces it.
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
        }
    }
}
