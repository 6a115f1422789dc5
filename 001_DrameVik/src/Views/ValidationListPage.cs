using DrameVik.Services;
using DrameVik.ViewModels;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using System;
using Xamarin.Forms;

namespace DrameVik.Views
{
    [Xamarin.Forms.Xaml.XamlFilePath("Views/ValidationListPage.xaml")]
    public partial class ValidationListPage : ContentPage
    {
        /// <summary>
        /// Resolved from BindingContext on every access; the 'as' cast yields null when the context
        /// is not a ValidationListViewModel, and every handler below then throws.
        /// </summary>
        private ValidationListViewModel _viewModel => BindingContext as ValidationListViewModel;
        public bool DoneCom = false;
        public bool PendCom = false;
        public bool RjctCom = false;
        public bool isbusy = false;
        public Color KangarooSearchButton;
        public Color KangarooGray;
        public ValidationListPage()
        {
       
            ((App)Application.Current).MainPageReference.BarBackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["BackgroudHomeColor"];

            NavigationPage.SetHasBackButton(this, false);
            InitializeComponent();

            isbusy = false;

            KangarooSearchButton = (Color)Xamarin.Forms.Application.Current.Resources["KangarooGray"];
            KangarooGray = (Color)Xamarin.Forms.Application.Current.Resources["KangarooSeparator"];

            txtSearch.Completed += (sender, e) =>
            {
                _viewModel.LoadData();
            };

            segmentedControl.SelectionChanged += SegmentedControl_SelectionChanged;

        }
        private void SegmentedControl_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            // Indices 0, 1 and 2 map to NEW, INAC and MODF. Any other index keeps the previous
            // Type but still reloads.
            switch (segmentedControl.SelectedIndex)
            {
                case 0:
                    _viewModel.FilterSearchItem.Type = "NEW";
                    break;
                case 1:
                    _viewModel.FilterSearchItem.Type = "INAC";
                    break;
                case 2:
                    _viewModel.FilterSearchItem.Type = "MODF";
                    break;
            }
            _viewModel.LoadData();
        }
        private void Handle_SelectionChanged(object sender, EventHandler<Xamarin.Forms.SelectionChangedEventArgs> e)
        {
            switch (segmentedControl.SelectedIndex)
            {
                case 0:
                    _viewModel.FilterSearchItem.Type = "NEW";
                    break;
                case 1:
                    _viewModel.FilterSearchItem.Type = "INAC";
                    break;
                case 2:
                    _viewModel.FilterSearchItem.Type = "MODF";
                    break;
            }
            _viewModel.LoadData();
        }

        private void Handle_SelectionChanged_1(object sender, ItemSelectionChangedEventArgs e)
        {
            // Cleared on every selection change so no row stays selected.
            listview1.SelectedItem = null;
        }

        private void Handle_SelectionChanged_2(object sender, Syncfusion.Buttons.XForms.SfChip.SelectionChangedEventArgs e)
        {
            
        }

        private void Handle_ChipClicked(object sender, EventArgs e)
        {
            _viewModel.LoadData();
        }

        private void DoneCommand(object sender, EventArgs e)
        {
            // Checks the inherited Page.IsBusy property. The isbusy field set below is a separate
            // member.
            if (!this.IsBusy)
            {
                isbusy = true;

                // Deselecting accepted falls back to another active flag (pending, then rejected),
                // or clears Status when accepted was the only one. Starting with all flags false, a
                // first tap sets "ACPT" and DoneCom to true; a second tap sets "" and DoneCom back
                // to false.
                _viewModel.FilterSearchItem.Status = DoneCom ? (PendCom ? "PEND" : RjctCom ? "RJCT" : "") : "ACPT";

                DoneCom = !DoneCom;

                _viewModel.LoadData();

                isbusy = false;
            }
        }
        private void PendCommand(object sender, EventArgs e)
        {
            if (!this.IsBusy)
            {
                isbusy = true;

                // Deselecting pending falls back to another active flag (accepted, then rejected),
                // or clears Status when pending was the only one. The flag flips after the reload.
                _viewModel.FilterSearchItem.Status = PendCom ? (DoneCom ? "ACPT" : RjctCom ? "RJCT" : "") : "PEND";

                _viewModel.LoadData();
                PendCom = !PendCom;

                isbusy = false;
            }
        }
        private void RjctCommand(object sender, EventArgs e)
        {
            if (!this.IsBusy)
            {
                isbusy = true;

                // Deselecting rejected falls back to another active flag (accepted, then pending),
                // or clears Status when rejected was the only one.
                _viewModel.FilterSearchItem.Status = RjctCom ? (DoneCom ? "ACPT" : PendCom ? "PEND" : "") : "RJCT";

                _viewModel.LoadData();
                RjctCom = !RjctCom;

                isbusy = false;
            }
        }
    }
}
