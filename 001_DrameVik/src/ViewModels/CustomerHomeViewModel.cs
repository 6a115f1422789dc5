/*
 * Fills two rows of tiles with per-customer-type counts for the status chosen in the segment
 * control. It also shows an unread-message badge, the employee photo and flags for the locations,
 * plan and new-customer icons, and sends each tap to navigation or a dialog. Init marks the tab as
 * loaded, runs the base initialization, reads employee and configuration data, then calls
 * LoadData, LoadMessages and LoadSyncInfo in that order. LoadMessages is also the entry point:
 * before Init has run, it starts Init without awaiting it. Commands are created on first access
 * and cached in their backing fields. SearchText1 and SearchText2 of the base are exposed again as
 * SelectedName1 and SelectedName3.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;
using static DrameVik.Global;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// The customers tab (CustomerHomeBoardPage): one tile per customer type with its count for
    /// the chosen status (ACTV, NEW, INAC), the unread-message badge, the sync, the locations and
    /// plan screens and the new-customer search of CustomerNewViewModel.
    /// </summary>
    public class CustomerHomeViewModel : CustomerNewViewModel
    {
        /// <summary>
        /// Set at the very start of Init, so the LoadMessages call inside Init counts messages
        /// instead of starting Init again.
        /// </summary>
        private bool _loaded;
        private string _selectedStatus = Constants.STATUS_ACT;
        private string _messageCount;
        private ImageSource _employeePhoto;
        private bool _location;
        private bool _plan;
        private bool _enableCustomerNew;
        private string _cNameDesc1;
        private string _cNameDesc3;
        private Command<string> _selectItemCommand;
        private Command _messageCommand;
        private Command _loginCommand;
        private Command _tapUser;
        private Command _syncCommand;
        private Command _locationsCommand;
        private Command _planCommand;
        private Command _newCommand;

        /// <summary>
        /// Tiles of the first row (the first three customer types) and of the second row.
        /// </summary>
        public ObservableCollection<HomeCustomerModel> Items { get; } = new ObservableCollection<HomeCustomerModel>();
        public ObservableCollection<HomeCustomerModel> Items2 { get; } = new ObservableCollection<HomeCustomerModel>();

        public string SelectedStatus
        {
            get { return _selectedStatus; }
            set { _selectedStatus = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Segment index: 0 Activos, 1 Nuevos, 2 Inactivos.
        /// </summary>
        public int SelectedIndex
        {
            // Any status other than NEW or INAC reads as index 0, including a null status.
            get { return SelectedStatus == Constants.STATUS_NEW ? 1 : SelectedStatus == Constants.STATUS_INAC ? 2 : 0; }
            set
            {
                // Any index other than 1 or 2, such as -1, selects the active status. Setting the
                // index reloads the tiles at once, while setting SelectedStatus directly does not.
                SelectedStatus = value == 1 ? Constants.STATUS_NEW : value == 2 ? Constants.STATUS_INAC : Constants.STATUS_ACT;
                LoadData();
            }
        }

        public string MessageCount
        {
            get { return _messageCount; }
            set { _messageCount = value; OnPropertyChanged(); }
        }

        public ImageSource EmployeePhoto
        {
            get { return _employeePhoto; }
            set { _employeePhoto = value; OnPropertyChanged(); }
        }

        public bool Location
        {
            get { return _location; }
            set { _location = value; OnPropertyChanged(); }
        }

        public bool Plan
        {
            get { return _plan; }
            set { _plan = value; OnPropertyChanged(); }
        }

        public bool EnableCustomerNew
        {
            get { return _enableCustomerNew; }
            set { _enableCustomerNew = value; OnPropertyChanged(); }
        }

        public string syncicon => "sync.png";
        public string custimg => "addCustomerV.png";

        /// <summary>
        /// Placeholders of the two names in the new-customer search, as configured for the type.
        /// </summary>
        public string CNameDesc1
        {
            get { return _cNameDesc1; }
            set { _cNameDesc1 = value; OnPropertyChanged(); }
        }

        public string CNameDesc3
        {
            get { return _cNameDesc3; }
            set { _cNameDesc3 = value; OnPropertyChanged(); }
        }

        public string SelectedName1
        {
            get { return SearchText1; }
            set { SearchText1 = value; }
        }

        public string SelectedName3
        {
            get { return SearchText2; }
            set { SearchText2 = value; }
        }

        public CustomerHomeViewModel(INavService navService, IAnalyticsService analyticsService, ICustomerRepository customerRepository, IDefaultRepository defaultRepository)
            : base(navService, analyticsService, customerRepository, defaultRepository)
        {
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // When a change of SearchText1 or SearchText2 is raised through this override, the
            // matching alias is raised as well, so bindings on SelectedName1 and SelectedName3
            // refresh.
            if (propertyName == nameof(SearchText1))
                base.OnPropertyChanged(nameof(SelectedName1));
            else if (propertyName == nameof(SearchText2))
                base.OnPropertyChanged(nameof(SelectedName3));
        }

        /// <summary>
        /// Loads the tab; the customer screens call it after a save so the counts are current.
        /// </summary>
        public override async Task Init()
        {
            // Set before the first await, so a LoadMessages call that arrives while Init is still
            // running does not start a second Init.
            _loaded = true;
            await base.Init();
            try
            {
                var employee = _defaultRepository.GetEmployeeObject(Default.Sesion.EmployeeID);
                var photo = employee?.Photo;
                // A missing employee, a null photo or an empty byte array falls back to user.png.
                // The stream factory builds a new MemoryStream over the same bytes each time it is
                // invoked.
                EmployeePhoto = photo != null && photo.Length > 0
                    ? ImageSource.FromStream(() => new MemoryStream(photo))
                    : ImageSource.FromFile("user.png");
                // True when GetCustomers with these arguments returns at least one customer.
                Location = _customerRepository.GetCustomers("", "", true).Count > 0;
                Plan = ThereIsACycle;
                // New customers are offered when the configuration has fields for registering one;
                // the limit of unsynced customers is checked when the icon is tapped.
                EnableCustomerNew = CrmConfig != null && CrmConfig.Any(s => s.CustomerRegistration == true);
            }
            catch (Exception ex)
            {
                // A failure here is only tracked; the tiles, badge and sync info below are still
                // loaded.
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Clientes inicio"));
            }
            LoadData();
            LoadMessages();
            LoadSyncInfo();
        }

        /// <summary>
        /// Counts per customer type for SelectedStatus.
        /// </summary>
        public void LoadData()
        {
            try
            {
                // Each tile's Image is appended to this formatted prefix, so the tile carries the
                // full address of its picture.
                string imageUrl = string.Format(Constants.UrlCrmImage, Default.Sesion.Service, Default.Sesion.SalesForceId);
                var tiles = _customerRepository.GetHomesCustomers2(SelectedStatus, null);
                // Both rows are emptied before refilling. Tiles fill Items until it holds three,
                // and the rest go to Items2, so five tiles split three and two. If an exception is
                // thrown midway, the rows stay partly filled.
                Items.Clear();
                Items2.Clear();
                foreach (var tile in tiles)
                {
                    tile.Image = imageUrl + tile.Image;
                    (Items.Count < 3 ? Items : Items2).Add(tile);
                }
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Clientes inicio"));
            }
        }

        /// <summary>
        /// Unread messages on the badge (empty hides it). The page calls it on every appearance;
        /// the first one loads the whole tab.
        /// </summary>
        public void LoadMessages()
        {
            // The first appearance starts Init and returns. Init itself ends by calling this
            // method again, which then sets the badge because _loaded is already true.
            if (!_loaded)
            {
                // Init is not awaited here, so its exceptions are not observed by this call.
                _ = Init();
                return;
            }
            int count = _defaultRepository.GetAllMessages(false).Count;
            // Three unread messages show "3"; zero gives the empty string.
            MessageCount = count > 0 ? count.ToString() : "";
        }

        public async Task Logout()
        {
            // Only confirming with "Sí" leads to ReLogin; "No" leaves the session as it is.
            if (await Dialogs.ConfirmAsync("¿Desea cerrar la sesión?", "Aviso", "Sí", "No"))
            {
                ((App)Application.Current).ReLogin();
            }
        }

        /// <summary>
        /// Runs after the base completes a customer request and refreshes the counts. LoadData is
        /// synchronous, so a completed task is returned.
        /// </summary>
        protected override Task AfterCustomerRequest()
        {
            LoadData();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Opens the customer list of the tapped type with the chosen status.
        /// </summary>
        public Command<string> SelectItemCommand => _selectItemCommand ?? (_selectItemCommand = new Command<string>(async customerType =>
        {
            // A null or empty command parameter does nothing.
            if (string.IsNullOrEmpty(customerType))
                return;
            // Stores the tapped type in Default.Custimg before navigating.
            Default.Custimg = customerType;
            await NavService.NavigateTo<CustomersPageModel, CustomerModel>(new CustomerModel { CustomerType = customerType, Status = SelectedStatus });
        }));

        public Command MessageCommand => _messageCommand ?? (_messageCommand = new Command(async () => await NavService.NavigateTo<MessageListViewModel>()));

        public Command LoginCommand => _loginCommand ?? (_loginCommand = new Command(async () => await Logout()));

        public Command TapUser => _tapUser ?? (_tapUser = new Command(async () => await NavService.NavigateTo<ProfileViewModel>()));

        public Command TapCommand_img_ubicaciones => _locationsCommand ?? (_locationsCommand = new Command(async () => await NavService.NavigateTo<LocationsViewModel>()));

        public Command TapCommand_img_plan => _planCommand ?? (_planCommand = new Command(async () => await NavService.NavigateTo<CustomerCalendarViewModel>()));

        /// <summary>
        /// Syncs and then reinitializes through the base's SyncAndInit.
        /// </summary>
        public Command TapCommand_img_ultima => _syncCommand ?? (_syncCommand = new Command(async () => await SyncAndInit()));

        /// <summary>
        /// Nuevo Cliente: choose the customer type, then the duplicate search opens.
        /// </summary>
        public Command NewCommand => _newCommand ?? (_newCommand = new Command(async () =>
        {
            // If AskForSyncInfo returns false, no action sheet is shown.
            if (!await AskForSyncInfo())
                return;
            var config = new ActionSheetConfig().SetTitle("Nuevo Cliente");
            foreach (var type in _customerRepository.GetCustTypeCatalog())
            {
                // Copied to a local variable so each action captures its own type code rather than
                // a shared loop variable.
                string code = type.Code;
                config.Add(type.Description, () =>
                {
                    // The labels are set after StartNew(code) for the type just chosen, with
                    // "Nombre" and "Apellido" passed as the second argument of FieldLabel.
                    StartNew(code);
                    CNameDesc1 = FieldLabel(Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name1, "Nombre");
                    CNameDesc3 = FieldLabel(Constants.CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name3, "Apellido");
                });
            }
            config.SetCancel("Cancelar");
            // With an empty type catalog, the sheet offers only Cancelar.
            Dialogs.ActionSheet(config);
        }));
    }
}
