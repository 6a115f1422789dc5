/*
 * Base for the page where one product of a shipment gets its received quantity. Init stores the
 * detail and whether it may be edited, and prefills the entry field. SaveCommand parses the entry,
 * writes it through the repository that the subclass passes in, then returns to the shipment list
 * and makes it reload. The action text from the subclass labels errors sent to analytics.
 */
using System;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// One product of a shipment: records the quantity actually received.
    /// </summary>
    public abstract class ShipmentDetailViewModel : BaseViewModel<ShipmentDetailModel, bool>
    {
        private readonly IShipmentRepository _repository;
        /// <summary>
        /// Label that the subclass supplies for analytics when saving fails.
        /// </summary>
        private readonly string _saveAction;
        private string _received;
        private Command _CloseCommand;
        private Command _CancelCommand;
        private Command _HomeButon;
        private Command _SaveCommand;

        public ShipmentDetailModel SelectedItem { get; private set; }

        public string Received
        {
            get => _received;
            set
            {
                _received = value;
                OnPropertyChanged();
            }
        }

        protected ShipmentDetailViewModel(INavService navService,
            IAnalyticsService analyticsService,
            IShipmentRepository repository,
            string saveAction)
            : base(navService, analyticsService)
        {
            _repository = repository;
            _saveAction = saveAction;
        }

        /// <summary>
        /// editable is true while the shipment is still pending.
        /// </summary>
        public override async Task Init(ShipmentDetailModel item, bool editable)
        {
            SelectedItem = item;
            OnPropertyChanged(nameof(SelectedItem));
            // A null item is never editable, whatever the caller passes.
            IsEditable = editable && item != null;
            // Prefills with the received quantity, or with the shipped quantity when none is
            // recorded yet: with 5 shipped and none received the field shows "5", and with a null
            // item it stays null.
            Received = (item?.QuantityReceived ?? item?.QuantityShipped)?.ToString();
        }

        public Command SaveCommand => _SaveCommand
            ?? (_SaveCommand = new Command(async () =>
            {
                if (IsBusy || !IsEditable) return;
                int received;
                // Rejects text that is not a whole number, and negative values; zero is accepted.
                if (!int.TryParse(Received, out received) || received < 0)
                {
                    await Dialogs.AlertAsync("Capture una cantidad recibida válida", "Aviso");
                    return;
                }
                IsBusy = true;
                try
                {
                    _repository.SaveShipmentDetail(SelectedItem.ID, received);
                }
                catch (Exception ex)
                {
                    AnalyticsService.TrackError(ex, GetKeyValuePairs(_saveAction));
                    await Dialogs.AlertAsync("Incidencia:" + ex.Message);
                    IsBusy = false;
                    return;
                }
                IsBusy = false;
                // The list view model is taken before GoBack so it can be refreshed once it is on
                // top again; if the previous page is not a shipment list, no reload happens.
                var list = NavService.GetLastViewModel() as ShipmentListViewModel;
                await NavService.GoBack();
                list?.LoadData();
            }));

        public Command CancelCommand => _CancelCommand
            ?? (_CancelCommand = new Command(async () =>
            {
                await NavService.GoBack();
            }));

        public Command HomeButon => _HomeButon
            ?? (_HomeButon = new Command(async () =>
            {
                // Refreshes the events page's view model before popping to the root, then hands
                // over to the app's gotohomeevent.
                await ((EventsPageModel)(App.Current as App).evPage.BindingContext).Init();
                await (App.Current as App).MainPageReference.PopToRootAsync(false);
                (App.Current as App).gotohomeevent(0);
            }));

        public Command CloseCommand => _CloseCommand
            ?? (_CloseCommand = new Command(async () =>
            {
                await NavService.GoBack();
            }));
    }
}
