/*
 * Base for the page that lists the products of one shipment and lets a pending shipment be
 * accepted. Init takes the shipment id from the details passed in. LoadData rereads the details
 * and the shipment's pending flag from the repository the subclass supplies, and that flag decides
 * editability. Tapping a row calls the subclass's OpenDetail, and SaveCommand accepts the whole
 * shipment after a confirmation. ShipmentDetailViewModel calls LoadData here after saving a
 * quantity, so the rows show the new value.
 */
using System;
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
    /// The products of one shipment, shipped and received. A pending shipment can be accepted,
    /// which adds the received quantities to the stock of its repository.
    /// </summary>
    public abstract class ShipmentListViewModel : BaseViewModel<List<ShipmentDetailModel>>
    {
        private readonly IShipmentRepository _repository;
        private readonly string _acceptAction;
        /// <summary>
        /// Null until Init receives a non-empty list; every repository call here is keyed by it.
        /// </summary>
        private string _shipmentId;
        private ShipmentDetailModel _selectedItem;
        private Command _CloseCommand;
        private Command _HomeButon;
        private Command _SaveCommand;

        public ObservableCollection<ShipmentDetailModel> Items { get; private set; }

        protected ShipmentListViewModel(INavService navService,
            IAnalyticsService analyticsService,
            IShipmentRepository repository,
            string acceptAction)
            : base(navService, analyticsService)
        {
            _repository = repository;
            _acceptAction = acceptAction;
            Items = new ObservableCollection<ShipmentDetailModel>();
        }

        /// <summary>
        /// The details all belong to one shipment, so its id is taken from the first of them.
        /// </summary>
        public override async Task Init(List<ShipmentDetailModel> parameter)
        {
            // A null or empty list leaves the id as it was, so if none was set before, the page
            // shows no rows and is read-only.
            if (parameter != null && parameter.Count > 0)
            {
                _shipmentId = parameter[0].ShipmentId;
            }
            LoadData();
        }

        public void LoadData()
        {
            // Cleared first so that a reload replaces the rows rather than appending duplicates.
            Items.Clear();
            if (string.IsNullOrEmpty(_shipmentId))
            {
                IsEditable = false;
                return;
            }
            foreach (var item in _repository.GetShipmentDetailList(_shipmentId))
            {
                Items.Add(item);
            }
            // Editability follows the stored shipment, not the list passed in, so an accepted
            // shipment turns read-only on reload.
            IsEditable = _repository.GetShipmentById(_shipmentId).IsPend;
        }

        /// <summary>
        /// Opens the product's own detail page, editable while the shipment is pending.
        /// </summary>
        protected abstract void OpenDetail(ShipmentDetailModel item);

        public ShipmentDetailModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (_selectedItem != value)
                {
                    _selectedItem = value;
                    // The selection is reset to null after the detail opens, so tapping the same
                    // row again counts as a change; a tap while busy is kept as the selection but
                    // opens nothing.
                    if (_selectedItem == null || IsBusy) return;
                    IsBusy = true;
                    OpenDetail(_selectedItem);
                    _selectedItem = null;
                    IsBusy = false;
                }
            }
        }

        public Command SaveCommand => _SaveCommand
            ?? (_SaveCommand = new Command(async () =>
            {
                if (IsBusy || !IsEditable) return;
                // Accepting acts on the whole shipment by its id; declining the confirmation
                // changes nothing.
                if (!await Dialogs.ConfirmAsync("¿Desea aceptar el envío?", "Aviso", "Si", "No")) return;
                IsBusy = true;
                try
                {
                    _repository.SaveShipment(_shipmentId);
                }
                catch (Exception ex)
                {
                    // On failure the error is tracked under the subclass's action label and the
                    // page stays open for another try.
                    AnalyticsService.TrackError(ex, GetKeyValuePairs(_acceptAction));
                    await Dialogs.AlertAsync("Incidencia:" + ex.Message);
                    IsBusy = false;
                    return;
                }
                IsBusy = false;
                await Dialogs.AlertAsync("Envío aceptado", "Aviso");
                // The shipment history reloads itself when it appears again.
                await NavService.GoBack();
            }));

        public Command HomeButon => _HomeButon
            ?? (_HomeButon = new Command(async () =>
            {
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
