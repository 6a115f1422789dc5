/*
 * Shows a list page whose status filter is driven by a segmented control: choosing a segment
 * writes a status code into the view model's filter and reloads the data. The constructor
 * recolours the main navigation bar from an app resource and hides the back button.
 */
using DrameVik.Models;
using DrameVik.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityPage : ContentPage
    {
        /// <summary>
        /// Re-read from BindingContext on each access, so it follows any later context change.
        /// </summary>
        private ActivityViewModel _viewModel => BindingContext as ActivityViewModel;
        
        public ActivityPage()
        {
            ((App)Xamarin.Forms.Application.Current).MainPageReference.BarBackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["BackgroudHomeColor"];
            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();
        }

        void Handle_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            var selectedValue = e.CurrentSelection;

            // Indexes 0, 1 and 2 map to PEND, ACPT and RJCT; any other index keeps the current
            // status but still reloads.
            switch (segmentedControl.SelectedIndex)
            {
                case 0:
                    _viewModel.FilterSearchItem.Status = "PEND";
                    break;
                case 1:
                    _viewModel.FilterSearchItem.Status = "ACPT";
                    break;
                case 2:
                    _viewModel.FilterSearchItem.Status = "RJCT";
                    break;
            }

            _viewModel.LoadData();
        }

        void Handle_SelectionChanged_1(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            // Clears the selection as soon as it changes, so the list never keeps a selected item.
            listview1.SelectedItem = null;
        }
    }
}
