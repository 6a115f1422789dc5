/*
 * Holds data for a read-only inventory screen of one event. Init stores the event ID and a label
 * text passed in by navigation, and LoadData fills the rule list and the inventory rows the view
 * binds to. LoadData takes the customer type, selected event and selected customer from the global
 * session, not from EventId.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Modules;
using DrameVik.Repositories;
using DrameVik.Services;

namespace DrameVik.ViewModels
{
    public class InventoryReadViewModel : BaseViewModel<string, string>
    {
        private readonly IEventInventoryRepository _eventInventoryRepository;
        private readonly IEventRepository _eventRepository;
        
        /// <summary>
        /// Backing field for LastInvLbl, set by Init from the navigation data.
        /// </summary>
        private string _LastInvLbl;
        private bool _isLoadData;
        public InventoryReadViewModel(INavService navService, IAnalyticsService analyticsService,
            IEventInventoryRepository eventInventoryRepository, IEventRepository eventRepository)
            : base(navService, analyticsService)
        {
            _eventInventoryRepository = eventInventoryRepository;
            _eventRepository = eventRepository;
            EventInventoryCollection = new ObservableCollection<EventInventoryModel>();
            CfgItems = new ObservableCollection<InventoryRulesModel>();
        }

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value is unchanged, unlike the
        /// Header properties.
        /// </summary>
        public string LastInvLbl
        {
            get { return _LastInvLbl; }
            set
            {
                _LastInvLbl = value;
                OnPropertyChanged("LastInvLbl");
            }
        }

        /// <summary>
        /// Follows the same always-notify pattern as LastInvLbl.
        /// </summary>
        public bool isLoadData
        {
            get { return _isLoadData; }
            set
            {
                _isLoadData = value;
                OnPropertyChanged("isLoadData");
            }
        }

        public ObservableCollection<EventInventoryModel> EventInventoryCollection { get; private set; }
        /// <summary>
        /// Rules for the global customer type, appended by LoadData.
        /// </summary>
        public ObservableCollection<InventoryRulesModel> CfgItems { get; set; }
        public string EventId { get; set; }
        /// <summary>
        /// Contains no await, so it completes synchronously. It does not call LoadData.
        /// </summary>
        public override async Task Init(string sId, string data)
        {
            EventId = sId;
            LastInvLbl = data;
        }
        /// <summary>
        /// Rules are appended to CfgItems without clearing it first, so a second call adds them
        /// again. EventInventoryCollection is cleared before filling, so it holds only the latest
        /// result.
        /// </summary>
        public void LoadData()
        {
            var items = _eventInventoryRepository.GetLastInventoryRules(Global.Default.CustomerType);
            foreach (var item in items)
            {
                CfgItems.Add(item);
            }

            var result = _eventRepository.GetEventInventory(Global.Default.Sesion.SelectedEventId, Global.Default.Sesion.SelectedCustomerId);
            EventInventoryCollection.Clear();
            foreach (var item in result)
            {
                EventInventoryCollection.Add(item);
            }
        }

        string _header1;
        /// <summary>
        /// Header1, Header2 and Header3 raise PropertyChanged only when the value actually changes.
        /// </summary>
        public string Header1
        {
            get
            {
                return _header1;
            }
            set
            {
                if (_header1 != value)
                {
                    _header1 = value;
                    OnPropertyChanged("Header1");
                }
            }
        }

        string _header2;
        public string Header2
        {
            get
            {
                return _header2;
            }
            set
            {
                if (_header2 != value)
                {
                    _header2 = value;
                    OnPropertyChanged("Header2");
                }
            }
        }


        string _header3;
        public string Header3
        {
            get
            {
                return _header3;
            }
            set
            {
                if (_header3 != value)
                {
                    _header3 = value;
                    OnPropertyChanged("Header3");
                }
            }
        }

    }

}
