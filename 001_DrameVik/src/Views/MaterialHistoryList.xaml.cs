/*
 * Code-behind for a history list page that reloads its view model's data whenever the page appears
 * and keeps list rows from staying selected.
 */
using DrameVik.ViewModels;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DrameVik.Views
{
    public partial class MaterialHistoryList : ContentPage
    {
        /// <summary>
        /// Re-read on each access; null when the BindingContext is not this view model type.
        /// </summary>
        private MaterialHistoryListViewModel _viewModel => BindingContext as MaterialHistoryListViewModel;
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, so returning to the page reloads the data.
            if (_viewModel != null)
                _viewModel.LoadData();

            var width = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
        }

        /// <summary>
        /// Recolors the app-wide navigation bar from a resource before building the page.
        /// </summary>
        public MaterialHistoryList()
        {
            ((App)Application.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
        }

        private void Handle_SelectionChanged_1(object sender, ItemSelectionChangedEventArgs e)
        {
            // Clearing the selection lets the same row be chosen again later.
            listview1.SelectedItem = null;
        }
    }
}
