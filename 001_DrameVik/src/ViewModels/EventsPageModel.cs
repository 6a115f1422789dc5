using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Xamarin.Forms;

namespace DrameVik.ViewModels
{
    /// <summary>
    /// The visits tab: today's registered and pending visits per customer type, unread messages,
    /// the last-sync label and the way to the visit list, the calendar, the profile and the sync
    /// (commands named as on the customers tab).
    /// </summary>
    public class EventsPageModel : BaseViewModel
    {
        private readonly IEventRepository _eventRepository;
        private readonly IDefaultRepository _defaultRepository;
        private int _done;
        private int _pend;
        private string _messageCount;
        private Command<string> _selectItemCommand;
        private Command _calendarCommand;
        private Command _profileCommand;
        private Command _syncCommand;
        private Command _messageCommand;

        public EventsPageModel(INavService navService, IAnalyticsService analyticsService, IEventRepository eventRepository, IDefaultRepository defaultRepository)
            : base(navService, analyticsService)
        {
            _eventRepository = eventRepository;
            _defaultRepository = defaultRepository;
            Items = new ObservableCollection<HomeEventModel>();
        }

        /// <summary>
        /// Unread messages on the badge (empty hides it).
        /// </summary>
        public string MessageCount
        {
            get => _messageCount;
            set
            {
                _messageCount = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<HomeEventModel> Items { get; private set; }

        public int Done
        {
            get => _done;
            set
            {
                _done = value;
                OnPropertyChanged();
            }
        }

        public int Pend
        {
            get => _pend;
            set
            {
                _pend = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Reloads today's counts; the screens that save or move a visit call it so the tab is
        /// current when it shows again.
        /// </summary>
        public override Task Init()
        {
            try
            {
                var today = DateTime.Now.Date;
                Items.Clear();
                foreach (var item in _eventRepository.GetHomeEvents(today, today))
                {
                    Items.Add(item);
                }
                Done = Items.Sum(s => s.Done);
                Pend = Items.Sum(s => s.Pend);
                int unread = _defaultRepository.GetAllMessages(false).Count;
                MessageCount = unread > 0 ? unread.ToString() : "";
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Visitas inicio"));
            }
            LoadSyncInfo();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs once after each login (LoginViewModel sets Global.Default.PostLoginAction): loads
        /// the tab and checks the local conditions that raise reminders.
        /// </summary>
        public async void PostLoginAction()
        {
            if (!Global.Default.PostLoginAction)
                return;
            Global.Default.PostLoginAction = false;
            await Init();
            SearchForLocalConditionsToNotify();
        }

        /// <summary>
        /// Opens the visit list for the chosen customer type.
        /// </summary>
        public Command<string> SelectItemCommand => _selectItemCommand ?? (_selectItemCommand = new Command<string>(async customerType =>
        {
            if (string.IsNullOrEmpty(customerType))
                return;
            Global.Default.EventListTitle = Items.FirstOrDefault(s => s.CustomerType == customerType)?.Name ?? customerType;
            Global.Default.Custimg = customerType;
            await NavService.NavigateTo<EventListViewModel, EventModel>(new EventModel { CustomerType = customerType });
        }));

        public Command MessageCommand => _messageCommand ?? (_messageCommand = new Command(async () => await NavService.NavigateTo<MessageListViewModel>()));

        public Command TapCommand_img_plan => _calendarCommand ?? (_calendarCommand = new Command(async () => await NavService.NavigateTo<EventCalendarViewModel>()));

        public Command TapUser => _profileCommand ?? (_profileCommand = new Command(async () => await NavService.NavigateTo<ProfileViewModel>()));

        public Command TapCommand_img_ultima => _syncCommand ?? (_syncCommand = new Command(async () => await SyncAndInit()));
    }
}
