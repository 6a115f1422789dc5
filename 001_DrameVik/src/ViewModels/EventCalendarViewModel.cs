/*
 * Backs a Syncfusion schedule screen that shows the session cycle's events as coloured Meeting
 * appointments, most of them one hour long. The constructor reads business rules through the
 * repositories to set overlap handling, tolerance, visible day hours, week view and editability.
 * It then calls LoadData to fill Meetings, builds the distinct-name MeetingsSearch list and builds
 * the customer-type action sheet. LoadData is run again by the search, all, reload and
 * customer-type filter paths, and all of them share the mutable FilterSearchItem as their query.
 * Double-tapping an appointment opens its event according to its status, and the Save methods
 * write new plan dates through IEventRepository, reporting failures to the analytics service.
 */
using Acr.UserDialogs;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using Realms;
using Syncfusion.SfSchedule.XForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using static DrameVik.Global;

namespace DrameVik.ViewModels
{
    public class EventCalendarViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// The constructor sets this to 15 and then replaces it with the value of a business rule.
        /// </summary>
        public int ToleranceInMinutes { get; set; }
        /// <summary>
        /// The constructor sets Confirm when its rule value is 0 and Deny for any other value.
        /// </summary>
        public EventOverlapMode OverlapMode { get; set; }

        #region Events

        readonly IEventRepository _eventRepository;
        readonly ICustomerRepository _customerRepository;
        readonly IDefaultRepository _defaultRepository;
        readonly ISampleRepository _sampleRepository;
        /// <summary>
        /// LoadData clears this and refills it with one Meeting per event, in ProgramDate order.
        /// </summary>
        public ObservableCollection<Meeting> Meetings { get; set; }
        string descripcion { get; set; }
        /// <summary>
        /// Backing field for SeachAutoFill; it stays null until Init runs.
        /// </summary>
        bool? _SeachAutoFill;

