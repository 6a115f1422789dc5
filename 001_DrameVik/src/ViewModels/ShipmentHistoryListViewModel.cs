/*
 * Lists sample shipments and opens the products of a tapped one. LoadData fills Items from the
 * sample repository. Selecting a shipment fetches its detail rows by ID and navigates to
 * ShipmentSampleListViewModel with them, and that page takes the shipment id from the first row.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Sample shipments, newest first; a tapped shipment opens its products.
    /// </summary>
    public class ShipmentHistoryListViewModel : BaseViewModel
    {
        private readonly ISampleRepository _sampleRepository;
        private Command _CloseCommand;
        private ShipmentHistoryModel _selectedItem;

        public ObservableCollection<ShipmentHistoryModel> Items { get; private set; }

        public ShipmentHistoryListViewModel(INavService navService,
            IAnalyticsService analyticsService,
            ISampleRepository sampleRepository)
            : base(navService, analyticsService)
        {
            _sampleRepository = sampleRepository;
            Items = new ObservableCollection<ShipmentHistoryModel>();
        }

        /// <summary>
        /// The page loads the list each time it appears.
        /// </summary>
        public override async Task Init()
        {
        }

        public void LoadData()
        {
            LoadItems(Items, () => _sampleRepository.GetList());
        }

        public ShipmentHistoryModel SelectedItem
        {
            get => _selectedItem;
            // OpenSelected receives the callback that runs for a selected shipment; IsBusy is
            // raised while the detail rows are read.
            set => OpenSelected(ref _selectedItem, value, h =>
            {
                IsBusy = true;
                // If this list is empty and the next page has no shipment id yet, that page opens
                // empty and read-only.
                var shipmentDetailList = _sampleRepository.GetShipmentDetailList(h.ID);
                NavService.NavigateTo<ShipmentSampleListViewModel, List<ShipmentDetailModel>>(shipmentDetailList);
                IsBusy = false;
            });
        }

        public Command CloseCommand => _CloseCommand
            ?? (_CloseCommand = new Command(async () =>
            {
                await NavService.GoBack();
            }));
    }
}
