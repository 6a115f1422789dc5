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
    /// The visits tab: today's registered and pending visits per customer type, the last-sync
    /// label and the way to the visit list, the calendar, the profile and the sync.
    /// </summary>
    public class EventsPageModel : BaseViewModel
    {
        private readonly IEventRepository _eventRepository;
        private int _done;
        private int _pend;
        private Command<HomeEventModel> _selectItemCommand;
        private Command _calendarCommand;
        private Command _profileCommand;
        private Command _syncCommand;

        public EventsPageModel(INavService navService, IAnalyticsService analyticsService, IEventRepository eventRepository)
            : base(navService, analyticsService)
        {
            _eventRepository = eventRepository;
            Items = new ObservableCollection<HomeEventModel>();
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
        public Command<HomeEventModel> SelectItemCommand => _selectItemCommand ?? (_selectItemCommand = new Command<HomeEventModel>(async item =>
        {
            if (item == null)
                return;
            Global.Default.EventListTitle = item.Name;
            Global.Default.Custimg = item.CustomerType;
            await NavService.NavigateTo<EventListViewModel, EventModel>(new EventModel { CustomerType = item.CustomerType });
        }));

        public Command CalendarCommand => _calendarCommand ?? (_calendarCommand = new Command(async () => await NavService.NavigateTo<EventCalendarViewModel>()));

        public Command ProfileCommand => _profileCommand ?? (_profileCommand = new Command(async () => await NavService.NavigateTo<ProfileViewModel>()));

        public Command SyncCommand => _syncCommand ?? (_syncCommand = new Command(async () =>
        {
            if (IsBusySync)
                return;
            IsBusySync = true;
            CompleteWithError = false;
            try
            {
                await SyncDataToServer(this);
            }
            catch (Exception ex)
            {
                CompleteWithError = true;
                SyncMessageError = ex.Message;
                await Dialogs.AlertAsync(ex.Message, "Aviso");
            }
            finally
            {
                IsBusySync = false;
            }
            await Init();
        }));
    }
}
