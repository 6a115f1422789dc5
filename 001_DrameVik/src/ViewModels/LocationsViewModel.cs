/*
 * Builds the data for a customer locations screen. The constructor sets up the close command and
 * seeds the customer-type filter with "ALL". It then computes Global.Default.GeoData right away
 * from the customer repository and the app's last known location. Init fills CustomerTypes from
 * the CRM rules. LoadData is a separate path that uses Coordinates and Distance to fill the
 * bindable GeoData property with customers inside that radius. Coordinates, ct, GeoData and
 * custimg raise PropertyChanged on every set, so bound views refresh.
 */
using System;
using System.Collections.ObjectModel;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using System.Linq;
using Xamarin.Forms;
using Acr.UserDialogs;
using System.Threading.Tasks;
using Geolocation;

namespace DrameVik.ViewModels
{
    public class LocationsViewModel: BaseViewModel
    {
        private readonly ICustomerRepository _customerRepository;
        private readonly IDefaultRepository _defaultrepository;
        private Coordinates _Coordinates;
        private string _ct;
        private GeoData _GeoData;
        private string _custimg;

        public Coordinates Coordinates
        {
            get => _Coordinates;
            set
            {
                _Coordinates = value;
                OnPropertyChanged("Coordinates");
            }
        }

        /// <summary>
        /// Radius used by LoadData, both for the bounding box around Coordinates and for the
        /// per-customer distance cut-off; it defaults to 2.
        /// </summary>
        public int Distance { get; set; } = 2;
        public string ct
        {
            get => _ct;
            set
            {
                _ct = value;
                OnPropertyChanged("ct");
            }
        }
        public ObservableCollection<CrmConfigModel> CustomerTypes { get; set; }

        public GeoData GeoData
        {
            get => _GeoData;
            set
            {
                _GeoData = value;
                OnPropertyChanged("GeoData");
            }
        }
        public string custimg
        {
            get => _custimg;
            set
            {
                _custimg = value;
                OnPropertyChanged("custimg");
            }
        }

        public LocationsViewModel(INavService navService, ICustomerRepository customerRepository, IDefaultRepository defaultRepository)
           : base(navService)
        {

            _customerRepository = customerRepository;
            _defaultrepository = defaultRepository;
            _CloseCommand = new Command<object>(GOBACK);
                  CustomerTypes = new ObservableCollection<CrmConfigModel>();
                  // Set through the property so PropertyChanged fires; "ALL" matches the catch-all
                  // entry that LoadCustomerTypes appends when CSTYPE rules exist.
                  ct = "ALL";
            // Runs synchronously during construction, so the repository query and the distance
            // loop finish before the view model is handed back.
            LoadGeoData();
        }

        // LocationsPage filters Global.Default.GeoData by radius while it is built, right after this
        // view model: the territory's customers with a GPS point and their distance in km from here.
        void LoadGeoData()
        {
            // May be null when no location is known; each customer's Distance is then set to 0
            // instead of being computed.
            var here = App.LastKnowLocation;
            // Customers missing either coordinate are excluded here, so the (double) casts on the
            // next line never meet a null.
            var items = _customerRepository.GetCustomers("", "", true).Where(x => x.Latitude != null && x.Longitude != null).ToList();
            foreach (var x in items)
                x.Distance = here == null ? 0 : GeoCalculator.GetDistance(here.Latitude, here.Longitude, (double)x.Latitude, (double)x.Longitude, 1, DistanceUnit.Kilometers);
            // A new GeoData object replaces the global one on each call, rather than its existing
            // Items being refreshed.
            Global.Default.GeoData = new GeoData { Items = new ObservableCollection<CustomerGeolocation>(items) };
        }

        public override async System.Threading.Tasks.Task Init()
        {
            // Reset on every Init, before the customer types are reloaded.
            custimg = "filterorange.png";
            LoadCustomerTypes();
        }

