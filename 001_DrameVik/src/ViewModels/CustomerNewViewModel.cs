/*
 * Runs a duplicate check before a new customer is created. StartNew resets the search and opens
 * the popup for one customer type. SearchCommand looks up the two trimmed names on the device
 * first. Only when nothing local matches and the device reports a connection does it query the
 * online API, keeping hits of the same type. Both sources fill SearchCollection, with ShowLocal or
 * ShowOnline telling which one did, and TapSave is set afterwards. NextCommand then opens the edit
 * form with the names and a possible-duplicate flag, while SetCustomerAction opens a local match
 * or requests an online one and finishes through the AfterCustomerRequest hook.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Plugin.Connectivity;
using Xamarin.Forms;
using static DrameVik.Global;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// New customer: before the form, the names (Name1 and Name3) are searched for duplicates on
    /// the device and, when none is there, online in the other routes. A local match opens that
    /// customer; an online one can be requested for this route (saved as a new-customer entry with
    /// its validation and sync-log row); Continuar opens the empty form with the names.
    /// </summary>
    public class CustomerNewViewModel : BaseViewModel
    {
        protected readonly ICustomerRepository _customerRepository;
        protected readonly IDefaultRepository _defaultRepository;
        private string _searchText1;
        private string _searchText2;
        private bool _showLocal;
        private bool _showOnline;
        private bool _tapSave;
        private bool _displayPopup;
        private Command _searchCommand;
        private Command _nextCommand;

        /// <summary>
        /// Loaded by Init from the CRM rules. FieldLabel copes with it being null by returning its
        /// fallback text.
        /// </summary>
        public List<CrmConfigModel> CrmConfig { get; set; }
        /// <summary>
        /// Set by StartNew and used as the type filter for both searches, as the type of the label
        /// lookup and as the new customer's type; when it is null or empty, online hits of every
        /// type are kept.
        /// </summary>
        public string NewCustomerType { get; set; }
        /// <summary>
        /// Holds either local or online rows, never a mix from one search, because the online query
        /// runs only when the local pass added nothing.
        /// </summary>
        public ObservableCollection<CustomerModel> SearchCollection { get; } = new ObservableCollection<CustomerModel>();

        public string SearchText1
        {
            get { return _searchText1; }
            set { _searchText1 = value; OnPropertyChanged(); }
        }

        public string SearchText2
        {
            get { return _searchText2; }
            set { _searchText2 = value; OnPropertyChanged(); }
        }

        public bool ShowLocal
        {
            get { return _showLocal; }
            set { _showLocal = value; OnPropertyChanged(); }
        }

        public bool ShowOnline
        {
            get { return _showOnline; }
            set { _showOnline = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// True once a search has run, which shows Continuar.
        /// </summary>
        public bool TapSave
        {
            get { return _tapSave; }
            set { _tapSave = value; OnPropertyChanged(); }
        }

        public bool DisplayPopup
        {
            get { return _displayPopup; }
            set { _displayPopup = value; OnPropertyChanged(); }
        }

        public CustomerNewViewModel(INavService navService, IAnalyticsService analyticsService, ICustomerRepository customerRepository, IDefaultRepository defaultRepository) : base(navService, analyticsService)
        {
            _customerRepository = customerRepository;
            _defaultRepository = defaultRepository;
        }

        public override Task Init()
        {
            CrmConfig = _defaultRepository.GetCrmRules();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Opens the search for a new customer of the given type with empty names.
        /// </summary>
        public void StartNew(string customerType)
        {
            NewCustomerType = customerType;
            SearchText1 = "";
            SearchText2 = "";
            SearchCollection.Clear();
            ShowLocal = false;
            ShowOnline = false;
            TapSave = false;
            DisplayPopup = true;
        }

        /// <summary>
        /// The label that the configuration gives to a general-data field for the new type.
        /// </summary>
        protected string FieldLabel(string field, string fallback)
        {
            // Matches a general-data field entry for this type or for all types, and the lowest
            // Sort wins. Example: a type-specific entry with Sort 2 and an all-types entry with
            // Sort 1 yield the all-types label.
            var item = CrmConfig?.Where(s => s.CrmType == Constants.CRM_FIELD && s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES && s.CrmField == field
                && (s.CustomerType == NewCustomerType || s.CustomerType == Constants.CUSTOMER_TYPE_ALL)).OrderBy(o => o.Sort).FirstOrDefault();
            return item != null ? item.Label : fallback;
        }

        public Command SearchCommand => _searchCommand ?? (_searchCommand = new Command(async () => await Search()));

        private async Task Search()
        {
            // Ignores a second tap while an earlier search is still waiting on the API.
            if (IsBusy)
                return;
            // Both names are required after trimming, so whitespace-only input counts as empty.
            // The alert names the fields with their configured labels.
            string name1 = (SearchText1 ?? "").Trim();
            string name3 = (SearchText2 ?? "").Trim();
            if (name1.Length == 0 || name3.Length == 0)
            {
                await Dialogs.AlertAsync("Capture " + FieldLabel(Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name1, "el nombre") + " y " + FieldLabel(Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name3, "el apellido") + ".", "Aviso");
                return;
            }
            // Clears the previous results and flags so that a new search never shows stale rows.
            IsBusy = true;
            SearchCollection.Clear();
            ShowLocal = false;
            ShowOnline = false;
            Dialogs.ShowLoading("Buscando clientes");
            try
            {
                var filter = new CustomerModel { Name1 = name1, Name3 = name3, CustomerType = NewCustomerType };
                foreach (var item in _customerRepository.GetCustomerList(filter))
                {
                    // Local rows get validate = true, the value an online row gets only when it is
                    // not stored on the device.
                    item.validate = true;
                    SearchCollection.Add(item);
                }
                ShowLocal = SearchCollection.Count > 0;
                // The online lookup is skipped whenever a local match exists or the device reports
                // no connection, and ShowOnline then stays false.
                if (!ShowLocal && CrossConnectivity.Current.IsConnected)
                {
                    // A null API response is treated as an empty result list.
                    var found = await new ApiService().SearchCustomerOnline(name1, name3) ?? new List<CustomerSearchEntryModel2>();
                    foreach (var item in found.Where(s => string.IsNullOrEmpty(NewCustomerType) || s.CustomerType == NewCustomerType))
                    {
                        // An online hit already stored on the device stays in the list, but with
                        // validate false and an explanatory message; SetCustomerAction also
                        // refuses to request such a customer.
                        bool inDevice = _customerRepository.AskForCustomerInDb(item.CustomerId);
                        SearchCollection.Add(new CustomerModel
                        {
                            ID = item.CustomerId,
                            CustomerType = item.CustomerType,
                            Name1 = item.Name1,
                            Name2 = item.Name2,
                            Name3 = item.Name3,
                            Name4 = item.Name4,
                            Type1 = item.SpecialtyDescription ?? string.Empty,
                            Address1 = item.Calle,
                            Address2 = item.Numero,
                            Address3 = item.Interior,
                            LineAddress2 = item.CityDescription,
                            TerritoryId = item.TerritoryId,
                            StatusDescription = item.TerritoryDescription,
                            validate = !inDevice,
                            message = inDevice ? "El cliente ya está en su dispositivo." : ""
                        });
                    }
                    ShowOnline = SearchCollection.Count > 0;
                }
            }
            catch (Exception ex)
            {
                // Local and online failures are handled alike. Rows added before the exception
                // stay in SearchCollection and still count toward the duplicate flag.
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Búsqueda de Cliente"));
                await Dialogs.AlertAsync("No se pudo buscar en línea: " + ex.Message, "Aviso");
            }
            finally
            {
                // Runs on every path, including after an exception, so the loading indicator never
                // stays up and IsBusy is released.
                Dialogs.HideLoading();
                IsBusy = false;
            }
            // Runs after the finally block, so a failed search with no rows also shows the
            // not-found alert. TapSave becomes true on every path that passed the name check,
            // which shows Continuar even after an error.
            if (SearchCollection.Count == 0)
            {
                await Dialogs.AlertAsync("No se encontraron clientes con esos datos.", "Información");
            }
            TapSave = true;
        }

        /// <summary>
        /// Continuar: the form of the new customer, with the searched names and, when the search
        /// found matches, marked as a possible duplicate.
        /// </summary>
        public Command NextCommand => _nextCommand ?? (_nextCommand = new Command(async () =>
        {
            // Closes the popup and records the type in Default.Custimg before leaving for the
            // form.
            DisplayPopup = false;
            TapSave = false;
            Default.Custimg = NewCustomerType;
            // posibleduplicated is true when any row from either source was listed, including
            // online rows already on the device.
            await NavService.NavigateTo<CustomerEditViewModel, CustomerModel>(new CustomerModel
            {
                CustomerType = NewCustomerType,
                Name1 = (SearchText1 ?? "").Trim(),
                Name3 = (SearchText2 ?? "").Trim(),
                Status = Constants.STATUS_NEW,
                posibleduplicated = SearchCollection.Count > 0
            });
        }));

        /// <summary>
        /// A double-tapped result: a customer of the device opens its detail; one found online is
        /// requested for this route.
        /// </summary>
        public async Task SetCustomerAction(CustomerModel customer, bool online)
        {
            if (customer == null)
                return;
            // A local row is reopened from the repository by ID; if that lookup returns null, the
            // row itself is shown.
            if (!online)
            {
                DisplayPopup = false;
                await NavService.NavigateTo<CustomerDetailViewModel, CustomerModel>(_customerRepository.GetCustomerbyID(customer.ID) ?? customer);
                return;
            }
            // Checked again here so that an online row whose customer is already on the device is
            // not requested twice.
            if (_customerRepository.AskForCustomerInDb(customer.ID))
            {
                await Dialogs.AlertAsync("El cliente ya está en su dispositivo.", "Aviso");
                return;
            }
            if (!await Dialogs.ConfirmAsync("¿Desea solicitar a " + customer.NameDescription2.Trim() + " (" + customer.StatusDescription + ") para su ruta?", "Solicitar", "Sí", "No"))
                return;
            Dialogs.ShowLoading("Solicitando cliente");
            try
            {
                // The request pairs the customer's ID and type with the territory of the current
                // session.
                var request = new CustomerEntry
                {
                    CustomerInfo = new KCustomer { CustomerId = customer.ID, CustomerType = customer.CustomerType },
                    CustomerTerritoryInfo = new KCustomerTerritory { CustomerId = customer.ID, TerritoryId = Default.Sesion.TerritoryID }
                };
                var entry = await new ApiService().GetCustomerById(request);
                // Hidden before any alert. The catch block hides it too, because the API call
                // itself may throw.
                Dialogs.HideLoading();
                if (entry == null || entry.CustomerInfo == null)
                {
                    await Dialogs.AlertAsync("No se encontró el cliente.", "Aviso");
                    return;
                }
                // Only an entry that came back with CustomerInfo is saved. The popup closes and
                // the hook runs after the user dismisses the information alert.
                _customerRepository.SaveCustomerEntry(entry);
                DisplayPopup = false;
                await Dialogs.AlertAsync("La solicitud del cliente se guardó y se enviará en la próxima sincronización.", "Información");
                await AfterCustomerRequest();
            }
            catch (Exception ex)
            {
                Dialogs.HideLoading();
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Solicitud de Cliente"));
                await Dialogs.AlertAsync("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Extension point that runs after a successful request; by default it completes at once.
        /// </summary>
        protected virtual Task AfterCustomerRequest()
        {
            return Task.CompletedTask;
        }
    }
}
