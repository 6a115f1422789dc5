/*
 * Sets up a page that lists invoices for validation. The constructor resolves its repositories and
 * services from ViewModelLocator, builds an InvoiceListViewModel from the current user and those
 * services, and makes it the page's BindingContext. It then loads the user's routes, the branch
 * office code and the local route info. Last, it fills the payment-term filter picker and hooks a
 * filter predicate into the data grid filter.
 */
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.Models.CurrentUsers;
using DrameVik.Services.AuthenticationServices;
using DrameVik.Services.BranchOfficeServices;
using DrameVik.Services.GoogleMapsServices;
using DrameVik.Services.ImageServices;
using DrameVik.Services.InvoiceServices;
using DrameVik.Services.LocalSettingsServices;
using DrameVik.Services.NetworkServices;
using DrameVik.Services.RouteServices;
using DrameVik.Services.SessionServices;
using DrameVik.Services.StoreServices;
using DrameVik.Services.UserServices;
using DrameVik.ViewModels;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ValidationListPage : ContentPage
    {
        IUserRepository _userRepository;
        RouteInfoRepository _routeInfoRepository;
        CurrentUserViewModel _currentUser;

        IPaymentConditionRepository _paymentConditionRepository;
        IBranchOfficeRepository _branchOfficeRepository;
        IUserDialogs _userDialogs;
        IInvoiceRepository _invoiceRepository;
        IStoreRepository _storeRepository;

        /// <summary>
        /// Defaults until changed elsewhere: route code 0, and an empty branch office until the
        /// constructor reads it from Settings.
        /// </summary>
        private int selectedRouteCode = 0;
        private string desiredBranchOffice = "";

        Store _selectedStore;
        RouteInfo _selectedRoute;
        /// <summary>
        /// Both bounds start at the DateTime default value, DateTime.MinValue.
        /// </summary>
        DateTime dStart = new DateTime();
        DateTime dEnd = new DateTime();

        public ValidationListPage()
        {
            // Must run first so that named XAML elements such as PayTermFilterPicker and
            // DataGridFilter exist before the code below reads them.
            InitializeComponent();

            var _context = ViewModelLocator.Resolve<IDataContextService>().Context;
            var _dataContextManagerService = ViewModelLocator.Resolve<IDataContextManagerService>();
            var _currentSessionService = ViewModelLocator.Resolve<ICurrentUserService>();
            var _networkService = ViewModelLocator.Resolve<INetworkService>();
            // Fetched before the view model is built, because the view model takes this user
            // object as an argument.
            _currentUser = _currentSessionService.GetCurrentUser();
            _branchOfficeRepository = ViewModelLocator.Resolve<IBranchOfficeRepository>();
            _userDialogs = ViewModelLocator.Resolve<IUserDialogs>();
            _invoiceRepository = ViewModelLocator.Resolve<IInvoiceRepository>();
            _userRepository = ViewModelLocator.Resolve<IUserRepository>();
            _routeInfoRepository = ViewModelLocator.Resolve<RouteInfoRepository>();
            _storeRepository = ViewModelLocator.Resolve<IStoreRepository>();
            _paymentConditionRepository = ViewModelLocator.Resolve<IPaymentConditionRepository>();
            // The view model shares the data context and the services resolved above rather than
            // resolving its own.
            InvoiceListViewModel invoiceListViewModel = new InvoiceListViewModel(_currentUser, _invoiceRepository, _userDialogs, _dataContextManagerService, _context, _currentSessionService, _networkService);
            BindingContext = invoiceListViewModel;
            // Routes are looked up by Settings.UserId, so they follow whichever user is stored in
            // local settings.
            _routes = _userRepository.GetUserRoutesList(Settings.UserId);
            desiredBranchOffice = Settings.BranchOfficeCode;
            _routeInfos = _routeInfoRepository.LoadFromLocalDatabase();


            // Load Filters
            if (PayTermFilterPicker != null)
                PayTermFilterPicker.ItemsSource = _paymentConditionRepository.LoadFromLocalDatabase();


            // The class's own Filter method is wrapped as a Predicate<object> and assigned to the
            // grid filter; the null check skips this when the element is absent.
            if (DataGridFilter != null)
                DataGridFilter.Filter = new Predicate<object>(Filter);
        }

        /// <summary>
        /// Each time the template is instantiated, it builds a new bold, centered "Filtros" label.
        /// </summary>
        static DataTemplate CreateFiltersHeaderTemplate()
        {
            return new DataTemplate(() => new Label
            {
                Text = "Filtros",
                Margin = new Thickness(10, 5, 0, 5),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold
            });
        }

        /// <summary>
        /// Both lifecycle overrides only call the base implementation.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