        void LoadData()
        {
            // Nothing happens until Coordinates is set; GeoData keeps whatever value it had.
            if (Coordinates != null)
            {

                // The box reaches Distance kilometres from Coordinates on each side and works as a
                // coarse prefilter before exact distances; with Distance 2 only customers inside a
                // square about 4 km wide get through the two Where clauses.
                var bounds = new CoordinateBoundaries(Coordinates.Latitude, Coordinates.Longitude, Distance, DistanceUnit.Kilometers);
                double minLatitude = bounds.MinLatitude;
                    double maxLatitude = bounds.MaxLatitude;
                double minLongitude = bounds.MinLongitude;
                    double maxLongitude = bounds.MaxLongitude;

                    // Rows with a null Latitude or Longitude fail these lifted nullable
                    // comparisons and drop out. The survivors get an exact GeoCalculator distance,
                    // and the last Where keeps only those within the Distance property, trimming
                    // the square's corners.
                    var list = _customerRepository.GetCustomers("", "", true)
                    .Where(x => x.Latitude >= minLatitude && x.Latitude <= maxLatitude)
                    .Where(x => x.Longitude >= minLongitude && x.Longitude <= maxLongitude)
                    .ToList().Select(result => new
                    {
                        Name1 = result.Name1,
                        Name2 = result.Name2,
                        Name3 = result.Name3,
                        Name4 = result.Name4,
                        Latitude = result.Latitude,
                        Longitude = result.Longitude,
                        Category = result.Category,
                        Description = result.PromotionSpecialtyDescription,
                        Distance = GeoCalculator.GetDistance(Coordinates.Latitude, Coordinates.Longitude, result.Latitude != null ? (double)result.Latitude : 0, result.Longitude != null ? (double)result.Longitude : 0, 1, DistanceUnit.Miles)
                    }).Where(x => x.Distance <= Distance)
                    .ToList();

                // The computed distance only feeds the filter above and is not copied into these
                // items.
                ObservableCollection<CustomerGeolocation> o = new ObservableCollection<CustomerGeolocation>();
                foreach (var f in list)
                {
                    o.Add(new CustomerGeolocation()
                    {
                        Name1 = f.Name1,
                        Name2 = f.Name2,
                        Name3 = f.Name3,
                        Name4 = f.Name4,
                        Latitude = f.Latitude,
                        Longitude = f.Longitude,
                        Category = f.Category,
                        PromotionSpecialtyDescription = f.Description

                    });
                }
                // Assigning through the property raises a single PropertyChanged for the whole new
                // list.
                this.GeoData = new GeoData() { Items = o };
            }
        }

        /// <summary>
        /// Created in the constructor as a Command&lt;object&gt; that runs GOBACK; exposed
        /// read-only.
        /// </summary>
        private Command _CloseCommand;

        public Command CloseCommand
        {
            get { return _CloseCommand; }
        }

        /// <summary>
        /// async void, so the command returns at once and the navigation completes later.
        /// </summary>
        private async void GOBACK(object s)
        {
            await NavService.GoBack();
        }

        /// <summary>
        /// Same navigation as GOBACK, callable directly without a command parameter.
        /// </summary>
        public async void BACK()
        {
            await NavService.GoBack();
        }

        void LoadCustomerTypes()
        {
            var crm = _defaultrepository.GetCrmRules();
            CustomerTypes.Clear();
            var ctypes = crm.Where(z => z.CrmSection == "CSTYPE" && z.Visible == true).OrderBy(o => o.Sort).ToList();
            if (ctypes != null)
            {
                if (ctypes.Count > 0)
                {
                    foreach (var ct in ctypes)
                    {
                        CustomerTypes.Add(ct);
                    }
                    CustomerTypes.Add(new CrmConfigModel()
                    {
                        CustomerType = "ALL",
                        Label = "Todos"
                    });
                }
                else
                {
                    // With no visible CSTYPE rules the list holds only a DCTR entry and no ALL
                    // entry, although ct still starts as "ALL".
                    CustomerTypes.Add(new CrmConfigModel()
                    {
                        CustomerType = "DCTR",
                        Label = Constants.DCTR_DESC
                    });

                }
            }
            else
            {

                CustomerTypes.Add(new CrmConfigModel()
                {
                    CustomerType = "DCTR",
                    Label = Constants.DCTR_DESC
                });
            }
        }
    }
}