        /// <summary>
        /// Raises PropertyChanged only when the new value differs from the stored one.
        /// </summary>
        public bool? SeachAutoFill
        {
            get => _SeachAutoFill;
            set
            {
                if (_SeachAutoFill != value)
                {
                    _SeachAutoFill = value;
                    OnPropertyChanged(nameof(SeachAutoFill));
                }
            }
        }
        private bool _isEditable;
        /// <summary>
        /// Unlike SeachAutoFill, this raises PropertyChanged on every set, even when the value is
        /// the same.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }
            set
            {
                _isEditable = value;
                OnPropertyChanged(nameof(IsEditable));
            }
        }
        string _f_icons;
        /// <summary>
        /// Image file for the filter button. LoadDataFiltring switches it after a customer-type
        /// filter has been applied.
        /// </summary>
        public string f_icons
        {
            get { return _f_icons; }
            set
            {
                _f_icons = value;
                OnPropertyChanged(nameof(f_icons));
            }
        }

        int _MessageRule;
        /// <summary>
        /// The setter raises no change notification, so a binding does not see later assignments.
        /// The value is 0 whenever the rule lookup fails.
        /// </summary>
        public int Messagerule
        {
            get
            {
                return _MessageRule;
            }
            set
            {
                _MessageRule = value;
            }
        }

        #endregion Events
        /// <summary>
        /// Filled only in the constructor. Later LoadData runs change Meetings but not this list.
        /// </summary>
        public ObservableCollection<Meeting> MeetingsSearch { get; set; }

        /// <summary>
        /// Defaults to 2. The constructor replaces it only with a positive rule value.
        /// </summary>
        public int WeekView { get; set; } = 2;

        List<string> eventNameCollection;
        List<Color> colorCollection;

        /// <summary>
        /// The constructor replaces this through LoadCustomerTypes with a sheet that has one option
        /// per customer type. The initializer holds only the title.
        /// </summary>
        ActionSheetConfig cfg = new ActionSheetConfig()
               .SetTitle("Tipo de Cliente");


        /// <summary>
        /// Order matters here: FilterSearchItem must exist before LoadData writes to it, and
        /// MeetingsSearch is built from the Meetings that LoadData has just filled.
        /// </summary>
        public EventCalendarViewModel(INavService navService, IAnalyticsService analyticsService, IEventRepository eventRepository, ICustomerRepository customerRepository, IDefaultRepository defaultRepository, ISampleRepository sampleRepository)
            : base(navService, analyticsService)
        {
            _eventRepository = eventRepository;
            _customerRepository = customerRepository;
            _defaultRepository = defaultRepository;
            _sampleRepository = sampleRepository;


            ToleranceInMinutes = 15;
            OverlapMode = EventOverlapMode.Deny;
            f_icons = "filterorange.png";
            CustomerTypes = new ObservableCollection<CrmConfigModel>();

            Meetings = new ObservableCollection<Meeting>();
            MeetingsSearch = new ObservableCollection<Meeting>();
            CreateEventNameCollection();
            CreateColorCollection();
            FilterSearchItem = new EventModel();
            Dialogs.ShowLoading("Cargando...", MaskType.Clear);
            // Two rules looked up by id. The first decides the overlap mode, the second gives the
            // tolerance in minutes.
            BRuleModel businessRule = _eventRepository.GetRuleById("013fd694-0f41-4c81-9f22-37dd2f9c64e3");
            BRuleModel businessRules = _eventRepository.GetRuleById("14f2e70e-5bda-4377-b64b-6d50af1acab2");

            ToleranceInMinutes = businessRules.Value;
            if (businessRule.Value == 0)
            {
                OverlapMode = EventOverlapMode.Confirm;
            }
            else
            {
                OverlapMode = EventOverlapMode.Deny;
            }
            // crule1 supplies the start of the visible day and crule2 supplies its end.
            BRuleModel crule1 = _eventRepository.GetRuleById("905a2fe6-7042-451e-9099-1d0f73514988");
            BRuleModel crule2 = _eventRepository.GetRuleById("80a3bd89-aa1f-4ed2-9653-44f76ea0da52");
            try
            {
                // Any exception from the lookup, or from reading Value, leaves the rule at 0.
                Messagerule = _customerRepository.GetBusinessRuleById("9a8a68fc-b988-4407-8289-6ebc25d72173").Value;
            }
            catch
            {
                Messagerule = 0;
            }
            // Default visible range from 8.5 to 19.5 decimal hours. It is kept unless the rules
            // below pass.
            CStartHour = 8.5;
            CEndHour = 19.5;
            // Both hours change only when the raw end value is larger than the raw start value.
            // Each value is then read as a whole hour when it is 1–24, or as HHMM when it is
            // 100–2400. Zero, negative, 25–99 and anything above 2400 keep the default.
            if (crule2.Value > crule1.Value)
            {
                if (crule1.Value > 0)
                {
                    if (crule1.Value < 25)
                    {
                        CStartHour = crule1.Value;

                    }
                    else if (crule1.Value > 99 && crule1.Value < 2401)
                    {
                        // HHMM split, for example 830: hour = (830 - 30) / 100 = 8, minutes = 30.
                        int _hour = (crule1.Value - crule1.Value % 100) / 100;
                        decimal _minutes = crule1.Value % 100;
                        // Minutes from 60 to 99 make Floor((m + 40) / 100) equal 1, so they are
                        // dropped. For example, 875 becomes 8.0.
                        _minutes = Math.Floor((_minutes + 40) / 100) > 0 ? 0 : _minutes;

                        // Minutes become a fraction of an hour rounded to two places: 30 gives
                        // 0.5, so 830 gives 8.5, and 20 gives 0.33.
                        decimal _fminutes = _minutes > 0 ? Math.Round(_minutes / 60, 2) : 0;

                        double _inithour = (double)(_hour + _fminutes);
                        CStartHour = _inithour;
                    }

                }
                if (crule2.Value > 0)
                {
                    if (crule2.Value < 25)
                    {
                        CEndHour = crule2.Value;

                    }
                    else if (crule2.Value > 99 && crule2.Value < 2401)
                    {
                        // Same HHMM conversion for the end hour, for example 1745 gives 17 + 0.75
                        // = 17.75.
                        int _hour = (crule2.Value - crule2.Value % 100) / 100;
                        decimal _minutes = crule2.Value % 100;
                        _minutes = Math.Floor((_minutes + 40) / 100) > 0 ? 0 : _minutes;

                        decimal _fminutes = _minutes > 0 ? Math.Round(_minutes / 60, 2) : 0;

                        double _inithour = (double)(_hour + _fminutes);
                        CEndHour = _inithour;
                    }

                }
            }

            // A positive value of this rule replaces the default week view.
            var rule = _eventRepository.GetRuleById("c6de2ab9-7182-4acf-bc55-ce725a1c4a77");
            if (rule.Value > 0)
            {
                WeekView = rule.Value;
            }
            LoadData();
            LoadCustomerTypes();
            Dialogs.HideLoading();
            ScheduleCellDoubleTapped = new Command<CellTappedEventArgs>(DoubleTapped);
            // Keeps the first Meeting for each EventName. GroupBy keeps first-seen order, so this
            // is the earliest by ProgramDate.
            if (Meetings != null && Meetings.Count > 0)
            {
                foreach (var m in Meetings.GroupBy(s => s.EventName).Select(g => g.First()).ToList())
                {
                    MeetingsSearch.Add(m);
                }
            }
            // Placeholder entry added last. It has no EventStatus, so GoToEvent does nothing if it
            // is chosen.
            MeetingsSearch.Add(new Meeting() { EventName = "---", EventId = "0" });
            // Cycle dates are copied only when the session has them; otherwise they stay at
            // default(DateTime).
            if (Global.Default.Sesion.CycleStartDate != null) CycleStartDate = (DateTime)Global.Default.Sesion.CycleStartDate;
            if (Global.Default.Sesion.CycleEndDate != null) CycleEndDate = (DateTime)Global.Default.Sesion.CycleEndDate;

            // A positive value of this rule makes the calendar editable.
            BRuleModel ProgramEventEditionRule = _eventRepository.GetRuleById("0406a678-b517-4054-a845-08fb2388e694");
            if (ProgramEventEditionRule.Value > 0)
            {
                IsEditable = true;
            }
            else
            {
                IsEditable = false;
            }
        }
        /// <summary>
        /// SingleOrDefault throws if more than one system rule has this id. SeachAutoFill becomes
        /// true only when the rule exists and its value is 0.
        /// </summary>
        public override async Task Init()
        {
            var r = (from s in Global.Default.Sesion.SysmteRulesConfig
                     where (s.ID == "5fc5c968-6744-415c-9878-af6920854e85")
                     select s).SingleOrDefault();
            bool state = r != null ? r.Value == 0 : false;
            SeachAutoFill = state;
        }
        EventModel _FilterSearchItem;
        public EventModel FilterSearchItem
        {
            get
            { return _FilterSearchItem; }
            set
            {
                _FilterSearchItem = value;
                OnPropertyChanged(nameof(FilterSearchItem));
            }
        }
        string _searchText;
        /// <summary>
        /// Setting this does not reload anything. LoadData reads it into Name1 on its next run.
        /// </summary>
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                if (value != _searchText)
                {
                    _searchText = value;

                    OnPropertyChanged(nameof(SearchText));
                }
            }
        }
        /// <summary>
        /// Does nothing when ThereIsACycle is false, so Meetings stays as it was. Otherwise it
        /// queries from the cycle start to the cycle end date, using the current SearchText and any
        /// CustomerType left by an earlier filter. It runs synchronously on the caller's thread.
        /// </summary>
        public void LoadData()
        {
            if (ThereIsACycle)
            {
                FilterSearchItem.StartSearchDate = Global.Default.Sesion.CycleStartDate;
                // .Date drops the time of day from the end bound only; the start keeps its time.
                FilterSearchItem.EndSearchDate = ((DateTime)Global.Default.Sesion.CycleEndDate).Date;
                FilterSearchItem.Name1 = SearchText;

                try
                {
                    var events = _eventRepository.GetEventList(FilterSearchItem, EventSearchSortEnum.None, null, true);
                    if (events != null) events = events.OrderBy(o => o.ProgramDate).ToList();
                    // The list is cleared only after the query has returned, so if GetEventList
                    // throws, the previous Meetings remain.
                    Meetings.Clear();
                    foreach (EventModel meeting in events)
                    {
                        Meeting meet = new Meeting();
                        // Status checks come first, so a DONE, PROG or NVIS event takes its own
                        // branch even if its flags are set. The flags decide only for other
                        // statuses, in this order: reprogram pending, virtual call finished,
                        // virtual call. CLSD and then the default colour follow. DONE and PROG use
                        // RegisterDate; every other branch uses ProgramDate.
                        if (meeting.Status == "DONE")
                        {
                            meet.From = meeting.RegisterDate;
                            // The end is cut off at the end of the same day. A RegisterDate of
                            // 23:30 plus one hour falls on the next day, so To becomes 23:59:59. A
                            // RegisterDate of 14:00 simply gives 15:00.
                            meet.To = meeting.RegisterDate.AddHours(1).Date > meeting.RegisterDate.Date ? new DateTime(meeting.RegisterDate.Year, meeting.RegisterDate.Month, meeting.RegisterDate.Day, 23, 59, 59) : meeting.RegisterDate.AddHours(1);
                            meet.color = Color.FromHex("#59DD00");
                        }
                        else
                        if (meeting.Status == "PROG")
                        {
                            meet.From = meeting.RegisterDate;
                            meet.To = meeting.RegisterDate.AddHours(1);
                            // The colour is read from the application-level resource dictionary by
                            // key.
                            meet.color = ((Color)Xamarin.Forms.Application.Current.Resources["KangarooColor4"]);
                        }
                        else if (meeting.Status == "NVIS")
                        {
                            // If ProgramDate is null, .Value throws InvalidOperationException, and
                            // the catch below shows the error message.
                            meet.From = meeting.ProgramDate.Value;
                            meet.To = meeting.ProgramDate.Value.AddHours(1);
                            meet.color = ((Color)Xamarin.Forms.Application.Current.Resources["KangarooColor3"]);
                        }
                        else if (meeting.PendientReprogramEvent)
                        {
                            meet.From = meeting.ProgramDate.Value;
                            meet.To = meeting.ProgramDate.Value.AddHours(1);
                            meet.color = ((Color)Xamarin.Forms.Application.Current.Resources["KangarooBaseColor2"]);
                        }
                        else if (meeting.VirtuCallFinishedEvent)
                        {
                            meet.From = meeting.ProgramDate.Value;
                            meet.To = meeting.ProgramDate.Value.AddHours(1);
                            meet.color = ((Color)Xamarin.Forms.Application.Current.Resources["KangarooColor9"]);
                        }
                        else if (meeting.VirtualCallEvent)
                        {
                            meet.From = meeting.ProgramDate.Value;
                            meet.To = meeting.ProgramDate.Value.AddHours(1);
                            meet.color = Color.Black;
                        }
                        else if (meeting.Status == "CLSD")
                        {
                            meet.From = meeting.ProgramDate.Value;
                            meet.To = meeting.ProgramDate.Value.AddHours(1);
                            meet.color = ((Color)Xamarin.Forms.Application.Current.Resources["KangarooBaseColor1"]);
                        }
                        else
                        {
                            meet.From = meeting.ProgramDate.Value;
                            meet.To = meeting.ProgramDate.Value.AddHours(1);
                            meet.color = Color.FromHex("#3D8AE9");
                        }
                        // Person events use Name and entity events use NameDescription4, with a
                        // marker prefix when ReprogramEventicon is set. If an event is neither,
                        // EventName stays null.
                        if (meeting.IsAPerson)
                        {
                            if (meeting.ReprogramEventicon)
                            {
                                meet.EventName = "🔽   " + meeting.Name;
                            }
                            else
                                meet.EventName = meeting.Name;
                        }
                        else if (meeting.IsAEntity)
                        {
                            if (meeting.ReprogramEventicon)
                            {
                                meet.EventName = "🔽   " + meeting.NameDescription4;
                            }
                            else
                                meet.EventName = meeting.NameDescription4;
                        }

                        // These copied fields are what GoToEvent and SaveReorder later use to find
                        // the event and decide its route.
                        meet.EventId = meeting.ID;
                        meet.EventStatus = meeting.Status;
                        meet.EventContact = meeting.ContactEvent;
                        meet.VirtualCall = meeting.VirtualCallEvent;
                        meet.CustomerType = meeting.CustomerType;
                        Meetings.Add(meet);
                    }
                }
                catch (Exception ex)
                {
                    // Shows each description stored under message ID0200, with the exception text
                    // appended.
                    var items = _defaultRepository.GetSystemMessage("ID0200");
                    foreach (var item in items)
                    {
                        Dialogs.AlertAsync(item.Description + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Ignores a null or empty type, and stops if AskForSyncInfo returns false. "ALL" clears
        /// the filter. The chosen type stays on FilterSearchItem, so later reloads keep filtering
        /// by it until another option is chosen.
        /// </summary>
        async Task LoadDataFiltring(string CustomerType)
        {
            if (!string.IsNullOrEmpty(CustomerType))
            {
                if (!await AskForSyncInfo())
                {
                    return;
                }
                if (CustomerType == "ALL")
                {
                    FilterSearchItem.CustomerType = "";
                }
                else
                {
                    FilterSearchItem.CustomerType = CustomerType;
                }
                this.LoadData();
                f_icons = "filterorange2.png";
            }
        }
        /// <summary>
        /// Plain navigation back, not wrapped in a Command.
        /// </summary>
        public void CloseCommand()
        {
            NavService.GoBack();
        }

        /// <summary>
        /// Fills a fixed list of ten labels, and some of them repeat.
        /// </summary>
        private void CreateEventNameCollection()
        {
            eventNameCollection = new List<string>();
            eventNameCollection.Add("General Meeting");
            eventNameCollection.Add("Plan Execution");
            eventNameCollection.Add("Project Plan");
            eventNameCollection.Add("Consulting");
            eventNameCollection.Add("Performance Check");
            eventNameCollection.Add("Yoga Therapy");
            eventNameCollection.Add("Plan Execution");
            eventNameCollection.Add("Project Plan");
            eventNameCollection.Add("Consulting");
            eventNameCollection.Add("Performance Check");
        }
        /// <summary>
        /// Fills a fixed list of eleven ARGB colours, one more than the label list.
        /// </summary>
        private void CreateColorCollection()
        {
            colorCollection = new List<Color>();
            colorCollection.Add(Color.FromHex("#FF339933"));
            colorCollection.Add(Color.FromHex("#FF00ABA9"));
            colorCollection.Add(Color.FromHex("#FFE671B8"));
            colorCollection.Add(Color.FromHex("#FF1BA1E2"));
            colorCollection.Add(Color.FromHex("#FFD80073"));
            colorCollection.Add(Color.FromHex("#FFA2C139"));
            colorCollection.Add(Color.FromHex("#FFA2C139"));
            colorCollection.Add(Color.FromHex("#FFD80073"));
            colorCollection.Add(Color.FromHex("#FF339933"));
            colorCollection.Add(Color.FromHex("#FFE671B8"));
            colorCollection.Add(Color.FromHex("#FF00ABA9"));
        }
        /// <summary>
        /// Returns three fixed hour pairs, each Point holding a start and an end.
        /// </summary>
        private List<Point> GettingTimeRanges()
        {
            List<Point> disableTimeRange = new List<Point>()
            {
                new Point(9,11),
                new Point(12,14),
                new Point(15,17),
            };

            return disableTimeRange;
        }

        /// <summary>
        /// Assigned in the constructor to DoubleTapped.
        /// </summary>
        public System.Windows.Input.ICommand ScheduleCellDoubleTapped { get; set; }

        Command _SearchCommand;
        /// <summary>
        /// Created on first access and cached, so the binding always gets the same Command
        /// instance.
        /// </summary>
        public Command SearchCommand
        {
            get
            {
                return _SearchCommand ??
                    (_SearchCommand = new Command(() =>
                    {
                        Dialogs.ShowLoading("Cargandando", MaskType.Clear);
                        this.LoadData();
                        Dialogs.HideLoading();
                    }));
            }
        }

        Command _Reagendar;
        public Command ReagendarCommand
        {
            get { return _Reagendar ?? (_Reagendar = new Command(async () =>
            {
                NavService.NavigateTo<EventReagendarDiaViewModel>();
        })); }
        }

        /// <summary>
        /// A tap on an empty cell has no Appointment and is ignored. The cast requires the
        /// schedule's appointments to be Meeting objects.
        /// </summary>
        private void DoubleTapped(CellTappedEventArgs args)
        {
            if (args.Appointment != null)
            {
                Meeting meeting = (Meeting)args.Appointment;
                GoToEvent(meeting);
            }
        }

        /// <summary>
        /// Does nothing unless both EventId and EventStatus are set. It reloads the event from the
        /// repository, stores its customer type in Default.Custimg, and then routes according to
        /// the Meeting's status.
        /// </summary>
        public void GoToEvent(Meeting meeting)
        {


            if (!string.IsNullOrEmpty(meeting.EventId) && !string.IsNullOrEmpty(meeting.EventStatus))
            {
                var eventModel = _eventRepository.GetEventModelById2(meeting.EventId);
                if (eventModel != null)
                {
                    string _customerType = "";
                    // Only these five codes are copied; any other customer type leaves Custimg as
                    // an empty string.
                    switch (eventModel.CustomerType)
                    {
                        case "DCTR":
                            _customerType = "DCTR";
                            break;
                        case "PHAR":
                            _customerType = "PHAR";
                            break;
                        case "INST":
                            _customerType = "INST";
                            break;
                        case "NPRE":
                            _customerType = "NPRE";
                            break;
                        case "DIST":
                            _customerType = "DIST";
                            break;
                    }
                    Default.Custimg = _customerType;
                    // Statuses not listed in either branch produce no navigation, but Custimg has
                    // already been set.
                    if (meeting.EventStatus == "DONE" || meeting.EventStatus == "NVIS" || meeting.EventStatus == "CLSD")
                    {
                        NavService.NavigateTo<EventDetailsViewModel, EventModel>(eventModel);
                    }
                    else if (meeting.EventStatus == "PEND"
            || meeting.EventStatus == "PROG"
                        || meeting.EventStatus == Constants.CRM_EVENT_FILTER_VIRTUAL_FINISHED)
                    {
                        // Pending-like events are blocked while sample receipts are overdue. The
                        // alert has already been shown inside AskForSampleReceipt.
                        if (!AskForSampleReceipt())
                        {
                            return;
                        }
                        // Marks the preview as opened from the calendar. ReloadCommand later
                        // resets both flags.
                        Default.RefreshToCalendar = false;
                        Default.ComeFromCalendar = true;
                        NavService.NavigateTo<EventPreviewViewModel, EventModel>(eventModel);
                    }
                }
            }
        }

        Command _allCommand;
        /// <summary>
        /// The IsBusy check drops taps while a load is running. The customer-type filter is kept.
        /// LoadData then sets Name1 from SearchText again, so the search text still applies.
        /// </summary>
        public Command AllCommand
        {
            get
            {
                return _allCommand ?? (_allCommand = new Command(() =>
                 {
                     if (IsBusy)
                         return;
                     IsBusy = true;
                     Dialogs.ShowLoading("Cargando", MaskType.Clear);
                     FilterSearchItem.Name1 = null;
                     FilterSearchItem.NameFilter = null;
                     LoadData();
                     IsBusy = false;
                     Dialogs.HideLoading();
                 }));
            }
        }
        Command _cancelCommand;
        public Command CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new Command(() =>
                {
                    NavService.GoBack();
                }));
            }
        }
        Command _saveCommand;
        public Command SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new Command(() =>
                {
                    // The IsBusy check drops a second tap while this one is running.
                    if (IsBusy)
                        return;
                    this.IsBusy = true;
                    Dialogs.ShowLoading("Guardando...", MaskType.Gradient);

                    this.IsBusy = false;
                    Dialogs.HideLoading();
                    NavService.GoBack();
                }));
            }
        }

        /// <summary>
        /// Finds the Meeting by EventId. SingleOrDefault throws on duplicate ids. If no Meeting
        /// matches, Ev is null and Ev.EventId throws inside the try, so the error is tracked and
        /// false is returned.
        /// </summary>
        public bool SaveReorder(DateTime m, String EventId, bool isChanged)
        {
            var Ev = (from s in this.Meetings
                      where s.EventId == EventId
                      select s).SingleOrDefault();
            bool _value = false;

            // Builds the date without zero padding or seconds and parses it with
            // Convert.ToDateTime, which uses the current culture. A drop at 9:05:30 is saved as
            // 9:05:00, while Ev.From keeps m with its seconds.
            string str = m.Year.ToString() + "-" + m.Month.ToString() + "-" + m.Day.ToString() +
                " " + m.Hour.ToString() + ":" + m.Minute.ToString();

            // The meeting moves only after the save succeeds. If the save throws, the meeting keeps
            // its time, the error is only tracked, and the colour is not changed.
            try
            {
                _eventRepository.SaveNewPlanDate(Ev.EventId, Convert.ToDateTime(str)); //guardar datos nuevos
                Ev.IsChanged = isChanged;
                Ev.From = m;
                Ev.To = m.AddHours(1);
                // A moved meeting gets the same colour that LoadData gives to events pending
                // reprogramming.
                Ev.color = ((Color)Xamarin.Forms.Application.Current.Resources["KangarooBaseColor2"]);
                _value = true;
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Calendar"));

            }

            return _value;
        }


        public Task PageReagendarDia()
        {
            NavService.NavigatePopup<EventReagendarDiaViewModel>();
            return null;
        }

        /// <summary>
        /// Passes both dates to the repository. Exceptions are reported to analytics under
        /// "Calendar" and not rethrown, and Meetings is not refreshed here.
        /// </summary>
        public bool SaveReagendarPlan(DateTime Fechainicio, DateTime Destino)
        {
            bool _value = false;
            try
            {
                _eventRepository.SaveNewPlanDateReagendar(Fechainicio, Destino); //guardar datos nuevos

            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Calendar"));
            }


            return _value;
        }

        /// <summary>
        /// Same error handling as SaveReagendarPlan. Meetings needs a later LoadData to show the
        /// change.
        /// </summary>
        public bool SaveInvertirPlan(DateTime Fechainicio, DateTime FechaDestino)
        {
            bool _value = false;
            try
            {
                _eventRepository.SaveNewPlanInvertir(Fechainicio, FechaDestino); //guardar datos nuevos
            }
            catch (Exception ex)
            {
                AnalyticsService.TrackError(ex, GetKeyValuePairs("Calendar"));
            }


            return _value;
        }

        /// <summary>
        /// Counts pending events whose ProgramDate lies inside the inclusive window of m ±
        /// minutesInverval, leaving out event Id itself. For m = 10:00 and 15 minutes the window is
        /// 9:45 to 10:15. An event with a null ProgramDate fails both comparisons and is not
        /// counted.
        /// </summary>
        public int SearchMeetings(DateTime m, int minutesInverval, string Id)
        {
            EventModel evModel = new EventModel();
            evModel.StartSearchDate = m.AddMinutes(-minutesInverval);
            evModel.EndSearchDate = m.AddMinutes(+minutesInverval);
            evModel.EventSearchStatus = EventSearchStatus.Pend;
            int events = (from s in (_eventRepository.GetEventList(evModel, EventSearchSortEnum.None, null, false).ToList()
                          .Where(s => s.ProgramDate >= evModel.StartSearchDate && s.ProgramDate <= evModel.EndSearchDate).ToList())
                          where s.ID != Id
                          select s).Count();
            return events;
        }

        public DateTime CycleStartDate { get; set; }
        public DateTime CycleEndDate { get; set; }


        /// <summary>
        /// Decimal hours, so 8.5 means 8:30.
        /// </summary>
        public double CStartHour { get; set; }
        public double CEndHour { get; set; }

        /// <summary>
        /// True when the repository has cycle info for the given date.
        /// </summary>
        public bool GetInfoOfDate(DateTime dateTime)
        {
            CycleInfoModel CurrentCycle = _defaultRepository.GetCycleInfo(dateTime);
            if (CurrentCycle != null)
            {
                return true;
            }
            else
            { return false; }
        }

        /// <summary>
        /// The check applies only when DayNumbersToReceiptSamples is positive. With a limit of 5, a
        /// pending shipment 7 days old blocks the action (7 &gt; 5), and one exactly 5 days old is
        /// allowed.
        /// </summary>
        private bool AskForSampleReceipt()
        {
            bool continueOp = true;
            int dayReceipt = Default.Sesion.DayNumbersToReceiptSamples;
            if (dayReceipt > 0)
            {
                var _listShipmentHistory = _sampleRepository.GetList("PEND");
                if (_listShipmentHistory.Count > 0)
                {
                    // Only the first pending record is checked, in the order the repository
                    // returns.
                    var record = _listShipmentHistory[0];
                    // Today's midnight minus ShipmentDate. Days counts whole days only, so any
                    // part of a day is dropped.
                    var timeSpan = DateTime.Now.Date - record.ShipmentDate;
                    if (timeSpan.Days > dayReceipt)
                    {
                        List<SystemMessageDescriptionModel> items = _defaultRepository.GetSystemMessage("ID0201");
                        foreach (var item in items)
                        {
                            // The placeholder {0} in each message is replaced with the number of
                            // days.
                            Dialogs.Alert(item.Description.Replace("{0}", timeSpan.Days.ToString()));
                        }
                        continueOp = false;
                    }
                }
            }
            return continueOp;

        }




        Command _Filtering_Customer_Type;
        /// <summary>
        /// Opens the sheet built by LoadCustomerTypes. Choosing an option runs LoadDataFiltring
        /// with that type.
        /// </summary>
        public Command Filtering_Customer_Type
        {
            get
            {
                return _Filtering_Customer_Type ?? (_Filtering_Customer_Type = new Command(() =>
                 {
                     cfg.SetCancel("Cancelar");

                     Dialogs.ActionSheet(cfg);

                 }));
            }
        }



        public ObservableCollection<CrmConfigModel> CustomerTypes { get; set; }
        void LoadCustomerTypes()
        {
            var crmRulesList = _defaultRepository.GetCrmRules();
            CustomerTypes.Clear();
            var datalist = (from z in crmRulesList
                            where (z.CrmSection == "CSTYPE" && z.Visible == true)

                            select z)
                 .OrderBy(o => o.Sort)
                 .ToList();
            CustomerTypes.Add(new CrmConfigModel
            {
                CustomerType = "ALL",
                Label = "Todos"

            });
            if (datalist != null && datalist.Count > 0)
            {

                foreach (var item in datalist)
                {
                    CustomerTypes.Add(item);
                }
            }
            else
            {
                CustomerTypes.Add(new CrmConfigModel { CustomerType = "DCTR", Label = Constants.DCTR_DESC });
            }

            // The sheet is rebuilt so that its options match CustomerTypes exactly.
            cfg = new ActionSheetConfig()
                .SetTitle("Tipo de Cliente");
            foreach (var item in CustomerTypes)
            {
                // Each foreach iteration captures its own item, so every option filters by its own
                // CustomerType.
                cfg.Add(item.Label, async () =>
                {
                    await LoadDataFiltring(item.CustomerType);
                });

            }
        }
        Command _testCommand;
        /// <summary>
        /// Clears both calendar flags that GoToEvent sets before opening a preview.
        /// </summary>
        public Command ReloadCommand
        {
            get
            {
                return _testCommand ?? (_testCommand = new Command(async () =>
                {
                    Dialogs.ShowLoading();

                    // Returns control to the UI loop so the loading indicator can appear before
                    // the synchronous LoadData runs.
                    await Task.Yield();
                    LoadData();
                    Default.RefreshToCalendar = false;
                    Default.ComeFromCalendar = false;
                    Dialogs.HideLoading();
                }));
            }

        }
        #endregion Properties

    }

    /// <summary>
    /// Appointment object shown by the schedule. Only color raises PropertyChanged; changes to
    /// From, To and the other properties are not announced.
    /// </summary>
    public class Meeting : INotifyPropertyChanged
    {
        public string EventName { get; set; }
        public string EventId { get; set; }
        public string EventStatus { get; set; }
        public string Organizer { get; set; }
        public string ContactID { get; set; }
        public int Capacity { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public bool AllDay { get; set; }


        Color _color;
        public Color color
        {
            get { return _color; }
            set
            {
                if (_color != value)
                {
                    _color = value;
                    // The name is passed as a literal, so it must stay in step with the property
                    // name.
                    this.RaisedOnPropertyChanged("color");
                }
            }
        }
        public bool IsChanged { get; set; }

        public string CustomerId { get; set; }
        /// <summary>
        /// FromDescription and ToDescription are aliases for From and To; writing either one moves
        /// the appointment.
        /// </summary>
        public DateTime FromDescription { get => this.From; set => this.From = value; }
        public DateTime ToDescription { get => this.To; set => this.To = value; }

        public bool EventContact { get; set; }

        public bool VirtualCall { get; set; }

        public bool programicon { get; set; }

        public string CustomerType { get; set; }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when there are subscribers.
        /// </summary>
        public void RaisedOnPropertyChanged(string _PropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(_PropertyName));
            }
        }
    }
}
