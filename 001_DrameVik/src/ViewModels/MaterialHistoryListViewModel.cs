/*
 * Shows the promotional material shipment history and opens a shipment's details. Items is filled
 * only when LoadData is called, because Init does nothing. Choosing SelectedItem fetches that
 * shipment's detail rows and navigates to ShipmentMaterialListViewModel with them. IsBusy is
 * shared by both paths, so either one is skipped while the other has it set.
 */
using System;
using System.Collections.ObjectModel;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Acr.UserDialogs;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    public class MaterialHistoryListViewModel : BaseViewModel
    {
        private Command _HomeButon;
        private readonly IPromoMaterialRepository _materialRepository;

        public ObservableCollection<ShipmentHistoryModel> Items { get; private set; }
        Command _CloseCommand;

        public MaterialHistoryListViewModel(INavService navService,
            IAnalyticsService analyticsService,
            IPromoMaterialRepository materialRepository)
            : base(navService, analyticsService)
        {
            _materialRepository = materialRepository;
            Items = new ObservableCollection<ShipmentHistoryModel>();


        }

        public override async Task Init()
        {

        }
        public void LoadData()
        {
            // Returns without touching Items if a load or a selection is already in progress.
            if (IsBusy) return;
            IsBusy = true;
            Items.Clear();
            Dialogs.ShowLoading("Cargando Información", MaskType.Clear);
            try
            {
                foreach (var item in _materialRepository.GetList())
                {
                    Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                // Failures are reported in an alert; whatever was added before the failure stays
                // in Items, and the loading dialog is still hidden below.
                Dialogs.Alert("Incidencia:" + ex.Message);
            }
            Dialogs.HideLoading();
            IsBusy = false;
        }

        private ShipmentHistoryModel _selectedItem { get; set; }

        public ShipmentHistoryModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (_selectedItem != value)
                {
                    _selectedItem = value;
                    // While busy, the new value is stored but no navigation happens.
                    if (IsBusy) return;
                    IsBusy = true;

                    var shipmentDetailList = _materialRepository.GetShipmentDetailList(_selectedItem.ID);
                    NavService.NavigateTo<ShipmentMaterialListViewModel, List<ShipmentDetailModel>>(shipmentDetailList);

                    // Cleared so that choosing the same shipment again counts as a change and
                    // navigates again.
                    _selectedItem = null;
                    IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Re-runs Init on the events page's view model and waits for it. It then pops the main
        /// navigation stack to its root without animation and finally calls gotohomeevent with 0.
        /// </summary>
        public Command HomeButon => _HomeButon
            ?? (_HomeButon = new Command(async () =>
            {
                await ((EventsPageModel)(App.Current as App).evPage.BindingContext).Init();
                await (App.Current as App).MainPageReference.PopToRootAsync(false);
                (App.Current as App).gotohomeevent(0);
            }, () =>
            {
                return true;
            }));



        public Command CloseCommand => _CloseCommand
            ?? (_CloseCommand = new Command(async () =>
            {
                await NavService.GoBack();
            }));

    }
}
