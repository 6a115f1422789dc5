/*
 * Page that reloads its view model's data every time it appears, hides the navigation back button
 * on construction, and clears the list's selection whenever that selection changes.
 */
using Xamarin.Forms;
using DrameVik.ViewModels;

namespace DrameVik.Views
{
    public partial class ShipmentHistoryList : ContentPage
    {
        private ShipmentHistoryListViewModel _viewModel
        {
            get { return BindingContext as ShipmentHistoryListViewModel; }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // BindingContext may be unset or of another type, in which case the cast yields null
            // and no load runs.
            if (_viewModel != null)
            {
                _viewModel.LoadData();
            }
        }

        public ShipmentHistoryList()
        {
            InitializeComponent();
            ((App)Application.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
        }

        void Handle_SelectionChanged_1(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            // Resetting to null means no item stays selected after the change.
            listview1.SelectedItem = null;
        }
    }
}
