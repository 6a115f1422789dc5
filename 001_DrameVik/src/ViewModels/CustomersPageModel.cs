/*
 * Loads and filters a customer list for display, handing the visible slice to the view one page at
 * a time. Init copies the entry's status and customer type into FilterSearchItem, the one filter
 * object that the status buttons, search bar, name picker and sort command all change before
 * calling LoadData. LoadData sends that filter, the sort and the optional CustomerSearchAdvanced
 * model to the customer repository, fills Items with the full result and copies the first page
 * into PagedItems; LoadMoreItemsCommand appends further pages. The advanced-filter popup fills its
 * catalogs through LoadFilters on first opening, and LoadFilters reads CrmConfig, so Init must run
 * before the popup opens. GoCommand turns the popup selections into a new CustomerSearchAdvanced
 * model and CleanCommand clears it, and both then reload the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using static DrameVik.Global;
using Realms;
using Acr.UserDialogs;
using Xamarin.Forms;
using Syncfusion.ListView.XForms;
using System.Windows.Input;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Clase que maneja los ViewModels
    /// </summary>
    public class CustomersPageModel : BaseViewModel<CustomerModel>
    {
        #region Injected services and repositories. No need to duplicate because all services and repositories are singletons.
        /// <summary>
        /// The customer repository supplies customer lists, most catalogs and the geography lists,
        /// the event repository supplies the category and Rx catalogs, and the default repository
        /// supplies the CRM field rules.
        /// </summary>
        private readonly ICustomerRepository _customerRepository;
        private readonly IEventRepository _eventRepository;
        private readonly IDefaultRepository _defaultRepository;
        #endregion

        /// <summary>
        /// Init Page
        /// </summary>
        /// <param name="navService"></param>
        /// <param name="customerRepository"></param>
        /// <param name="eventRepository"></param>
        /// <param name="defaultRepository"></param>
        public CustomersPageModel(INavService navService, ICustomerRepository customerRepository, IEventRepository eventRepository, IDefaultRepository defaultRepository) : base(navService)
        {
            _customerRepository = customerRepository;
            _eventRepository = eventRepository;
            _defaultRepository = defaultRepository;
            // The cast assumes the "MainWrapperBackgroundColor" application resource holds a
            // Color.
            BarColor = (Color)Application.Current.Resources["MainWrapperBackgroundColor"];
            // Items holds every customer returned by the last query, and PagedItems holds only the
            // part the list view has been given so far.
            Items = new ObservableCollection<CustomerModel>();
            PagedItems = new ObservableCollection<CustomerModel>();
            // Tapping the filter image opens the advanced-filter popup through OnTapped_filtrar.
            tapCommand_img_filtro = new Command<object>(OnTapped_filtrar);
            // FilterSearchItem has to exist before Init, which writes Status and CustomerType into
            // it, and before LoadData, which writes the search fields into it.
            FilterSearchItem = new CustomerModel();
            Desc = false;
            NamesCollection = new ObservableCollection<UserCatalogInfo>();
            // IsFilter holds the filter icon's file name: "filterorange.png" when no advanced
            // filter is applied, and "filterorange2.png" after GoCommand.
            IsFilter = "filterorange.png";
            SpecialtyCollection = new ObservableCollection<UserCatalogInfo>();

            MarketingCollection = new ObservableCollection<UserCatalogInfo>();
            StatusCollection = new ObservableCollection<UserCatalogInfo>();
            CategoryCollection = new ObservableCollection<UserCatalogInfo>();
            RxCollection = new ObservableCollection<UserCatalogInfo>();
            AddressTypeCollection = new ObservableCollection<UserCatalogInfo>();
            CpSearch = new ObservableCollection<string>();
            BrickSearch = new ObservableCollection<string>();
            TargetCollection = new ObservableCollection<UserCatalogInfo>();
            FrecCollection = new ObservableCollection<UserCatalogInfo>();
            GeographyAddressTypeCollecion = new ObservableCollection<UserCatalogInfo>();
            ZoneCollecion = new ObservableCollection<UserCatalogInfo>();
            StateCollection = new ObservableCollection<UserCatalogInfo>();
            MunicipalityCollection = new ObservableCollection<UserCatalogInfo>();
            CityCollection = new ObservableCollection<UserCatalogInfo>();


            // Shows the geography input that was remembered in the session and falls back to the
            // state input when nothing is stored. ShowGeographyType also nulls the geography
            // selections, which are still empty at this point.
            ShowGeographyType(string.IsNullOrEmpty(Default.Sesion.FilterGeography) ? "STTE" : Default.Sesion.FilterGeography);


            // AllPlan starts true and the other three plan flags start false, the same defaults
            // that CleanCommand restores.
            AllPlan = true;
            // These lists hold positions in the matching catalog collections, not codes. GoCommand
            // turns each position into the Code of the item found there.
            SelectedSpecialties = new List<int>();
            SelectedCategories = new List<int>();
            SelectedCallGoals = new List<int>();
            SelectedTargets = new List<int>();
            SelectedMarketings = new List<int>();
            CustomerTypes = new ObservableCollection<CrmConfigModel>();

            // Constants.UrlCrmImage is filled with the session's service and sales force id to
            // give a base URL, and the customer type image name plus ".png" is added to it. For
            // example, when Default.Custimg is "DCTR" the URL ends in "DCTR.png". NavigateToNew
            // builds the same URL again when the type changes.
            var crmUrl = string.Format(Constants.UrlCrmImage, Default.Sesion.Service, Default.Sesion.SalesForceId);
            custimg = crmUrl  + Default.Custimg + ".png";

            // This placeholder audience label remains unless Init finds a visible matching CRM
            // rule.
            ordaud = "Audiencia";
        }

        #region Properties
        /// <summary>
        /// Entrada
        /// </summary>
        private CustomerModel Entry { get; set; }

        /// <summary>
        /// Colecciones
        /// </summary>
        public ObservableCollection<CustomerModel> Items { get; private set; }


        /// <summary>
        /// etiquetas
        /// </summary>
        private string _ordaud;
        /// <summary>
        /// Unlike most setters in this class, this one raises PropertyChanged even when the value
        /// is the same.
        /// </summary>
        public string ordaud
        {
            get { return _ordaud; }
            set
            {
                _ordaud = value;
                OnPropertyChanged(nameof(ordaud));
            }
        }

        /// <summary>
        /// Configuracion de campos en formularios
        /// /// </summary>
        public List<CrmConfigModel> CrmConfig { get; set; }

        /// <summary>
        /// Filtro Vacio or NO
        /// </summary>
        private string _isfilter;
        public string IsFilter
        {
            get { return _isfilter; }
            set
            {
                if (_isfilter != value)
                {
                    _isfilter = value;
                    this.OnPropertyChanged(nameof(IsFilter));
                }
            }
        }

        /// <summary>
        /// Imagen del Lado izquierdo
        /// </summary>
        private string _custimg;
        public string custimg
        {
            get { return _custimg; }
            set
            {
                _custimg = value;
                OnPropertyChanged(nameof(custimg));
            }
        }

        /// <summary>
        /// TOTAL de registros
        /// </summary>
        private int _total;
        /// <summary>
        /// Total counts every customer in Items, not only the rows already paged into PagedItems.
        /// </summary>
        public int Total
        {
            get { return _total; }
            set
            {
                _total = value;
                OnPropertyChanged(nameof(Total));
            }
        }


        /// <summary>
        /// Determina si se usa el modo antiguo de buscar Clientes por el BuscarAPI
        /// </summary>
        private bool? _SeachAutoFill;
        /// <summary>
        /// Stays null until Init sets it to true or false from the system rules held in the
        /// session.
        /// </summary>
        public bool? SeachAutoFill
        {
            get
            {
                return _SeachAutoFill;
            }

            set
            {
                if (_SeachAutoFill != value)
                {
                    _SeachAutoFill = value;
                    OnPropertyChanged(nameof(SeachAutoFill));
                }
            }
        }
        #endregion

        /// <summary>
        /// Item
        /// </summary>
        public override async Task Init(CustomerModel entry)
        {
            // Only the status and customer type are taken from the entry, and the entry itself is
            // not kept.
            FilterSearchItem.Status = entry.Status;
            FilterSearchItem.CustomerType = entry.CustomerType;

            // The customer-type action sheet is rebuilt from the CRM rules each time the page is
            // initialized.
            LoadCustomerTypes();

            // SetColor reads the status copied just above, so it has to run after that copy.
            SetColor();
            LoadData();

            // LoadFilters and validatefields work on CrmConfig, so the advanced-filter popup
            // depends on this assignment having run.
            CrmConfig = _defaultRepository.GetCrmRules();

            // Picks the audience label for this customer type. Both a type-specific or ALL rule
            // and a rule for this sales force or for none are accepted. A type-specific rule is
            // preferred over ALL, then a sales-force rule over a general one; with no match the
            // placeholder label stays.
            var CrmCustomerDetailConfigord = CrmConfig.Where(r =>
             r.CrmType == "ORD" &&
             r.CrmSection == "CUSTORD" &&
             r.CrmField == "ORDAUD" &&
             (r.CustomerType == FilterSearchItem.CustomerType || r.CustomerType == "ALL") &&
             (r.SalesForceId == Default.Sesion.SalesForceId || r.SalesForceId == null) &&
             r.Visible
         ).OrderBy(r => r.CustomerType == "ALL").ThenBy(r => r.SalesForceId == null).FirstOrDefault();

            // Worked example for customer type DCTR with two candidate rules, (ALL, this sales
            // force) and (DCTR, no sales force). Their sort keys are (true, false) and (false,
            // true). False sorts first, so the DCTR rule wins even though it names no sales force.
            if (CrmCustomerDetailConfigord != null)
                ordaud = CrmCustomerDetailConfigord.Label;

            // The name picker is limited to customers of the current type that have the entry's
            // status.
            LoadCustomerNameFilter(entry.Status);

            // SingleOrDefault throws if more than one system rule has this ID. Auto-fill is true
            // only when the rule exists and its Value is 0, and a missing rule gives false.
            var seacFill = Default.Sesion.SysmteRulesConfig.Where(s => s.ID == "5fc5c968-6744-415c-9878-af6920854e85").SingleOrDefault();
            bool isautofill = seacFill != null && seacFill.Value == 0;
            SeachAutoFill = isautofill;

        }

        /// <summary>
        /// Rebuilds the name picker from the repository's customers of the current type and the
        /// given status. Each entry's Code is the customer Id, which LoadData later copies into
        /// FilterSearchItem.ID.
        /// </summary>
        private void LoadCustomerNameFilter(string status)
        {
            var customerList = _customerRepository.GetCustomers(FilterSearchItem.CustomerType, status);
            NamesCollection.Clear();

            foreach (var item in customerList)
            {
                var customerPicker = new UserCatalogInfo();
                // Only these two customer types follow the session's name format setting; every
                // other type shows the full name.
                if (FilterSearchItem.CustomerType == "NPRE" || FilterSearchItem.CustomerType == "DCTR")
                {
                    // Worked example: a CustomerNameType of 2 shows NameDescription2, while 7 or
                    // any value outside 0 to 3 falls back to NameFull.
                    switch (Default.Sesion.CustomerNameType)
                    {
                        case 0: customerPicker.Description = item.NameDescription0; break;
                        case 1: customerPicker.Description = item.NameDescription1; break;
                        case 2: customerPicker.Description = item.NameDescription2; break;
                        case 3: customerPicker.Description = item.NameDescription3; break;
                        default: customerPicker.Description = item.NameFull; break;
                    }
                    customerPicker.Code = item.Id;
                    NamesCollection.Add(customerPicker);
                }
                else
                {
                    customerPicker.Description = item.NameFull;
                    customerPicker.Code = item.Id;
                    NamesCollection.Add(customerPicker);
                }

            }
            // The "---" entry is always added last, even when the list is empty. Choosing it makes
            // LoadData send "0" as the ID, because only a null or empty code clears the ID.
            NamesCollection.Add(new UserCatalogInfo() { Description = "---", Code = "0" });
        }

        public Color BarColor { get; set; }

        /// <summary>
        /// Titulo de página
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Item
        /// </summary>
        private CustomerModel _selectedItem { get; set; }
        /// <summary>
        /// Setting a different customer loads that customer again by ID from the repository and
        /// navigates to the detail page with the result. The backing field is then reset to null
        /// without raising PropertyChanged, so tapping the same customer again still counts as a
        /// change.
        /// </summary>
        public CustomerModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem != value)
                {
                    _selectedItem = value;
                    Dialogs.ShowLoading();
                    IsBusy = true;
                    var cliente = _customerRepository.GetCustomerbyID(_selectedItem.ID);
                    NavService.NavigateTo<CustomerDetailViewModel, CustomerModel>(cliente);
                    _selectedItem = null;
                    IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Carga de clientes
        /// </summary>
        public void LoadData(bool loading = true)
        {
            // While another load or navigation holds IsBusy, the call returns at once and nothing
            // is reloaded.
            if (IsBusy)
                return;
            IsBusy = true;
            // Items is cleared before the query. If the query throws, Items stays empty, the error
            // text is shown in an alert, and PagedItems, Total and PageIndex keep their previous
            // values.
            Items.Clear();
            if (loading)
            {
                Dialogs.ShowLoading(message: "Cargando clientes", maskType: MaskType.Clear);
            }
            try
            {
                // The sort direction, the lower-cased search text and the picked name's code are
                // copied into the filter here, so changing those properties alone has no effect
                // until the next LoadData.
                FilterSearchItem.Desc = Desc;
                FilterSearchItem.NameSearch = SearchText?.ToLower();
                FilterSearchItem.ID = SelectedName != null && !string.IsNullOrEmpty(SelectedName.Code) ? SelectedName.Code : "";

                // CustomerSearchAdvanced is passed as it is and is null whenever no advanced
                // filter is applied.
                var customerList = _customerRepository.GetCustomerList(FilterSearchItem, Sort, CustomerSearchAdvanced);
                foreach (var customer in customerList)
                {
                    Items.Add(customer);
                }

                Total = (int)Items.Count;
                PagedItems.Clear();
                PageIndex = 0;
                // Copies positions 0 to PageSize-1 when they exist. With PageSize 10, four
                // customers give a first page of 4 and twenty-five customers give a first page of
                // 10.
                for (var i = 0; i <= PageSize - 1; i++)
                {
                    if (Items.Count > i)
                    {
                        PagedItems.Add(Items[i]);
                    }
                }

            }
            catch (Exception er)
            {
                Dialogs.Alert("Incidencia:" + er.Message);
            }

            // This runs after the catch, so the loader is also hidden when the query fails, but
            // only if this call showed it.
            if (loading)
            {
                Dialogs.HideLoading();
            }
            IsBusy = false;
        }

        /// <summary>
        /// Flipped by SortCommand when the same sort column is chosen twice, and copied into
        /// FilterSearchItem.Desc on each load.
        /// </summary>
        private bool Desc { get; set; }


        private DrameVik.Models.CustomerSearchSortEnum Sort { get; set; } = DrameVik.Models.CustomerSearchSortEnum.Name;
        /// <summary>
        /// Sets both the size of the first page in LoadData and the size of each page appended by
        /// LoadMoreItemsCommand.
        /// </summary>
        public  int PageSize { get; set; } = 10;


        /// <summary>
        /// Filtro de clientes
        /// </summary>
        public CustomerModel FilterSearchItem { get; set; }

        Command _AllCommand;
        /// <summary>
        /// Shows all statuses by clearing the status filter. The name picker and button colors are
        /// left unchanged.
        /// </summary>
        public Command AllCommand => _AllCommand ?? (_AllCommand = new Command(() =>
        {
            ExecuteAllCommandCommand();
        }));

        void ExecuteAllCommandCommand()
        {
            FilterSearchItem.Status = "";
            if (CustomerSearchAdvanced != null)
            {
                // The advanced Status selection is also cleared, so the status chosen through
                // these buttons is the one that applies.
                CustomerSearchAdvanced.Status = null;
            }
            LoadData();
        }

        Command _ActiveCommand;
        public Command ActiveCommand => _ActiveCommand ?? (_ActiveCommand = new Command(() =>
        {
            ExecuteActiveCommandCommand();
        }));

        /// <summary>
        /// Clears the picked name, applies the active status, reloads the list and then rebuilds
        /// the name picker for that status. The button colors are not updated here.
        /// </summary>
        void ExecuteActiveCommandCommand()
        {
            SelectedName = null;
            FilterSearchItem.NameSearch = "";
            FilterSearchItem.Status = "ACTV";
            if (CustomerSearchAdvanced != null)
            {
                CustomerSearchAdvanced.Status = null;
            }
            LoadData();
            LoadCustomerNameFilter(FilterSearchItem.Status);
        }

        Command _InActiveCommand;
        public Command InActiveCommand => _InActiveCommand ?? (_InActiveCommand = new Command(() =>
        {
            ExecuteInActiveCommandCommand();
        }));


        /// <summary>
        /// Works the same way as the active button, with the "INAC" status.
        /// </summary>
        void ExecuteInActiveCommandCommand()
        {
            SelectedName = null;
            FilterSearchItem.NameSearch = "";
            FilterSearchItem.Status = "INAC";
            if (CustomerSearchAdvanced != null)
            {
                CustomerSearchAdvanced.Status = null;
            }
            LoadData();
            LoadCustomerNameFilter(FilterSearchItem.Status);
        }



        Command _sortcommand;
        /// <summary>
        /// The parameter is a string holding the enum's number. Choosing the current sort again
        /// flips Desc, so repeated taps alternate between ascending and descending. Choosing
        /// another column keeps the current direction.
        /// </summary>
        public Command SortCommand => _sortcommand ?? (_sortcommand = new Command<string>((param) =>
        {
            if ((int)Sort == param.ToInt())
            {
                Desc = !Desc;
            }

            Sort = (CustomerSearchSortEnum)param.ToInt();
            LoadData();
        }));

        /// <summary>
        /// Null means no advanced filter is applied. GoCommand builds a new one, CleanCommand sets
        /// it to null, and LoadFilters copies its values back into the popup's selections.
        /// </summary>
        public CustomerSearchAdvancedModel CustomerSearchAdvanced { get; set; }

        /// <summary>
        /// The popup opens at once, and the catalogs are loaded only on the first tap. LoadFilters
        /// sets AdvandcedFiltersFirstTime to false, so later taps keep the catalogs and selections
        /// already loaded. Because the method is async void, an exception from LoadFilters is not
        /// returned to the caller.
        /// </summary>
        private async void OnTapped_filtrar(object s)
        {
            DisplayPopup = true;
            if (AdvandcedFiltersFirstTime)
            {
                Dialogs.ShowLoading("Cargando...");
                await Task.Delay(200);
                LoadFilters();
                Dialogs.HideLoading();
            }
        }

        /// <summary>
        /// Returns the command created in the constructor.
        /// </summary>
        public ICommand TapCommand_img_filtro
        {
            get
            {
                return this.tapCommand_img_filtro;
            }
        }
        /// <summary>
        /// Nueva Busqueda 20/07/2021        /// 
        /// </summary>

        ICommand tapCommand_img_filtro;


        /// <summary>
        /// New Command 07/2021 
        /// </summary>
        Command _NewCommand;
        public Command NewCommand => _NewCommand ?? (_NewCommand = new Command(() =>
        {
            ExecuteNewCommandCommand();
        }));

        /// <summary>
        /// Applies the "NEW" status in the same way as the active and inactive buttons. Any
        /// exception is discarded without a message.
        /// </summary>
        void ExecuteNewCommandCommand()
        {
            try
            {
                SelectedName = null;
                FilterSearchItem.NameSearch = "";
                FilterSearchItem.Status = "NEW";
                if (CustomerSearchAdvanced != null)
                {
                    CustomerSearchAdvanced.Status = null;
                }
                LoadData();
                LoadCustomerNameFilter(FilterSearchItem.Status);
            }
            catch (Exception)
            {
            }

        }

        #region SearchAutoFill
        /// <summary>
        /// Search Text
        /// </summary>
        private string _searchText;
        /// <summary>
        /// Changing the text does not reload anything. LoadData reads it on the next search or
        /// reload.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                if (value != _searchText)
                {
                    _searchText = value;
                    this.OnPropertyChanged(nameof(SearchText));
                }
            }
        }

        /// <summary>
        /// carga SearchBar
        /// </summary>
        Command _SearchCommand;
        /// <summary>
        /// Runs a full reload that uses the current SearchText as the name search.
        /// </summary>
        public Command SearchCommand => _SearchCommand ?? (_SearchCommand = new Command(() =>
        {
            LoadData();


        }));

        /// <summary>
        /// Cancela Busqueda SeachBar
        /// </summary>
        Command _SearchCancelCommand;
        /// <summary>
        /// Setting the text to null makes LoadData pass a null name search.
        /// </summary>
        public Command SearchCancelCommand => _SearchCancelCommand ?? (_SearchCancelCommand = new Command(() =>
        {
            SearchText = null;
            LoadData();

        }));

        Command _CloseCommand;
        /// <summary>
        /// Command to close page
        /// </summary>
        public Command CloseCommand => _CloseCommand ?? (_CloseCommand = new Command(async () =>
        {
            await NavService.GoBack();
        }));
        #endregion


        #region Buttons Color

        private Color _color1;
        /// <summary>
        /// Color boton 1
        /// </summary>
        public Color Color1
        {
            get { return _color1; }
            set
            {
                if (_color1 != value)
                {
                    _color1 = value;
                    OnPropertyChanged(nameof(Color1));
                }
            }
        }

        private Color _color2;
        /// <summary>
        /// Color boton 2
        /// </summary>
        public Color Color2
        {
            get { return _color2; }
            set
            {
                if (_color2 != value)
                {
                    _color2 = value;
                    OnPropertyChanged(nameof(Color2));
                }
            }
        }

        private Color _color3;
        /// <summary>
        /// Color boton 3
        /// </summary>
        public Color Color3
        {
            get { return _color3; }
            set
            {
                if (_color3 != value)
                {
                    _color3 = value;
                    OnPropertyChanged(nameof(Color3));
                }
            }
        }

        /// <summary>
        /// Colors the three status buttons in the order active, new, inactive: the one for the
        /// current status gets KangarooBaseColor1 and the others get KangarooBaseColor2. For
        /// example, "INAC" highlights the third button. Any other status, including the empty one
        /// that AllCommand sets, leaves the colors as they were.
        /// </summary>
        public void SetColor()
        {

            var colorBase1 = (Color)(Application.Current.Resources["KangarooBaseColor1"]);
            var colorBase2 = (Color)(Application.Current.Resources["KangarooBaseColor2"]);

            if (FilterSearchItem.Status == "ACTV")
            {
                Color1 = colorBase1;
                Color2 = colorBase2;
                Color3 = colorBase2;
            }
            else if (FilterSearchItem.Status == "NEW")
            {
                Color1 = colorBase2;
                Color2 = colorBase1;
                Color3 = colorBase2;
            }
            else if (FilterSearchItem.Status == "INAC")
            {
                Color1 = colorBase2;
                Color2 = colorBase2;
                Color3 = colorBase1;
            }

        }

        #endregion

        /// <summary>
        /// Nombre del cliente a filtrar
        /// </summary>
        public ObservableCollection<UserCatalogInfo> NamesCollection { get; private set; }

        private UserCatalogInfo _selectedName;
        /// <summary>
        /// Setting a name does not reload the list. LoadData reads its Code when it next runs.
        /// </summary>
        public UserCatalogInfo SelectedName
        {
            get { return _selectedName; }
            set
            {
                if (_selectedName != value)
                {
                    _selectedName = value;
                    OnPropertyChanged(nameof(SelectedName));
                }
            }
        }

        #region Advanced Filters


        /// <summary>
        /// Collections
        /// </summary>
        public ObservableCollection<UserCatalogInfo> SpecialtyCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> MarketingCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> StatusCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> CategoryCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> RxCollection { get; private set; }
        public ObservableCollection<UserCatalogInfo> AddressTypeCollection { get; private set; }


        /// <summary>
        /// Stays true until the first LoadFilters call, which sets it to false before loading
        /// anything.
        /// </summary>
        public bool AdvandcedFiltersFirstTime { get; set; } = true;
        /// <summary>
        /// This sheet starts with only a title. LoadCustomerTypes replaces it with one that has an
        /// option for each customer type.
        /// </summary>
        ActionSheetConfig cfg = new ActionSheetConfig().SetTitle("Tipo de Cliente");

        private UserCatalogInfo _SelectedSpecialtyItem;
        /// <summary>
        /// The selected catalog items in this section raise PropertyChanged on every set, even when
        /// the value is unchanged.
        /// </summary>
        public UserCatalogInfo SelectedSpecialtyItem
        {
            get { return _SelectedSpecialtyItem; }
            set
            {
                _SelectedSpecialtyItem = value;
                OnPropertyChanged(nameof(SelectedSpecialtyItem));
            }
        }
        private UserCatalogInfo _SelectedMarketingItem;
        public UserCatalogInfo SelectedMarketingItem
        {
            get { return _SelectedMarketingItem; }
            set
            {
                _SelectedMarketingItem = value;
                OnPropertyChanged(nameof(SelectedMarketingItem));
            }
        }
        private UserCatalogInfo _SelectedStatusItem;
        public UserCatalogInfo SelectedStatusItem
        {
            get { return _SelectedStatusItem; }
            set
            {
                _SelectedStatusItem = value;
                OnPropertyChanged(nameof(SelectedStatusItem));
            }
        }
        private UserCatalogInfo _SelectedCategoryItem;
        public UserCatalogInfo SelectedCategoryItem
        {
            get { return _SelectedCategoryItem; }
            set
            {
                _SelectedCategoryItem = value;
                OnPropertyChanged(nameof(SelectedCategoryItem));
            }
        }
        private UserCatalogInfo _SelectedRxItem;
        public UserCatalogInfo SelectedRxItem
        {
            get { return _SelectedRxItem; }
            set
            {
                _SelectedRxItem = value;
                OnPropertyChanged(nameof(SelectedRxItem));
            }
        }
        private UserCatalogInfo _SelectedAddressTypeItem;
        public UserCatalogInfo SelectedAddressTypeItem
        {
            get { return _SelectedAddressTypeItem; }
            set
            {
                _SelectedAddressTypeItem = value;
                OnPropertyChanged(nameof(SelectedAddressTypeItem));
            }
        }

        /// <summary>
        /// These hold distinct description strings for text lookup, while Cp and Brick hold the
        /// text actually used in the filter.
        /// </summary>
        public ObservableCollection<string> CpSearch { get; set; }
        public ObservableCollection<string> BrickSearch { get; set; }

        private string _cp;
        public string Cp
        {
            get
            {
                return _cp;
            }

            set
            {
                if (_cp != value)
                {
                    _cp = value;
                    this.OnPropertyChanged(nameof(Cp));
                }
            }
        }

        private bool? _check1;
        /// <summary>
        /// The three nullable checks are copied into Sequence_1 to Sequence_3 of the advanced
        /// model, and null is their cleared state.
        /// </summary>
        public bool? Check1
        {
            get
            {
                return _check1;
            }

            set
            {
                if (_check1 != value)
                {
                    _check1 = value;
                    OnPropertyChanged(nameof(Check1));
                }
            }
        }

        private bool? _check2;
        public bool? Check2
        {
            get
            {
                return _check2;
            }

            set
            {
                if (_check2 != value)
                {
                    _check2 = value;
                    OnPropertyChanged(nameof(Check2));
                }
            }
        }

        private bool? _check3;
        public bool? Check3
        {
            get
            {
                return _check3;
            }

            set
            {
                if (_check3 != value)
                {
                    _check3 = value;
                    OnPropertyChanged(nameof(Check3));
                }
            }
        }
        public ObservableCollection<UserCatalogInfo> TargetCollection { get; set; }
        private UserCatalogInfo _SelectedTargetItem;
        public UserCatalogInfo SelectedTargetItem
        {
            get { return _SelectedTargetItem; }
            set
            {
                _SelectedTargetItem = value;
                OnPropertyChanged(nameof(SelectedTargetItem));
            }
        }

        /// <summary>
        /// The codes in this catalog are turned into numbers with ToInt when GoCommand builds
        /// CallGoals.
        /// </summary>
        public ObservableCollection<UserCatalogInfo> FrecCollection { get; set; }

        private UserCatalogInfo _frec;
        public UserCatalogInfo SelectedFrecItem
        {
            get { return _frec; }
            set
            {
                _frec = value;
                OnPropertyChanged(nameof(SelectedFrecItem));
            }
        }


        #region Plan DateTime
        private bool _DateFilter0;
        /// <summary>
        /// The four plan flags are separate properties, and nothing in this class makes them
        /// exclusive. They are copied into and out of the advanced model as they are.
        /// </summary>
        public bool AllPlan
        {
            get
            {
                return _DateFilter0;
            }
            set
            {
                if (_DateFilter0 != value)
                {
                    _DateFilter0 = value;
                    OnPropertyChanged(nameof(AllPlan));
                }
            }
        }


        private bool _DateFilter1;
        public bool WihtoutPlan
        {
            get
            {
                return _DateFilter1;
            }
            set
            {
                if (_DateFilter1 != value)
                {
                    _DateFilter1 = value;
                    OnPropertyChanged(nameof(WihtoutPlan));
                }
            }
        }

        private bool _DateFilter2;
        public bool PlanCC
        {
            get
            {
                return _DateFilter2;
            }
            set
            {
                if (_DateFilter2 != value)
                {
                    _DateFilter2 = value;
                    OnPropertyChanged(nameof(PlanCC));
                }
            }
        }


        private bool _DateFilter3;
        public bool WithoutPlanCC
        {
            get
            {
                return _DateFilter3;
            }
            set
            {
                if (_DateFilter3 != value)
                {
                    _DateFilter3 = value;
                    OnPropertyChanged(nameof(WithoutPlanCC));
                }
            }
        }

        #endregion

        #region Geological Address

        /// <summary>
        /// Hides all six geography inputs and then shows the one whose code matches; an unknown
        /// code leaves all six hidden. For example, "MUNC" shows only the municipality input. Every
        /// geography value is then cleared, so switching the type discards any state, city, zone,
        /// brick or CP already chosen.
        /// </summary>
        private void ShowGeographyType(string code)
        {
            ShowState = false;
            ShowCity = false;
            ShowMunicipality = false;
            ShowCpZone = false;
            ShowBrick = false;
            ShowCP = false;

            if (code == "STTE")
            {
                ShowState = true;

            }
            else if (code == "CITY")
            {
                ShowCity = true;
            }
            else if (code == "MUNC")
            {
                ShowMunicipality = true;
            }
            else if (code == "ZONE")
            {
                ShowCpZone = true;
            }
            else if (code == "BRCK")
            {
                ShowBrick = true;
            }
            else if (code == "CP")
            {
                ShowCP = true;
            }

            SelectedState = null;
            SelectedCity = null;
            SelectedMunicipality = null;
            SelectedCpZone = null;
            Brick = null;
            Cp = null;
        }
        /// <summary>
        /// DireccionesgeograficasCollection
        /// </summary>
        public ObservableCollection<UserCatalogInfo> GeographyAddressTypeCollecion { get; private set; }

        UserCatalogInfo _selectedaddresType;
        /// <summary>
        /// A new non-null type is saved to the session so the next page starts on it (see the
        /// constructor), and the matching input is shown. Setting null changes neither the session
        /// nor which input is visible.
        /// </summary>
        public UserCatalogInfo SelectedGeographyAddressType
        {
            get { return _selectedaddresType; }
            set
            {
                if (_selectedaddresType != value)
                {
                    _selectedaddresType = value;

                    // limpiar campos geográficos cuando camnie el combo

                    if (this._selectedaddresType != null)
                    {
                        Default.Sesion.FilterGeography = this._selectedaddresType.Code;
                    }

                    OnPropertyChanged(nameof(SelectedGeographyAddressType));

                    if (value != null)
                    {
                        ShowGeographyType(SelectedGeographyAddressType.Code);
                    }
                }
            }
        }




        private bool _showState;
        public bool ShowState
        {
            get
            {
                return _showState;
            }
            set
            {
                if (_showState != value)
                {
                    _showState = value;
                    this.OnPropertyChanged(nameof(ShowState));
                }
            }
        }


        private bool _showCity;
        public bool ShowCity
        {
            get
            {
                return _showCity;
            }
            set
            {
                if (_showCity != value)
                {
                    _showCity = value;
                    this.OnPropertyChanged(nameof(ShowCity));
                }
            }
        }


        private bool _showMunicipality;
        public bool ShowMunicipality
        {
            get
            {
                return _showMunicipality;
            }
            set
            {
                if (_showMunicipality != value)
                {
                    _showMunicipality = value;
                    this.OnPropertyChanged(nameof(ShowMunicipality));
                }
            }
        }


        private bool _showCpZone;
        public bool ShowCpZone
        {
            get
            {
                return _showCpZone;
            }
            set
            {
                if (_showCpZone != value)
                {
                    _showCpZone = value;
                    this.OnPropertyChanged(nameof(ShowCpZone));
                }
            }
        }


        private bool _showBrick;
        public bool ShowBrick
        {
            get
            {
                return _showBrick;
            }
            set
            {
                if (_showBrick != value)
                {
                    _showBrick = value;
                    this.OnPropertyChanged(nameof(ShowBrick));
                }
            }
        }


        private bool _showCP;
        public bool ShowCP
        {
            get
            {
                return _showCP;
            }
            set
            {
                if (_showCP != value)
                {
                    _showCP = value;
                    this.OnPropertyChanged(nameof(ShowCP));
                }
            }
        }

        public ObservableCollection<UserCatalogInfo> ZoneCollecion { get; private set; }
        UserCatalogInfo _selectedCpZone;
        /// <summary>
        /// The chosen zone is sent to the advanced model as CpZone.
        /// </summary>
        public UserCatalogInfo SelectedCpZone
        {
            get { return _selectedCpZone; }
            set
            {
                if (_selectedCpZone != value)
                {
                    _selectedCpZone = value;
                    OnPropertyChanged(nameof(SelectedCpZone));
                }
            }
        }

        public ObservableCollection<UserCatalogInfo> CpCollecion { get; private set; }
        UserCatalogInfo _selectedCp;
        /// <summary>
        /// Copied into the advanced model's cpcat field by GoCommand.
        /// </summary>
        public UserCatalogInfo SelectedCp
        {
            get { return _selectedCp; }
            set
            {
                if (_selectedCp != value)
                {
                    _selectedCp = value;
                    OnPropertyChanged(nameof(SelectedCp));
                }
            }
        }

        public ObservableCollection<UserCatalogInfo> StateCollection { get; private set; }
        UserCatalogInfo _selectedState;
        public UserCatalogInfo SelectedState
        {
            get { return _selectedState; }
            set
            {
                if (_selectedState != value)
                {
                    _selectedState = value;
                    OnPropertyChanged(nameof(SelectedState));
                }
            }
        }

        public ObservableCollection<UserCatalogInfo> MunicipalityCollection { get; private set; }
        UserCatalogInfo _selectedMunicipality;
        public UserCatalogInfo SelectedMunicipality
        {
            get
            {
                return _selectedMunicipality;
            }
            set
            {
                if (_selectedMunicipality != value)
                {
                    _selectedMunicipality = value;
                    OnPropertyChanged(nameof(SelectedMunicipality));
                }
            }
        }

        public ObservableCollection<UserCatalogInfo> CityCollection { get; private set; }
        UserCatalogInfo _selectedCity;
        public UserCatalogInfo SelectedCity
        {
            get { return _selectedCity; }
            set
            {
                if (_selectedCity != value)
                {
                    _selectedCity = value;
                    OnPropertyChanged(nameof(SelectedCity));
                }
            }
        }

        private string _Brick;
        public string Brick
        {
            get
            {
                return _Brick;
            }

            set
            {
                if (_Brick != value)
                {
                    _Brick = value;
                    this.OnPropertyChanged(nameof(Brick));
                }
            }
        }
        #endregion

        private string _Flags;
        public string Flags
        {
            get
            {
                return _Flags;
            }

            set
            {
                if (_Flags != value)
                {
                    _Flags = value;
                    this.OnPropertyChanged(nameof(Flags));
                }
            }
        }

        /// <summary>
        /// Checks whether the hidden address fields make up a run at the end of the order STATE,
        /// CITY, MUNI, ZONE, CP, BRCK. Walking from BRCK backwards, y is the position the next
        /// hidden field must have, and y moves back one step each time a hidden field is found.
        /// Fields without a rule are skipped and do not move y. At most one rule per field is
        /// expected, because a duplicate makes SingleOrDefault throw.
        /// </summary>
        public bool validatefields(List<CrmConfigModel> data)
        {

            var campoOrden = new List<string> { "STATE", "CITY", "MUNI", "ZONE", "CP", "BRCK" };
          
            int x = 0;
            int y = 5;
            bool retorno = true;

            // Trace: with CP and BRCK hidden, i=5 matches y=5 and i=4 matches y=4, so the result
            // is true. With only CITY hidden, i=1 does not match y=5, so the result is false. With
            // BRCK missing and CP hidden, i=4 does not match y=5, so the result is also false.
            for (int i = 5; i > -1; i--)
            {

                var cc = campoOrden[i];
                var CampoPrint = data.Where(s => s.CrmField == cc).SingleOrDefault(); 

                if (CampoPrint != null && !CampoPrint.Visible) {

                    x++;
                    if (x > 0) {
                        

                        if (y != i) {

                            retorno = false;
                        }
                  
                    }
                    y = y - 1;

                }

            }

            return retorno;

        }
        /// <summary>
        /// Fills every advanced-filter catalog for the current customer type, builds the list of
        /// geography types allowed by the CRM rules, and then restores the selections of the last
        /// applied advanced filter. The flag is cleared first, so the popup does not reload on
        /// later taps.
        /// </summary>
        public void LoadFilters()
        {

            AdvandcedFiltersFirstTime = false;
            var specialtyList = _customerRepository.GetAllSpecialtiesCatalog(FilterSearchItem.CustomerType);
            SpecialtyCollection.Clear();
            foreach (var item in specialtyList)
            {
                SpecialtyCollection.Add(item);
            }

            var marketingList = _customerRepository.GetMarketingCatalog(FilterSearchItem.CustomerType);
            MarketingCollection.Clear();
            foreach (var item in marketingList)
            {
                MarketingCollection.Add(item);
            }

            var statusList = _customerRepository.GetStatusCatalog();
            StatusCollection.Clear();
            foreach (var item in statusList)
            {
                StatusCollection.Add(item);
            }

            var categoryList = _eventRepository.GetCategoryCatalog(FilterSearchItem.CustomerType);
            CategoryCollection.Clear();
            foreach (var item in categoryList)
            {
                CategoryCollection.Add(item);
            }

            var rxList = _eventRepository.GetRxCatalog();
            RxCollection.Clear();
            foreach (var item in rxList)
            {
                RxCollection.Add(item);
            }


            List<UserCatalogInfo> specialtyLists = new List<UserCatalogInfo>();

            var arreglo = new List<UserCatalogInfo>();

            // Each entry links a geography code (the code ShowGeographyType uses) to the CRM field
            // name kept in CatalogRole. The description shown in the list comes from the CRM
            // rule's Label, not from this text.
            arreglo.Add(new UserCatalogInfo() { Code = "STTE", Description = "Estado", CatalogRole = "STATE" });
            arreglo.Add(new UserCatalogInfo() { Code = "CITY", Description = "Ciudad", CatalogRole = "CITY" });
            arreglo.Add(new UserCatalogInfo() { Code = "MUNC", Description = "Municipio", CatalogRole = "MUNI" });
            arreglo.Add(new UserCatalogInfo() { Code = "ZONE", Description = "Colonia", CatalogRole = "ZONE" });
            arreglo.Add(new UserCatalogInfo() { Code = "CP", Description = "CP", CatalogRole = "CP" });
            arreglo.Add(new UserCatalogInfo() { Code = "BRCK", Description = "Brick", CatalogRole = "BRCK" });


            // Uses the rules for this customer type or for ALL. The list is sorted by Sort, but
            // the options are added in the order of arreglo.
            var crmResult = CrmConfig
              .Where(s =>
              s.CrmType == Constants.CRM_FIELD &&
              s.CrmSection == Constants.CRM_CUSTOMER_DETAIL_DIRECCIONES &&
              (s.CustomerType == FilterSearchItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList();

            // When the hidden fields do not make up that end run, every configured geography field
            // is marked visible below, so the whole configured list is offered.
            var validateView =  validatefields(crmResult);

            foreach (var item in arreglo)
            {

                var CampoPrint = crmResult.Where(s => s.CrmField == item.CatalogRole).SingleOrDefault();
                // A geography type with no CRM rule is never offered.
                if (CampoPrint == null)
                    continue;
               
                if (!validateView) {

                    CampoPrint.Visible = true;
                
                }

                if (CampoPrint.Visible)
                {
                    specialtyLists.Add(new UserCatalogInfo() { Code = item.Code, Description = CampoPrint.Label });
                }
            }

            this.GeographyAddressTypeCollecion.Clear();
            foreach (var item in specialtyLists)
            {
                this.GeographyAddressTypeCollecion.Add(item);
            }

            // Restores the type remembered in the session. If the code is not offered, the result
            // is null, and the setter then changes neither the session nor which input is visible.
            var selectedGeographyAddresType = specialtyLists.Where(s => s.Code == Default.Sesion.FilterGeography).SingleOrDefault();
            this.SelectedGeographyAddressType = selectedGeographyAddresType;

            var resullt2 = _customerRepository.GetCatColony();
            ZoneCollecion.Clear();

            foreach (var item in resullt2)
            {
                // Zone, state, city and municipality codes are the GeographyAreaId values as
                // strings, which is the form the restore below matches against.
                ZoneCollecion.Add(new UserCatalogInfo() { Description = item.Description, Code = item.GeographyAreaId.ToString() });

            }


            var resullt3 = _customerRepository.GetCatCP();
            CpSearch.Clear();

            // Keeps the first item for each description, so the descriptions "A", "A", "B" give
            // two suggestions, "A" then "B", in their first order.
            foreach (var item in resullt3.GroupBy(s => s.Description).Select(g => g.First()).ToList())
            {
                CpSearch.Add(item.Description);
            }



            var resullt4 = _customerRepository.GetCatBrick();
            BrickSearch.Clear();

            foreach (var item in resullt4.GroupBy(s => s.Description).Select(g => g.First()).ToList())
            {
                BrickSearch.Add(item.Description);
            }


            var states = _customerRepository.GetAllStates();
            StateCollection.Clear();
            foreach (var item in states)
            {
                StateCollection.Add(new UserCatalogInfo() { Description = item.Description, Code = item.GeographyAreaId.ToString() });
            }

            var cities = _customerRepository.GetAllCities();
            CityCollection.Clear();
            foreach (var item in cities)
            {
                CityCollection.Add(new UserCatalogInfo() { Description = item.Description, Code = item.GeographyAreaId.ToString() });
            }

            var muncipalities = _customerRepository.GetAllMuncipalities();
            MunicipalityCollection.Clear();
            foreach (var item in muncipalities)
            {
                MunicipalityCollection.Add(new UserCatalogInfo() { Description = item.Description, Code = item.GeographyAreaId.ToString() });
            }

            var promotionList = _customerRepository.GetPromotionsCatalog(FilterSearchItem.CustomerType);
            TargetCollection.Clear();
            foreach (var item in promotionList)
            {
                TargetCollection.Add(item);
            }


            var frecList = _customerRepository.GetFrequencyCatalog(FilterSearchItem.CustomerType);
            FrecCollection.Clear();
            foreach (var item in frecList)
            {
                FrecCollection.Add(item);
            }

            #region Load existing filters, selections

            // Each saved selection is matched by Code against the catalogs just reloaded.
            // Take(1).SingleOrDefault gives the first match, or null when the code is no longer
            // present.
            if (CustomerSearchAdvanced != null)
            {
                var tempVm = CustomerSearchAdvanced;
                if (tempVm.Rx != null)
                    SelectedRxItem = RxCollection.Where(e => e.Code == CustomerSearchAdvanced.Rx.Code).Take(1).SingleOrDefault();
                if (tempVm.Category != null)
                    SelectedCategoryItem = CategoryCollection.Where(e => e.Code == CustomerSearchAdvanced.Category.Code).Take(1).SingleOrDefault();
                if (tempVm.Marketing != null)
                    SelectedMarketingItem = MarketingCollection.Where(e => e.Code == CustomerSearchAdvanced.Marketing.Code).Take(1).SingleOrDefault();
                if (tempVm.Specialty != null)
                    SelectedSpecialtyItem = SpecialtyCollection.Where(e => e.Code == CustomerSearchAdvanced.Specialty.Code).Take(1).SingleOrDefault();
                if (tempVm.Status != null)
                    SelectedStatusItem = StatusCollection.Where(e => e.Code == CustomerSearchAdvanced.Status.Code).Take(1).SingleOrDefault();
                Check1 = tempVm.Sequence_1;
                Check2 = tempVm.Sequence_2;
                Check3 = tempVm.Sequence_3;
                if (tempVm.Target != null)
                {
                    SelectedTargetItem = TargetCollection.Where(e => e.Code == CustomerSearchAdvanced.Target.Code).Take(1).SingleOrDefault(); ;
                }
                if (tempVm.CallGoal != null)
                    SelectedFrecItem = FrecCollection.Where(e => e.Code == CustomerSearchAdvanced.CallGoal.Code).Take(1).SingleOrDefault(); ;

                if (tempVm.GeographyType != null)
                {
                    SelectedGeographyAddressType = GeographyAddressTypeCollecion.Where(s => s.Code == tempVm.GeographyType.Code).Take(1).SingleOrDefault(); ;
                    // This call nulls every geography value, which is why the state, city,
                    // municipality, zone, brick and CP values are restored after it.
                    ShowGeographyType(SelectedGeographyAddressType.Code);
                }


                if (tempVm.State != null)
                {
                    SelectedState = StateCollection.Where(s => s.Code == tempVm.State.Code).Take(1).SingleOrDefault();
                }
                if (tempVm.City != null)
                {
                    SelectedCity = CityCollection.Where(s => s.Code == tempVm.City.Code).Take(1).SingleOrDefault();
                }
                if (tempVm.Municipality != null)
                {
                    SelectedMunicipality = MunicipalityCollection.Where(s => s.Code == tempVm.Municipality.Code).Take(1).SingleOrDefault();
                }
                if (tempVm.CpZone != null)
                {
                    SelectedCpZone = ZoneCollecion.Where(s => s.Code == tempVm.CpZone.Code).Take(1).SingleOrDefault();
                }
                if (tempVm.Brick != null)
                {
                    Brick = tempVm.Brick;
                }
                if (tempVm.CP != null)
                {
                    Cp = tempVm.CP;
                }
                if(tempVm.Flags != null)
                {
                    Flags = tempVm.Flags;
                }
                // The plan flags are always copied over, whether or not they were set when the
                // filter was applied.
                AllPlan = tempVm.AllPlan;
                WihtoutPlan = tempVm.WihtoutPlan;
                PlanCC = tempVm.PlanCC;
                WithoutPlanCC = tempVm.WithoutPlanCC;
            }


            #endregion

        }

        #region Popup Width Height
        private bool displayPopup=false;
        /// <summary>
        /// Bound to the popup's visibility, and raises PropertyChanged on every set.
        /// </summary>
        public bool DisplayPopup
        {
            get => displayPopup;
            set
            {
                displayPopup = value;
                OnPropertyChanged(nameof(DisplayPopup));
            }
        }
        /// <summary>
        /// Command To Close PopUp
        /// </summary>
		Command _ClosePopUpCommand;
        public Command ClosePopUpCommand => _ClosePopUpCommand ?? (_ClosePopUpCommand = new Command(() =>
        {
            DisplayPopup = false;
        }));



        Command _goCommand;
        /// <summary>
        /// Closes the popup, waits 300 ms, and then builds a new advanced model from the current
        /// selections, which replaces any earlier one completely. Each multi-select list holds
        /// positions that are looked up in the current catalog. For example, SelectedSpecialties
        /// [0, 2] adds the codes of the first and third specialties. The positions must be within
        /// range of those collections.
        /// </summary>
        public Command GoCommand => _goCommand ?? (_goCommand = new Command(async () =>
        {
            DisplayPopup = false;
            await Task.Delay(300);
            Dialogs.ShowLoading("Espere...");
            CustomerSearchAdvanced = new CustomerSearchAdvancedModel();
            CustomerSearchAdvanced.Specialty = SelectedSpecialtyItem;
            if (SelectedSpecialties != null && SelectedSpecialties.Count > 0)
            {
                CustomerSearchAdvanced.Specialties = new List<string>();
                foreach (var item in SelectedSpecialties)
                {
                    CustomerSearchAdvanced.Specialties.Add(SpecialtyCollection[item].Code);
                }
            }
            CustomerSearchAdvanced.Marketing = SelectedMarketingItem;
            if (SelectedMarketings != null && SelectedMarketings.Count > 0)
            {
                CustomerSearchAdvanced.Marketings = new List<string>();
                foreach (var item in SelectedMarketings)
                {
                    CustomerSearchAdvanced.Marketings.Add(MarketingCollection[item].Code);
                }
            }
            CustomerSearchAdvanced.Category = SelectedCategoryItem;
            if (SelectedCategories != null && SelectedCategories.Count > 0)
            {
                CustomerSearchAdvanced.Categories = new List<string>();
                foreach (var item in SelectedCategories)
                {
                    CustomerSearchAdvanced.Categories.Add(CategoryCollection[item].Code);
                }
            }
            CustomerSearchAdvanced.Rx = SelectedRxItem;
            CustomerSearchAdvanced.Status = SelectedStatusItem;
            CustomerSearchAdvanced.AddressType = SelectedAddressTypeItem;
            CustomerSearchAdvanced.CP = Cp;
            CustomerSearchAdvanced.Brick = Brick;
            CustomerSearchAdvanced.Sequence_1 = Check1;
            CustomerSearchAdvanced.Sequence_2 = Check2;
            CustomerSearchAdvanced.Sequence_3 = Check3;
            CustomerSearchAdvanced.Target = SelectedTargetItem;
            if (SelectedTargets != null && SelectedTargets.Count > 0)
            {
                CustomerSearchAdvanced.Targets = new List<string>();
                foreach (var item in SelectedTargets)
                {
                    CustomerSearchAdvanced.Targets.Add(TargetCollection[item].Code);
                }
            }
            CustomerSearchAdvanced.CallGoal = SelectedFrecItem;
            if (SelectedCallGoals != null && SelectedCallGoals.Count > 0)
            {
                // Call goal codes are stored as numbers, not as strings like the other lists.
                CustomerSearchAdvanced.CallGoals = new List<int?>();
                foreach (var item in SelectedCallGoals)
                {
                    CustomerSearchAdvanced.CallGoals.Add(FrecCollection[item].Code.ToInt());
                }
            }
            CustomerSearchAdvanced.CpZone = SelectedCpZone;
            CustomerSearchAdvanced.cpcat = SelectedCp;
            CustomerSearchAdvanced.Flags = Flags;

            CustomerSearchAdvanced.GeographyType = SelectedGeographyAddressType;
            CustomerSearchAdvanced.State = SelectedState;
            CustomerSearchAdvanced.Municipality = SelectedMunicipality;
            CustomerSearchAdvanced.City = SelectedCity;
            CustomerSearchAdvanced.AllPlan = AllPlan;
            CustomerSearchAdvanced.WihtoutPlan = WihtoutPlan;
            CustomerSearchAdvanced.PlanCC = PlanCC;
            CustomerSearchAdvanced.WithoutPlanCC = WithoutPlanCC;
            // The filled icon shows that an advanced filter is in use. The picked name is cleared
            // before the reload.
            IsFilter = "filterorange2.png";
            this.SelectedName = null;
            LoadData();
            Dialogs.HideLoading();
        }));



        Command _cleanCommand;
        /// <summary>
        /// Resets every popup selection to the constructor's defaults, removes the advanced model
        /// and reloads. Setting SelectedGeographyAddressType to null leaves the session value and
        /// the visible geography input unchanged, which is why the geography values are cleared one
        /// by one afterwards.
        /// </summary>
        public Command CleanCommand => _cleanCommand ?? (_cleanCommand = new Command(() =>
        {
            DisplayPopup = false;
            Dialogs.ShowLoading("Espere...");

            SelectedSpecialtyItem = null;
            SelectedMarketingItem = null;
            SelectedStatusItem = null;
            SelectedCategoryItem = null;
            SelectedRxItem = null;
            SelectedAddressTypeItem = null;
            SelectedTargetItem = null;
            SelectedFrecItem = null;
            CustomerSearchAdvanced = null;
            // The lists are replaced with new instances rather than cleared, so PropertyChanged is
            // raised for each of them.
            SelectedSpecialties = new List<int>();
            SelectedCategories = new List<int>();
            SelectedCallGoals = new List<int>();
            SelectedTargets = new List<int>();
            SelectedMarketings = new List<int>();
            Cp = null;
            Brick = null;
            Check1 = null;
            Check2 = null;
            Check3 = null;
            SelectedGeographyAddressType = null;
            SelectedCpZone = null;
            SelectedCity = null;
            SelectedMunicipality = null;
            SelectedState = null;
            AllPlan = true;
            WihtoutPlan = false;
            PlanCC = false;
            WithoutPlanCC = false;
            Flags = null;
            IsFilter = "filterorange.png";
            this.SelectedName = null;
            LoadData();
            Dialogs.HideLoading();
        }));


        private bool _ExpandedSpecialty;
        public bool ExpandedSpecialty
        {
            get
            {
                return _ExpandedSpecialty;
            }

            set
            {
                if (_ExpandedSpecialty != value)
                {
                    _ExpandedSpecialty = value;
                    OnPropertyChanged(nameof(ExpandedSpecialty));
                }
            }
        }
        private bool _ExpandedAddress;
        public bool ExpandedAddress
        {
            get
            {
                return _ExpandedAddress;
            }

            set
            {
                if (_ExpandedAddress != value)
                {
                    _ExpandedAddress = value;
                    OnPropertyChanged(nameof(ExpandedAddress));
                }
            }
        }
        private bool _ExpandedPlan;
        public bool ExpandedPlan
        {
            get
            {
                return _ExpandedPlan;
            }

            set
            {
                if (_ExpandedPlan != value)
                {
                    _ExpandedPlan = value;
                    OnPropertyChanged(nameof(ExpandedPlan));
                }
            }
        }

        private List<int> _SelectedSpecialties;
        /// <summary>
        /// These setters notify only when a whole list is replaced, not when positions are added to
        /// or removed from it.
        /// </summary>
        public List<int> SelectedSpecialties
        {
            get
            {
                return _SelectedSpecialties;
            }

            set
            {
                _SelectedSpecialties = value;
                OnPropertyChanged(nameof(SelectedSpecialties));
            }
        }

        private List<int> _SelectedMarketings;
        public List<int> SelectedMarketings
        {
            get
            {
                return _SelectedMarketings;
            }

            set
            {
                _SelectedMarketings = value;
                OnPropertyChanged(nameof(SelectedMarketings));
            }
        }

        private List<int> _SelectedCategories;
        public List<int> SelectedCategories
        {
            get
            {
                return _SelectedCategories;
            }

            set
            {
                _SelectedCategories = value;
                OnPropertyChanged(nameof(SelectedCategories));
            }
        }

        private List<int> _SelectedTargets;
        public List<int> SelectedTargets
        {
            get
            {
                return _SelectedTargets;
            }

            set
            {
                _SelectedTargets = value;
                OnPropertyChanged(nameof(SelectedTargets));
            }
        }

        private List<int> _SelectedCallGoals;
        public List<int> SelectedCallGoals
        {
            get
            {
                return _SelectedCallGoals;
            }

            set
            {
                _SelectedCallGoals = value;
                OnPropertyChanged(nameof(SelectedCallGoals));
            }
        }


        #endregion

        #endregion

        #region New PopUp Customers Type

        /// <summary>
        /// New Command
        /// </summary>
        Command _newCommand;
        /// <summary>
        /// Shows the customer-type sheet that LoadCustomerTypes built. The cancel button is set
        /// again on that same config each time the command runs.
        /// </summary>
        public Command NewCommand2 => _newCommand ?? (_newCommand = new Command(() =>
        {
            Default.EventListTitle = "Tipo de cliente";

            cfg.SetCancel("Cancelar");
            Dialogs.ActionSheet(cfg);
        }));

        /// <summary>
        /// Nuevo Formulario
        /// </summary>
        public ObservableCollection<CrmConfigModel> CustomerTypes { get; set; }
        /// <summary>
        /// Lists the visible CSTYPE rules in Sort order, or a single DCTR entry when there are
        /// none. The sheet is rebuilt from scratch so options do not pile up across Init calls.
        /// Each option's lambda captures its own item, so it navigates with that item's customer
        /// type.
        /// </summary>
        private void LoadCustomerTypes()
        {
            var crmRules = _defaultRepository.GetCrmRules();
            CustomerTypes.Clear();
            var resulttemp = crmRules
                .Where(z => z.CrmSection == "CSTYPE" &&
                z.Visible).OrderBy(o => o.Sort).ToList();
            if (resulttemp != null && resulttemp.Count > 0)
            {
                foreach (var item in resulttemp)
                {
                    CustomerTypes.Add(item);
                }
            }
            else
            {
                CustomerTypes.Add(new CrmConfigModel() { CustomerType = "DCTR", Label = Constants.DCTR_DESC });
            }

            cfg = new ActionSheetConfig().SetTitle("Tipo de Cliente");
            foreach (var item in CustomerTypes)
            {
                cfg.Add(item.Label, () => NavigateToNew(item.CustomerType));
            }
        }
        /// <summary>
        /// Switches the list to another customer type while keeping the current status. The type is
        /// saved in Default.Custimg, which the image URL is built from.
        /// </summary>
        private void NavigateToNew(string CustomerType)
        {
            SelectedName = null;
            FilterSearchItem.NameSearch = "";

            FilterSearchItem.CustomerType = CustomerType;
            Default.Custimg = CustomerType;
            var crmUrl = string.Format(Constants.UrlCrmImage, Default.Sesion.Service, Default.Sesion.SalesForceId);
            custimg = crmUrl + Default.Custimg + ".png";

            LoadData();
            LoadCustomerNameFilter(FilterSearchItem.Status);
        }


        #endregion

        #region Paginado
        /// <summary>
		/// pagina de elementos
		/// </summary>
		public ObservableCollection<CustomerModel> PagedItems { get; private set; }

        /// <summary>
        /// indice de pagina
        /// </summary>
        public int PageIndex { get; set; }

        Command _loadMoreCommand;
        /// <summary>
        /// comando para cargar mas
        /// </summary>
        public Command LoadMoreItemsCommand => _loadMoreCommand ?? (_loadMoreCommand = new Command(async (object obj) =>
        {
            var listView = obj as SfListView;
            listView.IsBusy = true;
            await Task.Delay(100);
            if (Items.Count > PageIndex)
            {

                PageIndex = PageIndex + PageSize;
                var items = Items.Skip(PageIndex).Take(this.PageSize).ToList();
                foreach (var item in items)
                {
                    PagedItems.Add(item);
                }
            }

            listView.IsBusy = false;
        }));



        #endregion
    }
}
