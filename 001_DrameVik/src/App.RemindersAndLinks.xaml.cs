/*
 * The partial App class schedules local reminder notifications and handles app links that point to
 * a virtual event. CheckEventLastDay, CheckEventCurrentDay, CheckNewMessages and
 * CheckLastSyncToNotify share one pattern: read the newest pending notification of their kind from
 * DBService, stop if it is too recent, pick a fire time, build a message from repository data,
 * store it with SaveNotification, then read the stored record back by its id and hand it to
 * SetNotification. Each kind uses its own notification id base (300, 400, 500, 600).
 * OnAppLinkReceived records the link id in Global.Default and may call NavigateFromLink, which
 * reads that id back and opens the matching event screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

using Ninject;
using Ninject.Modules;
using Ninject.Parameters;

using DrameVik.Models;
using DrameVik.Modules;
using DrameVik.Views;
using DrameVik.ViewModels;
using DrameVik.Services;
using DrameVik.Repositories;

namespace DrameVik
{
    public partial class App : Xamarin.Forms.Application
    {
        /// <summary>
        /// Schedules at most one reminder about yesterday's pending visits. elapsedMinutes
        /// throttles it: if the newest pending reminder of this kind was scheduled at 9:00 and it
        /// is now 11:00, diff is 120, which is below 180, so nothing is scheduled.
        /// </summary>
        public void CheckEventLastDay(int iMinutes = 0, int elapsedMinutes = 180)
        {
            DBService DBService = new DBService();

            List<NotificationModel> notifications = new List<NotificationModel>();
            // Sorting by WillBeNotified descending puts the latest scheduled reminder at index 0,
            // which is the only one the throttle checks.
            notifications = DBService.GetNotifications(Constants.NOTIFY_EVENT_LAST_DAY, "", "PEND").OrderByDescending(o => o.WillBeNotified).ToList();

            if (notifications.Count > 0)
            {
                var lw = notifications[0].WillBeNotified;
                // A reminder scheduled for a future time gives a negative diff, which is always
                // below a non-negative elapsedMinutes, so it also blocks a new one.
                // Convert.ToInt32 rounds the fractional minutes to the nearest whole number.
                var diff = Convert.ToInt32((DateTime.Now - lw).TotalMinutes);
                if (diff < elapsedMinutes)
                {
                    return;
                }
            }

            DateTime? wbNotified = null;

            // An iMinutes of 0 schedules the reminder 30 seconds from now. Any other value
            // schedules it that many minutes ahead.
            if (iMinutes == 0)
            {
                wbNotified = DateTime.Now.AddSeconds(30);
            }
            else
            {
                wbNotified = DateTime.Now.AddMinutes(iMinutes);
            }

            IEventRepository EventRepository = Kernel.Get<IEventRepository>();
            if (EventRepository != null)
            {
                EventModel evModel = new EventModel();
                DateTime dt = DateTime.Now;
                evModel.StartSearchDate = dt.Date.AddDays(-1);
                // The window runs from midnight at the start of yesterday to midnight at the start
                // of today. AddDays(-1).AddDays(1) ends up back at today's date.
                evModel.EndSearchDate = dt.Date.AddDays(-1).AddDays(1);
                evModel.EventSearchStatus = EventSearchStatus.Pend;

                List<EventModel> lstEventModel = new List<EventModel>();
                lstEventModel = EventRepository.GetEventList(evModel);

                // This keeps only events whose ProgramDate lies in the window. Both ends are
                // inclusive, so an event at exactly today's 00:00 is counted too.
                lstEventModel = lstEventModel.Where(s =>
                                s.ProgramDate >= evModel.StartSearchDate &&
                                s.ProgramDate <= evModel.EndSearchDate
                                ).ToList();

                string messageNotification = string.Empty;
                string notificationId = string.Empty;

                // Only a count of exactly one uses the singular text. A count of zero takes the
                // plural branch, and the reminder is still saved and scheduled.
                if (lstEventModel.Count == 1)
                {
                    messageNotification = "Tiene 1 visita pendiente del día anterior";                    
                }
                else
                {
                    messageNotification = string.Format("Tiene {0} visitas pendientes del día anterior",
                        lstEventModel.Count.ToString());                    
                }

                notificationId = DBService.SaveNotification(Constants.NOTIFY_EVENT_LAST_DAY,
                                    wbNotified.Value, "", messageNotification, "PEND", "");

                // The notification is read back by the id that SaveNotification returned, so
                // SetNotification receives the stored message, time and id.
                var lstNotifications = DBService.GetNotifications("", notificationId, "");
                var id = 300;
                // The loop breaks after the first record, so only id 300 is ever used here. The
                // increment has no effect on later calls.
                foreach (var notification in lstNotifications)
                {
                    SetNotification(id++, "Aviso", notification.Message, notification.WillBeNotified, notification.NotificationId);
                    break;
                }
            }
        }

        /// <summary>
        /// Schedules a daily summary of today's visits. It waits until the given hour (18:00 by
        /// default) and fires at most once per calendar day.
        /// </summary>
        public void CheckEventCurrentDay(int iMinutes = 0, int elapsedMinutes = 0, int hour = 18)
        {
            DBService DBService = new DBService();

            List<NotificationModel> notifications = new List<NotificationModel>();
            notifications = DBService.GetNotifications(Constants.NOTIFY_EVENT_CURRENT_DAY, "", "PEND").OrderByDescending(o => o.WillBeNotified).ToList();

            if (notifications.Count > 0)
            {
                var lw = notifications[0].WillBeNotified;
                var now = DateTime.Now;
                var diff = Convert.ToInt32((now - lw).TotalMinutes);
                // elapsedMinutes defaults to 0, so by default this check only stops a newer
                // reminder whose time is still in the future.
                if (diff < elapsedMinutes)
                {
                    return;
                }

                // Only the calendar date is compared; the time of day is ignored.
                var day = lw.Date;
                var daynow = now.Date;
                // A pending reminder already scheduled for today stops a second one. For example,
                // one scheduled at 18:05 today blocks a run at 20:00, but one from yesterday does
                // not.
                if (day == daynow)
                {
                    return;
                }

                // This compares now against today's date plus hour. With hour 18, a run at 17:59
                // returns and a run at 18:01 continues. The same gate applies when no pending
                // reminder exists.
                if ((DateTime.Now < DateTime.Now.Date.AddHours(hour)))
                {
                    return;
                }
            }
            else
            {
                if ((DateTime.Now < DateTime.Now.Date.AddHours(hour)))
                {
                    return;
                }
            }

            DateTime? wbNotified = null;

            if (iMinutes == 0)
            {
                wbNotified = DateTime.Now.AddSeconds(30);
            }
            else
            {
                wbNotified = DateTime.Now.AddMinutes(iMinutes);
            }

            IEventRepository EventRepository = Kernel.Get<IEventRepository>();
            if (EventRepository != null)
            {
                EventModel evModel = new EventModel();
                DateTime dt = DateTime.Now;
                evModel.StartSearchDate = dt.Date;
                // The window covers today, from today's midnight to tomorrow's midnight, with both
                // ends inclusive.
                evModel.EndSearchDate = dt.Date.AddDays(1);

                List<EventModel> lstEventModel = new List<EventModel>();
                lstEventModel = EventRepository.GetEventList(evModel);

                lstEventModel = lstEventModel.Where(s =>
                                s.ProgramDate >= evModel.StartSearchDate &&
                                s.ProgramDate <= evModel.EndSearchDate
                                ).ToList();

                // Only the DONE and PEND statuses are counted. Events with any other status fall
                // within the window but appear in neither number.
                string messageNotification = "{0} visita(s) registradas de hoy y {1} pendiente(s)";

                messageNotification = string.Format(messageNotification,
                   lstEventModel.Where(s => s.Status == "DONE").Count(),
                   lstEventModel.Where(s => s.Status == "PEND").Count());

                string notificationId = DBService.SaveNotification(Constants.NOTIFY_EVENT_CURRENT_DAY,
                                    wbNotified.Value, "", messageNotification, "PEND", "");

                var lstNotifications = DBService.GetNotifications("", notificationId, "");
                // The break below means only id 400 is used for this kind.
                var id = 400;
                foreach (var notification in lstNotifications)
                {
                    SetNotification(id++, "Aviso", notification.Message, notification.WillBeNotified, notification.NotificationId);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the Description of the system message with the given id. The value is stored in
        /// the class member descripcion, not in a local variable.
        /// </summary>
        public string ObtenerMensaje(string id)
        {
            IDefaultRepository DefaultRepository = Kernel.Get<IDefaultRepository>();
            var result = DefaultRepository.GetSystemMessage(id);

            // The loop overwrites descripcion on each item, so the last item's Description is
            // returned. With no items, the method returns whatever descripcion already held from
            // an earlier call.
            foreach (var item in result)
            {
                descripcion = item.Description;
            }

            return descripcion;
        }

        /// <summary>
        /// Schedules a reminder about unread messages, throttled to one per 10 minutes by default,
        /// using the same newest-pending check as the other reminders.
        /// </summary>
        public void CheckNewMessages(int iMinutes = 0, int elapsedMinutes = 10)
        {
            DBService DBService = new DBService();

            List<NotificationModel> notifications = new List<NotificationModel>();
            notifications = DBService.GetNotifications(Constants.NOTIFY_EVENT_NEW_MESSAGES, "", "PEND").OrderByDescending(o => o.WillBeNotified).ToList();

            if (notifications.Count > 0)
            {
                var lw = notifications[0].WillBeNotified;
                var diff = Convert.ToInt32((DateTime.Now - lw).TotalMinutes);
                if (diff < elapsedMinutes)
                {
                    return;
                }
            }

            DateTime? wbNotified = null;
            if (iMinutes == 0)
            {
                wbNotified = DateTime.Now.AddSeconds(30);
            }
            else
            {
                wbNotified = DateTime.Now.AddMinutes(iMinutes);
            }

            IDefaultRepository DefaultRepository = Kernel.Get<IDefaultRepository>();
            if (DefaultRepository != null)
            {
                // The false argument is passed through to GetAllMessages. The list's Count becomes
                // the number shown in the message.
                List<MessageModel> MessageSender = DefaultRepository.GetAllMessages(false);

                // When there are no messages, the method returns before anything is saved. Unlike
                // the visit reminders, no zero-count notification is created.
                if (MessageSender.Count == 0)
                {
                    return;
                }

                string messageNotification = "";
                if (MessageSender.Count == 1)
                {
                    messageNotification = "Tiene 1 Mensaje pendiente por leer";
                }
                else
                {
                    messageNotification = string.Format("Tiene {0} mensajes pendientes por revisar", MessageSender.Count);
                }

                string notificationId = DBService.SaveNotification(Constants.NOTIFY_EVENT_NEW_MESSAGES,
                                    wbNotified.Value, "", messageNotification, "PEND", "");

                var lstNotifications = DBService.GetNotifications("", notificationId, "");
                // The break below means only id 500 is used for this kind.
                var id = 500;

                foreach (var notification in lstNotifications)
                {
                    SetNotification(id++, "Aviso", notification.Message, notification.WillBeNotified, notification.NotificationId);
                    break;
                }
            }
        }

        public void CheckToCleanNotifications()
        {
            DBService DBService = new DBService();
            DBService.CheckToClean(1);
        }

        /// <summary>
        /// Warns when the last synchronization is 24 hours old or more. A force value of true skips
        /// the newest-pending throttle, but the 24-hour test below still applies.
        /// </summary>
        public void CheckLastSyncToNotify(int iMinutes = 0, int elapsedMinutes = 180, bool force = false)
        {
            DBService DBService = new DBService();

            if (!force)
            {
                List<NotificationModel> notifications = new List<NotificationModel>();
                notifications = DBService.GetNotifications(Constants.NOTIFY_24_HOUR_SYNC, "", "PEND").OrderByDescending(o => o.WillBeNotified).ToList();

                if (notifications.Count > 0)
                {
                    var lw = notifications[0].WillBeNotified;
                    var diff = Convert.ToInt32((DateTime.Now - lw).TotalMinutes);
                    if (diff < elapsedMinutes)
                    {
                        return;
                    }
                }
            }

            DateTime? wbNotified = null;

            if (iMinutes == 0)
            {
                wbNotified = DateTime.Now.AddSeconds(30);
            }
            else
            {
                wbNotified = DateTime.Now.AddMinutes(iMinutes);
            }

            SyncService SyncService = new SyncService();
            // ToSafeDateTime2 yields a nullable DateTime, so the subtraction gives a nullable
            // TimeSpan that is read through Value.
            var lastSync = Extend.ToSafeDateTime2(SyncService.GetLastEvent().SynchronizationDatetime);

            var timeSpan = (DateTime.Now - lastSync);
            // A sync 23 hours ago returns here. A sync 30 hours ago goes on to schedule the
            // warning.
            if (timeSpan.Value.TotalHours < 24)
            {
                return;
            }

            string messageNotification = "Han pasado 24 hrs. de su última Sincronización; le recomendamos que lo realice en cuanto le sea posible";
            string notificationId = DBService.SaveNotification(Constants.NOTIFY_24_HOUR_SYNC,
                                wbNotified.Value, "", messageNotification, "PEND", "");

            var lstNotifications = DBService.GetNotifications("", notificationId, "");
            // The break below means only id 600 is used for this kind.
            var id = 600;

            foreach (var notification in lstNotifications)
            {
                SetNotification(id++, "Aviso", notification.Message, notification.WillBeNotified, notification.NotificationId);
                break;
            }

        }

        /// <summary>
        /// Clears the sleep-session state in two places: the stored session object through
        /// DBService, and the in-memory EventSession and SleepSessionType. This keeps the two from
        /// disagreeing.
        /// </summary>
        public void CleanSleepSessionObject()
        {
            DBService DBService = new DBService();
            DBService.DeleteSessionObject();

            if (Global.Default != null)
            {
                Global.Default.EventSession = null;
                Global.Default.SleepSessionType = null;
            }
        }

        /// <summary>
        /// Handles an incoming link to a virtual event. It records the id, marks that event as
        /// finished, and navigates only when redirectDirectly is set.
        /// </summary>
        public void OnAppLinkReceived(string id, bool redirectDirectly = false)
        {
            NavigationPage page = base.MainPage as NavigationPage;
            try
            {
                var isToLoginPage = false;
                // Being on SignInPage or LoginPage sets isToLoginPage, which blocks direct
                // navigation. The LoginPage test runs later, after the save attempt.
                if (page.CurrentPage.GetType().Equals(typeof(SignInPage)))
                {
                    isToLoginPage = true;
                }

                // These flags are set whether or not the method navigates, so the event id stays
                // in Global.Default even when no redirect happens here.
                Global.Default.DeepLinkRetrieved = true;
                Global.Default.DeepLinkVirtualEventId = id;

                try
                {
                    var vcrepository = Kernel.Get<IVirtualCallRepository>();
                    // Any exception from SaveVirtualEventFinished is swallowed, so a failed save
                    // does not stop the redirect below.
                    vcrepository.SaveVirtualEventFinished(id);
                }
                catch { }

                if (page.CurrentPage.GetType().Equals(typeof(LoginPage)))
                {
                    isToLoginPage = true;
                }

                if (redirectDirectly && !isToLoginPage)
                {
                    try
                    {
                        ((DrameVik.App)Application.Current).MainPageReference.PopToRootAsync(false);
                        // Neither PopToRootAsync nor NavigateFromLink is awaited, so this method
                        // returns without waiting for them. NavigateFromLink may start before the
                        // pop has finished.
                        NavigateFromLink();
                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// Opens the screen for the event whose id is stored in
        /// Global.Default.DeepLinkVirtualEventId. Any exception is swallowed, and if no event is
        /// found, no navigation happens.
        /// </summary>
        public async Task NavigateFromLink()
        {
            var pVirtualEvent = Global.Default.DeepLinkVirtualEventId;

            try
            {
                var repository = Kernel.Get<IEventRepository>();
                var nav = Kernel.Get<INavService>();

                EventModel SelectedItem = repository.GetEventModelById2(pVirtualEvent);

                if (SelectedItem != null)
                {
                    string cType = "";
                    // Only these five customer type codes are copied into Custimg. Any other
                    // value, including null, leaves Custimg as an empty string.
                    switch (SelectedItem.CustomerType)
                    {
                        case "DCTR":
                            cType = "DCTR";
                            break;
                        case "PHAR":
                            cType = "PHAR";
                            break;
                        case "INST":
                            cType = "INST";
                            break;
                        case "NPRE":
                            cType = "NPRE";
                            break;
                        case "DIST":
                            cType = "DIST";
                            break;
                    }
                    Global.Default.Custimg = cType;

                    var analytics = Kernel.Get<IAnalyticsService>();

                    // DONE and NVIS open EventDetailsViewModel, while PEND, PROG and VFNS open
                    // EventPreviewViewModel. Any other status navigates nowhere and tracks
                    // nothing. The analytics event is sent only after the navigation task
                    // completes.
                    if (SelectedItem.Status == "DONE" || SelectedItem.Status == "NVIS")
                    {
                        await nav.NavigateTo<EventDetailsViewModel, EventModel>(SelectedItem);
                        var parameters = new System.Collections.Generic.Dictionary<string, string>() { { "id", SelectedItem.ID } };
                        analytics.TrackEvent("Navegar a visita registrada", parameters);
                    }
                    else if (SelectedItem.Status == "PEND" || SelectedItem.Status == "PROG" || SelectedItem.Status == "VFNS")
                    {
                        await nav.NavigateTo<EventPreviewViewModel, EventModel>(SelectedItem);
                        var parameters = new System.Collections.Generic.Dictionary<string, string>() { { "id", SelectedItem.ID } };
                        analytics.TrackEvent("Navegar a visita progreso", parameters);
                    }
                }

            }
            catch (Exception)
            {

            }
        }
    }
}
