/*
 * Drives a customer detail screen. Init loads the customer again when the passed record lacks a
 * Status, fills the Rx market tables, then LoadData reads addresses, plans, phones, schedules,
 * notes and the CRM configuration rows, which decide which general fields, flags, labels and
 * action buttons appear. Most screen sections are List<FieldValueModel> properties that are
 * replaced as a whole, so their property-changed notice tells the view to re-read them. Commands
 * start VAP and express visits, open edit, status and reactivation screens, log phone and email
 * contacts locally and, when online, to the API, store or clear GPS, and record check-in and
 * check-out. The static Global.Default session supplies the territory, sales force and rule
 * values, plus a re-entry flag shared with the action list.
 */
using Acr.UserDialogs;
using DrameVik.Models;
using static DrameVik.Global;
using DrameVik.Repositories;
using DrameVik.Services;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Holds one CustomerModel in SelectedItem. Init must run before any command or Load method,
    /// because they all dereference SelectedItem and most of them query CrmConfig.
    /// </summary>
    public class CustomerDetailViewModel : BaseViewModel<CustomerModel>
    {


        #region .. Public Properties ..

        /// <summary>
        /// Backing field for SelectedItem. Init assigns it; nothing else in this class replaces the
        /// customer.
        /// </summary>
        private CustomerModel _entry;
        /// <summary>
        /// Receives the system message text in NavigateToDialCenso. It is set without a change
        /// notice, so bindings to it are not refreshed.
        /// </summary>
        public string Mensaje { set; get; }
        /// <summary>
        /// Unlike most properties here, the setter raises PropertyChanged on every assignment, even
        /// when the same instance is assigned again.
        /// </summary>
        public CustomerModel SelectedItem
        {
            get
            {
                return this._entry;
            }
            set
            {
                this._entry = value;
                this.OnPropertyChanged("SelectedItem");
            }
        }

        private string descripcion;


        private Command _CloseCommand;
        /// <summary>
        /// Created lazily on first read and then cached, so every binding gets the same Command
        /// instance. Most commands in this class use the same null-coalescing pattern.
        /// </summary>
        public Command CloseCommand =>
          _CloseCommand ?? (_CloseCommand = new Command(async () =>
          {
              await NavService.GoBack();
          }));

        /// <summary>
        /// Text of the last event's register date and time, or "-----" when there is no event or it
        /// has no date. The setter raises a notice only when the text changes.
        /// </summary>
        public string _LastEvent;
        public string LastEvent
        {
            get => _LastEvent;
            set
            {
                if (value != this._LastEvent)
                {
                    this._LastEvent = value;
                    OnPropertyChanged("LastEvent");
                }
            }
        }



        /// <summary>
        /// Label text that LoadData copies from the CUST/LBL configuration row whose field is
        /// "PregUV". It stays the empty string from the constructor when no such row matches.
        /// </summary>
        public string _PrefUV;
        public string PrefUV
        {
            get => _PrefUV;
            set
            {
                if (value != this._PrefUV)
                {
                    this._PrefUV = value;
                    OnPropertyChanged("PrefUV");
                }
            }
        }




        /// <summary>
        /// Filled from the configuration row "PreAUD" in the same LoadData loop as PrefUV.
        /// </summary>
        public string _PrefAUD;
        public string PrefAUD
        {
            get => _PrefAUD;
            set
            {
                if (value != this._PrefAUD)
                {
                    this._PrefAUD = value;
                    OnPropertyChanged("PrefAUD");
                }
            }
        }



        /// <summary>
        /// Filled from the configuration row "PreESP"; empty when no row matches.
        /// </summary>
        public string _PrefESP;
        public string PrefESP
        {
            get => _PrefESP;
            set
            {
                if (value != this._PrefESP)
                {
                    this._PrefESP = value;
                    OnPropertyChanged("PrefESP");
                }
            }
        }




        /// <summary>
        /// Filled from the configuration row "PregF"; empty when no row matches.
        /// </summary>
        public string _PrefFrec;
        public string PrefFrec
        {
            get => _PrefFrec;
            set
            {
                if (value != this._PrefFrec)
                {
                    this._PrefFrec = value;
                    OnPropertyChanged("PrefFrec");
                }
            }
        }


        /// <summary>
        /// Nullable, but Init and DeleteGpsCommand store 0 instead of null when there is no
        /// position. object.Equals compares boxed values, so assigning the same number again raises
        /// no notice.
        /// </summary>
        private double? _latitude;
        public double? Latitude
        {
            get => _latitude;
            set
            {
                if (!Equals(_latitude, value))
                {
                    _latitude = value;
                    OnPropertyChanged("Latitude");
                }
            }
        }

        /// <summary>
        /// Caption taken from the EVREG configuration in Init. It notifies on every set, even an
        /// unchanged one.
        /// </summary>
        private string _PrevLblBoton;
        public string PrevLblBoton
        {
            get => _PrevLblBoton;
            set
            {
                _PrevLblBoton = value;
                OnPropertyChanged("PrevLblBoton");
            }
        }


        /// <summary>
        /// Mirrors Latitude. GpsCommand replaces it with the device position and DeleteGpsCommand
        /// sets it to 0.
        /// </summary>
        private double? _longitude;
        public double? Longitude
        {
            get => _longitude;
            set
            {
                if (!Equals(_longitude, value))
                {
                    _longitude = value;
                    OnPropertyChanged("Longitude");
                }
            }
        }

        /// <summary>
        /// Null until Init finishes and then true. Nothing in this class sets it back to false.
        /// </summary>
        private bool? _IsLoaded;
        public bool? IsLoaded
        {
            get => _IsLoaded;
            set
            {
                if (!Equals(_IsLoaded, value))
                {
                    _IsLoaded = value;
                    OnPropertyChanged("IsLoaded");
                }
            }
        }

        /// <summary>
        /// Replaced only when LoadData finds an address flagged principal. Otherwise it keeps
        /// whatever value it already had.
        /// </summary>
        private CustomerAddressModel _customerAddressModel;
        public CustomerAddressModel PrincipalAddress
        {
            get => _customerAddressModel;
            set
            {
                if (_customerAddressModel != value)
                {
                    _customerAddressModel = value;
                    OnPropertyChanged("PrincipalAddress");
                }
            }
        }

        /// <summary>
        /// One collection for the whole lifetime of the view model. GetActions clears and refills
        /// it rather than replacing it, so existing bindings keep working.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> AcctionBoton { get; private set; }
        /// <summary>
        /// True when the check-in rule value is 1, whatever the customer's status. Compare
        /// EnableCheck, which also needs status ACTV.
        /// </summary>
        private bool _Checkinrule;
        public bool Checkinrule
        {
            get => _Checkinrule;
            set
            {
                _Checkinrule = value;
                OnPropertyChanged("Checkinrule");
            }
        }

        /// <summary>
        /// Filter object that is reused on every Loadtodo call. LoadData sets Status to "ACTV" on
        /// it, and Loadtodo sets Desc and CustomerId.
        /// </summary>
        public ToDoModel FilterSearchItem { get; set; }
        /// <summary>
        /// Plain list with no change notices. Loadtodo appends to it and action CD06 reads how many
        /// items it holds.
        /// </summary>
        public List<ToDoModel> ToDo { get; set; }


        /// <summary>
        /// Market chart rows for the customer's external id, replaced as a whole by LoadRxSection.
        /// </summary>
        private List<EventRxChartsMarkets> _datafirsttable;
        public List<EventRxChartsMarkets> datafirsttable
        {
            set
            {
                _datafirsttable = value;
                OnPropertyChanged("datafirsttable");
            }
            get => _datafirsttable;
        }

        /// <summary>
        /// Chart rows replaced by LoadRxSection; the constructor starts it as an empty list.
        /// </summary>
        private List<EventRxCharts> _datatest;
        public List<EventRxCharts> datatest
        {
            set
            {
                _datatest = value;
                OnPropertyChanged("datatest");
            }
            get => _datatest;
        }

        /// <summary>
        /// Table rows replaced by LoadRxSection; the constructor starts it as an empty list.
        /// </summary>
        private List<EventRxTable> _datatable;
        public List<EventRxTable> datatable
        {
            set
            {
                _datatable = value;
                OnPropertyChanged("datatable");
            }
            get => _datatable;
        }
        /// <summary>
        /// Market options. The constructor seeds one fixed entry with code "Markets", and
        /// LoadRxSection appends the catalog after it.
        /// </summary>
        private ObservableCollection<UserCatalogInfo> _ListMarkets;
        public ObservableCollection<UserCatalogInfo> ListMarkets
        {
            set
            {
                _ListMarkets = value;
                OnPropertyChanged("ListMarkets");
            }
            get => _ListMarkets;
        }
        #endregion


        #region .. Private, global and pivate properties ..
        /// <summary>
        /// Repository dependencies, all supplied through the constructor and never reassigned.
        /// </summary>
        private readonly ICustomerRepository _customerRepository;
        private readonly IEventRepository _eventRepository;
        private readonly IDefaultRepository _defaultRepository;
        private readonly ISampleRepository _sampleRepository;
        private readonly ICustomerCheckInOutRepository _customerCheckInOutRepository;
        private readonly IValidationRepository _validationRepository;
        private readonly ITodoRepository _todoRepository;
        /// <summary>
        /// Sort order passed to GetToDoList. It stays at StartDate because nothing in this class
        /// changes it.
        /// </summary>
        private ToDoSortEnum Sort { get; set; } = ToDoSortEnum.StartDate;
        private readonly ICustomerRxRepository _customerRxRepository;

        /// <summary>
        /// Phone action sheet, created once with its title. LoadActionSheetCfgPhones adds the
        /// cancel text and one entry per phone, and PhoneCommand2 shows it.
        /// </summary>
        private ActionSheetConfig cfgPhones = new ActionSheetConfig().SetTitle("Marcar teléfono");
        #endregion

        #region .. Constructor(s) ..
        /// <summary>
        /// Stores the dependencies and puts every bound collection and string into a non-null empty
        /// state, so the view can bind before Init has run.
        /// </summary>
        public CustomerDetailViewModel(IDefaultRepository defaultRepository,
            INavService navService,
            IAnalyticsService analyticsService,
            ICustomerRepository customerRepository,
            IEventRepository eventRepository,
            ISampleRepository sampleRepository,
            ICustomerCheckInOutRepository customerCheckInOutRepository,
            IValidationRepository validationRepository,
            ITodoRepository todoRepository,
            ICustomerRxRepository customerRxRepository)
            : base(navService, analyticsService)
        {
            _customerRepository = customerRepository;
            _defaultRepository = defaultRepository;
            _customerRxRepository = customerRxRepository;
            _eventRepository = eventRepository;
            _todoRepository = todoRepository;
            _sampleRepository = sampleRepository;
            _customerCheckInOutRepository = customerCheckInOutRepository;
            _validationRepository = validationRepository;
            this.AcctionBoton = new ObservableCollection<UserCatalogInfo>();
            this.LastEvent = "";
            this.PrefUV = "";
            this.PrefAUD = "";
            this.PrefESP = "";
            this.PrefFrec = "";
            this.PrevLblBoton = "";
            // Clears the shared re-entry flag that the SelectedActionItem setter sets, so the
            // action list accepts a selection on a fresh screen.
            Global.Default.isbusyAction = false;
            Checkinrule = false;
            FilterSearchItem = new ToDoModel();
            ToDo = new List<ToDoModel>();
            datatest = new List<EventRxCharts>();
            datafirsttable = new List<EventRxChartsMarkets>();
            datatable = new List<EventRxTable>();
            ListMarkets = new ObservableCollection<UserCatalogInfo>();
            // The seed entry sits at index 0. Entries added later by LoadRxSection follow it in
            // catalog order.
            ListMarkets.Add(new UserCatalogInfo() { Description = "Suma de Rx Mdo Mat Jun-21", Code = "Markets" });
        }

        /// <summary>
        /// Needs SelectedItem to be set already. Init calls it right after assigning the customer.
        /// </summary>
        public void LoadRxSection()
        {
            // The Rx repository is keyed by the customer's external id, not by SelectedItem.ID, so
            // the id is translated first.
            string customerIdExt = _customerRepository.GetCustomerExternalId2(this.SelectedItem.ID);
            var data = _customerRxRepository.GetMarketRxCatalog(customerIdExt);
            // Catalog items are appended to ListMarkets and nothing is cleared, so a second call
            // would add the same markets again.
            if (data.Count > 0)
            {
                foreach (var item in data)
                {
                    ListMarkets.Add(item);
                }
            }

            // The three table sources are replaced, not appended, so calling the method again
            // refreshes them.
            this.datafirsttable = _customerRxRepository.GetEventRxChartsMarkets(customerIdExt);
            this.datatable = _customerRxRepository.GetEventRxTables(customerIdExt);
            this.datatest = _customerRxRepository.GetEventRxCharts(customerIdExt);
        }
        /// <summary>
        /// Builds the action-button list for customer type ctype from CrmConfig. CrmConfig must
        /// already be loaded, which LoadData does before calling this method.
        /// </summary>
        public void GetActions(string ctype)
        {
            // Keeps visible CUST/ACBTN rows that apply to the session's sales force (a null
            // SalesForceId applies to all sales forces) and to ctype or the all-types constant,
            // sorted by Sort. The buttons keep that order.
            var CrmButtonObj = CrmConfig.Where((CrmConfigModel s) => s.CrmSection == "CUST" && s.CrmType == "ACBTN" && s.Visible == true && (s.SalesForceId == Global.Default.Sesion.SalesForceId || s.SalesForceId == null) && (s.CustomerType == ctype || s.CustomerType == Constants.CUSTOMER_TYPE_ALL)).OrderBy((CrmConfigModel o) => o.Sort).ToList();
            var valueConfig = new List<UserCatalogInfo>();
            // Each row yields at most one button. Rows with an unlisted CrmField yield none, and
            // two rows with the same field yield two identical buttons.
            foreach (var item in CrmButtonObj)
            {


                // Example: a row with CrmField "RELAF" becomes Code "CD01" with icon relAF.png.
                // The SelectedActionItem setter switches on Code, so codes must stay in step with
                // that switch.
                if (item.CrmField == "RELAF")
                {
                    valueConfig.Add(new UserCatalogInfo()
                    {
                        Code = "CD01",
                        Description = "relAF.png",
                    });
                }
                if (item.CrmField == "HISTVI")
                {
                    valueConfig.Add(new UserCatalogInfo()
                    {
                        Code = "CD02",
                        Description = "hv.png",
                    });
                }
                if (item.CrmField == "HISTNT")
                {
                    valueConfig.Add(new UserCatalogInfo()
                    {
                        Code = "CD03",
                        Description = "hn.png",
                    });
                }
                if (item.CrmField == "PRESC")
                {
                    valueConfig.Add(new UserCatalogInfo()
                    {
                        Code = "CD04",
                        Description = "rx1.png",
                    });
                }
                if (item.CrmField == "ENCUE")
                {
                    valueConfig.Add(new UserCatalogInfo()
                    {
                        Code = "CD05",
                        Description = "Encuesta.png",
                    });
                }
                if (item.CrmField == "TAREAS")
                {
                    valueConfig.Add(new UserCatalogInfo()
                    {
                        Code = "CD06",
                        Description = "Tareas2.png",
                    });
                }
                if (item.CrmField == "SALES")
                {
                    valueConfig.Add(new UserCatalogInfo()
                    {
                        Code = "CD07",
                        Description = "Ventas1.png",
                    });
                }
                if (item.CrmField == "LINKS")
                {
                    valueConfig.Add(new UserCatalogInfo()
                    {
                        Code = "CD08",
                        Description = "Links.png",
                    });
                }
                if (item.CrmField == "HYABC")
                {
                    valueConfig.Add(new UserCatalogInfo()
                    {
                        Code = "CD09",
                        Description = "statusABM2.png",
                    });
                }
                if (item.CrmField == "CENSO")
                {
                    valueConfig.Add(new UserCatalogInfo()
                    {
                        Code = "CD10",
                        Description = "Censo.png",
                    });
                }

            }
            // The list is filled into a local first and then copied across, so AcctionBoton is
            // empty for only a moment.
            this.AcctionBoton.Clear();
            foreach (var item in valueConfig)
            {
                this.AcctionBoton.Add(item);
            }

        }
        #endregion

        #region Public methods
        /// <summary>
        /// Entry point when the screen opens. The order matters: the customer is set first, then Rx
        /// data, coordinates and LoadData, which need SelectedItem; the EVREG caption and IsLoaded
        /// come last.
        /// </summary>
        public override async Task Init(CustomerModel entry)
        {
            // Lets the action list accept a selection again each time the screen is initialised.
            Global.Default.isbusyAction = false;
            // A null Status is taken to mean a partial record, so the full customer is read by ID.
            // The reloaded instance replaces the argument from here on.
            if (entry.Status == null)
            {
                entry = _customerRepository.GetCustomerbyID(entry.ID);
            }
            this.SelectedItem = entry;
            LoadRxSection();
            // A missing coordinate becomes 0. The float literal widens to double? on assignment.
            this.Latitude = (entry.Latitude.HasValue ? entry.Latitude.Value : 0f);
            this.Longitude = (entry.Longitude.HasValue ? entry.Longitude.Value : 0f);
            // A black-masked loading dialog stays up while LoadData runs synchronously. LoadData's
            // catch block hides it on failure.
            Dialogs.ShowLoading("Espere", MaskType.Black);
            LoadData(entry);
            // Reads the rules again after LoadData has already loaded them, so the EVREG query
            // below works on a fresh list.
            this.CrmConfig = this._defaultRepository.GetCrmRules();
            // Visible EVREG rows of type LBL or FILD for this sales force (or none) and this
            // customer type (or all), in Sort order.
            foreach (var item in CrmConfig.Where((CrmConfigModel s) => s.CrmSection == "EVREG" && (s.CrmType == "LBL" || s.CrmType == "FILD") && s.Visible == true && (s.SalesForceId == Global.Default.Sesion.SalesForceId || s.SalesForceId == null) && (s.CustomerType == SelectedItem.CustomerType || s.CustomerType == Constants.CUSTOMER_TYPE_ALL)).OrderBy((CrmConfigModel o) => o.Sort).ToList())
            {
                // When several rows carry this field, the one that comes last in Sort order sets
                // the caption.
                if (item.CrmField == Constants.CRM_EVENT_REGISTER_LblBoton)
                {
                    this.PrevLblBoton = item.Label;
                }

            }
            this.IsLoaded = true;

        }

        public void Loadtodo()
        {
            if (this.IsBusy)
            {
                return;
            }
            this.IsBusy = true;
            Dialogs.ShowLoading("Cargando Información", MaskType.Clear);
            try
            {

                // The filter is narrowed to this customer with descending order before the query.
                FilterSearchItem.Desc = true;
                FilterSearchItem.CustomerId = SelectedItem.ID;

                var result = this._todoRepository.GetToDoList(FilterSearchItem, this.Sort, false); //get completed todos
                foreach (ToDoModel item in result)
                {
                    if (item.CustomerId == SelectedItem.ID)
                    {
                        this.ToDo.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any repository error becomes an alert that includes the exception text. IsBusy
                // is reset after the catch, so it is cleared on both paths.
                Dialogs.Alert("Incidencia:" + ex.Message);
            }
            this.IsBusy = false;
        }

        /// <summary>
        /// Start visitita virtual
        /// </summary>
        private Command _vapCommand;
        /// <summary>
        /// The command's enabled state comes from CanVap.
        /// </summary>
        public Command VapCommand => _vapCommand ?? (_vapCommand = new Command(() => { }, CanVap));
        /// <summary>
        /// Starts a VAP visit. Being async void, it cannot be awaited by its caller. Every early
        /// exit resets IsBusy and hides the loading dialog before returning.
        /// </summary>
        public async void ExecuteVapCommand()
        {
            Dialogs.ShowLoading("Espere");
            if (this.IsBusy)
            {
                return;
            }
            this.IsBusy = true;
            // Id registro evento VAP
            var ruleEventType = "875bce7f-840f-4407-b370-f4585d548a7c";
            // Looks up the rule for this event type and the customer's type from the session's
            // in-memory rules; its Value is tested below.
            var rule = Global.Default.Sesion.GetRuleConfigValueFromMemory(ruleEventType, SelectedItem.CustomerType);
            // value becomes 1 only when the session's ExternalId2 is exactly "1"; null or any
            // other text gives 0.
            int value = 0;
            if (Global.Default.Sesion.ExternalId2 == null)
            {
                value = 0;
            }
            else
            {
                if (Global.Default.Sesion.ExternalId2 != "1")
                {
                    value = 0;
                }
                else
                {
                    value = 1;
                }
            }
            var iStatus = SelectedItem.Status;
            ///0 Ninguna, 1 Solo MKT, 2 Solo Selling, 3 Solo new, 4 newynoMKT, 5 Solo inac, 6 INAcynoMKT
            if (rule.Value == 0 || (rule.Value == 2 && value == 0) || (rule.Value == 3 && iStatus != "NEW") || (rule.Value == 4 && ((value == 0) || (iStatus != "NEW"))) || (rule.Value == 5 && iStatus == "INAC") || (rule.Value == 6 && ((value == 0) || (iStatus == "INAC"))))
            {
                Dialogs.HideLoading();
                // Every description stored for ID0115 is shown in turn, each awaited before the
                // next.
                var message = _defaultRepository.GetSystemMessage("ID0115");
                foreach (var item in message)
                {
                    await Dialogs.AlertAsync(item.Description);
                }

                this.IsBusy = false;
                return;
            }
            // Copies the customer's name, address, category, type and plan fields into a new
            // event, so the edit screen works on its own object.
            EventModel CustomerItem = new EventModel();
            CustomerItem.CustomerID = SelectedItem.ID;
            CustomerItem.Name1 = SelectedItem.Name1;
            CustomerItem.Name2 = SelectedItem.Name2;
            CustomerItem.Name3 = SelectedItem.Name3;
            CustomerItem.Name4 = SelectedItem.Name4;
            CustomerItem.Address1 = SelectedItem.Address1;
            CustomerItem.Address2 = SelectedItem.Address2;
            CustomerItem.Address3 = SelectedItem.Address3;
            CustomerItem.Address4 = SelectedItem.Address4;
            CustomerItem.Category = SelectedItem.Category;
            CustomerItem.Type1 = SelectedItem.Type1;
            CustomerItem.Type2 = SelectedItem.Type2;
            CustomerItem.CallGoal = SelectedItem.CallGoal;
            CustomerItem.CustomerType = SelectedItem.CustomerType;
            CustomerItem.LineAddress2 = SelectedItem.LineAddress2;
            CustomerItem.AddressId = SelectedItem.AddressId;
            CustomerItem.PromotionalSpecitalty = SelectedItem.PromoSpecialty;
            // VAP type with search status VAPInit. A fresh GUID becomes the event ID.
            CustomerItem.EventRegisterType = EventRegisterType.VAP;
            CustomerItem.EventSearchStatus = EventSearchStatus.VAPInit;
            CustomerItem.ID = Guid.NewGuid().ToString();

            // AskForSyncInfo comes from the base class. A false result aborts without any message
            // here.
            if (!await AskForSyncInfo())
            {

                this.IsBusy = false;
                Dialogs.HideLoading();
                return;
            }

            // A sample shipment overdue for receipt blocks the visit. AskForSampleReceipt has
            // already shown the day count, and the ID0116 messages follow.
            if (!await AskForSampleReceipt())
            {

                this.IsBusy = false;
                Dialogs.HideLoading();
                var message = _defaultRepository.GetSystemMessage("ID0116");
                foreach (var item in message)
                {
                    await Dialogs.AlertAsync(item.Description);
                }

                return;
            }


            // Finds the latest event for this customer in the session's territory to give the new
            // event context.
            var lastEvent = _eventRepository.GetLastEvent(CustomerItem.CustomerID, Global.Default.Sesion.TerritoryID);
            if (lastEvent != null)
            {
                CustomerItem.EventEntry = _eventRepository.GetEventById(lastEvent.ID);
            }
            else
            {
                // With no earlier event, a placeholder entry whose objective reads "-----" gives
                // the edit screen something to display.
                CustomerItem.EventEntry = new EventEntryModel()
                {
                    ObjectiveDescription = "-----"
                };
            }


            // A failure while clearing the sleep-session object is only tracked, and navigation
            // still goes ahead.
            try
            {
                (Application.Current as App).CleanSleepSessionObject();
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, GetKeyValuePairs("borrar sesion"));
            }
            // The loading dialog is hidden and IsBusy cleared only after the navigation task has
            // completed.
            await NavService.NavigateTo<EventEditViewModel, EventModel>(CustomerItem);

            Dialogs.HideLoading();
            this.IsBusy = false;
        }

        /// <summary>
        /// async void: navigation starts and the caller cannot await it.
        /// </summary>
        public async void GoToVapSchedule()
        {
            await NavService.NavigateTo<VapScheduleViewModel, CustomerModel>(SelectedItem);
        }

        /// <summary>
        /// Returns true only when ThereIsACycle equals true. VapCommand and ExpressCommand both use
        /// it as their CanExecute check.
        /// </summary>
        public bool CanVap()
        {
            if (this.ThereIsACycle == true) { return true; }
            return false;

        }

        /// <summary>
        /// Opens the customer status screen unless an inactivation request is already pending for
        /// this customer.
        /// </summary>
        private Command _statusCommand;
        public Command StatusCommand =>
                   _statusCommand ?? (_statusCommand = new Command(async () =>
                   {
                       if (this.IsBusy)
                       {
                           return;
                       }
                       this.IsBusy = true;
                       Dialogs.ShowLoading("Espere");
                       // Query filter: this customer, type "INAC", status "PEND".
                       ValidationModel CustomerItem = new ValidationModel()
                       {
                           CustomerId = SelectedItem.ID,
                           Type = "INAC",
                           Status = "PEND"
                       };
                       var result = this._validationRepository.GetValidationList(CustomerItem, ValidationSortEnum.None);

                       // A null or empty result means nothing is pending, so navigation proceeds.
                       if (result != null)
                       {
                           if (result.Count > 0)
                           {
                               Dialogs.HideLoading();
                               var message = _defaultRepository.GetSystemMessage("ID0117");
                               foreach (var item in message)
                               {
                                   await Dialogs.AlertAsync(item.Description);
                               }
                               this.IsBusy = false;
                               return;
                           }
                       }

                       //post info
                       await NavService.NavigateTo<CustomerStatusViewModel, CustomerModel>(SelectedItem);


                       Dialogs.HideLoading();
                       this.IsBusy = false;
                       return;

                   }));

        /// <summary>
        /// General-data rows built by LoadSections for the customer's type.
        /// </summary>
        private List<FieldValueModel> _general;
        public List<FieldValueModel> GeneralSection
        {
            get => _general;
            set
            {
                _general = value;
                this.OnPropertyChanged("GeneralSection");
            }
        }


        /// <summary>
        /// Fills GeneralSection from the visible rows of the general-data section for the
        /// customer's own type, in Sort order. These queries do not look at SalesForceId or the
        /// all-types constant. Customer types other than DCTR, NPRE, PHAR, DIST and INST get an
        /// empty list.
        /// </summary>
        public void LoadSections()
        {
            GeneralSection = new List<FieldValueModel>();
            if (SelectedItem.CustomerType == "DCTR")
            {
                // Each row adds at most one field; a row whose CrmField matches no branch adds
                // nothing.
                foreach (var item in CrmConfig.Where((CrmConfigModel s) => s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES && s.CrmType == Constants.CRM_FIELD && s.Visible == true && s.CustomerType == "DCTR").OrderBy((CrmConfigModel o) => o.Sort).ToList())
                {

                    // The Visible test repeats the Where filter, so only the CrmField comparison
                    // decides the branch.
                    if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustId && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.ID
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustStatus && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Status
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustCat && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Category
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustSp && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Especialidad
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustSubSp && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Subespecialidad
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustSocial && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.EstiloSocial
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustMark && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Marketing
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustBirth && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.FechaNac
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustGend && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.GenderDescription
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustLicens && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.CedProfesional
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustEmail && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Email
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia2 && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.License2
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia3 && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.License3
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_fullname && item.Visible == true)
                    {
                        // The full-name row picks its value from the session's CustomerNameType
                        // instead of a fixed property.
                        FieldValueModel fieldValue = new FieldValueModel();
                        fieldValue.Field = item.Label;
                        // Name types 1 and 3 use NameDescription3; every other value, including 0,
                        // uses NameDescription2.
                        if ((Global.Default.Sesion.CustomerNameType == 1) || (Global.Default.Sesion.CustomerNameType == 3))
                        {
                            fieldValue.Value = SelectedItem.NameDescription3;
                        }
                        else
                        {
                            fieldValue.Value = SelectedItem.NameDescription2;
                        }
                        GeneralSection.Add(fieldValue);
                    }
                }
            }
            else if (SelectedItem.CustomerType == "NPRE")
            {
                // NPRE offers fewer fields than DCTR (no specialty, sub-specialty or email) and
                // matches its extra licences on the CLicen2 and CLicen3 constants instead of
                // Licencia2 and Licencia3.
                foreach (var item in CrmConfig.Where((CrmConfigModel s) => s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES && s.CrmType == Constants.CRM_FIELD && s.Visible == true && s.CustomerType == "NPRE").OrderBy((CrmConfigModel o) => o.Sort).ToList())
                {

                    if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustId)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.ID
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustStatus)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Status
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustCat)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Category
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustSocial)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.EstiloSocial
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustMark)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Marketing
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustBirth)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.FechaNac
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustGend)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.GenderDescription
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustLicens)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.CedProfesional
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CLicen2)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.License2
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CLicen3)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.License3
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_fullname && item.Visible == true)
                    {
                        FieldValueModel fieldValue = new FieldValueModel();
                        fieldValue.Field = item.Label;
                        if ((Global.Default.Sesion.CustomerNameType == 1) || (Global.Default.Sesion.CustomerNameType == 3))
                        {
                            fieldValue.Value = SelectedItem.NameDescription3;
                        }
                        else
                        {
                            fieldValue.Value = SelectedItem.NameDescription2;
                        }
                        GeneralSection.Add(fieldValue);
                    }
                }
            }
            else if (SelectedItem.CustomerType == "PHAR")
            {
                // Pharmacies show business fields (two names, RSocial, type and subtype
                // descriptions, company, URL, RFC) instead of personal ones.
                foreach (var item in CrmConfig.Where((CrmConfigModel s) => s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES && s.CrmType == Constants.CRM_FIELD && s.Visible == true && s.CustomerType == "PHAR").OrderBy((CrmConfigModel o) => o.Sort).ToList())
                {

                    if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustName1)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Name
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustName2)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Name2
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustRSoc)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.RSocial
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustId)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.ID
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustStatus)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Status
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustCat)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Category
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustType)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.TypeDescription
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustSubTy)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.SubTypeDescription
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustMark)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Marketing
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustComp)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Company
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustUrl)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Url
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustRfc)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Rfc
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia2 && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.License2
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia3 && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.License3
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_fullname && item.Visible == true)
                    {
                        // For this type the full name is always NameDescription4; the session name
                        // type is not consulted.
                        FieldValueModel fieldValue = new FieldValueModel();
                        fieldValue.Field = item.Label;
                        fieldValue.Value = SelectedItem.NameDescription4;
                        GeneralSection.Add(fieldValue);
                    }
                }
            }
            else if (SelectedItem.CustomerType == "DIST")
            {
                // Distributors map the same fields as PHAR.
                foreach (var item in CrmConfig.Where((CrmConfigModel s) => s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES && s.CrmType == Constants.CRM_FIELD && s.Visible == true && s.CustomerType == "DIST").OrderBy((CrmConfigModel o) => o.Sort).ToList())
                {

                    if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustName1)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Name
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustName2)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Name2
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustRSoc)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.RSocial
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustId)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.ID
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustStatus)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Status
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustCat)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Category
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustType)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.TypeDescription
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustSubTy)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.SubTypeDescription
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustMark)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Marketing
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustComp)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Company
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustUrl)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Url
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustRfc)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Rfc
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia2 && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.License2
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia3 && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.License3
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_fullname && item.Visible == true)
                    {
                        FieldValueModel fieldValue = new FieldValueModel();
                        fieldValue.Field = item.Label;
                        fieldValue.Value = SelectedItem.NameDescription4;
                        GeneralSection.Add(fieldValue);
                    }
                }
            }
            else if (SelectedItem.CustomerType == "INST")
            {
                // Institutions match status on the CustStat constant, not CustStatus, and have no
                // RSocial, second name or RFC fields.
                foreach (var item in CrmConfig.Where((CrmConfigModel s) => s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES && s.CrmType == Constants.CRM_FIELD && s.Visible == true && s.CustomerType == "INST").OrderBy((CrmConfigModel o) => o.Sort).ToList())
                {

                    if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustName1)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Name
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustId)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.ID
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustStat)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Status
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustCat)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Category
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustType)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.TypeDescription
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustSubTy)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.SubTypeDescription
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustMark)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Marketing
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustComp)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Company
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustUrl)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Url
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia2 && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.License2
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia3 && item.Visible == true)
                    {
                        GeneralSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.License3
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_fullname && item.Visible == true)
                    {
                        FieldValueModel fieldValue = new FieldValueModel();
                        fieldValue.Field = item.Label;
                        fieldValue.Value = SelectedItem.NameDescription4;
                        GeneralSection.Add(fieldValue);
                    }
                }
            }


        }

        /// <summary>
        /// Dials the customer's main phone and logs the contact.
        /// </summary>
        private Command _phoneCommand;
        public Command PhoneCommand =>
           _phoneCommand ?? (_phoneCommand = new Command(async () =>
           {
               // With no phone nothing happens, and no log entry is written.
               if (!string.IsNullOrEmpty(SelectedItem.Phone))
               {
                   // Opening the tel: URI can throw on devices without a dialler. The catch shows
                   // the ID0118 messages instead.
                   try
                   {
                       // dial the number
                       Device.OpenUri(new Uri(string.Format("tel:{0}", SelectedItem.Phone)));
                   }
                   catch
                   {
                       var message = _defaultRepository.GetSystemMessage("ID0118");
                       foreach (var item in message)
                       {
                           Dialogs.Alert(item.Description);
                       }
                   }

                   // The contact is logged whether or not the dialler opened.
                   CustomerContactLogModel log = new CustomerContactLogModel()
                   {
                       ContactType = "PHON",
                       CustomerId = SelectedItem.ID,
                       TerritoryId = Global.Default.Sesion.TerritoryID
                   };

                   // The local save comes first. Its returned entry is what gets uploaded and
                   // carries the id that is later marked as sent.
                   var logEntry = _customerRepository.SaveCustomerContactLog(log);
                   // The API upload is tried only when the session enables online saving and the
                   // device reports a connection; otherwise the local record alone remains.
                   if (Global.Default.Sesion.SaveInApiOnline && CrossConnectivity.Current.IsConnected)
                   {
                       try
                       {
                           DBService db = new DBService();
                           ApiService service = new ApiService();
                           var logEntryResult = await service.SaveCustomerContactLog(logEntry);
                           // Marks the local log row as uploaded once the API call has returned
                           // without throwing.
                           db.SaveCustomerContactLogUploaded(logEntry.CustomerContactLog.CustomerContactsLogId);
                           // When the API returns a sync log entry, its upload status and date are
                           // written locally too.
                           if (logEntryResult.SyncLogEntry != null)
                           {
                               db.SaveLogUploaded(logEntryResult.SyncLogEntry.EntityLogId, logEntryResult.SyncLogEntry.IsUploaded, logEntryResult.SyncLogEntry.UploadedDate.Value);
                           }
                       }
                       catch (Exception ex)
                       {
                           // An upload failure is tracked, with the original exception wrapped,
                           // but not shown. The local log entry remains.
                           AnalyticsService.TrackError(new Exception("No se pudo guardar customer log en API,", ex), GetKeyValuePairs("Guardar log cliente en API"));
                       }
                   }
               }
           }));

        /// <summary>
        /// Same flow as PhoneCommand, with a mailto: URI, contact type "EMAL" and system message
        /// ID0119 on failure.
        /// </summary>
        private Command _emailCommand;
        public Command EmailCommand =>
          _emailCommand ?? (_emailCommand = new Command(async () =>
          {
              if (!string.IsNullOrEmpty(SelectedItem.Email))
              {

                  try
                  {
                      Device.OpenUri(new Uri(string.Format("mailto:{0}", SelectedItem.Email)));
                  }
                  catch
                  {
                      var message = _defaultRepository.GetSystemMessage("ID0119");
                      foreach (var item in message)
                      {
                          Dialogs.Alert(item.Description);
                      }
                  }

                  CustomerContactLogModel log = new CustomerContactLogModel()
                  {
                      ContactType = "EMAL",
                      CustomerId = SelectedItem.ID,
                      TerritoryId = Global.Default.Sesion.TerritoryID
                  };

                  var logEntry = _customerRepository.SaveCustomerContactLog(log);
                  if (Global.Default.Sesion.SaveInApiOnline && CrossConnectivity.Current.IsConnected)
                  {
                      try
                      {
                          DBService db = new DBService();
                          ApiService service = new ApiService();
                          var logEntryResult = await service.SaveCustomerContactLog(logEntry);
                          db.SaveCustomerContactLogUploaded(logEntry.CustomerContactLog.CustomerContactsLogId);
                          if (logEntryResult.SyncLogEntry != null)
                          {
                              db.SaveLogUploaded(logEntryResult.SyncLogEntry.EntityLogId, logEntryResult.SyncLogEntry.IsUploaded, logEntryResult.SyncLogEntry.UploadedDate.Value);
                          }
                      }
                      catch (Exception ex)
                      {
                          AnalyticsService.TrackError(new Exception("No se pudo guardar customer log en API,", ex), GetKeyValuePairs("Guardar log cliente en API"));
                      }
                  }
              }
          }));

        private Command _phoneCommand2;
        /// <summary>
        /// Shows the phone action sheet that LoadData prepared, one entry per stored phone.
        /// </summary>
        public Command PhoneCommand2 =>
            _phoneCommand2 ?? (_phoneCommand2 = new Command(() =>
            {
                Dialogs.ActionSheet(cfgPhones);
            }));

        /// <summary>
        /// Set by LoadData; LoadActionSheetCfgPhones and PhoneSection both read it. It may be null
        /// when the repository returns none.
        /// </summary>
        private List<CustomerPhoneModel> phones;

        /// <summary>
        /// Appends to the shared cfgPhones instance. Each call adds the cancel text again and
        /// another entry per phone.
        /// </summary>
        private void LoadActionSheetCfgPhones()
        {
            cfgPhones.SetCancel("Cancelar");
            if (phones != null)
            {
                foreach (var item in phones)
                {

                    // Since C# 5 each foreach iteration gets its own item, so every entry dials
                    // its own number. The label shows Line1 but Line1WithoutExt is dialled.
                    cfgPhones.Add(item.Line1, async () =>
                    {
                        await NavigateToDial(item.Line1WithoutExt);

                    });
                }
            }
        }


        /// <summary>
        /// Dials one number from the phone sheet and logs it through the same local-then-API path
        /// as PhoneCommand. An empty line does nothing, and dial failures show ID0120.
        /// </summary>
        private async Task NavigateToDial(string line)
        {
            if (!string.IsNullOrEmpty(line))
            {

                try
                {
                    // dial the number
                    Device.OpenUri(new Uri(string.Format("tel:{0}", line)));
                }
                catch
                {
                    var message = _defaultRepository.GetSystemMessage("ID0120");
                    foreach (var item in message)
                    {
                        Dialogs.Alert(item.Description);
                    }
                }
                CustomerContactLogModel log = new CustomerContactLogModel()
                {
                    ContactType = "PHON",
                    CustomerId = SelectedItem.ID,
                    TerritoryId = Global.Default.Sesion.TerritoryID
                };

                var logEntry= _customerRepository.SaveCustomerContactLog(log);
                if (Global.Default.Sesion.SaveInApiOnline && CrossConnectivity.Current.IsConnected)
                {
                    try
                    {
                        DBService db = new DBService();
                        ApiService service = new ApiService();
                        var logEntryResult  = await service.SaveCustomerContactLog(logEntry);
                        db.SaveCustomerContactLogUploaded(logEntry.CustomerContactLog.CustomerContactsLogId);
                        if (logEntryResult.SyncLogEntry != null)
                        {
                            db.SaveLogUploaded(logEntryResult.SyncLogEntry.EntityLogId, logEntryResult.SyncLogEntry.IsUploaded, logEntryResult.SyncLogEntry.UploadedDate.Value);
                        }
                    }
                    catch (Exception ex)
                    {
                        AnalyticsService.TrackError(new Exception("No se pudo guardar customer log en API,", ex), GetKeyValuePairs("Guardar log cliente en API"));
                    }
                }


            }

        }
            /// <summary>
            /// Handles the two census choices from action CD10. It always copies the customer's
            /// type and name into Global.Default and resets its Censo flag first.
            /// </summary>
            private async Task NavigateToDialCenso(string line)
            {
                Global.Default.CustromerTypeCenso = SelectedItem.CustomerType;
                Global.Default.NameCenso = SelectedItem.Name;
                Global.Default.Censo = false;
                // "ENCM" asks SyncService to send the census by email, then shows a notice.
                if (line == "ENCM")
                {
                    SyncService sync = new SyncService();
                    ConfirmConfig _alertConfig = new ConfirmConfig();
                    // The three name parts are joined with no separator; for example "A", "B", "C"
                    // gives "ABC".
                    var cliname = SelectedItem.Name + SelectedItem.Name1 + SelectedItem.Name2;
                    sync.GetCryptoCenso(SelectedItem.ID, cliname, SelectedItem.Email);
                    
                    var message = _defaultRepository.GetSystemMessage("ID0297");
                    Mensaje = "";
                    // Each ID0297 message overwrites Mensaje, so the last one is shown. With no
                    // messages the alert text is empty.
                    foreach (var item in message)
                    {
                        Mensaje = item.Description;  
                    }
                    Dialogs.Alert(Mensaje,"Aviso");
            }

                // "RGC" opens census registration for this customer, with the census items for its
                // customer type.
                if (line == "RGC")
                {
                    Global.Default.customerIdCenso = SelectedItem.ID;
                    var CensoItems = _eventRepository.CensoList(SelectedItem.CustomerType);
                    ObservableCollection<EventCensoModel> censoItem = new ObservableCollection<EventCensoModel>();
                    // A null or empty list still navigates, with an empty collection.
                    if (CensoItems != null)
                    {
                        if (CensoItems.Count > 0)
                        {
                            foreach (var item in CensoItems)
                            {
                                censoItem.Add(item);
                            }
                        }
                    }

                    await NavService.NavigateTo<RegistrarCensoViewModel, ObservableCollection<EventCensoModel>>(censoItem);
                }

            }

        private List<FieldValueModel> _parameterSection;
        public List<FieldValueModel> ParameterSection
        {
            get => _parameterSection;
            set
            {
                _parameterSection = value;
                this.OnPropertyChanged("ParameterSection");
            }
        }

        /// <summary>
        /// One row per customer parameter: description as field, value description as value. A null
        /// parameter list gives an empty section.
        /// </summary>
        public void LoadParameterSection()
        {
            ParameterSection = new List<FieldValueModel>();

            if (SelectedItem.CustomerParametersModel != null)
            {
                foreach (var item in SelectedItem.CustomerParametersModel)
                {
                    ParameterSection.Add(new FieldValueModel()
                    {
                        Field = item.Parameterdescription,
                        Value = item.Parametervaluedescription
                    });
                }
            }
        }

        private List<FieldValueModel> _rcSection;
        public List<FieldValueModel> RCSection
        {
            get => _rcSection;
            set
            {
                _rcSection = value;
                this.OnPropertyChanged("RCSection");
            }
        }

        /// <summary>
        /// Builds the rows for the RC section for this customer type or all types, in Sort order.
        /// It does not filter on SalesForceId.
        /// </summary>
        public void LoadRCSection()
        {

            var CrmRCObj = CrmConfig.Where((CrmConfigModel s) => s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_RC && s.CrmType == Constants.CRM_FIELD && s.Visible == true && (s.CustomerType == SelectedItem.CustomerType || s.CustomerType == Constants.CUSTOMER_TYPE_ALL)).OrderBy((CrmConfigModel o) => o.Sort).ToList();
            var valueConfig = new List<FieldValueModel>();
            foreach (var item in CrmRCObj)
            {
                // The promo-specialty row shows Type1; the frequency row shows
                // CallGoalDescription. Other fields are skipped.
                if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_RC_PromoSpecialty)
                {
                    valueConfig.Add(new FieldValueModel()
                    {
                        Field = item.Label,
                        Value = SelectedItem.Type1
                    });
                }


                else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_RC_Frecuencia)
                {
                    valueConfig.Add(new FieldValueModel()
                    {
                        Field = item.Label,
                        Value = SelectedItem.CallGoalDescription
                    });
                }

            }
            // The list is built locally and assigned once, so the notice fires with the full
            // contents.
            this.RCSection = valueConfig;

        }

        /// <summary>
        /// Address rows, one per active address, built in LoadData.
        /// </summary>
        private List<FieldValueModel> _addressSection;
        public List<FieldValueModel> AddressSection
        {
            get => _addressSection;
            set
            {
                _addressSection = value;
                this.OnPropertyChanged("AddressSection");
            }
        }
        /// <summary>
        /// Visit-plan rows built in LoadData. The field label depends on a configuration rule.
        /// </summary>
        private List<FieldValueModel> _planSection;
        public List<FieldValueModel> PlanSection
        {
            get => _planSection;
            set
            {
                _planSection = value;
                this.OnPropertyChanged("PlanSection");
            }
        }

        /// <summary>
        /// Saves the device's last known position as the customer's GPS location.
        /// </summary>
        private Command _gpsCommand;
        public Command GpsCommand =>
            _gpsCommand ?? (_gpsCommand = new Command(async () =>
            {
                // Only the last known location is read, without a fresh fix, so the result may be
                // null.
                Coordinates customerGpsPosition = await App.GetLastKnowLocation();
                if (customerGpsPosition != null)
                {
                    // Stored through the repository before the properties are updated, then the
                    // ID0121 messages confirm it.
                    _customerRepository.SaveCustomerGps(SelectedItem.ID, customerGpsPosition);
                    this.Latitude = customerGpsPosition.Latitude;
                    this.Longitude = customerGpsPosition.Longitude;
                    var message = _defaultRepository.GetSystemMessage("ID0121");
                    foreach (var item in message)
                    {
                        Dialogs.Alert(item.Description, null);
                    }
                }
                else
                {
                    
                    // No position available: nothing is saved and the ID0122 messages are shown.
                    var message = _defaultRepository.GetSystemMessage("ID0122");
                    foreach (var item in message)
                    {

                        Dialogs.Alert(item.Description, null);
                    }
                }
            }));

        /// <summary>
        /// Clears the stored GPS and shows 0 for both coordinates instead of null.
        /// </summary>
        private Command _deleteGpsCommand;
        public Command DeleteGpsCommand =>
            _deleteGpsCommand ?? (_deleteGpsCommand = new Command(() =>
            {

                _customerRepository.DeleteCustomerGps(SelectedItem.ID);
                this.Latitude = 0;
                this.Longitude = 0;
                var message = _defaultRepository.GetSystemMessage("ID0123");
                foreach (var item in message)
                {
                    Dialogs.Alert(item.Description, null);
                }
            }));

        /// <summary>
        /// Phone rows built in LoadData from the same phones list the action sheet uses.
        /// </summary>
        private List<FieldValueModel> _phonesSection;
        public List<FieldValueModel> PhoneSection
        {
            get => _phonesSection;
            set
            {
                _phonesSection = value;
                this.OnPropertyChanged("PhoneSection");
            }
        }
        /// <summary>
        /// Flag rows, from Flag1 to Flag10, chosen by configuration in LoadData.
        /// </summary>
        private List<FieldValueModel> _flagsSection;
        public List<FieldValueModel> FlagSection
        {
            get => _flagsSection;
            set
            {
                _flagsSection = value;
                this.OnPropertyChanged("FlagSection");
            }
        }

        /// <summary>
        /// Opens the customer edit screen. The sync check and the NEW-status block both run before
        /// IsBusy is set.
        /// </summary>
        private Command _editCommand;
        public Command EditCommand =>
           _editCommand ?? (_editCommand = new Command(async () =>
           {
               if (IsBusy)
               {
                   return;
               }
               // A false result from the base-class sync prompt aborts silently.
               if (!await AskForSyncInfo())
               {
                   return;
               }
               // Customers with status "NEW" cannot be edited here; the ID0124 messages are shown
               // in an "Información" dialog.
               if (SelectedItem.Status == "NEW")
               {
                   var message = _defaultRepository.GetSystemMessage("ID0124");
                   foreach (var item in message)
                   {
                       await Dialogs.AlertAsync(item.Description, "Información", "OK");
                   }
                   this.IsBusy = false;
                   return;
               }
               Dialogs.ShowLoading("Espere...");
               this.IsBusy = true;

               // Edits work on a fresh copy read by ID, not on SelectedItem.
               CustomerModel customerDataItem = _customerRepository.GetCustomerbyID(SelectedItem.ID);

               await NavService.NavigateTo<CustomerEditViewModel, CustomerModel>(customerDataItem);

               this.IsBusy = false;
           }));

        /// <summary>
        /// Este comando fue migrado a la seleccion de la lista de opciones
        /// </summary>
        [Obsolete("este comando fue migrado a la seleccion de la lista de opciones")]
        private Command _histNotCommand;
        /// <summary>
        /// Does the same as action code CD03: the customer's event notes for the session territory,
        /// in a popup.
        /// </summary>
        [Obsolete("este comando fue migrado a la seleccion de la lista de opciones")]
        public Command HistNotCommand =>
            _histNotCommand ?? (_histNotCommand = new Command(async () =>
            {

                var dataNotes = _eventRepository.GetEventNotesByCustomer(SelectedItem.ID, Global.Default.Sesion.TerritoryID);

                ObservableCollection<EventNoteModel> notesItem = new ObservableCollection<EventNoteModel>();
                foreach (var item in dataNotes)
                {
                    notesItem.Add(item);
                }
                await NavService.NavigatePopup<EventNotesListViewModel, ObservableCollection<EventNoteModel>>(notesItem);

            }));

        /// <summary>
        /// Este comando fue migrado a la seleccion de la lista de opciones
        /// </summary>
        [Obsolete("este comando fue migrado a la seleccion de la lista de opciones")]
        private Command _InfoRxCommand;
        /// <summary>
        /// Does the same as action CD04: stores the customer id in the session and opens the Rx
        /// popup with an empty collection.
        /// </summary>
        [Obsolete("este comando fue migrado a la seleccion de la lista de opciones")]
        public Command InfoRxCommand =>
            _InfoRxCommand ?? (_InfoRxCommand = new Command(async () =>
            {
                Global.Default.Sesion.SelectedCustomerId = SelectedItem.ID;

                ObservableCollection<CustomerRxModel> items = new ObservableCollection<CustomerRxModel>();
                await NavService.NavigatePopup<CustomerRxViewModel, ObservableCollection<CustomerRxModel>>(items);
            }));

        /// <summary>
        /// Este comando fue migrado a la seleccion de la lista de opciones
        /// </summary>
        [Obsolete("este comando fue migrado a la seleccion de la lista de opciones")]
        private Command _RACommand;
        /// <summary>
        /// Does the same as action CD01.
        /// </summary>
        [Obsolete("este comando fue migrado a la seleccion de la lista de opciones")]
        public Command RACommand =>
            _RACommand ?? (_RACommand = new Command(async () =>
            {

                await NavService.NavigateTo<CustomerRelationMapViewModel, CustomerModel>(SelectedItem);

            }));

        /// <summary>
        /// Este comando fue migrado a la seleccion de la lista de opciones
        /// </summary>
        [Obsolete("este comando fue migrado a la seleccion de la lista de opciones")]
        private Command _HVCommand;
        /// <summary>
        /// Does the same as action CD02: every event for the customer, copied into an observable
        /// collection for the popup.
        /// </summary>
        [Obsolete("este comando fue migrado a la seleccion de la lista de opciones")]
        public Command HistEventCommand =>
           _HVCommand ?? (_HVCommand = new Command(async () =>
           {
               var dataEvent = _eventRepository.GetEventsByCustomer(SelectedItem.ID);
               ObservableCollection<EventModel> eventItem = new ObservableCollection<EventModel>();
               foreach (var item in dataEvent)
               {
                   eventItem.Add(item);
               }
               await NavService.NavigatePopup<EventHistoryViewModel, ObservableCollection<EventModel>>(eventItem);
           }));

        /// <summary>
        /// Schedule rows (address line and description) built in LoadData.
        /// </summary>
        private List<FieldValueModel> _ScheduleSection;
        public List<FieldValueModel> ScheduleSection
        {
            get => _ScheduleSection;
            set
            {
                _ScheduleSection = value;
                this.OnPropertyChanged("ScheduleSection");
            }
        }
        /// <summary>
        /// Note rows built in LoadData, each labelled with its type and date description.
        /// </summary>
        private List<FieldValueModel> _notesSection;
        public List<FieldValueModel> NoteSection
        {
            get => _notesSection;
            set
            {
                _notesSection = value;
                this.OnPropertyChanged("NoteSection");
            }
        }

        private Command _expressCommand;
        /// <summary>
        /// Uses the same CanVap check as VapCommand.
        /// </summary>
        public Command ExpressCommand =>
            _expressCommand ?? (_expressCommand = new Command(async () => { await ExecuteExpressCommand(); }, CanVap));

        /// <summary>
        /// Starts an express visit. It differs from ExecuteVapCommand in that it skips the rule
        /// check and the loading dialog, keeps the event's default ID and search status, and stays
        /// silent when the sample check fails.
        /// </summary>
        private async Task ExecuteExpressCommand()
        {
            if (this.IsBusy)
            {
                return;
            }
            this.IsBusy = true;
            EventModel CustomerItem = new EventModel();
            CustomerItem.CustomerID = SelectedItem.ID;
            CustomerItem.Name1 = SelectedItem.Name1;
            CustomerItem.Name2 = SelectedItem.Name2;
            CustomerItem.Name3 = SelectedItem.Name3;
            CustomerItem.Name4 = SelectedItem.Name4;
            CustomerItem.Address1 = SelectedItem.Address1;
            CustomerItem.Address2 = SelectedItem.Address2;
            CustomerItem.Address3 = SelectedItem.Address3;
            CustomerItem.Address4 = SelectedItem.Address4;
            CustomerItem.Category = SelectedItem.Category;
            CustomerItem.Type1 = SelectedItem.Type1;
            CustomerItem.Type2 = SelectedItem.Type2;
            CustomerItem.CallGoal = SelectedItem.CallGoal;
            CustomerItem.CustomerType = SelectedItem.CustomerType;
            CustomerItem.LineAddress2 = SelectedItem.LineAddress2;
            CustomerItem.AddressId = SelectedItem.AddressId;
            CustomerItem.PromotionalSpecitalty = SelectedItem.PromoSpecialty;
            // Type Express. The sync and sample checks run after the event is built.
            CustomerItem.EventRegisterType = EventRegisterType.Express;

            if (!await AskForSyncInfo())
            {

                this.IsBusy = false;
                return;
            }

            if (!await AskForSampleReceipt())
            {

                this.IsBusy = false;
                return;
            }




            // The previous event gives context the same way as in the VAP flow, with a "-----"
            // placeholder when none exists.
            var lastEvent = _eventRepository.GetLastEvent(CustomerItem.CustomerID, Global.Default.Sesion.TerritoryID);
            if (lastEvent != null)
            {
                CustomerItem.EventEntry = _eventRepository.GetEventById(lastEvent.ID);
            }
            else
            {
                CustomerItem.EventEntry = new EventEntryModel()
                {
                    ObjectiveDescription = "-----"
                };

            }
            // Errors while clearing the sleep-session object are ignored entirely here, not
            // tracked.
            try
            {
                (Application.Current as App).CleanSleepSessionObject();
            }
            catch
            {

            }

            await NavService.NavigateTo<EventEditViewModel, EventModel>(CustomerItem);
            this.IsBusy = false;
        }

        /// <summary>
        /// True only for an ACTV customer whose inactivation rule value is 1. Set by LoadData.
        /// </summary>
        private bool _enableCustomerInac;
        public bool EnableCustomerInac
        {
            get => _enableCustomerInac;
            set
            {
                if (_enableCustomerInac != value)
                {
                    _enableCustomerInac = value;
                    this.OnPropertyChanged("EnableCustomerInac");
                }
            }
        }
        /// <summary>
        /// Set only when EnableCustomerInac is false; otherwise it keeps its earlier value, false
        /// by default.
        /// </summary>
        private bool _enableCustomerActv;
        public bool EnableCustomerACTV
        {
            get => _enableCustomerActv;
            set
            {
                if (_enableCustomerActv != value)
                {
                    _enableCustomerActv = value;
                    this.OnPropertyChanged("EnableCustomerACTV");
                }
            }
        }

        /// <summary>
        /// True when the check-in rule value is 1 and the customer is ACTV.
        /// </summary>
        private bool _EnableCheck;
        public bool EnableCheck
        {
            get => _EnableCheck;
            set
            {
                if (_EnableCheck != value)
                {
                    _EnableCheck = value;
                    this.OnPropertyChanged("EnableCheck");
                }
            }
        }

        /// <summary>
        /// True when the editing rule value is 0.
        /// </summary>
        private bool _enableCustomeredit;
        public bool EnableCustomerEdit
        {
            get => _enableCustomeredit;
            set
            {
                if (_enableCustomeredit != value)
                {
                    _enableCustomeredit = value;
                    this.OnPropertyChanged("EnableCustomerEdit");

                }
            }
        }
        /// <summary>
        /// True when the express-event rule value is 1.
        /// </summary>
        private bool _expressEvent;
        public bool ExpressEvent
        {
            get => _expressEvent;
            set
            {
                if (_expressEvent != value)
                {
                    _expressEvent = value;
                    this.OnPropertyChanged("ExpressEvent");
                }
            }
        }

        /// <summary>
        /// The editing rule kept for later reads; LoadData derives EnableCustomerEdit from its
        /// Value.
        /// </summary>
        public BRuleModel CustomerEditingRule { get; set; }

        /// <summary>
        /// Opens reactivation unless a reactivation request is already pending for this customer.
        /// </summary>
        private Command _reactivateCommand;
        public Command ReactivateCommand =>
            _reactivateCommand ?? (_reactivateCommand = new Command(async () =>
            {
                if (IsBusy)
                {
                    return;
                }

                this.IsBusy = true;
                Dialogs.ShowLoading("Espere");
                // Unlike StatusCommand, the filter holds only the customer id. Type and status are
                // narrowed in memory below.
                ValidationModel CustomerItem = new ValidationModel()
                {
                    CustomerId = SelectedItem.ID
                };
                var result = this._validationRepository.GetValidationList(CustomerItem, ValidationSortEnum.None);
                // Keeps requests of type "REAC" with status "PEND"; any match blocks navigation
                // with ID0125.
                result = result.Where((ValidationModel s) => s.Type == "REAC" && s.Status == "PEND").ToList();
                if (result != null)
                {
                    if (result.Count > 0)
                    {
                        Dialogs.HideLoading();
                        var message = _defaultRepository.GetSystemMessage("ID0125");
                        foreach (var item in message)
                        {
                            await Dialogs.AlertAsync(item.Description, "Información");
                        }
                        this.IsBusy = false;
                        return;
                    }
                }

                //post info
                await NavService.NavigateTo<CustomerReactivateViewModel, CustomerModel>(SelectedItem);

                Dialogs.HideLoading();
                this.IsBusy = false;

            }));

        // Comando para navegar a links
        public List<CrmConfigModel> CrmConfig { get; set; }
        private Command _Golinks;

        /// <summary>
        /// Navigates through App.NavReference instead of NavService. CanLink always allows it.
        /// </summary>
        public Command Golinks =>
            _Golinks ?? (_Golinks = new Command(async () => { await ExecGolinks(); }, CanLink));
        private async Task ExecGolinks()
        {
            await App.NavReference.NavigateTo<LinksViewModel>();

        }
        public bool CanLink()
        {
            return true;
        }
        /// <summary>
        /// Returns false, after alerting, when the first pending sample shipment is older than the
        /// allowed number of days. Zero or a negative setting turns the check off.
        /// </summary>
        private async Task<bool> AskForSampleReceipt()
        {
            bool result = true;
            int dayNumbersToReceiptSamples = Global.Default.Sesion.DayNumbersToReceiptSamples;
            if (dayNumbersToReceiptSamples > 0)
            {
                // Only the first "PEND" entry, in repository order, is checked.
                var shipmentData = _sampleRepository.GetList("PEND");
                if (shipmentData.Count > 0)
                {
                    ShipmentHistoryModel shipmentHist = shipmentData[0];

                    // The date part of now minus the shipment date; Days drops the partial day.
                    // Example: limit 5, shipment 7 days earlier, Days 7 > 5, so it is blocked.
                    TimeSpan diff = DateTime.Now.Date - shipmentHist.ShipmentDate;
                    if (diff.Days > dayNumbersToReceiptSamples)
                    {
                        var message = _defaultRepository.GetSystemMessage("ID0126");
                        foreach (var item in message)
                        {
                            // Each ID0126 message has {0} replaced by the day count, for example
                            // "7".
                            await Dialogs.AlertAsync(item.Description.Replace("{0}", diff.Days.ToString()));
                        }
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The same check as AskForSampleReceipt, run synchronously without any alert.
        /// </summary>
        private bool AskForSampleReceipt2()
        {
            bool result = true;
            int dayNumbersToReceiptSamples = Global.Default.Sesion.DayNumbersToReceiptSamples;
            if (dayNumbersToReceiptSamples > 0)
            {
                var shipmentData = _sampleRepository.GetList("PEND");
                if (shipmentData.Count > 0)
                {
                    ShipmentHistoryModel shipmentHist = shipmentData[0];

                    TimeSpan diff = DateTime.Now.Date - shipmentHist.ShipmentDate;
                    if (diff.Days > dayNumbersToReceiptSamples)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Opens the survey list for the customer, guarded by IsBusy.
        /// </summary>
        private Command _surveyCommand;
        [Obsolete("Se cambia por accion de la lista")]
        public Command SurveyCommand =>
            _surveyCommand ?? (_surveyCommand = new Command(async () =>
            {
                if (IsBusy)
                {
                    return;
                }
                this.IsBusy = true;
                await NavService.NavigateTo<SurveyListViewModel, CustomerModel>(SelectedItem);
                this.IsBusy = false;

            }));

        /// <summary>
        /// Selecting an item in the action list runs the action for its Code. The setter does the
        /// work, so it must stay cheap to reach from a binding.
        /// </summary>
        private UserCatalogInfo _SelectedActionItem;
        public UserCatalogInfo SelectedActionItem
        {
            get => _SelectedActionItem;
            set
            {
                // Selecting the item already stored does nothing.
                if (_SelectedActionItem != value)
                {
                    _SelectedActionItem = value;
                    // The shared flag blocks a second action while one is in progress. The new
                    // value is stored but no action runs. The CD06 to CD09 and default branches
                    // clear the flag themselves.
                    if (Global.Default.isbusyAction == true)
                    {
                        return;
                    }
                    else
                    {
                        Global.Default.isbusyAction = true;
                    }
                        

                    switch (_SelectedActionItem.Code)
                    {
                        case "CD01":
                            {
                                // Navigation calls in this switch are not awaited; the setter
                                // returns while the page transition is still running.
                                NavService.NavigateTo<CustomerRelationMapViewModel, CustomerModel>(SelectedItem);
                                break;
                            }
                        case "CD02":
                            {
                                // Event history: every event for the customer, copied into an
                                // observable collection for the popup.
                                var dataEvent = _eventRepository.GetEventsByCustomer(SelectedItem.ID);
                                ObservableCollection<EventModel> eventItem = new ObservableCollection<EventModel>();
                                foreach (var item in dataEvent)
                                {
                                    eventItem.Add(item);
                                }
                                NavService.NavigatePopup<EventHistoryViewModel, ObservableCollection<EventModel>>(eventItem);
                                break;
                            }
                        case "CD03":
                            {
                                var dataNotes = _eventRepository.GetEventNotesByCustomer(SelectedItem.ID, Global.Default.Sesion.TerritoryID);
                                ObservableCollection<EventNoteModel> notesItem = new ObservableCollection<EventNoteModel>();
                                foreach (var item in dataNotes)
                                {
                                    notesItem.Add(item);
                                }
                                NavService.NavigatePopup<EventNotesListViewModel, ObservableCollection<EventNoteModel>>(notesItem);
                                break;
                            }
                        case "CD04":
                            {
                                // The Rx popup reads the customer id from the session, so it is
                                // stored there before an empty collection is passed.
                                Global.Default.Sesion.SelectedCustomerId = SelectedItem.ID;

                                ObservableCollection<CustomerRxModel> items = new ObservableCollection<CustomerRxModel>();
                                NavService.NavigatePopup<CustomerRxViewModel, ObservableCollection<CustomerRxModel>>(items);
                                break;
                            }
                        case "CD05":
                            {
                                NavService.NavigateTo<SurveyRegisteredListViewModel, CustomerModel>(SelectedItem);
                                break;
                            }
                        case "CD06":
                            {
                                // To-dos: the check runs once for each ID0127 message. With
                                // exactly one to-do its preview opens; otherwise the message is
                                // shown. An empty message list does nothing.
                                var message = _defaultRepository.GetSystemMessage("ID0127");

                                foreach (var item in message)
                                {
                                    if (ToDo.Count() == 1)
                                    {
                                        NavService.NavigateTo<ToDoPreviewViewModel, ToDoModel>(ToDo[0]);
                                    }
                                    else
                                    {
                                        UserDialogs.Instance.AlertAsync(item.Description);
                                    }
                                }
                                Global.Default.isbusyAction = false;
                                break;
                            }
                        case "CD07":
                            {
                                // Sales shows only the ID0128 messages.
                                var message = _defaultRepository.GetSystemMessage("ID0128");

                                foreach (var item in message)
                                {
                                    UserDialogs.Instance.AlertAsync(item.Description);
                                }
                                Global.Default.isbusyAction = false;
                                break;
                            }
                        case "CD08":
                            {
                                NavService.NavigateTo<LinksViewModel>();
                                Global.Default.isbusyAction = false;
                                break;
                            }
                        case "CD09":
                            {
                                // This local variable hides the property inside the case. It holds
                                // a fresh copy read by the property's ID for the ABC history
                                // screen.
                                CustomerModel SelectedItem = _customerRepository.GetCustomerbyID(this.SelectedItem.ID);

                                NavService.NavigateTo<CustomerHistoryABCViewModel, CustomerModel>(SelectedItem);
                                Global.Default.isbusyAction = false;
                                break;
                            }
                        case "CD10":
                            {
                                List<EventCensoModel> censoList;
                                // CD10 census: existing census records open in a list popup;
                                // otherwise an action sheet offers email or registration.
                                censoList = _eventRepository.GetEventCensoByCustomer(SelectedItem.ID);
                                if (censoList != null && censoList.Count > 0)
                                {
                                    ObservableCollection<EventCensoModel> censoListc = new ObservableCollection<EventCensoModel>();
                                    foreach (var item in censoList)
                                    {
                                        censoListc.Add(item);
                                    }
                                    NavService.NavigatePopup<EventCensoListViewModel, ObservableCollection<EventCensoModel>>(censoListc);
                                }
                                else
                                {
                                    // Maps the sheet choices to NavigateToDialCenso. Unknown codes
                                    // fall through and do nothing.
                                    void accion(string opc)
                                    {
                                        switch (opc)
                                        {
                                            case "ENCM":
                                                {
                                                    // The task is discarded, so exceptions from
                                                    // NavigateToDialCenso are not observed here.
                                                    _ = NavigateToDialCenso("ENCM");
                                                    break;
                                                }
                                            case "RGC":
                                                {
                                                    _ = NavigateToDialCenso("RGC");
                                                    break;
                                                }
                                        }
                                    }

                                    // A new sheet is built on every selection, so choices never
                                    // pile up as they do in cfgPhones.
                                    var _actionSheetConfig = new ActionSheetConfig();
                                    _actionSheetConfig.SetTitle("Censo");
                                    _actionSheetConfig.SetCancel("Cancelar");
                                    _actionSheetConfig.Add("Enviar Correo", () => accion("ENCM"), null);
                                    _actionSheetConfig.Add("Registrar Censo", () => accion("RGC"), null);
                                    Dialogs.ActionSheet(_actionSheetConfig);
                                }

                                break;
                            }
                        default:
                            {
                                var message = _defaultRepository.GetSystemMessage("ID0129");

                                foreach (var item in message)
                                {
                                    UserDialogs.Instance.AlertAsync(item.Description);
                                }
                                Global.Default.isbusyAction = false;
                                break;
                            }
                    }
                    // Clears the field without a notice, so the same item can be picked again and
                    // run again.
                    _SelectedActionItem = null;
                }
            }
        }

        private Command _HomeButon;
        /// <summary>
        /// Re-initialises the events page model, then pops to the root page without animation. The
        /// page data is refreshed before it shows.
        /// </summary>
        public Command HomeButon
        {
            get
            {

                return _HomeButon ?? (_HomeButon = new Command(async () =>
                {

                    // Casts to EventsPageModel; a different binding context type would make this
                    // null and throw.
                    await ((App.Current as App).evPage.BindingContext as EventsPageModel).Init();
                    await (App.Current as App).MainPageReference.PopToRootAsync(false);

                },
            () =>
            {
                return true;
            }));
            }
        }

        /// <summary>
        /// True when no active check-in exists. Check-in turns it off and check-out turns it back
        /// on.
        /// </summary>
        private bool _enableCheck;
        public bool EnableCheckIn
        {
            get => _enableCheck;
            set
            {
                if (_enableCheck != value)
                {
                    _enableCheck = value;
                    this.OnPropertyChanged("EnableCheckIn");
                }
            }
        }

        /// <summary>
        /// The open check-in record. LoadData loads it from the active info, check-in creates it,
        /// and check-out updates it.
        /// </summary>
        public CustomerInOutModel CheckInOutInfo { get; set; } //info from customer check in

        #region commands Pay

        private Command _checkInCommand;

        /// <summary>
        /// Asks for confirmation, then records a check-in with the current position.
        /// </summary>
        public Command CheckInCommand =>
            _checkInCommand ?? (_checkInCommand = new Command(() =>
            {
                this.IsBusy = true;

                ConfirmConfig _alertConfig = new ConfirmConfig();
                _alertConfig.Title = "Advertencia";
                // The confirm text is the last ID0130 description. With none, Message keeps its
                // default.
                var message = _defaultRepository.GetSystemMessage("ID0130");
                foreach (var item in message)
                {
                    _alertConfig.Message = item.Description;

                }
                _alertConfig.OkText = "OK";
                Dialogs.Confirm(_alertConfig);
                // The customer id is captured before the callback so the record uses the id from
                // the moment of the tap.
                var cId = SelectedItem.ID;
                _alertConfig.OnAction = async (obj) =>
                {
                    if (obj == true)
                    {
                        try
                        {
                            Coordinates customerGpsPosition = await App.GetLastKnowLocation();
                            // Coordinates start at 0 and are replaced only when a position is
                            // known.
                            this.CheckInOutInfo = new CustomerInOutModel()
                            {
                                ID = Guid.NewGuid().ToString(),
                                CustomerId = cId,
                                InLatitude = 0,
                                InLongitude = 0
                            };
                            if (customerGpsPosition != null)
                            {
                                this.CheckInOutInfo.InLatitude = customerGpsPosition.Latitude;
                                this.CheckInOutInfo.InLongitude = customerGpsPosition.Longitude;
                            }
                            // Saved locally through the repository. CheckInOutInfo keeps the same
                            // instance so check-out can complete it.
                            _customerCheckInOutRepository.SaveCheckInOut(this.CheckInOutInfo);
                            var message = _defaultRepository.GetSystemMessage("ID0131");
                            foreach (var item in message)
                            {
                                Dialogs.Alert(item.Description);
                            }

                            this.EnableCheckIn = false;

                            try
                            {
                                Dialogs.ShowLoading();
                                // If the page underneath is the customer list, it reloads so the
                                // check-in state shows there. Errors from this refresh are
                                // ignored.
                                var currentPage = App.NavReference.GetLastViewModel();
                                if (currentPage.GetType() == typeof(CustomersPageModel))
                                {
                                    (currentPage as CustomersPageModel).LoadData(true);
                                }
                            }
                            catch { }
                            Dialogs.HideLoading();

                        }
                        catch (Exception ex)
                        {
                            // Failures are tracked, and each ID0132 description is shown followed
                            // by the exception text.
                            AnalyticsService.TrackError(ex, GetKeyValuePairs("checkin"));
                            var dmessage = _defaultRepository.GetSystemMessage("ID0132");
                            foreach (var item in dmessage)
                            {
                                await Dialogs.AlertAsync(item.Description + ex.Message);
                            }
                        }
                    }

                };
                this.IsBusy = false;
            }));

        private Command _checkOutCommand;

        /// <summary>
        /// Asks for confirmation, then completes the open check-in with the exit position.
        /// </summary>
        public Command CheckOutCommand =>
            _checkOutCommand ?? (_checkOutCommand = new Command(() =>
            {

                this.IsBusy = true;
                ConfirmConfig _alertConfig = new ConfirmConfig();
                _alertConfig.Title = "Advertencia";
                var message = _defaultRepository.GetSystemMessage("ID0133");
                foreach (var item in message)
                {
                    _alertConfig.Message = item.Description;

                }
                _alertConfig.OkText = "OK";
                Dialogs.Confirm(_alertConfig);
                var cId = SelectedItem.ID;
                _alertConfig.OnAction = async (obj) =>
                {
                    if (obj == true)
                    {
                        try
                        {
                            Coordinates customerGpsPosition = await App.GetLastKnowLocation();
                            // Check-out needs a record from LoadData or from CheckInCommand.
                            // Without one, the exception reaches the catch and shows ID0135 plus
                            // "Cliente no disponible".
                            if (CheckInOutInfo == null)
                            {
                                throw new Exception("Cliente no disponible");
                            }
                            // With no position, the exit coordinates keep whatever the record
                            // already holds.
                            if (customerGpsPosition != null)
                            {
                                this.CheckInOutInfo.OutLatitude = customerGpsPosition.Latitude;
                                this.CheckInOutInfo.OutLongitude = customerGpsPosition.Longitude;
                            }

                            // The same record is saved again, now carrying the exit coordinates.
                            _customerCheckInOutRepository.SaveCheckInOut(this.CheckInOutInfo);
                            var message = _defaultRepository.GetSystemMessage("ID0134");
                            foreach (var item in message)
                            {
                                Dialogs.Alert(item.Description);
                            }

                            // Check-in is available again after a successful check-out.
                            this.EnableCheckIn = true;
                            try
                            {
                                Dialogs.ShowLoading();
                                var currentPage = App.NavReference.GetLastViewModel();
                                if (currentPage.GetType() == typeof(CustomersPageModel))
                                {
                                    (currentPage as CustomersPageModel).LoadData(true);
                                }
                            }
                            catch { }
                            Dialogs.HideLoading();
                        }
                        catch (Exception ex)
                        {
                            AnalyticsService.TrackError(ex, GetKeyValuePairs("checkout"));
                            var dmessage = _defaultRepository.GetSystemMessage("ID0135");
                            foreach (var item in dmessage)
                            {
                                await Dialogs.AlertAsync(item.Description + ex.Message);
                            }
                        }
                    }

                };
                this.IsBusy = false;
            }));

        #endregion

        #endregion

        #region .. Private Methods ..

        /// <summary>
        /// Loads all customer sections. Any failure inside the try hides the loading dialog, alerts
        /// and returns before the rule flags, last event, labels and to-dos are set.
        /// </summary>
        private void LoadData(CustomerModel entry)
        {

            try
            {
                // CrmConfig must be loaded first: GetActions, LoadSections, LoadRCSection and the
                // flag query below all read it.
                this.CrmConfig = _defaultRepository.GetCrmRules();
                // Addresses and plans are requested with status "ACTV" only.
                var addressData = _customerRepository.GetCustomerAddresses(entry.ID, entry.CustomerType, "ACTV");
                var planData = _customerRepository.GetCustomerPlan(entry.ID, entry.CustomerType, "ACTV");
                // Phones are kept in the field so the action sheet built next and the phone
                // section share one list.
                this.phones = _customerRepository.GetCustomerPhones(entry.ID, entry.CustomerType);
                LoadActionSheetCfgPhones();

                var scheduleData = _customerRepository.GetCustomerSchedule(entry.ID, entry.CustomerType);
                var notesData = _customerRepository.GetCustomerNotes(entry.ID, entry.CustomerType);
                GetActions(SelectedItem.CustomerType);
                LoadSections();
                LoadParameterSection();
                LoadRCSection();
                AddressSection = new List<FieldValueModel>();
                if (addressData != null)
                {
                    foreach (var item in addressData)
                    {
                        // Value joins Line1, Line2 and Line3 with spaces and Colonia with a dash.
                        // Example: "L1", "L2", "L3", "C" gives "L1 L2 L3-C". Extra2 holds the
                        // principal flag.
                        AddressSection.Add(new FieldValueModel()
                        {
                            Field = item.TipoDescripcion,
                            Value = item.Line1 + " " + item.Line2 + " " + item.Line3 + "-" + item.Colonia,
                            Extra2 = item.EsPrincipal
                        });
                    }
                }
                // The rule value for this customer type chooses which plan text is used as the
                // field label.
                int PlanAddressValue = Global.Default.Sesion.GetRuleConfigValueFromMemory("127e2b1d-1198-4f62-99f3-a5c73588ac3d", entry.CustomerType).Value;
                PlanSection = new List<FieldValueModel>();
                if (addressData != null)
                {
                    foreach (var item in planData)
                    {
                        // Rule value 1 labels plan rows with Line1; any other value uses
                        // LineDescription2. Extra2 is true unless event_contact is null or "No";
                        // Extra3 carries PlanVirtualCall.
                        if (PlanAddressValue == 1)
                        {
                            PlanSection.Add(new FieldValueModel()
                            {
                                Field = item.Line1,
                                Value = item.Hora,
                                Extra2 = (item.event_contact == null ? 0 : (item.event_contact == "No" ? 0 : 1)) == 1 ? true : false,
                                Extra3 = item.PlanVirtualCall
                            });
                        }
                        else
                        {
                            PlanSection.Add(new FieldValueModel()
                            {
                                Field = item.LineDescription2,
                                Value = item.Hora,
                                Extra2 = (item.event_contact == null ? 0 : (item.event_contact == "No" ? 0 : 1)) == 1 ? true : false,
                                Extra3 = item.PlanVirtualCall
                            });
                        }



                    }
                }
                PhoneSection = new List<FieldValueModel>();
                if (phones != null)
                {
                    foreach (var item in phones)
                    {
                        // Each phone row carries its notes in Extra1.
                        PhoneSection.Add(new FieldValueModel()
                        {
                            Field = item.TipoDescripcion,
                            Value = item.Line1,
                            Extra1 = item.notes
                        });
                    }
                }
                ScheduleSection = new List<FieldValueModel>();
                if (scheduleData != null)
                {
                    foreach (var item in scheduleData)
                    {
                        // Schedule rows pair the full address line with the full schedule
                        // description.
                        ScheduleSection.Add(new FieldValueModel()
                        {
                            Field = item.FullAddressLine,
                            Value = item.FullDescriptionPrevio
                        });
                    }
                }
                NoteSection = new List<FieldValueModel>();
                if (notesData != null)
                {
                    foreach (var item in notesData)
                    {
                        // Example: type description "T" and date description "D" give the label "T
                        // D"; the note text is the value.
                        NoteSection.Add(new FieldValueModel()
                        {
                            Field = item.TDescription + " " + item.EventDateDescription2,
                            Value = item.Note
                        });
                    }
                }
                // SingleOrDefault throws when more than one address is flagged principal; that
                // exception lands in the catch below.
                var PrincipalAddress = addressData.Where((CustomerAddressModel s) => s.EsPrincipal == true).SingleOrDefault();
                if (PrincipalAddress != null)
                {
                    this.PrincipalAddress = PrincipalAddress;
                }
                // Visible general-data rows for this customer type (or all), for this sales force
                // (or none), in Sort order. Only the FLAG1 to FLAG10 fields are used from them.
                var CrmLblObj = CrmConfig.Where((CrmConfigModel s) => s.CrmType == Constants.CRM_FIELD && s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES && s.Visible == true).Where((CrmConfigModel s) => (s.CustomerType == SelectedItem.CustomerType || s.CustomerType == Constants.CUSTOMER_TYPE_ALL) && (s.SalesForceId == Global.Default.Sesion.SalesForceId || s.SalesForceId == null)).OrderBy((CrmConfigModel o) => o.Sort).ToList();
                FlagSection = new List<FieldValueModel>();
                // Each FLAGn field maps to the matching Flagn property; all other fields in these
                // rows are ignored here.
                foreach (var item in CrmLblObj)
                {
                    if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG1)
                    {
                        FlagSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Flag1
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG2)
                    {
                        FlagSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Flag2
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG3)
                    {
                        FlagSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Flag3
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG4)
                    {
                        FlagSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Flag4
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG5)
                    {
                        FlagSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Flag5
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG6)
                    {
                        FlagSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Flag6
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG7)
                    {
                        FlagSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Flag7
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG8)
                    {
                        FlagSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Flag8
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG9)
                    {
                        FlagSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Flag9
                        });
                    }
                    else if (item.CrmField == Constants.CRM_CUSTOMER_DETAIL_FLAG10)
                    {
                        FlagSection.Add(new FieldValueModel()
                        {
                            Field = item.Label,
                            Value = SelectedItem.Flag10
                        });
                    }
                }

                // An active check-in record disables check-in and becomes the record that
                // check-out completes.
                var inCustomer = _customerCheckInOutRepository.GetActiveInfo(SelectedItem.ID);
                if (inCustomer != null && inCustomer.Count > 0)
                {
                    this.EnableCheckIn = false;
                    this.CheckInOutInfo = inCustomer[0];
                }
                else
                {
                    this.EnableCheckIn = true;
                }
            }
            catch (Exception ex)
            {
                // Hides the loading dialog that Init opened; the success path below does not hide
                // it here.
                Dialogs.HideLoading();
                AnalyticsService.TrackError(ex, GetKeyValuePairs(""));
                Dialogs.Alert("Incidencia: " + ex.Message);
                return;
            }

            //Habilitar acciones de acuerdo a reglas de configuración----------
            CustomerEditingRule = Global.Default.Sesion.GetRuleConfigValueFromMemory("04201ce1-394d-4be2-9ca6-0576bf9137d9", SelectedItem.CustomerType);
            // Editing is enabled when the editing rule value is 0.
            EnableCustomerEdit = CustomerEditingRule.Value == 0;

            BRuleModel ExpressEventRule = Global.Default.Sesion.GetRuleConfigValueFromMemory("3dea656d-49ac-4153-9d39-49fdf0530e73", SelectedItem.CustomerType);
            // Express visits are enabled when the express rule value is 1.
            ExpressEvent = ExpressEventRule.Value == 1;

            BRuleModel InactiveCustomerRule = Global.Default.Sesion.GetRuleConfigValueFromMemory("9002499e-be81-4234-b7e8-60a8f7a5fa3d", SelectedItem.CustomerType);
            // Inactivation needs an ACTV customer and a rule value of 1.
            EnableCustomerInac = (SelectedItem.Status == "ACTV" && InactiveCustomerRule.Value == 1);

            #region ------Editing on Mobile Configuration--------
            // The reactivation rule is read only when inactivation is not offered, so the two
            // buttons are never both switched on here.
            if (!EnableCustomerInac)
            {
                BRuleModel EditCustomerInacRule = Global.Default.Sesion.GetRuleConfigValueFromMemory("967fcbe6-9ba3-461d-9e91-d6e1cc3fe3c0", SelectedItem.CustomerType);
                EnableCustomerACTV = (EditCustomerInacRule.Value == 1 && SelectedItem.Status == "INAC");
            }


            #endregion


            // Checkin ------------------
            var checkinConfig = Global.Default.Sesion.GetRuleConfigValueFromMemory("597aad79-64dc-4ab6-9d00-981098450615", SelectedItem.CustomerType).Value;
            // Checkinrule follows the rule alone; EnableCheck also needs an ACTV customer.
            this.Checkinrule = checkinConfig == 1;
            EnableCheck = checkinConfig == 1 && SelectedItem.Status == "ACTV";

            //Ultimo evento---------------
            try
            {
                // A failure here is tracked and leaves LastEvent at its earlier value; the rest of
                // the method still runs.
                var lastEvent = _eventRepository.GetLastEvent(entry.ID, Global.Default.Sesion.TerritoryID);
                if (lastEvent != null)
                {
                    DateTime? RegisterDateTime = _eventRepository.GetEventById(lastEvent.ID).RegisterDateTime;
                    if (RegisterDateTime.HasValue)
                    {
                        // The session date format plus 24-hour hours and minutes.
                        LastEvent = RegisterDateTime.Value.ToString(Global.Default.DateFormat + " HH:mm");
                    }
                    else
                    {
                        LastEvent = "-----";
                    }
                }
                else
                {
                    LastEvent = "-----";
                }
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Perfil cliente"));
            }

            // Sets the status on the to-do filter before Loadtodo runs at the end of this method.
            FilterSearchItem.Status = "ACTV";

            // Visible CUST/LBL rows for this sales force (or none) and customer type (or all).
            // When rows repeat a field, the last one in Sort order wins.
            var CrmLbAux = CrmConfig.Where((CrmConfigModel s) => s.CrmSection == "CUST" && s.CrmType == "LBL" && s.Visible == true && (s.SalesForceId == Global.Default.Sesion.SalesForceId || s.SalesForceId == null) && (s.CustomerType == SelectedItem.CustomerType || s.CustomerType == Constants.CUSTOMER_TYPE_ALL)).OrderBy((CrmConfigModel o) => o.Sort).ToList();
            foreach (var item in CrmLbAux)
            {
                if (item.CrmField == "PregUV")
                {
                    PrefUV = item.Label;

                }

                if (item.CrmField == "PreAUD")
                {
                    PrefAUD = item.Label;
                }

                if (item.CrmField == "PreESP")
                {
                    PrefESP = item.Label;

                }
                if (item.CrmField == "PregF")
                {
                    PrefFrec = item.Label;

                }
            }
            // Runs last, so the to-do list is loaded only after every other section has been
            // filled.
            this.Loadtodo();
        }

        private Command _DetalidCommand;
        /// <summary>
        /// Opens a popup event for this customer's address. The navigation is not awaited.
        /// </summary>
        public Command DetalidCommand =>
            _DetalidCommand ?? (_DetalidCommand = new Command(async () =>
            {
                // ID is the empty string and ProgramDate is null; only the address and customer
                // ids come from SelectedItem.
                EventModel _CustomerItem = new EventModel()
                {
                    ID = "",
                    AddressId=this.SelectedItem.AddressId,
                    CustomerID = this.SelectedItem.ID,
                    ProgramDate=null
                };

                NavService.NavigatePopup<EventIdDetalViewModel, EventModel>(_CustomerItem);
            }));
        #endregion

    }
}
