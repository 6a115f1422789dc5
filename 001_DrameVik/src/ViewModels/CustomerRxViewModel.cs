/*
 * Builds a period-and-market view of the prescription rows for the customer selected in the global
 * session. LoadData reads those rows from the customer repository into Items and sets Quintile
 * from the CRM rule for the "CUSTRX" section. It then derives the distinct periods, newest first,
 * into Periods. For each period it groups rows by market key into ItemsInformation, made of
 * CustomerRxInformationModel and CustomerRxMarketModel entries. Init only clears the global busy
 * flag, so LoadData has to be called on its own before any of these collections are filled.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Modules;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using DrameVik.Views;
using Xamarin.Forms;
using MarketViewModel = DrameVik.Models.CustomerRxModel;

namespace DrameVik.ViewModels
{
    public class CustomerRxViewModel : BaseViewModel<ObservableCollection<MarketViewModel>>
    {
        /// <summary>
        /// Backing field for Periods.
        /// </summary>
        private List<MarketViewModel> _general;

        private List<MarketViewModel> _markets;
        private Command _periodCommand;
        public ObservableCollection<MarketViewModel> Items { get; private set; }
        public List<CustomerRxInformationModel> ItemsInformation { get; private set; }
        /// <summary>
        /// The setter raises a change notification on every assignment, even when the same list is
        /// assigned again.
        /// </summary>
        public List<MarketViewModel> Periods
        {
            get { return _general; }
            set
            {
                _general = value;
                OnPropertyChanged(nameof(Periods));
            }
        }
        public List<MarketViewModel> Markets
        {
            get { return _markets; }
            set
            {
                if (_markets != value)
                {
                    _markets = value;
                    OnPropertyChanged(nameof(Markets));
                }
            }
        }
        private readonly IDefaultRepository _defaultRepository;
        private readonly ICustomerRepository _customerRepository;
        public Command PeriodCommand => _periodCommand ?? (_periodCommand = new Command(() => { }));
        public List<CrmConfigModel> CrmConfig { get; set; }
        public bool Quintile { get; set; }
        public CustomerRxViewModel(INavService navService, IAnalyticsService analyticsService, ICustomerRepository customer, IDefaultRepository defaultRepository) : base(navService, analyticsService)
        {
            Items = new ObservableCollection<MarketViewModel>();
            _customerRepository = customer;
            _defaultRepository = defaultRepository;
        }

        /// <summary>
        /// The entry argument is ignored; no data is loaded here.
        /// </summary>
        public override async Task Init(ObservableCollection<MarketViewModel> entry)
        {
            DrameVik.Global.Default.isbusyAction = false;
        }

        public void LoadData()
        {
            var cusRxInfo = _customerRepository.GetRxInfo(DrameVik.Global.Default.Sesion.SelectedCustomerId);
            CrmConfig = _defaultRepository.GetCrmRules();
            // SingleOrDefault yields false when no CUSTRX rule exists, and throws when more than
            // one does.
            Quintile = CrmConfig.Where(s => s.CrmSection == "CUSTRX").Select(s => s.Visible).SingleOrDefault();

            // Clearing first keeps repeated calls from duplicating rows; each Add raises its own
            // collection-change event.
            Items.Clear();
            foreach (var item in cusRxInfo)
            {
                Items.Add(item);
            }

            // Sorting before grouping yields distinct periods in descending order, e.g. rows with
            // periods 3, 1, 3 give groups 3 then 1.
            var rxTimes = Items.OrderByDescending(p => p.Period).GroupBy(p => p.Period, (key, g) => new { Period = key, CusRxModelList = g.ToList() });
            // The notification fires while this list is still empty; the Adds that follow raise
            // none, because List is not observable.
            Periods = new List<MarketViewModel>();

            rxTimes.ToList().ForEach(d => {
                Periods.Add(new MarketViewModel() { Period = d.Period });
            });

            // Rebuilt from scratch on each call and assigned without a change notification.
            ItemsInformation = new List<CustomerRxInformationModel>();
            foreach (var itemPeriod in Periods)
            {
                var dmTo = new CustomerRxInformationModel();
                dmTo.Period = itemPeriod.Period.ToString();

                // Market groups keep the order in which each market key first appears among this
                // period's rows.
                var customerRxMarketGrup = Items.Where(m => m.Period == itemPeriod.Period).GroupBy(m => m.MarketKey,
                                          (key, g) => new { Market = key, CusRxMarketModelList = g.ToList() });

                var markets = new List<CustomerRxMarketModel>();

                foreach (var itemMarket in customerRxMarketGrup)
                {
                    var items = new CustomerRxMarketModel();
                    items.MarketKey = itemMarket.Market;

                    var itemDetail = new List<MarketViewModel>();
                    // Rescans Items with both keys, which picks up the same rows as the current
                    // group.
                    foreach (var detail in Items.Where(m => m.Period == itemPeriod.Period && m.MarketKey == itemMarket.Market))
                    {
                        // Copies only the display fields into new objects, so Period and MarketKey
                        // stay at their defaults and nothing here shares an instance with Items.
                        var itemsDetail = new MarketViewModel();

                        itemsDetail.PrescriptionDescription = detail.PrescriptionDescription;
                        itemsDetail.Ms = detail.Ms;
                        itemsDetail.Rx = detail.Rx;
                        itemsDetail.Mat = detail.Mat;
                        itemsDetail.Qtr = detail.Qtr;
                        itemsDetail.Ytd = detail.Ytd;
                        itemsDetail.quintile = detail.quintile;
                        itemDetail.Add(itemsDetail);
                    }

                    items.PrescriptionData = itemDetail;

                    markets.Add(items);
                }

                dmTo.Markets = markets;
                ItemsInformation.Add(dmTo);
            }

        }

    }
    /// <summary>
    /// One period, held as text, with its markets.
    /// </summary>
    public class CustomerRxInformationModel
    {
        private List<CustomerRxMarketModel> _markets;
        public string Period { get; set; }
        public List<CustomerRxMarketModel> Markets
        {
            get { return _markets; }
            set
            {
                // Assigns only when the reference differs; no notification is raised either way.
                if (_markets != value)
                {
                    _markets = value;
                }
            }
        }
    }
    /// <summary>
    /// One market key and the prescription rows under it for a single period.
    /// </summary>
    public class CustomerRxMarketModel
    {
        public string MarketKey { get; set; }
        public List<MarketViewModel> PrescriptionData { get; set; }
    }
}
