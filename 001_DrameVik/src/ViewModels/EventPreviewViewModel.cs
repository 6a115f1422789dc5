/*
 * Drives the preview screen for one event. Init loads the event, the customer's last event,
 * geolocation, territory and the CRM rule list. From these it fills bindable labels, visibility
 * flags, Rx lists, planned products, inventory and to-do items. CrmConfig is read once in Init and
 * shared by GetActions and the later label passes, so those must run after it is assigned. Action
 * buttons built by GetActions are handled in the SelectedActionItem setter, which dispatches on
 * the button code to navigation, alerts or the virtual-call flow. SaveCommand goes either to the
 * in-person reporting path or to ResendCommand, which polls the virtual-call service and resends,
 * launches or opens the finished-call editor.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using DrameVik.Models;
using Xamarin.Forms;
using static DrameVik.Global;
using DrameVik.Repositories;
using DrameVik.Services;
using System.Collections.Generic;
using DrameVik.Services.Enum;
using Xamarin.Essentials;
using Plugin.Connectivity;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Bindable state for the event preview page. Init receives the EventModel to show and must run
    /// before any command or action button is used, because they read SelectedItem, EventInfoItem
    /// and CrmConfig.
    /// </summary>
    public class EventPreviewViewModel : BaseViewModel<EventModel>
    {
        #region Items
        /// <summary>
        /// Backing field for SelectedItem. Init assigns it before LoadRxSection, GetActions and the
        /// CRM label loops, which all read CustomerID or CustomerType through it.
        /// </summary>
        private EventModel _entry;
        public EventModel SelectedItem
        {
            get => _entry;
            set
            {
                _entry = value;
                OnPropertyChanged("SelectedItem");
            }
        }
        #endregion

        #region labels
        string _LastInvLbl;
        /// <summary>
        /// Passed with the event ID to the inventory popup. Init fills it from the first matching
        /// last-inventory label rule, or with "N/A" when no rule gives a non-empty label.
        /// </summary>
        public string LastInvLbl
        {
            get => _LastInvLbl;
            set
            {
                _LastInvLbl = value;
                OnPropertyChanged("LastInvLbl");
            }
        }
        #endregion

        #region float
        string _FloatIcon;
        /// <summary>
        /// Raises a change only when the value differs. The constructor sets "r_icon.png", and Init
        /// switches it to "c_icon.png" when the check-in rule is on.
        /// </summary>
        public string FloatIcon
        {
            get => _FloatIcon;
            set
            {
                if (_FloatIcon != value)
                {
                    _FloatIcon = value;
                    OnPropertyChanged("FloatIcon");
                }
            }
        }
        #endregion

        #region Rx


        private List<EventRxChartsMarkets> _datafirsttable;
        /// <summary>
        /// Market rows loaded by LoadRxSection for the customer's second external ID. It is
        /// replaced only when the repository returns a list; on null the previous list, initially
        /// empty, stays bound.
        /// </summary>
        public List<EventRxChartsMarkets> datafirsttable
        {
            get => _datafirsttable;
            set
            {
                _datafirsttable = value;
                OnPropertyChanged("datafirsttable");
            }
        }

        private List<EventRxCharts> _datatest;
        /// <summary>
        /// Chart entries from GetEventRxCharts. It follows the same rule: a null result keeps the
        /// current list.
        /// </summary>
        public List<EventRxCharts> datatest
        {
            get => _datatest;
            set
            {
                _datatest = value;
                OnPropertyChanged("datatest");
            }
        }


        private List<EventRxTable> _datatable;
        /// <summary>
        /// Table rows from GetEventRxTables. A null result keeps the current list, so the view
        /// never binds to null after construction.
        /// </summary>
        public List<EventRxTable> datatable
        {
            get => _datatable;
            set
            {
                _datatable = value;
                OnPropertyChanged("datatable");
            }
        }
        #endregion

        #region Visibility Banderas
        bool _IsProces;
        public bool IsProces
        {
            get => _IsProces;
            set
            {
                // Init assigns Status == "PROG", so IsProces reads true only when the event is
                // PROG.
                _IsProces = value;
                OnPropertyChanged("IsProces");
            }
        }

        /// <summary>
        /// EventObj, LAStComm, LAStNot, Parrsug and LastInv start true in the constructor. Init
        /// lowers each one when an EVNT rule for that field and customer type is not visible.
        /// </summary>
        bool _EventObj;
        public bool EventObj
        {
            get => _EventObj;
            set
            {
                _EventObj = value;
                OnPropertyChanged("EventObj");
            }
        }

        bool _LastCOmm;
        public bool LAStComm
        {
            get => _LastCOmm;
            set
            {
                _LastCOmm = value;
                OnPropertyChanged("LAStComm");
            }
        }

        bool _LastNot;
        public bool LAStNot
        {
            get => _LastNot;
            set
            {
                _LastNot = value;
                OnPropertyChanged("LAStNot");
            }
        }

        bool _Parrsug;
        public bool Parrsug
        {
            get => _Parrsug;
            set
            {
                _Parrsug = value;
                OnPropertyChanged("Parrsug");
            }
        }

        bool _LastInv;
        public bool LastInv
        {
            get => _LastInv;
            set
            {
                _LastInv = value;
                OnPropertyChanged("LastInv");
            }
        }

        bool _IsVAP;
        /// <summary>
        /// True when the event type is "VAP". At the end of Init it decides whether VaplblVer is
        /// shown and whether VaplblText is looked up.
        /// </summary>
        public bool IsVAP
        {
            get => _IsVAP;
            set
            {
                _IsVAP = value;
                OnPropertyChanged("IsVAP");
            }
        }
        #endregion

        #region Contenido Preview
        /// <summary>
        /// PrefFP, PrefESP, PrefAUD, PrefUV and PrefFrec take the Label of visible FREVNT label
        /// rules whose CrmField is PregFP, PreESP, PreAUD, PregUV or PregF. PrefFrec is not set in
        /// the constructor, so it stays null unless a PregF rule matches.
        /// </summary>
        string _PrefFP;
        public string PrefFP
        {
            get => _PrefFP;
            set
            {
                _PrefFP = value;
                OnPropertyChanged("PrefFP");
            }
        }

        string _PrefESP;
        public string PrefESP
        {
            get => _PrefESP;
            set
            {
                _PrefESP = value;
                OnPropertyChanged("PrefESP");
            }
        }

        string _PrefAUD;
        public string PrefAUD
        {
            get => _PrefAUD;
            set
            {
                _PrefAUD = value;
                OnPropertyChanged("PrefAUD");
            }
        }

        string _PrefUV;
        public string PrefUV
        {
            get => _PrefUV;
            set
            {
                _PrefUV = value;
                OnPropertyChanged("PrefUV");
            }
        }

        string _PrefFrec;
        public string PrefFrec
        {
            get => _PrefFrec;
            set
            {
                _PrefFrec = value;
                OnPropertyChanged("PrefFrec");
            }
        }

        EventEntryModel _eventIfoItem;
        /// <summary>
        /// Holds the customer's last registered event entry, or a placeholder whose objective is
        /// "-----". It is not the previewed event. Its ID drives the comment, note and inventory
        /// lookups in Init and the inventory popup.
        /// </summary>
        public EventEntryModel EventInfoItem
        {
            get => _eventIfoItem;
            set
            {
                _eventIfoItem = value;
                OnPropertyChanged("EventInfoItem");
            }
        }

        /// <summary>
        /// Button list shown for the event. The setter is private so the instance never changes,
        /// and GetActions refreshes it with Clear and Add so bindings see the updates.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> AcctionBoton { get; private set; }

        ObservableCollection<UserCatalogInfo> _ListMarkets;
        /// <summary>
        /// Seeded in the constructor with one fixed "Markets" entry. LoadRxSection appends the
        /// customer's market catalog after it in catalog order.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> ListMarkets
        {
            get => _ListMarkets;
            set
            {
                _ListMarkets = value;
                OnPropertyChanged("ListMarkets");
            }
        }
        string _comev;
        /// <summary>
        /// Comments of the customer's last event. It is set only when that event has an ID;
        /// otherwise it keeps the constructor's empty string.
        /// </summary>
        public string Comev
        {
            get => _comev;
            set
            {
                _comev = value;
                OnPropertyChanged("Comev");
            }
        }

        #region ListaNuevo
        int _Hlv;
        /// <summary>
        /// Set in Init to 35 per planned product. For example, 4 products give 140 and an empty
        /// plan gives 0. The constructor value 35 stays only if Init stops before that step.
        /// </summary>
        public int Hlv
        {
            get => _Hlv;
            set
            {
                _Hlv = value;
                OnPropertyChanged("Hlv");
            }
        }

        string _lnote;
        /// <summary>
        /// Text of the first note returned for the customer in the session territory, or "---" when
        /// there are none. It keeps the constructor's empty string when the last event has no ID.
        /// </summary>
        public string Lnote
        {
            get => _lnote;
            set
            {
                _lnote = value;
                OnPropertyChanged("Lnote");
            }
        }

        bool _obvis;
        public bool Obvis
        {
            get => _obvis;
            set
            {
                _obvis = value;
                OnPropertyChanged("Obvis");
            }
        }

        bool _comvis;
        public bool Comvis
        {
            get => _comvis;
            set
            {
                _comvis = value;
                OnPropertyChanged("Comvis");
            }
        }

        bool _lnotvis;
        public bool Lnotvis
        {
            get => _lnotvis;
            set
            {
                _lnotvis = value;
                OnPropertyChanged("Lnotvis");
            }
        }

        bool _psugvis;
        public bool Psugvis
        {
            get => _psugvis;
            set
            {
                _psugvis = value;
                OnPropertyChanged("Psugvis");
            }
        }
        #endregion

        #region ContenidoPrevReports
        /// <summary>
        /// Can be written twice in Init. A visible EVNT "Titulo" rule sets it first, then a visible
        /// FREVNT "Titulo" label rule overwrites it, because that loop runs later.
        /// </summary>
        string _PrevTitulo;
        public string PrevTitulo
        {
            get => _PrevTitulo;
            set
            {
                _PrevTitulo = value;
                OnPropertyChanged("PrevTitulo");
            }
        }
        /// <summary>
        /// Set from a visible EVNT "PARRSU" rule, then possibly overwritten by a FREVNT "Parrilla"
        /// label rule in the later loop.
        /// </summary>
        string _PrevParrilla;
        public string PrevParrilla
        {
            get => _PrevParrilla;
            set
            {
                _PrevParrilla = value;
                OnPropertyChanged("PrevParrilla");
            }
        }
        /// <summary>
        /// Label of the visible EVNT "MAPS" rule. It is not set in the constructor, so it is null
        /// until such a rule matches.
        /// </summary>
        string _PrevMaps;
        public string PrevMaps
        {
            get => _PrevMaps;
            set
            {
                _PrevMaps = value;
                OnPropertyChanged("PrevMaps");
            }
        }
        /// <summary>
        /// Starts true. Init lowers it for a hidden MAPS rule and raises it again for a visible
        /// one, so the last MAPS rule in the list decides.
        /// </summary>
        bool _VisPrevMaps;
        public bool VisPrevMaps
        {
            get => _VisPrevMaps;
            set
            {
                _VisPrevMaps = value;
                OnPropertyChanged("VisPrevMaps");
            }
        }
        /// <summary>
        /// Label of the visible EVNT "RX" rule. Like PrevMaps, it is null until a rule supplies it.
        /// </summary>
        string _PrevRx;
        public string PrevRx
        {
            get => _PrevRx;
            set
            {
                _PrevRx = value;
                OnPropertyChanged("PrevRx");
            }
        }
        bool _VisRx;
        public bool VisPRx
        {
            get => _VisRx;
            set
            {
                _VisRx = value;
                OnPropertyChanged("VisPRx");
            }
        }
        /// <summary>
        /// Shown only for VAP events. VaplblText then takes the Label of the last visible
        /// "LblBoton" rule by Sort from the FREVNT or EVREG sections.
        /// </summary>
        bool _VaplblVer;
        public bool VaplblVer
        {
            get => _VaplblVer;
            set
            {
                _VaplblVer = value;
                OnPropertyChanged("VaplblVer");
            }
        }
        string _VaplblText;
        public string VaplblText
        {
            get => _VaplblText;
            set
            {
                _VaplblText = value;
                OnPropertyChanged("VaplblText");
            }
        }
        #endregion
        #endregion
        #region ContenidoReportes
        /// <summary>
        /// Label of a visible FREVNT "Reagendar" label rule for this customer type and sales force.
        /// </summary>
        string _PrevReagendar;
        public string PrevReagendar
        {
            get => _PrevReagendar;
            set
            {
                _PrevReagendar = value;
                OnPropertyChanged("PrevReagendar");
            }
        }

        /// <summary>
        /// Init replaces this with a new collection, rather than clearing it, so the setter raises
        /// a change. It holds one FieldValueModel per planned product, with the product name as
        /// Field and an empty Value.
        /// </summary>
        ObservableCollection<FieldValueModel> _EventProductCollection;
        public ObservableCollection<FieldValueModel> EventProductCollection
        {
            get => _EventProductCollection;
            set
            {
                _EventProductCollection = value;
                OnPropertyChanged("EventProductCollection");
            }
        }
        #endregion
        /// <summary>
        /// Filter passed to the to-do repository. Init sets Status to "ACTV", and Loadtodo adds
        /// Desc = true and the customer ID before querying.
        /// </summary>
        public ToDoModel FilterSearchItem { get; set; }
        /// <summary>
        /// Filled by Loadtodo. Action CD06 opens a preview only when it holds exactly one item.
        /// </summary>
        public List<ToDoModel> ToDo { get; set; }

        int _MessageRule;
        public int Messagerule
        {
            get => _MessageRule;
            set
            {
                _MessageRule = value;
            }
        }
        bool _Checkinrule;
        /// <summary>
        /// True when the check-in business rule value is 1. It picks the start label and icon in
        /// Init, and makes ExecuteSaveCommand record GPS check-in coordinates before navigating.
        /// </summary>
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
        /// Sort order passed to GetToDoList together with FilterSearchItem.
        /// </summary>
        ToDoSortEnum Sort { get; set; } = ToDoSortEnum.StartDate;


        VisitaModel SelectedItem2 = new VisitaModel();

        /// <summary>
        /// One-shot gate for the Scheduled branch of ResendCommand. ExecuteVirtualCommand and
        /// CheckVirtualEvent set it false before executing the command. That run skips PostEvent
        /// and sets it back to true, so only a later direct run resends the invitation.
        /// </summary>
        bool ResendAvailable = true;

        private readonly IEventRepository _eventRepository;
        private readonly ICustomerRepository _customerRepository;
        private readonly ISampleRepository _sampleRepository;
        private readonly IDefaultRepository _defaultRepository;
        private readonly IVirtualCallRepository _virtualCallRepository;
        private readonly ICustomerRxRepository _customerRxRepository;
        private readonly ITodoRepository _todoRepository;

        /// <summary>
        /// Stores the repositories and gives most bindable strings an empty value and flags their
        /// defaults, so the page can bind before Init completes.
        /// </summary>
        public EventPreviewViewModel(
              INavService navService,
              IAnalyticsService analyticsService,
              IEventRepository eventRepository,
              ICustomerRepository customerRepository,
              ISampleRepository sampleRepository,
              IDefaultRepository defaultRepository,
              IVirtualCallRepository virtualCallRepository,
              ITodoRepository todoRepository,
              ICustomerRxRepository customerRxRepository) : base(navService, analyticsService)
        {
            _eventRepository = eventRepository;
            _customerRepository = customerRepository;
            _sampleRepository = sampleRepository;
            _defaultRepository = defaultRepository;
            _virtualCallRepository = virtualCallRepository;
            _todoRepository = todoRepository;
            _customerRxRepository = customerRxRepository;
            _eventIfoItem = new EventEntryModel();
            // Default.isbusyAction is a global flag. It is cleared here and again by several
            // action branches.
            Default.isbusyAction = false;
            AcctionBoton = new ObservableCollection<UserCatalogInfo>();
            EventProductCollection = new ObservableCollection<FieldValueModel>();
            Lnote = "";
            Comev = "";
            PrefFP = "";
            PrefUV = "";
            PrefAUD = "";
            PrefESP = "";
            PrevTitulo = "";
            PrevParrilla = "";
            VisPrevMaps = true;
            VisPRx = true;
            VaplblVer = false;
            VaplblText = "";
            PrevReagendar = "";
            FloatIcon = "r_icon.png";
            LastInvLbl = "";
            Hlv = 35;
            IsProces = true;
            IsVAP = false;
            Checkinrule = false;
            FilterSearchItem = new ToDoModel();
            ToDo = new List<ToDoModel>();
            EventObj = true;
            LAStComm = true;
            LAStNot = true;
            Parrsug = true;
            LastInv = true;
            datatest = new List<EventRxCharts>();
            datafirsttable = new List<EventRxChartsMarkets>();
            datatable = new List<EventRxTable>();
            #region ListMarkets
            // The fixed first entry is always present; LoadRxSection only appends after it.
            ListMarkets = new ObservableCollection<UserCatalogInfo>();
            ListMarkets.Add(
                new UserCatalogInfo
                {
                    Description = "Suma de Rx Mdo Mat Jun-21",
                    Code = "Markets"
                }
                );
            #endregion
        }
        /// <summary>
        /// Resolves the customer's second external ID and uses it as the key for the market
        /// catalog, chart markets, tables and charts. It needs SelectedItem set; Init calls it
        /// right after assigning it.
        /// </summary>
        public void LoadRxSection()
        {
            var External2 = _customerRepository.GetCustomerExternalId2(SelectedItem.CustomerID);
            var lMarket = _customerRxRepository.GetMarketRxCatalog(External2);
            // Catalog markets are appended after the seeded entry, keeping the order the
            // repository returns.
            if (lMarket.Count > 0)
            {
                foreach (var market in lMarket)
                {
                    ListMarkets.Add(market);
                }
            }

            var listMarkets = _customerRxRepository.GetEventRxChartsMarkets(External2);
            // A null result keeps the existing list, so the bound view keeps its last data instead
            // of receiving null.
            datafirsttable = listMarkets != null ? listMarkets : datafirsttable;

            var listtable = _customerRxRepository.GetEventRxTables(External2);
            datatable = listtable != null ? listtable : datatable;

            var listCharts = _customerRxRepository.GetEventRxCharts(External2);
            datatest = listCharts != null ? listCharts : datatest;
        }




        /// <summary>
        /// Builds the action buttons from CrmConfig. It keeps visible EVNT "ACBTN" rules whose
        /// SalesForceId matches the session or is null, and whose CustomerType matches the event's
        /// or is "ALL", ordered by Sort. Each known CrmField maps to a fixed code and image, and
        /// unknown fields add nothing. For example, PRESC with Sort 1 and PROFIL with Sort 2 give
        /// CD03 then CD01. CrmConfig must be loaded first, as Init does.
        /// </summary>
        public void GetActions()
        {
            //  botones
            var ctype = SelectedItem.CustomerType;

            var r = CrmConfig.Where(s => s.CrmSection == "EVNT" && s.CrmType == "ACBTN" && s.Visible == true && (
                // general OK
                (s.SalesForceId == Default.Sesion.SalesForceId || s.SalesForceId == null) &&
                ((s.CustomerType == ctype) || (s.CustomerType == "ALL"))
                )).OrderBy(o => o.Sort).ToList();

            var botReturn = new List<UserCatalogInfo>();

            // Each rule has one CrmField, so at most one button per rule. Two rules with the same
            // field add that button twice.
            foreach (var item in r)
            {
                if (item.CrmField == "PROFIL")
                {
                    botReturn.Add(new UserCatalogInfo() { Code = "CD01", Description = "profile2.png" });
                }
                if (item.CrmField == "HISTNT")
                {
                    botReturn.Add(new UserCatalogInfo() { Code = "CD02", Description = "hn.png" });
                }
                if (item.CrmField == "PRESC")
                {
                    botReturn.Add(new UserCatalogInfo() { Code = "CD03", Description = "rx1.png" });
                }
                if (item.CrmField == "NVISIT")
                {
                    botReturn.Add(new UserCatalogInfo() { Code = "CD04", Description = "nvis.png" });
                }
                if (item.CrmField == "ENCUE")
                {
                    botReturn.Add(new UserCatalogInfo() { Code = "CD05", Description = "Encuesta.png" });
                }

                if (item.CrmField == "TAREAS")
                {
                    botReturn.Add(new UserCatalogInfo() { Code = "CD06", Description = "Tareas2.png" });
                }
                if (item.CrmField == "SALES")
                {
                    botReturn.Add(new UserCatalogInfo() { Code = "CD07", Description = "Ventas1.png" });
                }
                if (item.CrmField == "LINKS")
                {
                    botReturn.Add(new UserCatalogInfo() { Code = "CD08", Description = "Links.png" });
                }


                if (item.CrmField == "VCALL")
                {
                    botReturn.Add(new UserCatalogInfo() { Code = "CD09", Description = "VC.png" });
                }
            }
            // Clearing and refilling the same collection lets a repeated Init rebuild the buttons
            // without keeping the old ones.
            AcctionBoton.Clear();
            foreach (var r1 in botReturn)
            {
                AcctionBoton.Add(r1);
            }
        }
        /// <summary>
        /// Loaded once per Init from GetCrmRules. GetActions and every label lookup filter this
        /// list, so it is null until Init runs.
        /// </summary>
        public List<CrmConfigModel> CrmConfig { get; set; }
        /// <summary>
        /// Loads everything the preview shows, in an order the later steps depend on. It sets event
        /// flags, loads the last event and the CRM rules, assigns SelectedItem, loads Rx data and
        /// buttons, then comments, products, inventory, check-in mode, virtual-call state, to-dos
        /// and labels. Action CD09 runs it again after changing the event type, to refresh the
        /// page.
        /// </summary>
        public override async Task Init(EventModel entry)
        {

            IsProces = entry.Status.ToString() == "PROG";
            IsVAP = entry.EventType == "VAP";

            // Decides which branch SaveCommand takes. It is true for "VIRT" events and for "VAP"
            // events registered as "VIRT".
            VirtualCallEvent = (entry.EventType == "VIRT" || (entry.EventType == "VAP" && entry.ERegisterType == "VIRT"));
            // Fetches the customer's latest event in the session territory. When there is none, a
            // placeholder with objective "-----" and no ID is used, which later sends the comment
            // block to its "----" branch.
            var dd = _eventRepository.GetLastEvent(entry.CustomerID, Default.Sesion.TerritoryID);
            if (dd != null)
            {
                entry.EventEntry = _eventRepository.GetEventById(dd.ID);
            }
            else
            {
                entry.EventEntry = new EventEntryModel() { ObjectiveDescription = "-----" };
            }

            // Copies the customer's coordinates onto the last-event entry, using 0 for a missing
            // latitude or longitude. Without a geolocation record the entry's coordinates are left
            // untouched.
            var geo = _customerRepository.GetCustomerGeolocationById(entry.CustomerID);
            if (geo != null)
            {
                entry.EventEntry.CustomerLatitude = geo.Latitude.GetValueOrDefault(0);
                entry.EventEntry.CustomerLongitude = geo.Longitude.GetValueOrDefault(0);
            }
            // Territory data is read now but applied after SelectedItem is assigned. Its
            // PromoSpecialty feeds the planned products and SetVirtualCallInfo.
            var territory = _customerRepository.GetCustomerTerritoryByIdCustomer(entry.CustomerID);

            CrmConfig = _defaultRepository.GetCrmRules();
            // Selects EVNT rules for the eight preview fields and this customer type, without a
            // sales-force or Visible filter. Rules are applied in list order, so a later rule for
            // the same field overrides an earlier one. For example, a visible PARRSU rule followed
            // by a hidden one leaves Parrsug false, but PrevParrilla keeps the first label.
            var r = CrmConfig.Where(s => (s.CrmField == "LSTINV" || s.CrmField == "PARRSU" || s.CrmField == "LSTNOT" || s.CrmField == "COMBEF" || s.CrmField == "OBJVIS" || s.CrmField == "Titulo" || s.CrmField == "MAPS" || s.CrmField == "RX") && s.CrmSection == "EVNT"
                && (s.CustomerType == entry.CustomerType || s.CustomerType == "ALL")).ToList();
            if (r != null)
            {
                foreach (var item in r)
                {
                    // Any Visible value other than true counts as hidden. EventObj, LAStComm,
                    // LAStNot and LastInv are only ever lowered here; Init never sets them back to
                    // true.
                    if (item.CrmField == "OBJVIS" && item.Visible != true)
                        EventObj = false;
                    if (item.CrmField == "COMBEF" && item.Visible != true)
                        LAStComm = false;
                    if (item.CrmField == "LSTNOT" && item.Visible != true)
                        LAStNot = false;
                    if (item.CrmField == "PARRSU" && item.Visible != true)
                        Parrsug = false;
                    if (item.CrmField == "LSTINV" && item.Visible != true)
                        LastInv = false;
                    if (item.CrmField == "MAPS" && item.Visible != true)
                        VisPrevMaps = false;
                    if (item.CrmField == "RX" && item.Visible != true)
                        VisPRx = false;

                    if (item.CrmField == "Titulo" && item.Visible == true)
                        PrevTitulo = item.Label;
                    if (item.CrmField == "PARRSU" && item.Visible == true)
                    {
                        PrevParrilla = item.Label;
                        // Assigning Visible raises Parrsug again when a visible PARRSU rule
                        // follows a hidden one.
                        Parrsug = item.Visible;
                    }
                    if (item.CrmField == "MAPS" && item.Visible == true)
                    {
                        PrevMaps = item.Label;
                        VisPrevMaps = item.Visible;
                    }
                    if (item.CrmField == "RX" && item.Visible == true)
                    {
                        PrevRx = item.Label;
                        VisPRx = item.Visible;
                    }
                }
            }

            // Must come before LoadRxSection and GetActions, which read the customer ID and type
            // through SelectedItem.
            SelectedItem = entry;

            LoadRxSection();


            // PromotionalSpecitalty is needed by GetEventPlanProduct below and by the promotional
            // and survey lookups in SetVirtualCallInfo.
            SelectedItem.PromotionalSpecitalty = territory.PromoSpecialty;
            EventInfoItem = entry.EventEntry;

            GetActions();

            // The visit number selects which planned products GetEventPlanProduct returns.
            SelectedItem.NumVisit = _eventRepository.GetEventNumVisit(SelectedItem.ID);

            if (EventInfoItem != null)
            {
                if (EventInfoItem.RegisterDateTime != null)
                {

                    // Default.DateFormat is extended with hour and minute. When the last event has
                    // no register date, the previous LastEventDatetime value stays.
                    LastEventDatetime = ((DateTime)EventInfoItem.RegisterDateTime).ToString(Default.DateFormat + " HH:mm");
                }
            }
            // Any exception in the comment, note or product steps is dropped here, and whatever
            // was already assigned stays. For example, comments may be set while the product
            // collection stays empty.
            try
            {
                // The placeholder entry has no ID, so events without a previous visit take the
                // else branch.
                if (EventInfoItem != null && !string.IsNullOrEmpty(EventInfoItem.ID))
                {
                    var evento = _eventRepository.GetEventModelById(EventInfoItem.ID);
                    EventInfoItem.CommentDescription = evento.Comments;
                    EventInfoItem.ObjectiveDescription = evento.Objective;
                    Comev = evento.Comments;
                    var noteList = _eventRepository.GetEventNotesByCustomer(SelectedItem.CustomerID, Default.Sesion.TerritoryID);
                    if (noteList != null && noteList.Count > 0)
                    {
                        // Only the first note the repository returns is shown.
                        var onenote = noteList[0];
                        EventInfoItem.OneNoteDescription = onenote.Note;
                        Lnote = onenote.Note;
                    }
                    else
                    {
                        EventInfoItem.OneNoteDescription = "---";
                        Lnote = "---";
                    }
                }
                else
                {
                    // Comev and Lnote are not touched here and keep their constructor values.
                    EventInfoItem.CommentDescription = "----";
                    EventInfoItem.ObjectiveDescription = "----";
                    EventInfoItem.OneNoteDescription = "----";

                }

                EventProductCollection = new ObservableCollection<FieldValueModel>();
                // If the session CycleID has no value, reading Value throws, and the catch below
                // leaves the product list empty.
                var plannedProducts = _eventRepository.GetEventPlanProduct(SelectedItem.CustomerType, SelectedItem.PromotionalSpecitalty,
                                                                                Default.Sesion.CycleID.Value, "PROM", SelectedItem.NumVisit);
                Hlv = 35 * plannedProducts.Count();
                foreach (var item in plannedProducts)
                {
                    EventProductCollection.Add(new FieldValueModel() { Field = item.ProductName, Value = "" });
                }
            }
            catch
            { }

            try
            {
                // Both cycle boundaries are inclusive, so an event programmed on the cycle's start
                // or end date is editable. Any exception sets it not editable.
                if (entry.ProgramDate >= Default.Sesion.CycleStartDate && entry.ProgramDate <= Default.Sesion.CycleEndDate)
                    IsEditable = true;
                else
                    IsEditable = false;
            }
            catch
            {
                IsEditable = false;
            }
            EventInventoryCollection = new ObservableCollection<EventInventoryModel>();
            // Inventory is looked up by the last event's ID and the customer. InventoryCommand
            // later checks this collection's Count to choose between an alert and the popup.
            var eventInventory = _eventRepository.GetEventInventory(EventInfoItem.ID, SelectedItem.CustomerID);
            EventInventoryCollection.Clear();
            foreach (var items in eventInventory)
            {
                EventInventoryCollection.Add(items);
            }

            //Checkin
            BRuleModel RulesCheckIn = Default.Sesion.GetRuleConfigValueFromMemory("0cac2fb7-3ff6-4371-831a-275a7d04ed8c", SelectedItem.CustomerType);
            // A rule value of 1 switches the start action to "Check-In" with the c_icon image. Any
            // other value keeps the "Reportar" label.
            Checkinrule = RulesCheckIn.Value == 1;
            if (!Checkinrule)
            {
                LabelEventStart = "Reportar";
            }
            else
            {
                LabelEventStart = "Check-In";
                FloatIcon = "c_icon.png";
            }

            // With virtual calls enabled, CheckVirtualEvent may execute ResendCommand immediately,
            // before the rest of Init finishes.
            if (Default.Sesion.EnableVirtualCall)
            {
                CheckVirtualEvent();
            }


            // Loadtodo opens a loading dialog and does not close it; the HideLoading call further
            // down closes it.
            FilterSearchItem.Status = "ACTV";
            Loadtodo();

            // Visible FREVNT label rules for this sales force and customer type, ordered by Sort.
            // When several match one field, the one with the highest Sort is assigned last and
            // wins.
            foreach (var item in CrmConfig.Where(s => s.CrmSection == "FREVNT" && s.CrmType == "LBL" && (
                // general OK
                (s.SalesForceId == Default.Sesion.SalesForceId || s.SalesForceId == null) &&
                ((s.CustomerType == SelectedItem.CustomerType) || (s.CustomerType == "ALL")))
                && (s.Visible == true)).OrderBy(o => o.Sort).ToList())
            {
                if (item.CrmField == "PregUV")
                    PrefUV = item.Label;
                if (item.CrmField == "PreAUD")
                    PrefAUD = item.Label;
                if (item.CrmField == "PreESP")
                    PrefESP = item.Label;
                if (item.CrmField == "PregFP")
                    PrefFP = item.Label;
                if (item.CrmField == "PregF")
                    PrefFrec = item.Label;
                if (item.CrmField == "Titulo")
                    PrevTitulo = item.Label;
                if (item.CrmField == "Parrilla")
                    PrevParrilla = item.Label;
                if (item.CrmField == "Reagendar")
                    PrevReagendar = item.Label;
            }


            // Takes the first matching last-inventory label rule, regardless of Visible. A rule
            // with a null SalesForceId matches any session. Take(1) before SingleOrDefault means
            // several matches never throw.
            var value = CrmConfig.Where(s => s.CrmSection == Constants.CRM_EVENT && s.CrmField == Constants.CRM_LAST_INVENTORY_LBL
                && s.CrmType == Constants.CRM_TYPE_LBL
                && (s.CustomerType == "ALL" || s.CustomerType == SelectedItem.CustomerType)
                && (s.SalesForceId != null ? s.SalesForceId == Default.Sesion.SalesForceId : true))
                .Take(1).Select(s => s.Label).SingleOrDefault();

            LastInvLbl = string.IsNullOrEmpty(value) ? "N/A" : value;

            // Closes the loading dialog that Loadtodo opened.
            Dialogs.HideLoading();
            //Indica si es un evento tipo visita ausente (VAP)
            //en este caso se muestra el botón de ejecutar el evento pero se cambia la descripción

            if (IsVAP)
            {
                VaplblVer = true;
                // Looks in both FREVNT and EVREG, label or field rules. The last "LblBoton" by
                // Sort supplies the VAP button text.
                foreach (var item in CrmConfig.Where(s => (s.CrmSection == "FREVNT" || s.CrmSection == "EVREG") &&
                (s.CrmType == "LBL" || s.CrmType == "FILD") &&
                (s.Visible == true) &&
                (
                // general OK
                (s.SalesForceId == Default.Sesion.SalesForceId || s.SalesForceId == null) &&
                ((s.CustomerType == SelectedItem.CustomerType) || (s.CustomerType == "ALL")))
                ).OrderBy(o => o.Sort).ToList())
                {
                    if (item.CrmField == "LblBoton")
                        VaplblText = item.Label;
                }
            }
            else
            {
                VaplblVer = false;
            }
        }
        /// <summary>
        /// Refreshes the previous page only when its view model is exactly EventListViewModel. Any
        /// other type is left alone.
        /// </summary>
        private void ReloadList()
        {
            var prevVM = App.NavReference.GetLastViewModel();
            if (prevVM.GetType().Equals(typeof(EventListViewModel)))
            {
                ((EventListViewModel)prevVM).LoadData();
            }
        }
        public void Loadtodo()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            Dialogs.ShowLoading("Cargando Información", MaskType.Clear);

            try
            {
                FilterSearchItem.Desc = true;
                FilterSearchItem.CustomerId = SelectedItem.CustomerID;
                foreach (ToDoModel item in _todoRepository.GetToDoList(FilterSearchItem, Sort))
                {
                    ToDo.Add(item);
                }
            }
            catch (Exception er)
            {
                Dialogs.Alert("Incidencia:" + er.Message);
            }
            IsBusy = false;
        }

        #region SaveCommand
        /// <summary>
        /// Created once and reused. Virtual events go to ExecuteVirtualCommand, which is not
        /// awaited; the rest go through the reporting checks in ExecuteSaveCommand.
        /// </summary>
        Command _saveCommand;
        public Command SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new Command(async () =>
                {
                    if (VirtualCallEvent)
                    {
                        ExecuteVirtualCommand();
                    }
                    else
                    {
                        await ExecuteSaveCommand();
                    }
                }, CanSave));
            }
        }
        /// <summary>
        /// Runs the gates before any side effect: sync confirmation, then sample receipt, then
        /// clearing the sleep session object. A refusal from either gate leaves nothing recorded. A
        /// failure to clear the session is only tracked and does not stop the flow.
        /// </summary>
        private async Task ExecuteSaveCommand()
        {
            if (SelectedItem == null)
                return;

            if (await AskForSyncInfo() == false)
            {
                return;
            };

            if (await AskForSampleReceipt() == false)
            {
                return;
            }

            try
            { ((App)App.Current).CleanSleepSessionObject(); }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, GetKeyValuePairs("borrar sesion"));
            }

            if (Checkinrule)
            {
                try
                {
                    // With check-in enabled, the last known location is saved as the event's
                    // check-in. A missing location or a save error is tracked, and navigation to
                    // the edit page still happens.
                    Services.Coordinates gps = await App.GetLastKnowLocation();
                    if (gps != null)
                    {
                        EventCheckInOutModel checkin = new EventCheckInOutModel();
                        checkin.InLatitude = gps.Latitude;
                        checkin.InLongitude = gps.Longitude;
                        _eventRepository.SaveCheckInOut(SelectedItem.ID, checkin);
                    }
                    else
                    {
                        AnalyticsService.TrackError(new Exception("Sin gps"), GetKeyValuePairs("event check in"));
                    }
                }
                catch (Exception ec)
                {
                    AnalyticsService.TrackError(ec, GetKeyValuePairs("event check in"));
                }
            }

            await NavService.NavigateTo<EventEditViewModel, EventModel>(SelectedItem);
        }

        /// <summary>
        /// Shows the popup and lowers ResendAvailable. The ResendCommand run that follows therefore
        /// only checks the call status and does not repost a scheduled invitation.
        /// </summary>
        private void ExecuteVirtualCommand()
        {
            DisplayPopup = true;
            ResendAvailable = false;
            ResendCommand.Execute(null);
        }

        /// <summary>
        /// Always true, so every command built with it stays enabled.
        /// </summary>
        private bool CanSave()
        {
            return true;
        }
        #endregion

        #region HistNotCommand
        Command _histNotCommand;
        [Obsolete("este comando fue migrado a la seleccion de la lista de opciones")]
        public Command HistNotCommand
        {
            get
            {
                return _histNotCommand ?? (_histNotCommand = new Command(async () =>
                {
                    await ExecuteHistNot();
                }, CanSave));
            }
        }

        /// <summary>
        /// Does nothing when the customer ID is empty. Otherwise it copies the customer's territory
        /// notes into an observable collection for the popup, as action CD02 does.
        /// </summary>
        private async Task ExecuteHistNot()
        {
            if (!string.IsNullOrEmpty(SelectedItem.CustomerID))
            {
                var result = _eventRepository.GetEventNotesByCustomer(SelectedItem.CustomerID, Default.Sesion.TerritoryID);
                var noteList = new ObservableCollection<EventNoteModel>();
                foreach (var item in result)
                {
                    noteList.Add(item);
                }
                await NavService.NavigatePopup<EventNotesListViewModel, ObservableCollection<EventNoteModel>>(noteList);
            }
        }
        #endregion

        #region InfoRxCommand
        Command _infoRxCommand;
        [Obsolete("este comando fue migrado a la seleccion de la lista de opciones")]
        public Command InfoRxCommand
        {
            get
            {
                return _infoRxCommand ?? (_infoRxCommand = new Command(async () =>
                {
                    await ExecuteInfoRx();
                }, CanSave));
            }
        }
        /// <summary>
        /// The popup gets its customer through the session's SelectedCustomerId, not through the
        /// empty collection passed as its parameter.
        /// </summary>
        private async Task ExecuteInfoRx()
        {
            Default.Sesion.SelectedCustomerId = SelectedItem.CustomerID;
            await NavService.NavigatePopup<CustomerRxViewModel, ObservableCollection<CustomerRxModel>>(new ObservableCollection<CustomerRxModel>());
        }

        #endregion

        #region NvisCommand
        Command _NvisCommand;
        [Obsolete("este comando fue migrado a la seleccion de la lista de opciones")]
        public Command NvisCommand
        {
            get
            {
                return _NvisCommand ?? (_NvisCommand = new Command(async () =>
                {
                    await ExecuteNvisCommand();
                }, CanSave));
            }
        }
        private async Task ExecuteNvisCommand()
        {
            await NavService.NavigateTo<EventNonVisitedViewModel, EventModel>(SelectedItem);
        }
        #endregion
        #region ScheduleCommand
        /// <summary>
        /// Contact events get the ID0069 messages and progress events the ID0070 messages; any
        /// other event opens the schedule page. ContactEvent is checked first. Each returned
        /// message is shown in turn, so an empty message list gives no feedback.
        /// </summary>
        Command _ScheduleCommand;
        public Command ScheduleCommand
        {
            get
            {
                return _ScheduleCommand ?? (_ScheduleCommand = new Command(async () =>
                {
                    if (SelectedItem.ContactEvent)
                    {
                        var msg = _defaultRepository.GetSystemMessage("ID0069");
                        foreach (var item in msg)
                        {
                            await Dialogs.AlertAsync(item.Description, "Información");
                        }
                    }
                    else if (SelectedItem.ProgressEvent)
                    {
                        var msg = _defaultRepository.GetSystemMessage("ID0070");
                        foreach (var item in msg)
                        {
                            await Dialogs.AlertAsync(item.Description, "Información");
                        }
                    }
                    else
                    {
                        await NavService.NavigateTo<EventScheduleViewModel, EventModel>(SelectedItem);
                    }
                }));
            }
        }
        #endregion

        #region InventoryCommand
        /// <summary>
        /// Init replaces this collection on each run and fills it with the last event's inventory.
        /// </summary>
        public ObservableCollection<EventInventoryModel> EventInventoryCollection
        {
            get;
            private set;
        }
        Command _InventoryCommand;
        /// <summary>
        /// With no inventory, shows the ID0071 messages and stops. Otherwise it stores the customer
        /// ID, event ID and customer type in global state before opening the read-only inventory
        /// popup with the event ID and LastInvLbl.
        /// </summary>
        public Command InventoryCommand
        {
            get
            {
                return _InventoryCommand ?? (_InventoryCommand = new Command(async () =>
                {
                    if (EventInventoryCollection.Count == 0)
                    {
                        var msg = _defaultRepository.GetSystemMessage("ID0071");
                        foreach (var item in msg)
                        {
                            await Dialogs.AlertAsync(item.Description, "Información");
                        }

                        return;
                    }

                    Default.Sesion.SelectedCustomerId = SelectedItem.CustomerID;
                    Default.Sesion.SelectedEventId = EventInfoItem.ID;
                    Default.CustomerType = SelectedItem.CustomerType;
                    await NavService.NavigatePopup<InventoryReadViewModel, string, string>(EventInfoItem.ID, LastInvLbl);
                }));
            }
        }
        #endregion

        #region CustomerCommand
        Command _CustomerCommand;
        [Obsolete("este comando fue migrado a la seleccion de la lista de opciones")]
        public Command CustomerCommand
        {
            get
            {
                // IsBusy covers only the synchronous customer lookup and is cleared before the
                // navigation is awaited.
                return _CustomerCommand ?? (_CustomerCommand = new Command(async () =>
                {
                    if (IsBusy)
                        return;

                    IsBusy = true;
                    var customer = _customerRepository.GetCustomerbyID(SelectedItem.CustomerID);
                    IsBusy = false;
                    await NavService.NavigateTo<CustomerDetailViewModel, CustomerModel>(customer);
                }));
            }
        }
        #endregion

        #region LabelEventStart
        string _LabelEventStart;
        public string LabelEventStart
        {
            get => _LabelEventStart;
            set
            {
                if (_LabelEventStart != value)
                {
                    _LabelEventStart = value;
                    OnPropertyChanged("LabelEventStart");
                }
            }
        }
        #endregion


        #region Recepcion de muestras
        /// <summary>
        /// Holds the last ID0072 description after its placeholder is filled. Only that one text is
        /// shown.
        /// </summary>
        private string Mensaje { get; set; }

        /// <summary>
        /// Returns false when sample receipt is enforced (days &gt; 0) and the first pending
        /// shipment has been waiting strictly longer than the allowed days. For example, with 5
        /// allowed days, 7 days pending blocks the report and 5 days does not. "{0}" in the message
        /// becomes the day count.
        /// </summary>
        private async Task<bool> AskForSampleReceipt()
        {
            bool result = true;
            int days = Default.Sesion.DayNumbersToReceiptSamples;
            if (days > 0)
            {
                //verifique si hay muestras pendientes de recibir
                var samples = _sampleRepository.GetList("PEND");
                if (samples.Count > 0)
                {
                    var shipping = samples[0];
                    // The time of day of ShipmentDate counts. A shipment at 18:00 seven calendar
                    // days ago gives 6 days and some hours, so Days is 6.
                    var pendingDays = DateTime.Now.Date - shipping.ShipmentDate;
                    if (pendingDays.Days > days)
                    {
                        var list = _defaultRepository.GetSystemMessage("ID0072");
                        foreach (var item in list)
                        {
                            Mensaje = item.Description.Replace("{0}", pendingDays.Days.ToString());
                        }
                        await Dialogs.AlertAsync(Mensaje);
                        result = false;
                    }
                }
            }
            return result;
        }
        #endregion

        #region ActionBoxItems
        /// <summary>
        /// Selecting a button runs its action. Each branch resets the backing field to null without
        /// raising a change, so picking the same button again counts as a new value. A later null
        /// written by the view then matches and does nothing. Navigation calls are not awaited,
        /// because the setter is synchronous.
        /// </summary>
        UserCatalogInfo _SelectedActionItem;
        public UserCatalogInfo SelectedActionItem
        {
            get => _SelectedActionItem;
            set
            {
                if (_SelectedActionItem != value)
                {
                    _SelectedActionItem = value;
                    // While busy the selection is stored but not acted on, and the field is not
                    // reset on this path.
                    if (IsBusy)
                        return;

                    IsBusy = true;
                    switch (_SelectedActionItem.Code)
                    {
                        case "CD01":

                            var customer = _customerRepository.GetCustomerbyID(SelectedItem.CustomerID);
                            IsBusy = false;
                            _SelectedActionItem = null;
                            NavService.NavigateTo<CustomerDetailViewModel, CustomerModel>(customer);
                            break;

                        case "CD02":
                            var result = _eventRepository.GetEventNotesByCustomer(SelectedItem.CustomerID, Default.Sesion.TerritoryID);
                            var noteList = new ObservableCollection<EventNoteModel>();
                            foreach (var item in result)
                            {
                                noteList.Add(item);
                            }

                            IsBusy = false;
                            _SelectedActionItem = null;
                            NavService.NavigatePopup<EventNotesListViewModel, ObservableCollection<EventNoteModel>>(noteList);
                            break;
                        case "CD03":

                            IsBusy = false;
                            _SelectedActionItem = null;
                            Default.Sesion.SelectedCustomerId = SelectedItem.CustomerID;
                            NavService.NavigatePopup<CustomerRxViewModel, ObservableCollection<CustomerRxModel>>(new ObservableCollection<CustomerRxModel>());

                            break;
                        // CD04 is refused for "PROG" events and for events programmed before the
                        // cycle start, each with its own messages. The synchronous sync
                        // confirmation from the base class must also pass. These early returns
                        // reset IsBusy and the selection themselves, because they skip the lines
                        // after the switch.
                        case "CD04":
                            IsBusy = false;
                            _SelectedActionItem = null;

                            if (SelectedItem.Status == "PROG")
                            {
                                var msg = _defaultRepository.GetSystemMessage("ID0073");
                                foreach (var item in msg)
                                {
                                    Dialogs.Alert(item.Description);
                                }
                                return;
                            }

                            if (SelectedItem.ProgramDate < Default.Sesion.CycleStartDate)
                            {

                                var msg = _defaultRepository.GetSystemMessage("ID0074");
                                foreach (var item in msg)
                                {
                                    Dialogs.Alert(item.Description);
                                }
                                return;
                            }

                            if (!AskForSyncInfo2())
                            {
                                return;
                            };

                            NavService.NavigateTo<EventNonVisitedViewModel, EventModel>(SelectedItem);

                            break;

                        case "CD05":
                            IsBusy = false;
                            // Only the ID is filled; the survey list page receives nothing else
                            // about the customer.
                            var customerx = new CustomerModel
                            {
                                ID = SelectedItem.CustomerID,
                            };
                            NavService.NavigateTo<SurveyRegisteredListViewModel, CustomerModel>(customerx);
                            _SelectedActionItem = null;
                            break;
                        case "CD06":

                            IsBusy = false;
                            // Exactly one active to-do opens its preview. Zero or several show the
                            // ID0075 messages instead.
                            if (ToDo.Count() == 1)
                                NavService.NavigateTo<ToDoPreviewViewModel, ToDoModel>(ToDo[0]);
                            else
                            {
                                var msg = _defaultRepository.GetSystemMessage("ID0075");
                                foreach (var item in msg)
                                {
                                    UserDialogs.Instance.AlertAsync(item.Description);
                                }
                            }
                            Default.isbusyAction = false;
                            _SelectedActionItem = null;
                            break;
                        case "CD07":
                            IsBusy = false;
                            UserDialogs.Instance.AlertAsync("No disponible");
                            Default.isbusyAction = false;
                            _SelectedActionItem = null;
                            break;

                        case "CD08":
                            IsBusy = false;

                            NavService.NavigateTo<LinksViewModel>();
                            Default.isbusyAction = false;
                            _SelectedActionItem = null;
                            break;
                        // CD09 is refused for "PROG" events and when offline. The remaining work
                        // is queued on the main thread, so the setter resets IsBusy and the
                        // selection before any dialog in it completes.
                        case "CD09":
                            IsBusy = false;
                            if (SelectedItem.Status == "PROG")
                            {
                                var msg = _defaultRepository.GetSystemMessage("ID0076");
                                foreach (var item in msg)
                                {
                                    Dialogs.Alert(item.Description, "Información", "Ok");
                                }
                                _SelectedActionItem = null;
                                return;
                            }

                            if (!CrossConnectivity.Current.IsConnected)
                            {
                                var msg = _defaultRepository.GetSystemMessage("ID0077");
                                foreach (var item in msg)
                                {
                                    Dialogs.Alert(item.Description, "Información", "Ok");
                                }
                                _SelectedActionItem = null;
                                return;
                            }

                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                bool change = false;
                                //esta programado un evento vc ?
                                var currentEvent = _eventRepository.GetEventEntry(SelectedItem.ID);
                                if (currentEvent != null && (currentEvent.EventType == "VIRT"
                                || (currentEvent.EventType == "VAP" && currentEvent.ERegisterType == "VIRT")))
                                {
                                    // Confirming ID0078 opens the call through
                                    // ExecuteVirtualCommand. Declining leads to ID0079, which
                                    // converts back with mode 2 only when the service reports the
                                    // call as Scheduled. It then reloads the page through Init and
                                    // refreshes the calendar or the list. Any other status shows
                                    // ID0081.
                                    var msg2 = _defaultRepository.GetSystemMessage("ID0078");
                                    foreach (var item in msg2)
                                    {
                                        if (await Dialogs.ConfirmAsync(item.Description))
                                        {
                                            Dialogs.HideLoading();
                                            ExecuteVirtualCommand();
                                        }
                                        else
                                        {

                                            var msg3 = _defaultRepository.GetSystemMessage("ID0079");
                                            foreach (var item2 in msg3)
                                            {
                                                if (await Dialogs.ConfirmAsync(item2.Description, "Aviso", "Si", "Cancelar"))
                                                {
                                                    Dialogs.ShowLoading("Espere...");
                                                    var resp = await AskVCStatus();
                                                    if (resp != null && !resp.Error)
                                                    {
                                                        if (resp.Status == VisitStatus.Scheduled)
                                                        {
                                                            try
                                                            {
                                                                _virtualCallRepository.ConvertVP(SelectedItem.ID, 2);
                                                                SelectedItem.EventType = "VP";
                                                                change = true;
                                                                await Init(SelectedItem);
                                                                if (Default.ComeFromCalendar)
                                                                {
                                                                    Default.RefreshToCalendar = true;
                                                                }
                                                                else
                                                                {
                                                                    ReloadList();
                                                                }

                                                                Dialogs.HideLoading();
                                                            }
                                                            catch (Exception exc)
                                                            {
                                                                Dialogs.HideLoading();
                                                                var msgV = _defaultRepository.GetSystemMessage("ID0080");
                                                                foreach (var item1 in msgV)
                                                                {
                                                                    await Dialogs.AlertAsync(item1.Description, "Aviso");

                                                                }
                                                                AnalyticsService.TrackError(exc, GetKeyValuePairs("Conv de VC a VP"));
                                                            }
                                                        }
                                                        else
                                                        {
                                                            Dialogs.HideLoading();
                                                            var msgV = _defaultRepository.GetSystemMessage("ID0081");
                                                            foreach (var item1 in msgV)
                                                            {
                                                                await Dialogs.AlertAsync(item1.Description, "Aviso");

                                                            }
                                                        }
                                                    }

                                                }
                                            }

                                        }
                                    }
                                    // Leaves before the change check at the end, so in this branch
                                    // the list reload happens only inside the conversion path.
                                    return;

                                }

                                var msg1 = _defaultRepository.GetSystemMessage("ID0082");
                                foreach (var item1 in msg1)
                                {
                                    var confirmed = await Dialogs.ConfirmAsync(item1.Description, "Aviso", "Si", "No");
                                    // The loading dialog opens whatever the answer; the
                                    // HideLoading after the loops closes it.
                                    Dialogs.ShowLoading("Espere");
                                    if (confirmed)
                                    {
                                        // A successful status reply means the service already
                                        // knows the call. The event is then converted with mode 1
                                        // to "VIRT", reloaded, and the user is offered to launch
                                        // it.
                                        var resp = await AskVCStatus();
                                        if (resp != null && !resp.Error)
                                        {
                                            _virtualCallRepository.ConvertVP(SelectedItem.ID, 1);
                                            SelectedItem.EventType = "VIRT";
                                            change = true;
                                            await Init(SelectedItem);
                                            var msg2 = _defaultRepository.GetSystemMessage("ID0083");
                                            foreach (var item2 in msg2)
                                            {
                                                if (await Dialogs.ConfirmAsync(item2.Description, "Aviso", "Si", "No"))
                                                {
                                                    LaunchCommand.Execute(1);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Otherwise a new call is posted. At least one
                                            // required resource must exist, or the ID0086 messages
                                            // are shown. On success a VAP event keeps its type
                                            // with register type "VIRT" through mode 3, and any
                                            // other event becomes "VIRT" through mode 1.
                                            var serv = new VirtualCallService();
                                            var request = new VirtualCallRequest
                                            {
                                                EventId = SelectedItem.ID,
                                                CustomerId = SelectedItem.CustomerID,
                                            };
                                            request.Info = SetVirtualCallInfo();
                                            if (request.Info.Resources.Count() > 0)
                                            {
                                                var resp2 = await serv.PostEvent(request);
                                                if (resp2 != null && !resp2.Error)
                                                {
                                                    if (SelectedItem.EventType == "VAP")
                                                    {
                                                        _virtualCallRepository.ConvertVP(SelectedItem.ID, 3);
                                                        SelectedItem.EventType = "VAP";
                                                        SelectedItem.ERegisterType = "VIRT";
                                                    }
                                                    else
                                                    {
                                                        _virtualCallRepository.ConvertVP(SelectedItem.ID, 1);
                                                        SelectedItem.EventType = "VIRT";
                                                    }
                                                    await Init(SelectedItem);
                                                    change = true;
                                                    Dialogs.HideLoading();
                                                    DisplayPopup = false;
                                                    var msg3 = _defaultRepository.GetSystemMessage("ID0084");
                                                    foreach (var item3 in msg3)
                                                    {
                                                        await Dialogs.AlertAsync(item3.Description);

                                                    }

                                                    if (Default.ComeFromCalendar)
                                                    {
                                                        Default.RefreshToCalendar = true;
                                                    }

                                                }
                                                else
                                                {
                                                    Dialogs.HideLoading();
                                                    var msg3 = _defaultRepository.GetSystemMessage("ID0085");
                                                    foreach (var item3 in msg3)
                                                    {
                                                        // "{0}" is replaced with the service error text,
                                                        // which is null when no response came back.
                                                        await Dialogs.AlertAsync(item3.Description.Replace("{0}", resp2?.MessageError), "Excepción");
                                                    }
                                                    AnalyticsService.TrackError(new Exception(resp2?.MessageError), GetKeyValuePairs("generar vc"));
                                                    DisplayPopup = false;
                                                }
                                            }
                                            else
                                            {
                                                Dialogs.HideLoading();
                                                DisplayPopup = false;

                                                var msg3 = _defaultRepository.GetSystemMessage("ID0086");
                                                foreach (var item3 in msg3)
                                                {
                                                    await Dialogs.AlertAsync(item3.Description);

                                                }
                                            }
                                        }
                                    }
                                }
                                // Any conversion in this branch refreshes the previous list page.
                                if (change)
                                {
                                    ReloadList();
                                }
                                Dialogs.HideLoading();
                            });

                            // Runs right after the main-thread work is queued, not after it
                            // finishes.
                            Default.isbusyAction = false;
                            _SelectedActionItem = null;
                            break;

                        default:
                            IsBusy = false;
                            UserDialogs.Instance.AlertAsync("No disponible");
                            Default.isbusyAction = false;
                            _SelectedActionItem = null;
                            break;
                    }
                    // Reached by the branches that break; the branches that return have already
                    // reset these.
                    _SelectedActionItem = null;
                    IsBusy = false;
                }
            }
        }
        #endregion

        #region HomeButon
        Command _HomeButon;
        public Command HomeButon
        {
            get
            {
                // Re-initialises the events page's view model before popping to the root without
                // animation, so the list is fresh when it appears.
                return _HomeButon ?? (_HomeButon = new Command(async () =>
                {
                    await ((EventsPageModel)((App)App.Current).evPage.BindingContext).Init();
                    await (App.Current as App).MainPageReference.PopToRootAsync(false);

                }, () =>
                {
                    return true;
                }));
            }
        }
        #endregion

        #region CloseCommand
        Command _CloseCommand;
        public Command CloseCommand
        {
            get
            {
                return _CloseCommand ?? (_CloseCommand = new Command(async () =>
                {
                    await NavService.GoBack();
                }));
            }
        }
        #endregion

        #region Last Visit Propeties

        string _LastEventDatetime;
        public string LastEventDatetime
        {
            get => _LastEventDatetime;
            set
            {
                if (_LastEventDatetime != value)
                {
                    _LastEventDatetime = value;
                    OnPropertyChanged("LastEventDatetime");
                }
            }
        }


        #endregion

        #region Virtual Visit
        /// <summary>
        /// Builds the payload for a new virtual call. It uses the programmed date (which must have
        /// a value, or the cast throws), the customer's email, the employee's name and a fixed
        /// subject. LastName comes from Name for a person or NameDescription4 for an entity, and is
        /// left unset otherwise. Required ("REQU") and optional ("OPTN") promotional items become
        /// Resource arrays. Callers refuse to post when the required array is empty.
        /// </summary>
        public VirtualCallInfo SetVirtualCallInfo()
        {
            var customer = _customerRepository.GetCustomerbyID(SelectedItem.CustomerID);
            var userInfo = _defaultRepository.GetEmployeeObject(Default.Sesion.EmployeeID);
            VirtualCallInfo info = new VirtualCallInfo
            {
                StarDate = (DateTime)SelectedItem.ProgramDate,
                EmailTo = customer.Email,
                EmployeeId = Default.Sesion.EmployeeID,
                EmployeeName = userInfo.FullName,
                Subject = "Kangaroo Virtual Call"
            };
            if (SelectedItem.IsAPerson)
            {
                info.LastName = SelectedItem.Name;
            }
            else if (SelectedItem.IsAEntity)
            {
                info.LastName = SelectedItem.NameDescription4;
            }
            var ResourceList = _virtualCallRepository.GetPromotionalList(customer.CustomerType, SelectedItem.PromotionalSpecitalty, "REQU");
            var Reslist = new List<Resource>();
            foreach (var item in ResourceList)
            {
                var res = new Resource
                {
                    resourceId = item.ID,
                    name = item.ProductName,
                    productId = item.ProductId.ToString(),
                    url = item.Url,
                    notes = item.Notes,
                    sequence = item.Sequence
                };
                Reslist.Add(res);
            }
            info.Resources = Reslist.ToArray();


            var OptResList = _virtualCallRepository.GetPromotionalList(customer.CustomerType, SelectedItem.PromotionalSpecitalty, "OPTN");
            var OptReslist = new List<Resource>();
            foreach (var item in OptResList)
            {
                var res = new Resource
                {
                    resourceId = item.ID,
                    name = item.ProductName,
                    productId = item.ProductId.ToString(),
                    url = item.Url,
                    notes = item.Notes,
                    sequence = item.Sequence
                };
                OptReslist.Add(res);
            }
            info.OptionalResources = OptReslist.ToArray();

            var QuestionList = _virtualCallRepository.GetSurveyList(SelectedItem.PromotionalSpecitalty);
            var Qlist = new List<PollQuestion>();
            // Options are split on commas. For example, "A,B,C" gives three options, and an empty
            // string gives one empty option. A QuestionType other than Options, Open or Boolean
            // leaves questionType at its default enum value.
            foreach (var item in QuestionList)
            {
                var poll = new PollQuestion
                {
                    sequence = item.Sequence,
                    questionId = item.ID,
                    question = item.Question,
                    options = item.Options.Split(',')
                };

                if (item.QuestionType == "Options")
                    poll.questionType = Services.Enum.QuestionType.Options;
                else if (item.QuestionType == "Open")
                    poll.questionType = Services.Enum.QuestionType.Open;
                else if (item.QuestionType == "Boolean")
                    poll.questionType = Services.Enum.QuestionType.Boolean;

                Qlist.Add(poll);
            }
            info.Questions = Qlist.ToArray();
            return info;
        }

        bool displayPopup;
        /// <summary>
        /// Set true by ExecuteVirtualCommand and lowered by most exit paths of the virtual-call
        /// flow.
        /// </summary>
        public bool DisplayPopup
        {
            get => displayPopup;
            set
            {
                displayPopup = value;
                OnPropertyChanged("DisplayPopup");
            }
        }
        bool _virtualCallEvent;
        /// <summary>
        /// Set in Init from the event type. It decides whether SaveCommand runs the virtual-call
        /// path.
        /// </summary>
        public bool VirtualCallEvent
        {
            get => _virtualCallEvent;
            set
            {
                if (_virtualCallEvent != value)
                {
                    _virtualCallEvent = value;
                    OnPropertyChanged("VirtualCallEvent");
                }
            }
        }
        Command _ResendCommand;
        /// <summary>
        /// For a "VFNS" event with a locally saved response, opens the call editor without any
        /// network call. Offline, it shows ID0087 and hides the popup. Otherwise the service status
        /// picks the branch. Scheduled resends the invitation when allowed. Started or InProgress
        /// logs and launches. Completed saves the result and opens the editor. Any other status
        /// shows a notice.
        /// </summary>
        public Command ResendCommand
        {
            get
            {
                return _ResendCommand ?? (_ResendCommand = new Command(async () =>
                {

                    //consulto si la informacion ya esta en memoria local
                    if (SelectedItem.Status == "VFNS")
                    {
                        var localResult = _virtualCallRepository.GetResponseFromLocal(SelectedItem.ID);
                        if (localResult != null)
                        {
                            await NavigateToVCEdit(localResult);
                            return;
                        }
                    }

                    if (!CrossConnectivity.Current.IsConnected)
                    {
                        var msg = _defaultRepository.GetSystemMessage("ID0087");
                        foreach (var item in msg)
                        {
                            Dialogs.Alert(item.Description, "Información", "Ok");
                        }
                        DisplayPopup = false;
                        return;
                    }

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Dialogs.ShowLoading("Espere");

                        var serv1 = new VirtualCallService();
                        var req1 = new VirtualCallRequest
                        {
                            EventId = SelectedItem.ID,
                            CustomerId = SelectedItem.CustomerID,
                        };
                        // A null or error response goes to the final else, which hides the popup
                        // and shows the ID0092 messages.
                        var resp1 = await serv1.GetStatus(req1);
                        if (resp1 != null && !resp1.Error)
                        {
                            if (resp1.Status == VisitStatus.Scheduled)
                            {

                                CurrentVirtualStatus = resp1.Status;
                                req1.Info = SetVirtualCallInfo();
                                if (req1.Info.Resources.Count() > 0)
                                {
                                    // After ExecuteVirtualCommand or CheckVirtualEvent the flag is
                                    // false, so this run skips the post and restores it. Only a
                                    // later run posts the invitation again.
                                    if (ResendAvailable)
                                    {
                                        var resp2 = await serv1.PostEvent(req1);
                                        if (resp2 != null && !resp2.Error)
                                        {
                                            Dialogs.HideLoading();
                                            var msg = _defaultRepository.GetSystemMessage("ID0088");
                                            foreach (var item in msg)
                                            {
                                                await Dialogs.AlertAsync(item.Description, "Confirmación");
                                            }
                                        }
                                        else
                                        {
                                            Dialogs.HideLoading();
                                            var msg = _defaultRepository.GetSystemMessage("ID0089");
                                            foreach (var item in msg)
                                            {
                                                await Dialogs.AlertAsync(item.Description, "Aviso");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ResendAvailable = true;
                                    }
                                }
                                else
                                {
                                    Dialogs.HideLoading();
                                    var msg = _defaultRepository.GetSystemMessage("ID0090");
                                    foreach (var item in msg)
                                    {
                                        await Dialogs.AlertAsync(item.Description);
                                    }
                                }
                            }
                            else if (resp1.Status == VisitStatus.Started || resp1.Status == VisitStatus.InProgress)
                            {
                                CurrentVirtualStatus = resp1.Status;
                                WriteVirtualEventLog();
                                // The argument 1 is not null, so LaunchCommand does not write a
                                // second log entry after the one just written.
                                LaunchCommand.Execute(1);
                            }
                            else if (resp1.Status == VisitStatus.Completed)
                            {
                                try
                                {
                                    // A failed local save is ignored, so the editor still opens
                                    // with the service response.
                                    _virtualCallRepository.SaveVirtualEventFinished(SelectedItem.ID, resp1);
                                }
                                catch (Exception)
                                { }
                                await NavigateToVCEdit(resp1);
                            }
                            else
                            {
                                DisplayPopup = false;
                                Dialogs.HideLoading();
                                var msg = _defaultRepository.GetSystemMessage("ID0091");
                                foreach (var item in msg)
                                {
                                    // Shows a fixed text once for each ID0091 message returned.
                                    await Dialogs.AlertAsync("Sesión No Disponible", "Aviso");
                                }
                            }
                        }
                        else
                        {
                            DisplayPopup = false;
                            Dialogs.HideLoading();
                            var msg = _defaultRepository.GetSystemMessage("ID0092");
                            foreach (var item in msg)
                            {
                                await Dialogs.AlertAsync(item.Description, "Aviso");
                            }
                        }
                        // Runs on every path of this lambda, including those that already hid the
                        // loading dialog.
                        Dialogs.HideLoading();
                    });
                }));
            }
        }

        /// <summary>
        /// Hides the popup, records the response status and logs it before opening the virtual-call
        /// editor with the event and the response.
        /// </summary>
        private async Task NavigateToVCEdit(VirtualCallResponse resp1)
        {
            DisplayPopup = false;
            var data = new EventVirtualModel() { CurrentEvent = SelectedItem, Result = resp1 };
            CurrentVirtualStatus = resp1.Status;
            WriteVirtualEventLog();
            await NavService.NavigateTo<EventVirtualCallViewModel, EventVirtualModel>(data);
        }


        Command _LaunchCommand;
        public Command LaunchCommand
        {
            get
            {
                // Hides the popup and queues the launch on the main thread. It formats
                // Constants.UrlVirtualCall with the event ID and the employee ID, writes a log
                // entry only when no argument was passed, and hands the URL to the system
                // launcher.
                return _LaunchCommand ?? (_LaunchCommand = new Command(args =>
                {
                    DisplayPopup = false;
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        Dialogs.ShowLoading("Espere");
                        var url = string.Format(Constants.UrlVirtualCall, SelectedItem.ID, Default.Sesion.EmployeeID);
                        if (args == null)
                        {
                            WriteVirtualEventLog();
                        }
                        VirtualCallLaunched = true;
                        await Launcher.OpenAsync(url);
                        Dialogs.HideLoading();
                    });
                }));
            }
        }
        bool _virtualCallLaunched;
        /// <summary>
        /// Set true by LaunchCommand just before the call URL is opened.
        /// </summary>
        public bool VirtualCallLaunched
        {
            get => _virtualCallLaunched;
            set
            {
                if (_virtualCallLaunched != value)
                {
                    _virtualCallLaunched = value;
                    OnPropertyChanged("VirtualCallEvent");
                }
            }
        }



        /// <summary>
        /// Saves a log record with both launch dates set to now and the status held in
        /// CurrentVirtualStatus, so callers set that status first. Save errors are discarded.
        /// </summary>
        public void WriteVirtualEventLog()
        {
            VirtualEventHeader llog = new VirtualEventHeader
            {
                EventId = SelectedItem.ID,
                LaunchDate = DateTime.Now,
                ReLaunchDate = DateTime.Now,
                CurrentStatus = CurrentVirtualStatus
            };
            try
            {
                _virtualCallRepository.SaveLog(llog);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Stays at the enum default until a status response or navigation assigns it.
        /// </summary>
        VisitStatus CurrentVirtualStatus { get; set; }

        /// <summary>
        /// Two cases run ResendCommand with ResendAvailable lowered, so no invitation is reposted.
        /// The first is a pending deep-link return, whose flag is cleared after use. The second is
        /// an event already marked as a finished virtual call. The deep-link case is checked first,
        /// and its return prevents a second run.
        /// </summary>
        private void CheckVirtualEvent()
        {
            //nos vienen de regresar de la virtual
            if (Default.DeepLinkRetrieved)
            {
                ResendAvailable = false;
                ResendCommand.Execute(null);
                Default.DeepLinkRetrieved = false;
                return;
            }

            //el evento esta marcado como terminado
            if (SelectedItem.VirtuCallFinishedEvent)
            {
                ResendAvailable = false;
                ResendCommand.Execute(null);
                return;
            }

        }


        #endregion




        #region DummyCommand
        Command _dummyCommand;
        public Command DummyCommand
        {
            get
            {
                // Queries the call status, then overwrites the response with a start one hour ago,
                // an end 45 minutes ago and status Completed. That gives a 15-minute call, which
                // is logged before the editor opens. An error response shows ID0093.
                return _dummyCommand ??
                    (_dummyCommand = new Command(() =>
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            Dialogs.ShowLoading("Espere");

                            var serv1 = new VirtualCallService();
                            var req1 = new VirtualCallRequest
                            {
                                EventId = SelectedItem.ID,
                                CustomerId = SelectedItem.CustomerID,
                            };
                            var resp1 = await serv1.GetStatus(req1);
                            if (resp1 != null && !resp1.Error)
                            {
                                resp1.StartDateTime = DateTime.Now.AddHours(-1);
                                resp1.EndDateTime = DateTime.Now.AddMinutes(-45);
                                resp1.Status = Services.Enum.VisitStatus.Completed;
                                var wrapper = new EventVirtualModel() { CurrentEvent = SelectedItem, Result = resp1 };
                                CurrentVirtualStatus = resp1.Status;
                                WriteVirtualEventLog();
                                await NavService.NavigateTo<EventVirtualCallViewModel, EventVirtualModel>(wrapper);
                            }
                            else
                            {
                                Dialogs.HideLoading();
                                var msg = _defaultRepository.GetSystemMessage("ID0093");
                                foreach (var item in msg)
                                {
                                    await Dialogs.AlertAsync(item.Description, "Aviso");
                                }
                            }
                            Dialogs.HideLoading();
                        });
                    }));
            }
        }
        #endregion

        /// <summary>
        /// Returns the raw status response, which may be null. Callers check for null and for Error
        /// themselves.
        /// </summary>
        private async Task<VirtualCallResponse> AskVCStatus()
        {
            var serv1 = new VirtualCallService();
            var req1 = new VirtualCallRequest
            {
                EventId = SelectedItem.ID,
                CustomerId = SelectedItem.CustomerID,
            };
            return await serv1.GetStatus(req1);
        }


        #region Detalid
        Command _DetalidCommand;
        public Command DetalidCommand
        {
            get
            {
                // Opens the event ID detail popup for SelectedItem without awaiting the
                // navigation.
                return _DetalidCommand ?? (_DetalidCommand = new Command(() =>
                    {
                        NavService.NavigatePopup<EventIdDetalViewModel, EventModel>(SelectedItem);
                    }));
            }
        }
        #endregion
    }
}
