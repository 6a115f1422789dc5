/*
 * Loads, filters and pages the visits of one customer type. Init fixes the customer type, which it
 * also writes to the global defaults, and fills the customer-name picker. Every period, status,
 * sort, search, apply or clear action ends in LoadData. LoadData copies the sort direction, search
 * text and chosen customer into FilterSearchItem, asks the event repository for the whole list,
 * and shows the first slice; LoadMoreItemsCommand appends further slices of that list. The filter
 * popup's catalogs are read when it opens, and GoCommand turns its selections into the model used
 * by every later load until CleanCommand drops it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// Visit list of one customer type: today, this week or the cycle, all, pending or registered
    /// visits, search by name, sort, and the advanced filter (EventFilterData), paged like the
    /// customer list.
    /// </summary>
    public class EventListViewModel : BaseViewModel<EventModel>
    {
        private readonly IEventRepository _eventRepository;
        private readonly ICustomerRepository _customerRepository;
        private readonly IDefaultRepository _defaultRepository;
        /// <summary>
        /// Null means no advanced filter. GoCommand builds this model and ClearAdvanced drops it.
        /// </summary>
        private EventSearchAdvancedModel _advanced;
        /// <summary>
        /// Current sort column; SortCommand flips _desc when the same column is chosen twice.
        /// </summary>
        private EventSearchSortEnum _sort = EventSearchSortEnum.Name;
        private bool _desc;

        public EventListViewModel(INavService navService, IAnalyticsService analyticsService, IEventRepository eventRepository, ICustomerRepository customerRepository, IDefaultRepository defaultRepository)
            : base(navService, analyticsService)
        {
            _eventRepository = eventRepository;
            _customerRepository = customerRepository;
            _defaultRepository = defaultRepository;
            // The default period is the cycle, with every status; the customer type is filled in
            // by Init.
            FilterSearchItem = new EventModel { SearchType = EventSearchType.Cycle, EventSearchStatus = EventSearchStatus.All };
            Items = new List<EventModel>();
            PagedItems = new ObservableCollection<EventModel>();
            NamesCollection = new ObservableCollection<UserCatalogInfo>();
            // SelectedGeographyAddressType compares against these exact codes to decide which
            // place field to show.
            GeographyAddressTypeCollecion = new ObservableCollection<UserCatalogInfo>
            {
                new UserCatalogInfo { Code = "STTE", Description = "Estado" },
                new UserCatalogInfo { Code = "CITY", Description = "Ciudad" },
                new UserCatalogInfo { Code = "MUNC", Description = "Municipio" },
                new UserCatalogInfo { Code = "ZONE", Description = "Colonia" },
                new UserCatalogInfo { Code = "BRCK", Description = "Brick" }
            };
            // GoCommand swaps this icon for the active-filter one, and ClearAdvanced restores it.
            IsFilter = "filterorange.png";
            StartDate = DateTime.Now.Date;
            EndDate = DateTime.Now.Date;
            // Sets the filter defaults, including DateFilterNa = true, so a fresh list has no date
            // restriction.
            ClearAdvanced();
        }

        #region List

        private EventModel _selectedItem;
        private int _total;
        private string _isFilter, _searchText, _custimg;
        private bool? _isLoaded, _seachAutoFill;
        private bool _manualLoading, _displayPopup;
        private UserCatalogInfo _selectedName;
        private Command _allCommand, _pendCommand, _doneCommand, _sortCommand, _searchCommand, _closeCommand, _newCommands, _loadMore, _filterCommand;

        public EventModel FilterSearchItem { get; private set; }
        public List<CrmConfigModel> CrmConfig { get; private set; }
        public List<EventModel> Items { get; private set; }
        public ObservableCollection<EventModel> PagedItems { get; private set; }
        /// <summary>
        /// Rows per slice: LoadData shows the first 10, and each LoadMore adds up to 10 more.
        /// </summary>
        public int PageSize { get; set; } = 10;
        /// <summary>
        /// This is a row offset, not a page number. After two LoadMore calls with PageSize 10 it is
        /// 20.
        /// </summary>
        public int PageIndex { get; set; }
        public int Total { get => _total; set => Set(ref _total, value); }
        public string IsFilter { get => _isFilter; set => Set(ref _isFilter, value); }
        public string custimg { get => _custimg; set => Set(ref _custimg, value); }
        public string SearchText { get => _searchText; set => Set(ref _searchText, value); }
        public bool? IsLoaded { get => _isLoaded; set => Set(ref _isLoaded, value); }
        public bool DisplayPopup { get => _displayPopup; set => Set(ref _displayPopup, value); }

        /// <summary>
        /// With rule 5fc5c968 at 0 the search offers the customers' names as they are typed.
        /// </summary>
        public bool? SeachAutoFill { get => _seachAutoFill; set => Set(ref _seachAutoFill, value); }

        /// <summary>
        /// Raised when the list opens for the first time, so the page loads the cycle.
        /// </summary>
        public bool ManualLoading { get => _manualLoading; set => Set(ref _manualLoading, value); }
        public ObservableCollection<UserCatalogInfo> NamesCollection { get; private set; }
        public UserCatalogInfo SelectedName { get => _selectedName; set => Set(ref _selectedName, value); }

        public override Task Init(EventModel entry)
        {
            // An entry without a customer type falls back to the global one. The chosen type is
            // written back to the global defaults, so other pages see it too.
            FilterSearchItem.CustomerType = entry?.CustomerType ?? Global.Default.CustomerType;
            Global.Default.CustomerType = FilterSearchItem.CustomerType;
            CrmConfig = _defaultRepository.GetCrmRules();
            var sesion = Global.Default.Sesion;
            // The image address is UrlCrmImage formatted with the session's Service and
            // SalesForceId, followed by the customer type and ".png". For a type X the address
            // ends in "X.png".
            custimg = string.Format(Constants.UrlCrmImage, sesion.Service, sesion.SalesForceId) + FilterSearchItem.CustomerType + ".png";
            NamesCollection.Clear();
            foreach (var customer in _eventRepository.GetCustomersOfCurrentCycle(FilterSearchItem.CustomerType))
                NamesCollection.Add(customer);
            // The "---" entry with code "0" goes last and is the no-customer choice; LoadData
            // treats code "0" like no selection.
            NamesCollection.Add(new UserCatalogInfo { Description = "---", Code = "0" });
            // A missing rule list or a missing rule turns autofill off. Only a Value of exactly 0
            // turns it on.
            var autoFill = sesion.SysmteRulesConfig?.FirstOrDefault(s => s.ID == "5fc5c968-6744-415c-9878-af6920854e85");
            SeachAutoFill = autoFill != null && autoFill.Value == 0;
            IsLoaded = true;
            Global.Default.SearchEventsFirstTime = true;
            ManualLoading = true;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Reloads the visits with the period, status, search, sort and advanced filter, and shows
        /// the first page.
        /// </summary>
        public void LoadData(bool loading = true, bool threading = false)
        {
            // Re-entry guard: a load requested while another runs is dropped, not queued.
            if (IsBusy)
                return;
            IsBusy = true;
            if (loading)
                Dialogs.ShowLoading("Cargando visitas", MaskType.Clear);
            try
            {
                // The sort direction, search text and chosen customer are copied into the shared
                // filter model just before each query. Whatever the bindings hold at that moment
                // is what the query uses.
                FilterSearchItem.Desc = _desc;
                FilterSearchItem.NameFilter = SearchText;
                // CustomerID is null when no customer or the "---" entry is chosen, so the query
                // is not limited to one customer.
                FilterSearchItem.CustomerID = SelectedName != null && SelectedName.Code != "0" ? SelectedName.Code : null;
                // The repository returns the full list, and paging below only limits what goes
                // into PagedItems. The threading flag is passed through unchanged.
                Items = _eventRepository.GetEventList(FilterSearchItem, _sort, _advanced, threading);
                Total = Items.Count;
                // Paging restarts at offset 0. With 23 visits and PageSize 10, the first 10 rows
                // are shown and Total is 23.
                PageIndex = 0;
                PagedItems.Clear();
                foreach (var item in Items.Take(PageSize))
                    PagedItems.Add(item);
            }
            catch (Exception ex)
            {
                // If the query throws, the error is tracked and shown. The code below still hides
                // the loading dialog and releases IsBusy.
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Lista de visitas"));
                Dialogs.Alert("Incidencia:" + ex.Message);
            }
            // Runs after the catch as well, so the dialog closes on success and on error alike.
            if (loading)
                Dialogs.HideLoading();
            IsBusy = false;
        }

        public Command LoadMoreItemsCommand => _loadMore ?? (_loadMore = new Command(() =>
        {
            // Advances the offset first, then appends the next slice. With 23 visits and PageSize
            // 10, successive calls add rows 10–19, then 20–22, then nothing.
            PageIndex += PageSize;
            foreach (var item in Items.Skip(PageIndex).Take(PageSize))
                PagedItems.Add(item);
        }));

        /// <summary>
        /// Each period command sets the type and both dates, then reloads with the current status,
        /// sort and filters.
        /// </summary>
        private void SetPeriod(EventSearchType type, DateTime start, DateTime end)
        {
            FilterSearchItem.SearchType = type;
            FilterSearchItem.StartSearchDate = start;
            FilterSearchItem.EndSearchDate = end;
            LoadData();
        }

        public void ExecuteTodayCommand()
        {
            SetPeriod(EventSearchType.Today, DateTime.Now.Date, DateTime.Now.Date);
        }

        public Task ExecuteWeekCommand()
        {
            var sesion = Global.Default.Sesion;
            // Without a cycle week in the session, the week starts on the Monday of the current
            // week. ((int)DayOfWeek + 6) % 7 counts the days since Monday: Wednesday (3) gives 2,
            // and Sunday (0) gives 6.
            var start = sesion.CycleWeekStart ?? DateTime.Now.Date.AddDays(-(((int)DateTime.Now.DayOfWeek + 6) % 7));
            // The end is the session's cycle week end, otherwise six days after the start (Monday
            // to Sunday). Both dates are cut to the day.
            SetPeriod(EventSearchType.Week, start.Date, (sesion.CycleWeekEnd ?? start.AddDays(6)).Date);
            return Task.CompletedTask;
        }

        public Task ExecuteCycleCommand()
        {
            var sesion = Global.Default.Sesion;
            // A missing cycle bound falls back to today, so with neither bound the period is a
            // single day.
            SetPeriod(EventSearchType.Cycle, (sesion.CycleStartDate ?? DateTime.Now).Date, (sesion.CycleEndDate ?? DateTime.Now).Date);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Builds a command tied to one status; each of the three status properties caches its own.
        /// </summary>
        private Command StatusCommand(EventSearchStatus status)
        {
            return new Command(() =>
            {
                FilterSearchItem.EventSearchStatus = status;
                LoadData();
            });
        }

        public Command AllCommand => _allCommand ?? (_allCommand = StatusCommand(EventSearchStatus.All));
        public Command PendCommand => _pendCommand ?? (_pendCommand = StatusCommand(EventSearchStatus.Pend));
        public Command DoneCommand => _doneCommand ?? (_doneCommand = StatusCommand(EventSearchStatus.Done));

        /// <summary>
        /// "1" name, "2" planned date, "3" category, "4" register date, "5" frequency; choosing the
        /// same order again reverses it.
        /// </summary>
        public Command SortCommand => _sortCommand ?? (_sortCommand = new Command<string>(param =>
        {
            // The string parameter is converted to an int and cast, so it must match the enum's
            // values.
            var sort = (EventSearchSortEnum)param.ToIntOrCero();
            // Because _sort starts at Name, the first tap on "1" gives descending and the next one
            // ascending. A different column always starts ascending.
            _desc = sort == _sort && !_desc;
            _sort = sort;
            LoadData();
        }));

        public Command SearchCommand => _searchCommand ?? (_searchCommand = new Command(() => LoadData()));

        public Command CloseCommand => _closeCommand ?? (_closeCommand = new Command(async () => await NavService.GoBack()));

        /// <summary>
        /// A visit outside the plan starts from the customer: the customer list of this type opens.
        /// </summary>
        public Command NewCommands => _newCommands ?? (_newCommands = new Command(async () =>
        {
            Global.Default.Custimg = FilterSearchItem.CustomerType;
            await NavService.NavigateTo<CustomersPageModel, CustomerModel>(new CustomerModel { CustomerType = FilterSearchItem.CustomerType });
        }));

        /// <summary>
        /// Opens a pending visit's preview, or a registered or not-visited visit's detail.
        /// </summary>
        public EventModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                if (value == null)
                    return;
                Global.Default.ComeFromCalendar = false;
                // Status DONE or NVIS opens the detail page. Any other status, null included,
                // opens the preview.
                if (value.Status == "DONE" || value.Status == "NVIS")
                    NavService.NavigateTo<EventDetailsViewModel, EventModel>(value);
                else
                    NavService.NavigateTo<EventPreviewViewModel, EventModel>(value);
                // The field is left null after navigating, so the getter reports no selection.
                _selectedItem = null;
            }
        }

        #endregion

        #region Advanced filter

        private bool _dateFilterNa, _dateFilterPlan, _dateFilterReg, _expandedDate, _expandedType, _expandedSpecialty, _expandedAddress;
        private bool _nonVisited, _progressEvent, _expressEvent, _vapEvent, _vpEvent, _virtualEvent, _closedEvent, _virtualFinishedEvent;
        private bool _showState, _showCity, _showMunicipality, _showCpZone, _showBrick;
        private DateTime _startDate, _endDate;
        private string _flags, _brick;
        private List<int> _selectedSpecialties, _selectedTargets, _selectedCallGoals, _selectedMarketings, _selectedCategories;
        private UserCatalogInfo _selectedRxItem, _selectedContact, _geographyType, _state, _city, _municipality, _cpZone;

        public bool DateFilterNa { get => _dateFilterNa; set => Set(ref _dateFilterNa, value); }
        public bool DateFilterPlan { get => _dateFilterPlan; set => Set(ref _dateFilterPlan, value); }
        public bool DateFilterReg { get => _dateFilterReg; set => Set(ref _dateFilterReg, value); }
        public DateTime StartDate { get => _startDate; set => Set(ref _startDate, value); }
        public DateTime EndDate { get => _endDate; set => Set(ref _endDate, value); }
        public bool ExpandedDate { get => _expandedDate; set => Set(ref _expandedDate, value); }
        public bool ExpandedType { get => _expandedType; set => Set(ref _expandedType, value); }
        public bool ExpandedSpecialty { get => _expandedSpecialty; set => Set(ref _expandedSpecialty, value); }
        public bool ExpandedAddress { get => _expandedAddress; set => Set(ref _expandedAddress, value); }
        public bool NonVisited { get => _nonVisited; set => Set(ref _nonVisited, value); }
        public bool ProgressEvent { get => _progressEvent; set => Set(ref _progressEvent, value); }
        public bool ExpressEvent { get => _expressEvent; set => Set(ref _expressEvent, value); }
        public bool VapEvent { get => _vapEvent; set => Set(ref _vapEvent, value); }
        public bool VpEvent { get => _vpEvent; set => Set(ref _vpEvent, value); }
        public bool VirtualEvent { get => _virtualEvent; set => Set(ref _virtualEvent, value); }
        public bool ClosedEvent { get => _closedEvent; set => Set(ref _closedEvent, value); }
        public bool VirtualFinishedEvent { get => _virtualFinishedEvent; set => Set(ref _virtualFinishedEvent, value); }
        public string Flags { get => _flags; set => Set(ref _flags, value); }
        public List<UserCatalogInfo> SpecialtyCollection { get; private set; } = new List<UserCatalogInfo>();
        public List<UserCatalogInfo> TargetCollection { get; private set; } = new List<UserCatalogInfo>();
        public List<UserCatalogInfo> FrecCollection { get; private set; } = new List<UserCatalogInfo>();
        public List<UserCatalogInfo> MarketingCollection { get; private set; } = new List<UserCatalogInfo>();
        public List<UserCatalogInfo> CategoryCollection { get; private set; } = new List<UserCatalogInfo>();
        public List<UserCatalogInfo> RxCollection { get; private set; } = new List<UserCatalogInfo>();
        public List<UserCatalogInfo> ContactEventCollection { get; private set; } = new List<UserCatalogInfo>();
        public List<int> SelectedSpecialties { get => _selectedSpecialties; set => Set(ref _selectedSpecialties, value); }
        public List<int> SelectedTargets { get => _selectedTargets; set => Set(ref _selectedTargets, value); }
        public List<int> SelectedCallGoals { get => _selectedCallGoals; set => Set(ref _selectedCallGoals, value); }
        public List<int> SelectedMarketings { get => _selectedMarketings; set => Set(ref _selectedMarketings, value); }
        public List<int> SelectedCategories { get => _selectedCategories; set => Set(ref _selectedCategories, value); }
        public UserCatalogInfo SelectedRxItem { get => _selectedRxItem; set => Set(ref _selectedRxItem, value); }
        public UserCatalogInfo SelectedEventContactItem { get => _selectedContact; set => Set(ref _selectedContact, value); }

        public ObservableCollection<UserCatalogInfo> GeographyAddressTypeCollecion { get; private set; }
        public List<UserCatalogInfo> StateCollection { get; private set; } = new List<UserCatalogInfo>();
        public List<UserCatalogInfo> CityCollection { get; private set; } = new List<UserCatalogInfo>();
        public List<UserCatalogInfo> MunicipalityCollection { get; private set; } = new List<UserCatalogInfo>();
        public List<UserCatalogInfo> CpZoneCollecion { get; private set; } = new List<UserCatalogInfo>();
        public List<string> BrickSearch { get; private set; } = new List<string>();
        public bool ShowState { get => _showState; set => Set(ref _showState, value); }
        public bool ShowCity { get => _showCity; set => Set(ref _showCity, value); }
        public bool ShowMunicipality { get => _showMunicipality; set => Set(ref _showMunicipality, value); }
        public bool ShowCpZone { get => _showCpZone; set => Set(ref _showCpZone, value); }
        public bool ShowBrick { get => _showBrick; set => Set(ref _showBrick, value); }
        public UserCatalogInfo SelectedState { get => _state; set => Set(ref _state, value); }
        public UserCatalogInfo SelectedCity { get => _city; set => Set(ref _city, value); }
        public UserCatalogInfo SelectedMunicipality { get => _municipality; set => Set(ref _municipality, value); }
        public UserCatalogInfo SelectedCpZone { get => _cpZone; set => Set(ref _cpZone, value); }
        public string Brick { get => _brick; set => Set(ref _brick, value); }

        /// <summary>
        /// Choosing the kind of place shows its field and clears the others.
        /// </summary>
        public UserCatalogInfo SelectedGeographyAddressType
        {
            get => _geographyType;
            set
            {
                // Set returns false when the value is unchanged, so choosing the same kind again
                // keeps the place fields the user already filled.
                if (!Set(ref _geographyType, value))
                    return;
                // At most one of these flags is true, and null hides all five.
                ShowState = value?.Code == "STTE";
                ShowCity = value?.Code == "CITY";
                ShowMunicipality = value?.Code == "MUNC";
                ShowCpZone = value?.Code == "ZONE";
                ShowBrick = value?.Code == "BRCK";
                // Earlier place choices are dropped so that a hidden field cannot feed into the
                // filter.
                SelectedState = SelectedCity = SelectedMunicipality = SelectedCpZone = null;
                Brick = null;
            }
        }

        private static List<UserCatalogInfo> Geo(IEnumerable<GeoCatalog> items)
        {
            // GeographyAreaId becomes the text code, and Description is kept.
            return items.Select(s => new UserCatalogInfo { Code = s.GeographyAreaId.ToString(), Description = s.Description }).ToList();
        }

        /// <summary>
        /// The filter's catalogs are read the first time it opens.
        /// </summary>
        private void LoadFilters()
        {
            // The specialty, target, frequency, marketing and category catalogs depend on the
            // customer type. The Rx, contact and place catalogs do not.
            string type = FilterSearchItem.CustomerType;
            SpecialtyCollection = _customerRepository.GetAllSpecialtiesCatalog(type);
            TargetCollection = _customerRepository.GetPromotionsCatalog(type);
            FrecCollection = _customerRepository.GetFrequencyCatalog(type);
            MarketingCollection = _customerRepository.GetMarketingCatalog(type);
            CategoryCollection = _eventRepository.GetCategoryCatalog(type);
            RxCollection = _eventRepository.GetRxCatalog();
            ContactEventCollection = _eventRepository.GetContactEventCatalog();
            StateCollection = Geo(_customerRepository.GetAllStates());
            CityCollection = Geo(_customerRepository.GetAllCities());
            MunicipalityCollection = Geo(_customerRepository.GetAllMuncipalities());
            CpZoneCollecion = Geo(_customerRepository.GetCatColony());
            BrickSearch = _customerRepository.GetCatBrick().Select(s => s.Description).ToList();
            // These collections have private setters that raise no notification, so each change is
            // raised here by name.
            foreach (var name in new[] { nameof(SpecialtyCollection), nameof(TargetCollection), nameof(FrecCollection), nameof(MarketingCollection), nameof(CategoryCollection), nameof(RxCollection), nameof(ContactEventCollection), nameof(StateCollection), nameof(CityCollection), nameof(MunicipalityCollection), nameof(CpZoneCollecion), nameof(BrickSearch) })
                OnPropertyChanged(name);
        }

        public Command TapCommand_img_filtro => _filterCommand ?? (_filterCommand = new Command(() =>
        {
            try
            {
                // An empty Rx catalog is taken to mean the catalogs were never read. If that
                // catalog really is empty, every opening reads them all again.
                if (RxCollection.Count == 0)
                    LoadFilters();
            }
            catch (Exception ex)
            {
                // A failing read is only tracked. The popup still opens, with the catalogs that
                // were assigned before the failure.
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Filtro de visitas"));
            }
            DisplayPopup = true;
        }));

        private static List<string> Codes(List<int> selected, List<UserCatalogInfo> catalog)
        {
            // Turns chosen positions into catalog codes. Indexes outside the catalog are dropped,
            // and no selection gives null: [0, 2] over codes A, B, C gives [A, C].
            return selected == null || selected.Count == 0 ? null : selected.Where(i => i >= 0 && i < catalog.Count).Select(i => catalog[i].Code).ToList();
        }

        private Command _goCommand, _cleanCommand;

        public Command GoCommand => _goCommand ?? (_goCommand = new Command(() =>
        {
            DisplayPopup = false;
            // The model is rebuilt from the popup state on each apply and kept for later loads
            // until cleared. With DateFilterNa on, both dates are null whatever the pickers show.
            // Frequency codes are converted to numbers for CallGoals.
            _advanced = new EventSearchAdvancedModel
            {
                StartDate = DateFilterNa ? (DateTime?)null : StartDate,
                EndDate = DateFilterNa ? (DateTime?)null : EndDate,
                DateFilterNa = DateFilterNa,
                DateFilterPlan = DateFilterPlan,
                DateFilterReg = DateFilterReg,
                NonVisited = NonVisited,
                ProgressEvent = ProgressEvent,
                ExpressEvent = ExpressEvent,
                VapEvent = VapEvent,
                VpEvent = VpEvent,
                VirtualEvent = VirtualEvent,
                EventClosed = ClosedEvent,
                VirtualFinishedEvent = VirtualFinishedEvent,
                Specialties = Codes(SelectedSpecialties, SpecialtyCollection),
                Targets = Codes(SelectedTargets, TargetCollection),
                CallGoals = Codes(SelectedCallGoals, FrecCollection)?.Select(c => (int?)c.ToIntOrCero()).ToList(),
                Marketings = Codes(SelectedMarketings, MarketingCollection),
                Categories = Codes(SelectedCategories, CategoryCollection),
                Rx = SelectedRxItem,
                ContactEvent = SelectedEventContactItem,
                Flags = Flags,
                GeographyType = SelectedGeographyAddressType,
                State = SelectedState,
                City = SelectedCity,
                Municipality = SelectedMunicipality,
                CpZone = SelectedCpZone,
                Brick = Brick
            };
            // The icon shows that an advanced filter is active.
            IsFilter = "filterorange2.png";
            // Clearing the chosen customer makes LoadData query without CustomerID, so the
            // advanced filter is not narrowed to one customer.
            SelectedName = null;
            LoadData();
        }));

        private void ClearAdvanced()
        {
            // Dropping the model makes the next load unfiltered, and the popup fields below are
            // reset to match.
            _advanced = null;
            DateFilterNa = true;
            DateFilterPlan = DateFilterReg = false;
            NonVisited = ProgressEvent = ExpressEvent = VapEvent = VpEvent = VirtualEvent = ClosedEvent = VirtualFinishedEvent = false;
            SelectedSpecialties = new List<int>();
            SelectedTargets = new List<int>();
            SelectedCallGoals = new List<int>();
            SelectedMarketings = new List<int>();
            SelectedCategories = new List<int>();
            SelectedRxItem = null;
            SelectedEventContactItem = null;
            Flags = null;
            // Goes through the setter, which hides the place fields and clears their values
            // whenever a kind had been chosen.
            SelectedGeographyAddressType = null;
            IsFilter = "filterorange.png";
        }

        public Command CleanCommand => _cleanCommand ?? (_cleanCommand = new Command(() =>
        {
            // Closes the popup, resets every filter and the chosen customer, and reloads the
            // unfiltered list.
            DisplayPopup = false;
            ClearAdvanced();
            SelectedName = null;
            LoadData();
        }));

        #endregion
    }
}
