/*
 * Starts the Xamarin.Forms app. It builds the tabbed main page from stored module settings and
 * sets up Ninject with a navigation module tied to that page. It then pushes a login page if a
 * sync log exists, or a sign-in page if it does not. On a synced device it also hooks
 * notifications, schedules reminder checks and reads location, either as live tracking or as a
 * single last-known read, chosen by the rule held in the static geolocationRule. The sleep and
 * resume handlers save timestamps. On resume the device clock is checked against stored dates, and
 * a new login is forced when the clock looks wrong or the day has changed. PutData receives each
 * live fix, throttles it by distance and time, switches tracking mode by speed and uploads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using DrameVik.Modules;
using DrameVik.Models;
using DrameVik.Repositories;
using DrameVik.Services;
using DrameVik.ViewModels;
using DrameVik.Views;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Ninject;
using Ninject.Modules;
using Newtonsoft.Json;
using Realms;
using Syncfusion.Licensing;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace DrameVik
{
    public partial class App : Application
    {
        public static string Version;
        public const int SchemaVersion = 57;     //Current Realm Database Version        
        public static RealmConfiguration config;
        public static Realm realm;
        public string descripcion;
        public new static INavService NavReference;
        public IKernel Kernel { get; set; }
        public NavigationPage MainPageReference { get; set; }
        MenuPage tabbed;
        public EventHomeBoardPage evPage;
        public CustomerHomeBoardPage cuPage;
        SamplesPage2 smp;
        ModulesPage morem;

        private INotificationManager notificationManager;

        /// <summary>
        /// System rule read from the database. Its Value picks the location source: 1 means live
        /// tracking through PutData, 0 means an Essentials last-known read and 2 means a platform
        /// ILocationHelper read. PutData, GetLastKnowLocation, OnResume and ReLogin all read it, so
        /// it must be loaded before they run.
        /// </summary>
        static BRuleModel geolocationRule;

        /// <summary>
        /// Two-slot buffer for the latest live fix, with latitude at index 0 and longitude at index
        /// 1. PutData overwrites it before any check runs.
        /// </summary>
        static double[] geoResult = new double[2];

        /// <summary>
        /// Latest accepted position. Under live tracking, GetLastKnowLocation returns it as it is;
        /// in the other modes it is replaced on each read.
        /// </summary>
        public static Coordinates LastKnowLocation;
        /// <summary>
        /// Reference point for PutData's distance throttle and its speed estimate.
        /// </summary>
        public static Coordinates LastKnowLocationUploaded;
        /// <summary>
        /// Time reference for the same throttle. PutData subtracts it from the current time to get
        /// the minutes since the last send.
        /// </summary>
        public static DateTime LastKnowLocationTime;
        

        public static IGeolocationService myLocation;
        public static IBattery batteryService;
        public static IDefaultRepository defaultrep;

        /// <summary>
        /// Uploader shared by every PutData call.
        /// </summary>
        public static GeolocationService geolocationService = new GeolocationService();
        /// <summary>
        /// Territory and service values are cached by PutData on first use, so later fixes skip the
        /// database query. They stay empty until a territory record exists.
        /// </summary>
        static String  TerrId, TerrDesc, ServiceId;

        public App(params INinjectModule[] platformModules)
        {
            //Add notifications platform functions
            DependencyService.Get<INotificationManager>().Initialize();

            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            InitializeComponent();
            SyncHistoryService sncsr = new SyncHistoryService();
            var Log = sncsr.GetLastEvent();
            // SetupStart must run before the kernel is built, because it creates tabbed, whose
            // Navigation is handed to NavModule.
            var mainPage = SetupStart();
          
            //Dependency Injection
            Kernel = new StandardKernel(new CoreModule(), new NavModule(tabbed.Navigation));
            Kernel.Load(platformModules); //Platform Specific Dependency Injection

            MainPageReference = mainPage;
            MainPage = mainPage;

            App.batteryService = DependencyService.Get<IBattery>();

            bool isLogedIn = false;

            // Log is the last sync event. If it exists, the device has synced before and goes to
            // LoginPage; a device with no sync history goes to SignInPage.
            if (Log != null && !isLogedIn)
            {
                var locPage = new LoginPage { BindingContext = Kernel.Get<LoginViewModel>() };

                mainPage.PushAsync(locPage);
            }
            else if (Log != null && isLogedIn)
            {
                LoadAppModules();
            }
            else
            {
                var logPage = new SignInPage { BindingContext = Kernel.Get<SignInViewModel>() };

                mainPage.PushAsync(logPage);
            }


            // On a device with no sync log none of this runs, so notificationManager and
            // geolocationRule stay null here. LoadAppModules and SetNotification cover those cases
            // later.
            if (Log != null)
            {

                //Check for Notifications and create listener for this
                notificationManager = DependencyService.Get<INotificationManager>();

                notificationManager.NotificationReceived += (sender, eventArgs) =>
                {
                    var evtData = (NotificationEventArgs)eventArgs;
                    LoadPageFromNotification(evtData);
                };

                //clean up GENERAL notifications (notify on pill general) that are not on queue anymore
                CheckToCleanNotifications();


                //SystemMessages Proccess

                SystemMessageService msgsr = new SystemMessageService();

                msgsr.CheckExtraActityStatus(0, 30);

                msgsr.CheckValidationABStatus(0, 60);

                msgsr.CheckSamplesReceiptCondition(0, 720);

                DBService dbsr = new DBService();

                // Rule value 1 subscribes PutData to live updates and requests a first fix. Any
                // other value does a single read through GetLastKnowLocation.
                geolocationRule = dbsr.GetSystemRuleById("de303d0c-6320-410b-bf8a-fd5883e95c88");
                if (geolocationRule.Value == 1)
                {
                    myLocation = DependencyService.Get<IGeolocationService>();
                    myLocation.MyLocation += PutData;
                    myLocation.GetMyLocation();
                }
                else
                {
                    GetLastKnowLocation();
                }

            }

            
        }

        /// <summary>
        /// Binds kernel-built view models to the tab pages created by SetupStart, so the kernel and
        /// those pages must already exist.
        /// </summary>
        public void LoadAppModules()
        {
            tabbed.BindingContext = Kernel.Get<MenuViewModel>();
            evPage.BindingContext = Kernel.Get<EventsPageModel>();
            cuPage.BindingContext = Kernel.Get<CustomerHomeViewModel>();
            smp.BindingContext = Kernel.Get<SamplesPageModel>();
            // A session begun by the first sign-in had no rule when the app started.
            geolocationRule = new DBService().GetSystemRuleById("de303d0c-6320-410b-bf8a-fd5883e95c88");

        }

        //Do tasks when the app starts, if the app come back from sleep, this method is not called... 
        protected override void OnStart()
        {
            // Handle when your app starts
            AppCenter.Start("ios=YOUR_IOS_APP_SECRET;" +
            "android=YOUR_ANDROID_APP_SECRET",
            typeof(Analytics), typeof(Crashes));
        }

        /// <summary>
        /// Returns at once when there is no sync log. Each later step sits in its own try block, so
        /// one failure does not stop the rest. The steps are: save the sleep timestamp (which
        /// OnResume and ValidateOffline compare with the clock), run the reminder checks, then
        /// persist an event being edited.
        /// </summary>
        protected override void OnSleep()
        {
            SyncHistoryService sncsr = new SyncHistoryService();
            var Log = sncsr.GetLastEvent();

            if (Log == null)
                return;


            DBService dbsr = new DBService();


            // Handle when your app sleeps
            try
            {
                dbsr.SaveCurrentTimeStamp(Constants.ST_ON_SLEEP);
            }
            catch
            {
            }

            try
            {
                CheckInprogressCondition();

                // The message check runs only while a user session is loaded.
                if (Global.Default.Sesion != null)
                    CheckNewMessages(10, 10);

                CheckLastSyncToNotify(0, 180, false);
            }
            catch (Exception exx)
            {

            }
            try
            {
                 SystemMessageService msgsr = new SystemMessageService();

                msgsr.CheckSamplesReceiptCondition(0, 720);
            }
            catch(Exception exx)
            {

            }

            try
            {
                //Mantener informacion en curso al salir
                if (Global.Default != null && !string.IsNullOrEmpty(Global.Default.SleepSessionType) && Global.Default.SleepSessionType == Constants.SESION_EDIT_EVENT)
                {
                    // Only the edit-event session is kept. It is serialized as indented JSON and
                    // saved in the database under the SESION_EDIT_EVENT key.
                    var EventSession = Newtonsoft.Json.JsonConvert.SerializeObject(Global.Default.EventSession, Formatting.Indented);
                    dbsr.SaveSessionObject(Constants.SESION_EDIT_EVENT, EventSession);
                }
            }
            catch(Exception exx)
            {

            }
        }

        /// <summary>
        /// Continues only when a sync log exists; an error while reading it is ignored and
        /// resumption goes on. The steps then run in order: record the resume time, probe GPS
        /// access, validate the clock and date, and restart live tracking.
        /// </summary>
        protected override void OnResume()
        {
            try
            {
                SyncHistoryService sncsr = new SyncHistoryService();
                var Log = sncsr.GetLastEvent();
                if (Log == null)
                    return;
            }
            catch { }
            


            // Handle when your app resumes  
            DateTimeOffset MxTime = Extend.ToTimeOffset(DateTime.Now);
            DBService dbsr = new DBService();
            try
            {
                dbsr.SaveCurrentTimeStamp(Constants.ST_ON_RESUME);
            }
            catch
            {
            }



            try
            {
                AskForGeolocationPermission();
            }
            catch
            {
            }

            try
            {

                //GEOLOCATION VALIDATION
                UserValidationInfo dataVal = dbsr.GetUserValidationInfo();

                bool dateValidationError = false;
                string dateValidationMessage = "La hora de tu dispositivo está mal configurada. Por favor ve a Ajustes y actualiza la configuración de fecha / hora";
                string headerMessage = string.Empty;

                if (dataVal != null)
                {

                    // Clock check: the stored sleep time, or the login time when no sleep was
                    // recorded, must not be later than now. Example: slept at 10:00 and the device
                    // now shows 09:30, so the clock is flagged as wrong.
                    if (dataVal.LastOnSleepDate != null)
                    {
                        var lastOnSleep = Extend.ToSafeDateTime5(dataVal.LastOnSleepDate);

                        if (lastOnSleep != null)
                            if (lastOnSleep > MxTime)
                        {
                            headerMessage = dateValidationMessage;
                            dateValidationError = true;
                        }
                    }
                    else
                    {
                        if (dataVal.LoginDate != null)
                        {
                            var login = Extend.ToSafeDateTime5(dataVal.LoginDate);

                            if (login != null)
                                if (login > MxTime)
                            {
                                headerMessage = dateValidationMessage;
                                dateValidationError = true;
                            }
                        }
                    }

                    // Compares only the day of the month. Sleeping on the 14th at 23:50 and
                    // resuming on the 15th at 00:10 forces a new login, while the same day number
                    // in a later month does not. This runs before the clock error, so when both
                    // apply only this message appears.
                    if (dataVal.LastOnSleepDate != null)
                    {
                        var onSleep = Extend.ToSafeDateTime5(dataVal.LastOnSleepDate);

                        int onSleepDay = Convert.ToInt32(onSleep.Value.Day);
                        int currentDay = Convert.ToInt32(MxTime.Day);

                        if (onSleepDay != currentDay)
                        {
                            UserDialogs.Instance.Alert("Información", "Cerrando sesión...", "Continuar");

                            ReLogin();
                            return;
                        }
                    }

                    if (dateValidationError)
                    {
                        UserDialogs.Instance.Alert(headerMessage, "Error", "Continuar");
                        ReLogin();
                        return;
                    }
                }
            }
            catch { }

            try
            {
                // Setting GpsFirsTime makes the next PutData call bypass both the distance/time
                // throttle and the mode switch, so the first fix after resume is uploaded.
                if (geolocationRule.Value == 1)
                {
                    Global.Default.GpsFirsTime = true;
                    myLocation.GetMyLocation();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns a position according to the rule value. Value 1 returns the fix cached by
        /// PutData with no device call. Value 0 asks Xamarin.Essentials and keeps the old cache
        /// when the answer is null, but returns null if the call throws. Value 2 asks the platform
        /// ILocationHelper. Any other value returns the cache.
        /// </summary>
        public static async Task<Coordinates> GetLastKnowLocation()
        {
            if (geolocationRule.Value == 1)
            {
                return LastKnowLocation;
            }
            else if (geolocationRule.Value == 0)
            {
                try
                {
                    var location = await Xamarin.Essentials.Geolocation.GetLastKnownLocationAsync();

                    if (location != null)
                    {
                        Console.WriteLine($"Latitude: {location.Latitude}, Longitude: {location.Longitude}, Altitude: {location.Altitude}");
                        LastKnowLocation = new Coordinates(location.Latitude, location.Longitude);
                    }

                    return LastKnowLocation;
                }
                catch (Exception ex)
                {
                    // Unable to get location
                    return null;
                }
            }
            else if (geolocationRule.Value == 2)
            {
                var position = await DependencyService.Get<ILocationHelper>().GetLastLocation();
                LastKnowLocation = new Coordinates(position.Latitude, position.Longitude);

                return LastKnowLocation;
            }

            return LastKnowLocation;

        }

        /// <summary>
        /// Handler for live location events, attached in the constructor and in ReLogin.
        /// </summary>
        public static void PutData(Object sender, IWalkCoordinates e)
        {
            geoResult[0] = e.latitude;
            geoResult[1] = e.longitude;

            // Territory fields load once and are then cached. While no territory record exists,
            // every fix repeats this query and is then dropped by the check below.
            if (string.IsNullOrEmpty(TerrId))
            {
                DBService dbsr = new DBService();
                KTerritory tdata = dbsr.GetTerritoryInfo();
                if (tdata != null)
                {
                    TerrId = tdata.TerritoryId.ToString();
                    TerrDesc = tdata.Name;
                    ServiceId = dbsr.GetLoginInfo().ServiceId;
                }
            }

            // A fix is processed only when its latitude is above zero and a territory id is known.
            if (geoResult.Length > 0 && geoResult[0] > 0 && !string.IsNullOrEmpty(TerrId))
            {
                try
                {

                    Coordinates newLocation = new Coordinates(Convert.ToDouble(geoResult[0]), Convert.ToDouble(geoResult[1]));
                    double distanceToLastKnow = CoordinatesDistanceExtensions.DistanceTo(newLocation, LastKnowLocationUploaded, UnitOfLength.Kilometers);

                    DateTime currTime = DateTime.Now;
                    var timeFromLastSend = (currTime - LastKnowLocationTime);

                    // Throttle: a fix within AllowedDistanceBetweenPoints kilometres of the last
                    // uploaded point, and no more than 2 minutes after the last send, is ignored.
                    // GpsFirsTime overrides this. A fix that moved farther, or arrived later,
                    // passes.
                    if (distanceToLastKnow <= Constants.AllowedDistanceBetweenPoints && timeFromLastSend.TotalMinutes <= 2 && !Global.Default.GpsFirsTime)
                    {
                        return;
                    }

                    bool switchPermanent = false;
                    bool switchChanges = true;

                    try
                    {
                        // Speed in kilometres per minute picks the tracking mode; 0.5 km/min
                        // equals 30 km/h. Example: 3 km in 10 minutes gives 0.3, which switches to
                        // continuous tracking. 10 km in 10 minutes gives 1.0, which switches to
                        // significant-change mode. The two Global flags record the current mode,
                        // so ChangeMode is called only when the mode actually changes.
                        double velocity = distanceToLastKnow / timeFromLastSend.TotalMinutes;
                        if (!Global.Default.GpsFirsTime)
                        {
                            if (velocity < 0.5)
                            {
                                switchPermanent = true;
                                switchChanges = false;
                            }
                            else
                            {
                                switchPermanent = false;
                                switchChanges = true;
                            }
                            if (!Global.Default.GpsSwitchPermanent && switchPermanent != false)
                            {
                                Global.Default.GpsSwitchPermanent = true;
                                Global.Default.GpsSwitchSignificantChanges = false;
                                myLocation.ChangeMode(DistanceModeType.Continuous);
                            }
                            else if (!Global.Default.GpsSwitchSignificantChanges)
                            {
                                if (switchChanges)
                                {
                                    Global.Default.GpsSwitchPermanent = false;
                                    Global.Default.GpsSwitchSignificantChanges = true;
                                    myLocation.ChangeMode(DistanceModeType.SingificantChanges);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    // Stored before the upload, so GetLastKnowLocation sees the new fix even when
                    // the upload is skipped or throws.
                    LastKnowLocation = newLocation;

                    BRuleModel reglaGPS = geolocationRule;

                    // Uploads only under live tracking, sending the fix time and the cached
                    // territory and service ids.
                    if (reglaGPS != null && reglaGPS.Value == 1)
                    {
                        geolocationService.SaveInWebOneTime(
                            newLocation.Latitude,
                            newLocation.Longitude,
                            currTime,
                            TerrId,
                            TerrDesc,
                            ServiceId);
                    }
                }
                catch (Exception e2)
                {

                }
            }
        }

        /// <summary>
        /// Probes location access by asking Xamarin.Essentials for the last known position, which
        /// throws when permission is missing or location is switched off. On such a failure with
        /// GPS rule value 1, the user is warned, sent to login and a new exception is thrown. With
        /// other rule values the failure is ignored.
        /// </summary>
        public async Task AskForGeolocationPermission()
        {
            BRuleModel Regla = null;
            try
            {
                //GPS Rule
                DBService dbsr = new DBService();

                Regla = dbsr.GetSystemRuleById("f2cbc358-a12f-4c97-915a-1af7bccfe965");
            }
            catch
            {

            }

            try
            {
                var location = await Xamarin.Essentials.Geolocation.GetLastKnownLocationAsync();

                if (location != null)
                {
                    Console.WriteLine($"Latitude: {location.Latitude}, Longitude: {location.Longitude}, Altitude: {location.Altitude}");
                }
            }
            catch
            {
                if (Regla.Value == 1)
                {
                    try
                    {
                        UserDialogs.Instance.Alert("Es necesario que habilite la Geolocalización para que dramevik funcione correctamente", "Información", "Continuar");
                        ReLogin();
                    }
                    catch
                    {
                    }
                    throw new Exception("Habilitar GPS para que funcione kangaroo");
                }
            }
        }

        /// <summary>
        /// Creates the four tab pages with default titles and icons, then overrides title and
        /// visibility from stored module rows matched by the codes CALL, CSTM, SAMP and MMOD. If
        /// reading the modules fails, the defaults stay and all four tabs appear. Visible pages are
        /// added in a fixed order, so tab indexes shift when one is hidden. The page fields it
        /// assigns are used later by the constructor and LoadAppModules.
        /// </summary>
        public MainNavigationPage SetupStart()
        {
            SyncHistoryService sncsr = new SyncHistoryService();
            var Log = sncsr.GetLastEvent();

            tabbed = new MenuPage();
            evPage = new EventHomeBoardPage()
            {
                Title = "Visitas",
                IconImageSource = "home.png",
                IsVisible = true
            };
            cuPage = new CustomerHomeBoardPage()
            {
                Title = "Clientes",
                IconImageSource = "customer.png",
                IsVisible = true
            };
            smp = new SamplesPage2()
            {
                Title = "Muestras",
                IconImageSource = "samples.png",
                IsVisible = true
            };
            morem = new ModulesPage()
            {
                Title = "Más",
                IconImageSource = "more.png",
                IsVisible = true
            };

            DBService dbsr = new DBService();
            try
            {
                var mdls = dbsr.GetAllModules().Where(s => s.ModuleCode == "CALL" ||
                                                s.ModuleCode == "CSTM" ||
                                                s.ModuleCode == "SAMP" ||
                                                s.ModuleCode == "MMOD").ToList();

                if (mdls != null)
                {
                    foreach (var mdl in mdls)
                    {
                        if (mdl.ModuleCode == "CALL")
                        {
                            evPage.Title = mdl.ModuleName;
                            evPage.IsVisible = mdl.Visible;
                        }
                        else
                        if (mdl.ModuleCode == "CSTM")
                        {
                            cuPage.Title = mdl.ModuleName;
                            cuPage.IsVisible = mdl.Visible;
                        }
                        else
                        if (mdl.ModuleCode == "SAMP")
                        {
                            smp.Title = mdl.ModuleName;
                            smp.IsVisible = mdl.Visible;
                        }
                        else
                        if (mdl.ModuleCode == "MMOD")
                        {
                            morem.Title = mdl.ModuleName;
                            morem.IsVisible = mdl.Visible;
                        }

                    }
                }
            }
            catch
            {

            }


            if (evPage.IsVisible)
                tabbed.Children.Add(evPage);
            if (cuPage.IsVisible)
                tabbed.Children.Add(cuPage);
            if (smp.IsVisible)
                tabbed.Children.Add(smp);
            if (morem.IsVisible)
                tabbed.Children.Add(morem);

            

            //Backgrounds


            Color mc = (Color)Application.Current.Resources["MainWrapperBackgroundColor"];


            var mainPage = new MainNavigationPage(tabbed);
            mainPage.BarBackgroundColor = mc;
            return mainPage;
        }

        /// <summary>
        /// Fetches the location and battery services again. Under live tracking it also subscribes
        /// PutData and requests a fix. It then pushes LoginPage onto the stored navigation page and
        /// ignores any push failure.
        /// </summary>
        public void ReLogin()
        {

            myLocation = DependencyService.Get<IGeolocationService>();
            batteryService = DependencyService.Get<IBattery>();

            // The rule is read at start only on a synced device, so the first session has none.
            if (geolocationRule?.Value == 1)
                if (myLocation != null)
                {
                    try
                    {
                        myLocation.MyLocation += PutData;
                    }
                    catch
                    {

                    }
                    myLocation.GetMyLocation();
                }

            try
            {

                var locPage = new LoginPage { BindingContext = Kernel.Get<LoginViewModel>() };

                MainPageReference.PushAsync(locPage);
            }
            catch { }
        }

        /// <summary>
        /// Returns false with a message when the device clock is behind a stored date. With a
        /// validation row, the sleep time decides alone when it is set; otherwise the login time is
        /// checked, and when it passes or is missing, the last sync time is checked. Without a row,
        /// only the sync time is checked. Example: last sleep at 18:00 with the clock at 17:00
        /// gives false. With no stored dates it returns true and an empty message.
        /// </summary>
        public static bool ValidateOffline(out string sMsg)
        {
            sMsg = "";
            bool validRpta = true;

            DBService dbsr = new DBService();

            DateTimeOffset MxTime = Extend.ToTimeOffset(DateTime.Now);

            UserValidationInfo dataVal = dbsr.GetUserValidationInfo();
            SyncHistoryService sncsr = new SyncHistoryService();
            var Log = sncsr.GetLastEvent();

            string dateValidationMessage = "La hora de tu dispositivo está mal configurada. Por favor ve a Ajustes y actualiza la configuración de fecha / hora";

            if (dataVal != null)
            {
                if (dataVal.LastOnSleepDate != null)
                {
                    if (dataVal.LastOnSleepDate > MxTime)
                    {
                        validRpta = false;
                        sMsg = dateValidationMessage;
                    }
                }
                else
                {
                    if (dataVal.LoginDate != null && dataVal.LoginDate > MxTime)
                    {
                        validRpta = false;
                        sMsg = dateValidationMessage;
                    }
                    else
                    {
                        if(Log != null && Log.SynchronizationDatetime != null)
                        {
                            if (Log.SynchronizationDatetime > MxTime)
                            {
                                validRpta = false;
                                sMsg = dateValidationMessage;
                            }
                        }
                    }
                }
            }
            else
            {
                if (Log != null && Log.SynchronizationDatetime != null)
                {
                    if (Log.SynchronizationDatetime > MxTime)
                    {
                        validRpta = false;
                        sMsg = dateValidationMessage;
                    }
                }
            }
            return validRpta;
        }

        void LoadPageFromNotification(NotificationEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(e.Data))
            {
            }
        }

        /// <summary>
        /// Selects a tab by its position in Children, which holds only the visible pages. For
        /// example, with the customers tab hidden, index 1 is the samples tab. An index past the
        /// end throws.
        /// </summary>
        public void gotohomeevent(int testting)
        {
            tabbed.CurrentPage = tabbed.Children[testting];
        }

        public void SetNotification(int iId, string Title, string Desc, DateTime dtNotify, string returningData)
        {

            // The first session starts before any sync, when the manager is not yet taken.
            (notificationManager ?? DependencyService.Get<INotificationManager>()).ScheduleNotification(Title, Desc, dtNotify, returningData);
        }

        /// <summary>
        /// Schedules a reminder about visits in progress. It does nothing unless a session with
        /// both cycle dates is loaded. The notice is due 30 seconds ahead when iMinutes is 0,
        /// otherwise iMinutes ahead. Unless force is set, it is skipped while the newest pending
        /// notice of this type is less than elapsedMinutes old.
        /// </summary>
        public void CheckInprogressCondition(int iMinutes = 0, int elapsedMinutes = 60, bool force = false)
        {
            DBService dbsr = new DBService();

            if (Global.Default.Sesion == null || Global.Default.Sesion.CycleStartDate == null || Global.Default.Sesion.CycleEndDate == null)
                return;

            var KArrayEvents = dbsr.GetEventProgress();

            if (KArrayEvents != null && KArrayEvents.EventeArray.Length > 0)
            {
                DateTime? dtNotifyOn = null;

                if (iMinutes == 0)
                {
                    dtNotifyOn = DateTime.Now.AddSeconds(30);
                }
                else
                {
                    dtNotifyOn = DateTime.Now.AddMinutes(iMinutes);
                }


                //Check if has the same notification existing
                if (!force)
                {
                    var LastNotify = dbsr.GetNotifications(Constants.NOTIFY_EVENT_PROGRESS, "", "PEND").OrderByDescending(o => o.WillBeNotified).ToList();
                    if (LastNotify.Count > 0)
                    {
                        var lastNotification = LastNotify[0].WillBeNotified;
                        var span = (DateTime.Now - lastNotification);

                        // The age is rounded to the nearest minute. With elapsedMinutes 60, a
                        // notice 59.6 minutes old rounds to 60 and a new one is created. A pending
                        // notice still due in the future gives a negative age, which counts as too
                        // recent for any positive elapsedMinutes.
                        if (Convert.ToInt32(span.TotalMinutes) < elapsedMinutes)
                        {
                            //Notificado hace unos cuantos minutos, aun no se debe notificar
                            return;
                        }
                    }
                }

                string message = "";
                List<string> ids = new List<string>();
                foreach (var ev in KArrayEvents.EventeArray)
                {
                    ids.Add(ev.EventId);
                }

                // The event ids joined with '|' become the stored notification data; for example,
                // two events give "id1|id2".
                string msg = string.Join("|", ids.ToArray());

                DBService dbsr2 = new DBService();
                // This rule's value is the number of days inserted into the message.
                int rule = dbsr2.GetSystemRuleById("fb78239d-a59b-42ea-bd3a-90a073d0e471").Value;


                if (ids.Count == 1)
                {
                    message = string.Format("Tiene 1 Visita en Proceso; recuerde que es necesario completarla dentro {0} día(s) después de la última modificación, de lo contrario está quedara “Cerrada", rule.ToString());
                }
                else
                {
                    message = string.Format("Tiene {0} Visita(s) en Proceso; recuerde que es necesario completarla(s) dentro {1} día(s) después de la última modificación, de lo contrario está(s) quedara(n) “Cerrada(s)", ids.Count.ToString(), rule.ToString());
                }

                dbsr.SaveNotification(Constants.NOTIFY_EVENT_PROGRESS, dtNotifyOn.Value, msg, message, "PEND");

                var LstNotify = dbsr.GetNotifications(Constants.NOTIFY_EVENT_PROGRESS, "", "PEND");

                // All pending notices of this type are read again, and only the first one returned
                // is scheduled with the platform, because the loop stops after one item.
                int idNotif = 150;
                foreach (var item in LstNotify)
                {
                   this.SetNotification(idNotif, "Aviso", item.Message, item.WillBeNotified, item.NotificationId);
                    idNotif++;
                    break;
                }
            }
        }


        /// <summary>
        /// Same pattern for sample shipments still awaiting receipt, but with no session check and
        /// no force option. The notice is due in 30 seconds or in iMinutes, and it is skipped while
        /// the newest pending notice is under elapsedMinutes old (10 by default). Shipment ids are
        /// stored joined by '|'.
        /// </summary>
        public void CheckSamplesReceiptCondition(int iMinutes = 0, int elapsedMinutes = 10)
        {

            DBService dbsr = new DBService();

            var KArrayEvents = dbsr.GetSamplesReceipts();

            if (KArrayEvents != null && KArrayEvents.ShipmentsArray.Length > 0)
            {
                DateTime? dtNotifyOn = null;

                if (iMinutes == 0)
                {
                    dtNotifyOn = DateTime.Now.AddSeconds(30);
                }
                else
                {
                    dtNotifyOn = DateTime.Now.AddMinutes(iMinutes);
                }


                //Check if has the same notification existing
                var LastNotify = dbsr.GetNotifications(Constants.NOTIFY_SAMPLES_RECEIPT, "", "PEND").OrderByDescending(o => o.WillBeNotified).ToList();
                if (LastNotify.Count > 0)
                {
                    var lastNotification = LastNotify[0].WillBeNotified;
                    var span = (DateTime.Now - lastNotification);

                    if (Convert.ToInt32(span.TotalMinutes) < elapsedMinutes)
                    {
                        //Notificado hace unos cuantos minutos, aun no se debe notificar
                        return;
                    }
                }

                List<string> ids = new List<string>();
                foreach (var ev in KArrayEvents.ShipmentsArray)
                {
                    ids.Add(ev.ShipmentId);
                }

                string msg = string.Join("|", ids.ToArray());


                string message = string.Empty;
                if (ids.Count == 1)
                {
                    message = "Tiene 1 envío de muestras pendiente por recibir";
                }
                else
                {
                    message = string.Format("Tiene {0} envíos de muestras, pendiente por recibir", ids.Count.ToString());
                }

                // The id returned by SaveNotification is used to read back only the notice created
                // here, and the first result is scheduled.
                var notifyId = dbsr.SaveNotification(Constants.NOTIFY_SAMPLES_RECEIPT, dtNotifyOn.Value, msg, message, "PEND");

                var LstNotify = dbsr.GetNotifications("", notifyId);

                int idNotif = 200;
                foreach (var item in LstNotify)
                {
                    this.SetNotification(idNotif, "Aviso", item.Message, item.WillBeNotified, item.NotificationId);
                    break;
                }
            }
        }
    }
}
