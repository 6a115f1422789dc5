using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaterialPage : ContentPage
    {
        private ViewModels.MaterialViewModel _viewModel => BindingContext as ViewModels.MaterialViewModel;

        // The stock is read again on each return (after a receipt); the first load is Init's.
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_viewModel?.Items != null)
            {
                _viewModel.LoadData();
            }
        }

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
