/*
 * A page that, each time it appears, has its bound SamplesPageModel load data, and at construction
 * nudges its title vertically depending on the platform.
 */
using DrameVik.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SamplesPage2 : ContentPage
    {
        // Main view model
        private SamplesPageModel _viewModel => BindingContext as SamplesPageModel;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The `as` cast gives null when BindingContext is unset or another type, so loading is
            // then skipped.
            if (_viewModel != null)
            {
                _viewModel.LoadData();
            }
        }
        public SamplesPage2()
        {
            InitializeComponent();

            if (Xamarin.Essentials.DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // Shifts the title 5 units down on iOS; every other platform shifts it 5 units up.
                this.title.TranslationY = 5;
            }
            else
            {
                this.title.TranslationY = -5;
            }
        }
    }
}
