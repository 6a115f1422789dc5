/*
 * Runs the login screen: it restores saved credentials and a greeting at construction, then on
 * SaveCommand validates input, opens a session through the default repository and, on most runs,
 * passes several gates before entering the app. The gates are a geolocation rule, a clock check
 * against the last server check-in or sync, and a server validation at most once per 23 hours. The
 * app is not entered when a gate's message is shown and the method returns. Afterwards it persists
 * login info, loads rules and modules, pops to the root page, and either offers to resume a stored
 * event-edit session or follows a deep link. State moves through the shared Global.Default object
 * and the repositories.
 */
using System;
using Xamarin.Forms;
using Acr.UserDialogs;
using System.Threading.Tasks;
using DrameVik.Models;
using DrameVik.Modules;
using DrameVik.Repositories;
using DrameVik.Services;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using System.Windows.Input;

namespace DrameVik.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// Built once in the constructor and exposed through TapEmail; it opens password recovery.
        /// </summary>
        private Command _TapEmail;
        private readonly IDefaultRepository _defaultRepository;
        private readonly IEventRepository _eventRepository;
        private readonly ICustomerRepository _customerRepository;
        /// <summary>
        /// Created lazily on the first read of canview through the ?? pattern, so every read
        /// returns the same command.
        /// </summary>
        private Command _canview;
        private string _custimg;

        /// <summary>
        /// Shared scratch text for system messages. Each lookup loop below overwrites it per
        /// description, so only the last description returned for a key is kept, or an empty string
        /// if none came back. Validate appends instead of overwriting.
        /// </summary>
        public string Mensaje { get; set; }
        /// <summary>
        /// Starts true; View flips it each time canview runs.
        /// </summary>
        public bool IsPass { get; set; } = true;
        /// <summary>
        /// Lets a non-mandatory geolocation failure warn only once per view model instance; the
        /// flag is cleared after the first warning.
        /// </summary>
        public bool NotifyGeolocation { get; set; } = true;

        public LoginViewModel(INavService navService, IAnalyticsService analyticsService, IEventRepository eventRepository, IDefaultRepository defaultRepository, ICustomerRepository customerRepository)
            : base(navService, analyticsService)
        {
            _defaultRepository = defaultRepository;
            _eventRepository = eventRepository;
            _customerRepository = customerRepository;
            IsBusy = false;
            _TapEmail = new Command(TapEmailEventHandler);
            // Runs in the constructor, so the repository reads and the greeting happen as soon as
            // the view model is built, before Init.
            LoadData();
        }

        public override async Task Init()
        {
        }

        public string User { get; set; }

        public string Password { get; set; }

        public bool RememberMe { get; set; }

        private Command _saveCommand;

        /// <summary>
        /// Same lazy, cached creation as SaveCommand; runs View on every execution.
        /// </summary>
        public Command canview => _canview
            ?? (_canview = new Command(() =>
            {
                View();
            }));


        /// <summary>
        /// Unlike Name and IsPass, this raises a change notification, so the image URL set in
        /// LoadData reaches a bound view.
        /// </summary>
        public string custimg
        {
            get => _custimg;
            set
            {
                _custimg = value;
                OnPropertyChanged("custimg");
            }
        }

        /// <summary>
        /// The change notification is raised under the name "View" and before IsPass is flipped.
        /// </summary>
        void View()
        {
            OnPropertyChanged("View");
            IsPass = !IsPass;
        }

        /// <summary>
        /// CanSave always returns true, so the command is never disabled; re-entry is blocked by
        /// the IsBusy check in ExecuteSaveCommand instead.
        /// </summary>
        public Command SaveCommand => _saveCommand
            ?? (_saveCommand = new Command(async () => await ExecuteSaveCommand(), CanSave));

        private async Task ExecuteSaveCommand()
        {
            // Validation runs before the busy check, so a second tap with empty fields shows the
            // alert again even while a login is running.
            if (!Validate())
            {
                return;
            }
            if (IsBusy) return;
            IsBusy = true;
            // Two loading dialogs are stacked with a 100 ms pause between them. Each using block
            // disposes its dialog on every return path below, so an early return also hides them.
            using (Acr.UserDialogs.UserDialogs.Instance.Loading("Entrando", null, null, true, MaskType.Black))
            {
                await System.Threading.Tasks.Task.Delay(100);
                using (Acr.UserDialogs.UserDialogs.Instance.Loading("Entrando...", null, null, true, MaskType.Black))
                {
                    try
                    {
                        // A null result means the credentials produced no session; the first
                        // argument is passed as 0 and both flags as false.
                        var Sesion = _defaultRepository.GetSesionObject(
                                0,
                                User,
                                Password,
                                false,
                                false);

                        if (Sesion == null)
                        {
                            Mensaje = "";
                            // Shows the last description stored under ID0257 and stops;
                            // Global.Default.Sesion is left untouched.
                            var messages = _defaultRepository.GetSystemMessage("ID0257", "", 0);
                            foreach (var msg in messages)
                            {
                                Mensaje = msg.Description;
                            }

                            Dialogs.Alert(Mensaje, "Aviso");
                            return;
                        }

                        // Everything after this reads the session from Global, including the
                        // territory sent to the server and the service id saved below.
                        Global.Default.Sesion = Sesion;
                    }
                    catch (Exception ex)
                    {
                        // Any exception while opening the session is tracked and ends the login
                        // with no dialog. The finally below resets IsBusy on every path out of
                        // this try, including the returns.
                        AnalyticsService.TrackError(ex);
                        return;
                    }
                    finally
                    {
                        // IsBusy is cleared here, before the remaining checks run, and set false
                        // again near the end of the method.
                        IsBusy = false;
                    }

                    var _dbService = new DBService();
                    var SyncService = new Services.SyncHistoryService();
                    // The last sync event is the fallback time source for the clock check when no
                    // server check-in date is stored.
                    KSynchronizationHistory LastEvent = SyncService.GetLastEvent(false);
                    // All geolocation, clock and server checks are skipped on a first-time run;
                    // control goes straight to saving login info.
                    if (!Global.Default.FirstTime)
                    {
                        var dbService = new DBService();
                        try
                        {
                            // Reads a system rule by its fixed id. Its Value decides whether a
                            // geolocation failure blocks login.
                            BRuleModel Regla = dbService.GetSystemRuleById("f2cbc358-a12f-4c97-915a-1af7bccfe965");
                            try
                            {
                                // Only an exception from the location lookup triggers the warning;
                                // a null location passes silently.
                                var location = await Xamarin.Essentials.Geolocation.GetLastKnownLocationAsync();
                                if (location != null)
                                {
                                    Console.WriteLine($"Latitude: {location.Latitude}, Longitude: {location.Longitude}, Altitude: {location.Altitude}");
                                }
                            }
                            catch
                            {
                                Mensaje = "";
                                var messages = _defaultRepository.GetSystemMessage("ID0258", "", 0);
                                foreach (var msg in messages)
                                {
                                    Mensaje = msg.Description;
                                }
                                string gmsg = Mensaje;

                                // With Value 1 the ID0258 alert is shown and login stops on every
                                // attempt. With any other value, the first failure warns and
                                // stops, and later attempts on this instance continue because
                                // NotifyGeolocation is now false.
                                if(Regla.Value == 1)
                                {
                                    Dialogs.Alert(gmsg, "Aviso");
                                    return;
                                } else
                                {
                                    if (NotifyGeolocation)
                                    {
                                        Dialogs.Alert(gmsg, "Aviso");
                                        NotifyGeolocation = false;
                                        return;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        Mensaje = "";
                        // Message text for a failed clock check, prepared before it is known
                        // whether the check fails.
                        var messages2 = _defaultRepository.GetSystemMessage("ID0259", "", 0);
                        foreach (var msg in messages2)
                        {
                            Mensaje = msg.Description;
                        }
                        string m = Mensaje;


                        var vInfo = _dbService.GetUserValidationInfo();

                        // Starting from the current time of day keeps ti positive, except exactly
                        // at midnight, when the sync-date conversion below throws and leaves it
                        // unchanged.
                        TimeSpan ti = new TimeSpan();
                        ti = System.DateTime.Now.TimeOfDay;
                        if (vInfo != null && vInfo.LastCheckInOnServerDate.HasValue)
                        {
                            // Blocks login when the device clock is at or before the last server
                            // check-in. Example: now 10:00, last check-in 10:05, so ti is −5
                            // minutes and the ID0259 error is shown.
                            ti = System.DateTime.Now.ToTimeOffset() - (DateTimeOffset)vInfo.LastCheckInOnServerDate;
                            if (ti.TotalMinutes <= 0)
                            {
                                Dialogs.Alert(m, "Error");
                                return;
                            }

                        }
                        else
                        {
                            // Used only when there is no server check-in date; if the last sync
                            // event has no datetime either, no clock check applies.
                            if (LastEvent.SynchronizationDatetime.HasValue)
                            {
                                try
                                {
                                    var l = LastEvent.SynchronizationDatetime.ToSafeDateTime2().ToTimeOffset().Value;
                                    // Same rule as above, measured against the last sync time. A
                                    // conversion failure is swallowed and ti keeps its earlier
                                    // value.
                                    ti = System.DateTime.Now.ToTimeOffset() - LastEvent.SynchronizationDatetime.ToSafeDateTime2().ToTimeOffset().Value;
                                }
                                catch
                                {

                                }
                                if (ti.TotalMinutes <= 0)
                                {
                                    Dialogs.Alert(m, "Error");
                                    return;
                                }
                            }
                        }

                        // The server validation is only attempted while a connection is reported;
                        // offline logins skip it entirely.
                        if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                        {
                            // A check is due when there is no validation info, no check-in date,
                            // or more than 23 hours since the check-in. Example: 23.5 hours ago
                            // gives true; 22 hours ago gives false.
                            bool shouldCheck = false;
                            if (vInfo != null)
                            {
                                if (vInfo.LastCheckInOnServerDate != null)
                                {
                                    try
                                    {
                                        ti = System.DateTime.Now.ToTimeOffset() - (DateTimeOffset)vInfo.LastCheckInOnServerDate;
                                        shouldCheck = ti.TotalHours > 23;
                                    }
                                    catch
                                    {
                                        // A failure computing the elapsed time forces a check
                                        // instead of skipping it.
                                        shouldCheck = true;
                                    }
                                }
                                else
                                {
                                    shouldCheck = true;
                                }

                            }
                            else
                            {
                                shouldCheck = true;
                            }
                            if (shouldCheck)
                            {
                                try
                                {
                                    var apiService = new ApiService();
                                    // Sends only the session's territory. A disabled result shows
                                    // the server's message and ends the login.
                                    UserValidationInfo kgUser = await apiService.ValidateUserLogin(new UserValidationInfo()
                                    {
                                        Territory = Global.Default.Sesion.TerritoryID
                                    });
                                    if (!kgUser.Enable)
                                    {
                                        await Dialogs.AlertAsync(kgUser.Message, "Importante");
                                        return;
                                    }
                                    else
                                    {
                                        // Records the current time under ST_ON_CHECK_SERVER after
                                        // a successful validation.
                                        _dbService.SaveCurrentTimeStamp(Constants.ST_ON_CHECK_SERVER, false);
                                    }
                                }
                                catch
                                {
                                    var e = "";
                                    // When the server call throws, App.ValidateOffline decides. A
                                    // false result shows its message and stops; a true result lets
                                    // login continue.
                                    if (!App.ValidateOffline(out e))
                                    {
                                        await Dialogs.AlertAsync(e, "Importante");
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    // Reached after a successful session unless a gate returned. The password is
                    // stored every time, while RememberMe decides whether LoadData restores it.
                    var info = _defaultRepository.GetLoginInfoObject();
                    info.LastLoginDate = DateTime.Now;
                    info.RememberMe = RememberMe;
                    info.User = User;
                    info.Pass = Password;
                    Global.Default.Sesion.Service = info.ServiceId;
                    // Module rules are stored in Global before LoadAppModules runs on the next
                    // lines.
                    Global.Default.Rules = _defaultRepository.GetModuleRules(false);
                    _defaultRepository.SaveLoginInfoObject(info);
                    ((App)Application.Current).LoadAppModules();

                    // The flag is set before the navigation stack is popped to its root.
                    Global.Default.PostLoginAction = true;

                    await ((App)Application.Current).MainPageReference.PopToRootAsync(false);

                    // Stamps the login time under ST_ON_LOGIN after the pop to root.
                    _dbService.SaveCurrentTimeStamp(Constants.ST_ON_LOGIN, false);

                    // A pending deep link goes to the App-level handler; otherwise any stored edit
                    // session is offered for resumption.
                    if (!Global.Default.DeepLinkRetrieved)
                    {
                        await AskSessionObject();
                    }
                    else
                    {
                        await ((App)Application.Current).NavigateFromLink();
                    }
                    // The events page's binding context is cast to EventsPageModel and notified
                    // last, after navigation has finished.
                    IsBusy = false;
                    ((EventsPageModel)((App)Application.Current).evPage.BindingContext).PostLoginAction();
                }
            }
        }

        /// <summary>
        /// Always true, so SaveCommand stays enabled.
        /// </summary>
        private bool CanSave()
        {
            return true;
        }

        /// <summary>
        /// Collects the descriptions for every missing field into Mensaje, so both messages appear
        /// when user and password are both empty.
        /// </summary>
        private bool Validate()
        {
            var valid = true;
            Mensaje = "";
            if (string.IsNullOrEmpty(User))
            {
                valid = false;
                var messages = _defaultRepository.GetSystemMessage("ID0260", "", 0);
                foreach (var msg in messages)
                {
                    Mensaje = Mensaje + msg.Description;
                }
            }
            if (string.IsNullOrEmpty(Password))
            {
                valid = false;
                var messages = _defaultRepository.GetSystemMessage("ID0261", "", 0);
                foreach (var msg in messages)
                {
                    Mensaje = Mensaje + msg.Description;
                }
            }
            if (!valid)
            {
                // Drops the last two characters of the combined text before showing it. With one
                // description of length 20, the alert shows its first 18 characters.
                Mensaje = Mensaje.Substring(0, Mensaje.Length - 2);
                Dialogs.Alert(Mensaje, "Aviso", "Continuar");
            }
            return valid;
        }

        private void LoadData()
        {
            // Saved user and password are restored only when RememberMe was stored as true.
            var loginInfo = _defaultRepository.GetLoginInfoObject();
            RememberMe = loginInfo.RememberMe;
            if (RememberMe)
            {
                User = loginInfo.User;
                Password = loginInfo.Pass;
            }

            // Before any login Global has no session, so employee 0 is looked up.
            int employeeId = Global.Default.Sesion == null ? 0 : Global.Default.Sesion.EmployeeID;

            EmployeeModel employee = _defaultRepository.GetEmployeeObject(employeeId);
            var sfId = _defaultRepository.GetSalesForce();
            if (employee != null)
            {
                // The gender value is upper-cased and compared with "F". Example: Name1 "Ana" and
                // gender "f" give "Hola Ana, Bienvenida!"; any other gender gives "Hola Ana
                // Bienvenido!".
                Name = "Hola " + employee.Name1.ToSafeString() + "" + (employee.Gender.ToSafeString().ToUpper() == "F" ? ", Bienvenida" : " Bienvenido") + "!";
                if (loginInfo != null)
                {
                    // The image URL is filled from the stored service id and the sales force id,
                    // then the file name is appended. It is only set when an employee was found.
                    var urlImg = string.Format(Constants.UrlCrmImage, loginInfo.ServiceId, sfId);
                    custimg = urlImg + "logo_login.png";
                }
            }
        }

        public string Name { get; set; }

        /// <summary>
        /// Exposes the command built in the constructor.
        /// </summary>
        public ICommand TapEmail => _TapEmail;

        async void TapEmailEventHandler(object obj)
        {
            await NavService.NavigateTo<PasswordRecoveryViewModel>();
        }

        /// <summary>
        /// Looks for a stored session entity. Only the edit-event type is handled. Each branch
        /// either navigates to the event editor, after a yes on a confirm dialog, or clears the
        /// stored session through the App.
        /// </summary>
        private async Task AskSessionObject()
        {
            var session = _defaultRepository.GetSessionEntity("");
            if (session != null)
            {
                IsBusy = true;
                if (session.Type == Constants.SESION_EDIT_EVENT)
                {
                    // The entity's content is JSON for an EventModelSession, and its register type
                    // picks the branch.
                    EventModelSession _session = Newtonsoft.Json.JsonConvert.DeserializeObject<EventModelSession>(session.Content);
                    EventModel evModel;
                    if (_session.EventRegister == EventRegisterType.Planned)
                    {
                        // A planned event is offered only if it still exists locally and its
                        // status is not DONE; otherwise the stored session is left in place.
                        evModel = _eventRepository.GetEventModelById2(_session.EventId);
                        if (evModel != null && evModel.Status != "DONE")
                        {
                            Mensaje = "";
                            var messages = _defaultRepository.GetSystemMessage("ID0263", "", 0);
                            foreach (var msg in messages)
                            {
                                Mensaje = msg.Description;
                            }
                            if (await Dialogs.ConfirmAsync(Mensaje, "Información", "Si", "No"))
                            {
                                // Global.Default.EventSession and SleepSessionType are set before
                                // navigation in all three branches so the editor can recognise a
                                // resumed session.
                                Global.Default.EventSession = _session;
                                Global.Default.SleepSessionType = Constants.SESION_EDIT_EVENT;
                                await NavService.NavigateTo<EventEditViewModel, EventModel>(evModel);
                            }
                            else
                            {
                                ((App)Application.Current).CleanSleepSessionObject();
                            }
                        }
                    }
                    else if (_session.EventRegister == EventRegisterType.VAP)
                    {
                        // A VAP session with no event id is discarded at once without asking.
                        if (!string.IsNullOrEmpty(_session.EventId))
                        {
                            evModel = _eventRepository.GetEventModelByModel(_session);
                            Mensaje = "";
                            var messages = _defaultRepository.GetSystemMessage("ID0263", "", 0);
                            foreach (var msg in messages)
                            {
                                Mensaje = msg.Description;
                            }
                            if (await Dialogs.ConfirmAsync(Mensaje, "Información", "Si", "No"))
                            {
                                Global.Default.EventSession = _session;
                                Global.Default.SleepSessionType = Constants.SESION_EDIT_EVENT;
                                await NavService.NavigateTo<EventEditViewModel, EventModel>(evModel);
                            }
                            else
                            {
                                ((App)Application.Current).CleanSleepSessionObject();
                            }
                        }
                        else
                        {
                            ((App)Application.Current).CleanSleepSessionObject();
                        }
                    }
                    else if (_session.EventRegister == EventRegisterType.Express)
                    {
                        Mensaje = "";
                        var messages = _defaultRepository.GetSystemMessage("ID0264", "", 0);
                        foreach (var msg in messages)
                        {
                            Mensaje = msg.Description;
                        }
                        if (await Dialogs.ConfirmAsync(Mensaje, "Información", "Si", "No"))
                        {
                            Dialogs.ShowLoading();

                            // An express event has no stored event, so one is built from the
                            // customer record with the register type set to Express.
                            CustomerModel customer = _customerRepository.GetCustomerbyID(_session.CustomerId);
                            evModel = new EventModel();
                            evModel.CustomerID = customer.ID;
                            evModel.Name1 = customer.Name1;
                            evModel.Name2 = customer.Name2;
                            evModel.Name3 = customer.Name3;
                            evModel.Name4 = customer.Name4;
                            evModel.Address1 = customer.Address1;
                            evModel.Address2 = customer.Address2;
                            evModel.Address3 = customer.Address3;
                            evModel.Address4 = customer.Address4;
                            evModel.Category = customer.Category;
                            evModel.Type1 = customer.Type1;
                            evModel.Type2 = customer.Type2;
                            evModel.CallGoal = customer.CallGoal;
                            evModel.CustomerType = customer.CustomerType;
                            evModel.LineAddress2 = customer.LineAddress2;
                            evModel.AddressId = customer.AddressId;
                            evModel.PromotionalSpecitalty = customer.PromoSpecialty;
                            evModel.EventRegisterType = EventRegisterType.Express;

                            // If AskForSyncInfo returns false, the loading dialog is hidden and
                            // nothing is navigated.
                            if (!await AskForSyncInfo())
                            {
                                Dialogs.HideLoading();
                                return;
                            }

                            // The customer's last event in the session's territory supplies the
                            // entry data. When there is none, a placeholder entry with objective
                            // "-----" is used.
                            EventModel LastEvent = _eventRepository.GetLastEvent(
                              evModel.CustomerID,
                               Global.Default.Sesion.TerritoryID);

                            if (LastEvent != null)
                            {
                                evModel.EventEntry = _eventRepository.GetEventById(LastEvent.ID);
                            }
                            else
                            {
                                evModel.EventEntry = new EventEntryModel() { ObjectiveDescription = "-----" };
                            }

                            Dialogs.HideLoading();
                            Global.Default.EventSession = _session;
                            Global.Default.SleepSessionType = Constants.SESION_EDIT_EVENT;
                            await NavService.NavigateTo<EventEditViewModel, EventModel>(evModel);

                        }
                        else
                        {
                            ((App)Application.Current).CleanSleepSessionObject();
                        }
                    }
                }

                // Reached for every stored session type, including types that are not handled; an
                // early return in the express branch skips it.
                IsBusy = false;
            }
        }
        /// <summary>
        /// Opens the event whose id came from a deep link and copies its customer type into
        /// Global.Default.Custimg.
        /// </summary>
        private async Task NavigateFromLink()
        {
            IsBusy = true;
            var id = Global.Default.DeepLinkVirtualEventId;
            try
            {
                var _event = _eventRepository.GetEventModelById2(id);
                if (_event != null)
                {
                    var cust = "";
                    // Only these five codes are copied; any other customer type leaves Custimg as
                    // an empty string.
                    switch (_event.CustomerType)
                    {
                        case "DCTR":
                            cust = "DCTR";
                            break;
                        case "PHAR":
                            cust = "PHAR";
                            break;
                        case "INST":
                            cust = "INST";
                            break;
                        case "NPRE":
                            cust = "NPRE";
                            break;
                        case "DIST":
                            cust = "DIST";
                            break;
                    }
                    Global.Default.Custimg = cust;

                    // DONE and NVIS open the details page, and PEND and PROG open the preview. Any
                    // other status navigates nowhere.
                    if (_event.Status == "DONE" || _event.Status == "NVIS")
                    {
                        await NavService.NavigateTo<EventDetailsViewModel, EventModel>(_event);
                    }
                    else if (_event.Status == "PEND" || _event.Status == "PROG")
                    {
                        await NavService.NavigateTo<EventPreviewViewModel, EventModel>(_event);
                    }
                }
            }
            catch
            {

            }
            IsBusy = false;
        }
    }
}
