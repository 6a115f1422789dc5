/*
 * Records a visit event as not carried out. Init stamps the passed event with the current date and
 * time, starts a log with the start time and last known location, and fills the reason list from
 * the repository by the event's customer type. Saving requires both a note and a chosen reason,
 * then writes the event and its log through the event repository under a new sync id, shows the
 * result messages, reinitialises the events page and pops to the root page. If the session allows
 * online saving and the device is connected, the stored event and its sync log are posted to the
 * API and marked uploaded; when that does not complete, the session's saved-events counter goes up
 * by one.
 */
using Acr.UserDialogs;
using DrameVik.Models;
using static DrameVik.Global;
using DrameVik.Repositories;
using DrameVik.Services;
using Plugin.Connectivity;
using Xamarin.Forms;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace DrameVik.ViewModels
{
    public class EventNonVisitedViewModel : BaseViewModel<EventModel>
    {
        private readonly IEventRepository _eventRepository;
        private readonly IDefaultRepository _defaultRepository;
        EventModel _entry;
        /// <summary>
        /// Backs the bindable time; the constructor seeds it with the current time of day and Init
        /// replaces it with the event's RegisterTime.
        /// </summary>
        TimeSpan _time;
        string _PrefFP;
        UserCatalogInfo _SelectedCommentItem;
        EventLogModel _entryLog;
        private Command _saveCommand;
        private Command _BackCommand;
        private Command _HomeButon;

        private DateTime _registerDate;

        public EventModel SelectedItem { get { return _entry; } set { _entry = value; OnPropertyChanged("SelectedItem"); } }
        public TimeSpan time { get { return _time; } set { _time = value; OnPropertyChanged("time"); } }
        public string PrefFP
        {
            get
            {
                return _PrefFP;
            }
            set
            {
                _PrefFP = value;
                OnPropertyChanged("PrefFP");
            }
        }
        public EventNonVisitedViewModel(
            INavService navService,
            IDefaultRepository defaultRepository,
            IAnalyticsService analyticsService,
        IEventRepository eventRepository) : base(navService, analyticsService)
        {
            _eventRepository = eventRepository;
            CommentsCollection = new ObservableCollection<UserCatalogInfo>();
            _defaultRepository = defaultRepository;
            PrefFP = "";
            // Initial value only; Init overwrites both PrefFP and time when the view model is
            // opened.
            time = DateTime.Now.TimeOfDay;
        }

        /// <summary>
        /// Order matters here: the event's register date and time are set before time copies them,
        /// and Log is created before the location fills its start coordinates.
        /// </summary>
        public override async Task Init(EventModel entry)
        {
            Global.Default.isbusyAction = false;
            SelectedItem = entry;
            // The date and the time of day are stored separately: RegisterDate keeps midnight of
            // today and RegisterTime the elapsed time since then.
            SelectedItem.RegisterDate = DateTime.Now.Date;
            SelectedItem.RegisterTime = DateTime.Now.TimeOfDay;
            time = SelectedItem.RegisterTime;
            // The location may be null, in which case the log's start coordinates keep whatever
            // EventLogModel defaults them to.
            Coordinates LastLocation = await App.GetLastKnowLocation();
            Log = new EventLogModel
            {
                StartDate = DateTime.Now
            };
            if (LastLocation != null)
            {
                Log.StartGeoLatitude = LastLocation.Latitude;
                Log.StartGeoLongitude = LastLocation.Longitude;
            }
            PrefFP = "FP: ";
            RegisterDate = DateTime.Now.Date;
            // Reasons are appended to the collection built in the constructor; nothing here clears
            // it first.
            LoadData();
        }



        public ObservableCollection<UserCatalogInfo> CommentsCollection { get; private set; }

        /// <summary>
        /// The setter stores the value without raising a change notification; Validate requires it
        /// and the save copies its Code into NotRegisterReason.
        /// </summary>
        public UserCatalogInfo SelectedCommentItem
        {
            get { return _SelectedCommentItem; }
            set
            {
                if (_SelectedCommentItem != value)
                {
                    _SelectedCommentItem = value;
                }
            }
        }

        /// <summary>
        /// Plain auto property with no change notification; Validate rejects null or empty text,
        /// and the save copies it into NotRegisterComment.
        /// </summary>
        public string Note { get; set; }


        public EventLogModel Log { get { return _entryLog; } set { _entryLog = value; OnPropertyChanged("Log"); } }




        private void LoadData()
        {
            foreach (var item in _eventRepository.GetAllEventReasonCatalog(SelectedItem.CustomerType))
            {
                CommentsCollection.Add(item);
            }

        }
        /// <summary>
        /// Created lazily on first read and cached; its can-execute delegate always returns true,
        /// so guarding is left to Validate and IsBusy.
        /// </summary>
        public Command SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new Command(async () => await ExecuteSaveCommand(),
                                          () => true
                               ));
            }
        }



        /// <summary>
        /// Validate runs before the busy check, so a second tap during a save can still show the
        /// validation alert but cannot start another save.
        /// </summary>
        private async Task ExecuteSaveCommand()
        {
            if (!Validate()) { return; }
            if (IsBusy)
                return;
            IsBusy = true;

            Dialogs.ShowLoading("Registrando no visita", MaskType.Clear);
            // EndDate and the end coordinates close the log opened in Init, so the saved log spans
            // from opening the page to pressing save.
            Log.EndDate = DateTime.Now;
            var LastLocation = await App.GetLastKnowLocation();
            // The new id ties the log written by SaveEvent to the lookup in the upload step, which
            // fetches sync entries by this same id.
            String SyncLogId = Guid.NewGuid().ToString();
            // Without a location the event and log end coordinates are left unchanged rather than
            // cleared.
            if (LastLocation != null)
            {
                SelectedItem.Latitude = LastLocation.Latitude;
                SelectedItem.Longitude = LastLocation.Longitude;
                Log.EndGeoLatitude = LastLocation.Latitude;
                Log.EndGeoLongitude = LastLocation.Longitude;
            }

            try
            {
                // A non-visit always carries zero minutes and empty visit comments; only the
                // reason code and the note describe it.
                SelectedItem.MinutesDuration = 0;
                SelectedItem.Comments = "";
                SelectedItem.NotRegisterComment = this.Note;
                SelectedItem.NotRegisterReason = SelectedCommentItem != null ?  SelectedCommentItem.Code : string.Empty;
                _eventRepository.SaveEvent(SelectedItem, SyncLogId, Log);
            }
            catch (Exception ex)
            {
                Dialogs.HideLoading();
                var Messages0 = _defaultRepository.GetSystemMessage("ID0207", "", 0);
                foreach (var message in Messages0)
                {
                    await Dialogs.AlertAsync(message.Description + ex.Message);
                }
                AnalyticsService.TrackError(ex, GetKeyValuePairs(""));
                IsBusy = false;
                return;
            }
            Dialogs.HideLoading();
            var Messages = _defaultRepository.GetSystemMessage("ID0208", "", 0);
            foreach (var message in Messages)
            {
                await Dialogs.AlertAsync(message.Description);
            }
            // Reinitialises the model bound to the events page before popping to the root page
            // without animation; the casts require the current application to be App and that
            // binding context to be an EventsPageModel.
            await ((EventsPageModel)((App)Application.Current).evPage.BindingContext).Init();
            await ((App)Application.Current).MainPageReference.PopToRootAsync(false);
            // Only becomes true when every upload step inside the task finishes without throwing.
            var onlineSaved = false;
            if (Global.Default.Sesion.SaveInApiOnline && CrossConnectivity.Current.IsConnected)
            {
                // The task is awaited, so onlineSaved is already final when it is checked after
                // the block.
                await Task.Run(async () =>
                {
                    try
                    {
                        var dbService = new DBService();
                        var eventEntry = dbService.GetEventToPost(SelectedItem.ID);
                        var syncLogs = dbService.GetEntitiesIndexToUpload(SyncLogId);
                        // Only the first sync log found for this id is attached; with none, the
                        // event is posted without a sync entry.
                        if (syncLogs.EntityLogArray.Length > 0)
                        {
                            eventEntry.SyncLogEntry = syncLogs.EntityLogArray[0].ToKEntitySyncLog();
                        }

                        var apiService = new ApiService();
                        var res = await apiService.SaveEvent(eventEntry);
                        dbService.SaveEventUploaded(SelectedItem.ID);
                        // UploadedDate.Value throws if the API returns no date; that lands in the
                        // catch below, so the event stays counted as not saved online.
                        dbService.SaveLogUploaded(res.SyncLogEntry.EntityLogId, res.SyncLogEntry.IsUploaded, res.SyncLogEntry.UploadedDate.Value);

                        onlineSaved = true;
                    }
                    catch (Exception ex)
                    {
                        AnalyticsService.TrackError(new Exception("No se pudo guardar no visitado en API,",ex), GetKeyValuePairs("Guardar Visita"));
                    }
                });
            }
            // Counts events saved only locally, whether online saving was off, there was no
            // connection or the upload failed.
            if (!onlineSaved)
                Global.Default.Sesion.CountSavedEvents = Global.Default.Sesion.CountSavedEvents + 1;
            IsBusy = false;
        }


        /// <summary>
        /// Both checks always run and their messages are concatenated into one alert; for example,
        /// with no note and no reason the ID0209 texts are followed by the ID0210 texts and false
        /// is returned.
        /// </summary>
        private bool Validate()
        {
            var returnValue = true;
            var Messages = string.Empty;





            if (string.IsNullOrEmpty(Note))
            {
                returnValue = false;
                var Messages0 = _defaultRepository.GetSystemMessage("ID0209", "", 0);
                foreach (var message in Messages0)
                {
                    Messages += message.Description;
                }
            }

            if (SelectedCommentItem == null)
            {
                returnValue = false;
                var Messages1 = _defaultRepository.GetSystemMessage("ID0210", "", 0);
                foreach (var message in Messages1)
                {
                    Messages += message.Description;
                }
            }

            if (!returnValue)
            {
                Dialogs.Alert(Messages, "Aviso", "Continuar");
            }
            return returnValue;
        }
        public Command BackCommand
        {
            get
            {
                return _BackCommand ??
                    (_BackCommand = new Command(async () => await NavService.GoBack()));
            }
        }
        /// <summary>
        /// Performs the same refresh and pop to root as after a successful save, without saving
        /// anything.
        /// </summary>
        public Command HomeButon
        {
            get
            {
                return _HomeButon ??
                    (_HomeButon = new Command(async () =>
                    {
                        await ((EventsPageModel)((App)Application.Current).evPage.BindingContext).Init();
                        await ((App)Application.Current).MainPageReference.PopToRootAsync(false);
                    }, () => true));
            }
        }
        /// <summary>
        /// Raises a change notification only when the date actually changes.
        /// </summary>
        public DateTime RegisterDate
        {
            get => _registerDate;
            set
            {
                if (_registerDate != value)
                {
                    _registerDate = value;
                    OnPropertyChanged(nameof(RegisterDate));
                }
            }
        }

    }
}
