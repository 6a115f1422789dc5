/*
 * Builds summary messages from local data (today's visits, extra activities and validations
 * accepted or rejected today, sample shipments not yet received, yesterday's pending visits,
 * active to-dos) and stores each as a system message. Every Check method follows the same path:
 * gather data, read the pending notifications of its own kind sorted with the latest
 * WillBeNotified first, and return early if the throttle rules say it is too soon. Otherwise it
 * computes a notification time, saves the message through IDefaultRepository and records a pending
 * notification through DBService. Those notification rows are the state shared between calls,
 * since the next call of the same method compares against them. Three methods also do nothing
 * without Default.Sesion.CycleID.
 */
using DrameVik.Models;
using static DrameVik.Global;
using DrameVik.Repositories;
using Ninject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace DrameVik.Services
{
    /// <summary>
    /// Holds no fields; each method creates its own DBService and resolves repositories from the
    /// Ninject kernel on every call.
    /// </summary>
    public class SystemMessageService
    {
        /// <summary>
        /// iMinutes delays the notification (0 means 30 seconds), elapsedMinutes is the minimum gap
        /// since the latest pending notification, hour is the earliest hour of the day a summary
        /// may be made, and force skips every one of these gates.
        /// </summary>
        public void CheckEventCurrentDay(int iMinutes = 0, int elapsedMinutes = 60, int hour = 18, bool force = false)
        {
            var objDBService = new DBService();

            // Without a current cycle no summary or notification is produced.
            if (Default.Sesion.CycleID == null)
                return;

            // Descending order puts the latest scheduled notification at index 0, which the gates
            // below use.
            var notifications = objDBService.GetNotifications(Constants.NOTIFY_EVENT_CURRENT_DAY, "", "PEND").OrderByDescending(o => o.WillBeNotified).ToList();

            if (!force)
            {
                if (notifications.Count > 0)
                {
                    var dateNotified = notifications[0].WillBeNotified;
                    var nextDay = DateTime.Now;
                    var timespan = nextDay - dateNotified;

                    // Convert.ToInt32 rounds the minutes to the nearest whole number; a
                    // notification scheduled in the future gives a negative span and also returns.
                    // Example: latest scheduled at 17:30 and now 18:10 gives 40, below 60, so
                    // nothing is made.
                    if (Convert.ToInt32(timespan.TotalMinutes) < elapsedMinutes)
                        return;

                    // Compares only the day of the month: a notification from 23:00 the previous
                    // evening blocks a new summary at 18:30 (19.5 hours later, another day) until
                    // a full 24 hours have passed.
                    if (timespan.TotalDays < 1)
                    {
                        if (dateNotified.Day != nextDay.Day)
                            return;
                    }

                    // With the default hour of 18 nothing is produced before 18:00 local time.
                    if (DateTime.Now < DateTime.Now.Date.AddHours(hour))
                        return;
                }
                else
                {
                    // With no earlier pending notification only the hour gate applies.
                    if (DateTime.Now < DateTime.Now.Date.AddHours(hour))
                        return;
                }
            }

            // Example: iMinutes 0 schedules for now plus 30 seconds; iMinutes 5 schedules for now
            // plus 5 minutes.
            DateTime? willBeNotified = null;
            if (iMinutes == 0)
                willBeNotified = DateTime.Now.AddSeconds(30d);
            else
                willBeNotified = DateTime.Now.AddMinutes(iMinutes);

            // The cast requires Application.Current to be the App instance that owns the kernel.
            var objEventRepository = ((App)Xamarin.Forms.Application.Current).Kernel.Get<IEventRepository>();
            var objDefaultRepository = ((App)Xamarin.Forms.Application.Current).Kernel.Get<IDefaultRepository>();

            // Only this repository is null-checked; when it is null nothing is saved.
            if (objEventRepository != null)
            {
                var evModel = new EventModel();
                var currDate = DateTime.Now.Date;
                evModel.StartSearchDate = currDate;
                // The window runs from midnight today to midnight tomorrow.
                evModel.EndSearchDate = currDate.AddDays(1);

                var events = objEventRepository.GetEventList(evModel);
                // The same bounds are applied again in memory, inclusive at both ends, so an event
                // at exactly midnight tomorrow is still counted.
                events = events.Where(s => s.ProgramDate >= evModel.StartSearchDate && s.ProgramDate <= evModel.EndSearchDate).ToList();

                string sMessage = "{0} visita(s) registradas de hoy y {1} pendiente(s)";
                // Only DONE and PEND are counted, other statuses are left out. Example: 3 DONE and
                // 2 PEND events give "3 visita(s) registradas de hoy y 2 pendiente(s)".
                sMessage = string.Format(sMessage, events.Where(s => s.Status == "DONE").Count(), events.Where(s => s.Status == "PEND").Count());

                var oMessagesModel = new MessageModel();

                oMessagesModel.Content = sMessage;
                oMessagesModel.Type = "kangaroo";
                oMessagesModel.Priority = "MEDM";
                oMessagesModel.Subject = "Resumen del día";

                objDefaultRepository.SaveSystemMessage(oMessagesModel, false);
                // Entity ids are empty for this kind; its schedule time is what later calls
                // compare against.
                objDBService.SaveNotification(Constants.NOTIFY_EVENT_CURRENT_DAY, willBeNotified.Value, "", sMessage, "PEND", "");
            }
        }


        /// <summary>
        /// Default hour 0 means the time-of-day gate never blocks; elapsedMinutes defaults to 30.
        /// Reports extra activities validated today with status ACPT or RJCT.
        /// </summary>
        public void CheckExtraActityStatus(int iMinutes = 0, int elapsedMinutes = 30, int hour = 0, bool force = false)
        {
            var objExtraActivityRepository = ((App)Xamarin.Forms.Application.Current).Kernel.Get<IExtraActivityRepository>();

            var oModel = new ExtraActivityModel();
            oModel.ValidatedDate = DateTime.Now.Date;
            oModel.Status = "ACPT";

            var act1 = objExtraActivityRepository.GetExtraActivityList(oModel);

            // The same filter object is reused, so only Status differs between the two queries.
            oModel.Status = "RJCT";
            var act2 = objExtraActivityRepository.GetExtraActivityList(oModel);

            // Returns before any notification lookup when nothing was accepted or rejected.
            if (act1.Count == 0 && act2.Count == 0)
                return;

            List<String> lista = new List<string>();

            if (act1.Count > 0)
            {
                foreach (var item in act1)
                {
                    lista.Add("" + item.ID);
                }
            }

            if (act2.Count > 0)
            {
                foreach (var item in act2)
                {
                    lista.Add("" + item.ID);
                }
            }

            // Accepted ids come first, then rejected ones, in repository order. Example: accepted
            // 4 and 7, rejected 9 gives "4|7|9"; the same set in another order would give a
            // different string.
            string sIds = string.Join("|", lista.ToArray());

            var objDBService = new DBService();
            var notifications = objDBService.GetNotifications(Constants.NOTIFY_EXTRA_ACTIVITY_STATUS, "", "PEND").OrderByDescending(o => o.WillBeNotified).ToList();

            if (!force)
            {
                if (notifications.Count > 0)
                {
                    // When three or more pending notifications already carry exactly this id
                    // string, the same set is not reported again.
                    if (notifications.Where(s => s.EntityIds == sIds).Count() > 2)
                        return;

                    var dateNotified = notifications[0].WillBeNotified;
                    var nextDay = DateTime.Now;
                    var timespan = nextDay - dateNotified;

                    if (Convert.ToInt32(timespan.TotalMinutes) < elapsedMinutes)
                        return;

                    if (timespan.TotalDays < 1)
                    {
                        if (dateNotified.Day != nextDay.Day)
                            return;
                    }

                    if (DateTime.Now < DateTime.Now.Date.AddHours(hour))
                        return;
                }
                else
                {
                    if (DateTime.Now < DateTime.Now.Date.AddHours(hour))
                        return;
                }
            }

            DateTime? willBeNotified = null;
            if (iMinutes == 0)
                willBeNotified = DateTime.Now.AddSeconds(30d);
            else
                willBeNotified = DateTime.Now.AddMinutes(iMinutes);

            var objDefaultRepository = ((App)Xamarin.Forms.Application.Current).Kernel.Get<IDefaultRepository>();
            StringBuilder sbMessage = new StringBuilder();

            if (act1.Count > 0)
            {
                sbMessage.AppendLine("Se han aceptado las siguientes actividades:");
                foreach (var item in act1)
                {
                    // Reading ValidatedDate.Value throws when the date is null; the catch then
                    // writes the line without the time.
                    try
                    {
                        sbMessage.AppendLine(string.Format("-{0} el {1} a las: {2}", item.Title, item.ValidatedDateDescription, item.ValidatedDate.Value.ToString("HH:mm")));
                    }
                    catch
                    {
                        sbMessage.AppendLine(string.Format("-{0} el {1}", item.Title, item.ValidatedDateDescription));
                    }
                }
            }

            if (act2.Count > 0)
            {
                sbMessage.AppendLine("Se han rechazado las siguientes actividades:");
                foreach (var item in act2)
                {
                    try
                    {
                        sbMessage.AppendLine(string.Format("-{0} el {1} a las: {2}", item.Title, item.ValidatedDateDescription,item.ValidatedDate.Value.ToString("HH:mm")));
                    }
                    catch
                    {
                        sbMessage.AppendLine(string.Format("-{0} el {1}", item.Title, item.ValidatedDateDescription));
                    }
                }
            }

            var oMessagesModel = new MessageModel();

            oMessagesModel.Content = sbMessage.ToString();
            oMessagesModel.Type = "kangaroo";
            oMessagesModel.Priority = "MEDM";
            oMessagesModel.Subject = "Tiene actividades aceptadas/rechazadas";

            objDefaultRepository.SaveSystemMessage(oMessagesModel, false);
            // Storing sIds lets the repeat check above match this set on later calls.
            objDBService.SaveNotification(Constants.NOTIFY_EXTRA_ACTIVITY_STATUS, willBeNotified.Value, sIds, sbMessage.ToString(), "PEND", "");
        }

        /// <summary>
        /// Reports validations applied today whose status is ACPT or RJCT; default hour 0 disables
        /// the time-of-day gate.
        /// </summary>
        public void CheckValidationABStatus(int iMinutes = 0, int elapsedMinutes = 60, int hour = 0, bool force = false)
        {
            var objValidationRepository = ((App)Xamarin.Forms.Application.Current).Kernel.Get<IValidationRepository>();
            var oFilter = new ValidationModel();
            oFilter.AppliedDate = DateTime.Now.Date;
            var oStatus = new List<UserCatalogInfo>();
            oStatus.Add(new UserCatalogInfo() { Code = "ACPT", Description = "Aceptadas" });
            oStatus.Add(new UserCatalogInfo() { Code = "RJCT", Description = "Rechazadas" });
            // The status list is the filter passed to the repository; its descriptions are not
            // used in the message.
            var list = objValidationRepository.GetValidationList(oFilter, ValidationSortEnum.Date1, oStatus);
            if (list.Count == 0)
                return;

            List<String> lista = new List<string>();

            // Always true here, since an empty list has already returned.
            if (list.Count > 0)
            {
                foreach (var item in list)
                {
                    lista.Add(string.Format("{0}", item.ID));
                }
            }

            string sIds = string.Join("|", lista.ToArray());

            var objDBService = new DBService();
            var notifications = objDBService.GetNotifications(Constants.NOTIFY_VALIDATION_STATUS, "", "PEND").OrderByDescending(o => o.WillBeNotified).ToList();

            if (!force)
            {
                if (notifications.Count > 0)
                {
                    // Same repeat cap as for extra activities: three or more pending notifications
                    // with this id string stop the message.
                    if (notifications.Where(s => s.EntityIds == sIds).Count() > 2)
                        return;

                    var dateNotified = notifications[0].WillBeNotified;
                    var nextDay = DateTime.Now;
                    var timespan = nextDay - dateNotified;

                    if (Convert.ToInt32(timespan.TotalMinutes) < elapsedMinutes)
                        return;

                    if (timespan.TotalDays < 1)
                    {
                        if (dateNotified.Day != nextDay.Day)
                            return;
                    }

                    if (DateTime.Now < DateTime.Now.Date.AddHours(hour))
                        return;
                }
                else
                {
                    if (DateTime.Now < DateTime.Now.Date.AddHours(hour))
                        return;
                }
            }

            DateTime? willBeNotified = null;
            if (iMinutes == 0)
                willBeNotified = DateTime.Now.AddSeconds(30d);
            else
                willBeNotified = DateTime.Now.AddMinutes(iMinutes);

            var objDefaultRepository = ((App)Xamarin.Forms.Application.Current).Kernel.Get<IDefaultRepository>();
            StringBuilder sbMessage = new StringBuilder();

            // Accepted entries with a null NewValue are skipped, though the heading is still
            // written; rejected entries below are listed regardless of NewValue.
            var acceptedList = list.Where(s => s.Status == "ACPT").ToList();
            if (acceptedList.Count > 0)
            {
                sbMessage.AppendLine("Se han aceptado los sig. cambios:");
                foreach (var item in acceptedList)
                {
                    if (item.NewValue != null)
                    {
                        // A null AppliedDate makes Value throw; the catch writes the line without
                        // the time.
                        try
                        {
                            sbMessage.AppendLine(string.Format("-{0} el {1} a las: {2}",
                                item.DetailDescription,
                                item.AppliedDateDescription,
                                item.AppliedDate.Value.ToString("HH:mm")));
                        }
                        catch
                        {
                            sbMessage.AppendLine(string.Format("-{0} el {1} ", item.DetailDescription, item.AppliedDateDescription));
                        }
                    }
                }
            }

            var declinedList = list.Where(s => s.Status == "RJCT").ToList();
            if (declinedList.Count > 0)
            {
                sbMessage.AppendLine("Se han rechazado los sig. cambios:");
                foreach (var item in declinedList)
                {
                    // Same fallback as for accepted changes when AppliedDate is null.
                    try
                    {
                        sbMessage.AppendLine(string.Format("-{0} el {1} a las: {2}",
                                item.DetailDescription,
                                item.AppliedDateDescription,
                                item.AppliedDate.Value.ToString("HH:mm")));
                    }
                    catch
                    {
                        sbMessage.AppendLine(string.Format("-{0} el {1} ", item.DetailDescription, item.AppliedDateDescription));
                    }
                }
            }

            var oMessagesModel = new MessageModel();

            oMessagesModel.Content = sbMessage.ToString();
            oMessagesModel.Type = "kangaroo";
            oMessagesModel.Priority = "MEDM";
            oMessagesModel.Subject = "Tiene cambios aprobados/rechazados";

            objDefaultRepository.SaveSystemMessage(oMessagesModel, false);
            // The notification keeps both the ids and the full text of the message.
            objDBService.SaveNotification(Constants.NOTIFY_VALIDATION_STATUS, willBeNotified.Value, sIds, sbMessage.ToString(), "PEND", "");
        }

        /// <summary>
        /// Has no cycle, force or hour gate; the only throttle is elapsedMinutes, 720 (12 hours) by
        /// default.
        /// </summary>
        public void CheckSamplesReceiptCondition(int iMinutes = 0, int elapsedMinutes = 720)
        {
            var objDBService = new DBService();
            var shipments = objDBService.GetSamplesReceipts();

            // A null result or an empty shipment array produces nothing.
            if (shipments != null && shipments.ShipmentsArray.Length > 0)
            {
                DateTime? willBeNotified = null;
                if (iMinutes == 0)
                    willBeNotified = DateTime.Now.AddSeconds(30d);
                else
                    willBeNotified = DateTime.Now.AddMinutes(iMinutes);

                var notifications = objDBService.GetNotifications(Constants.NOTIFY_SAMPLES_RECEIPT, "", "PEND").OrderByDescending(o => o.WillBeNotified).ToList();
                if (notifications.Count > 0)
                {
                    var dateNotified = notifications[0].WillBeNotified;
                    var timeSpan = DateTime.Now - dateNotified;

                    // Example: latest scheduled at 08:00 and now 19:00 gives 660 minutes, below
                    // 720, so it returns.
                    if (Convert.ToInt32(timeSpan.TotalMinutes) < elapsedMinutes)
                        return;
                }

                var lista = new List<String>();
                foreach (var item in shipments.ShipmentsArray)
                {
                    lista.Add(item.ShipmentId);
                }

                // The shipment ids are joined with "|" and kept on the notification, though this
                // method does not compare them later.
                string sIds = string.Join("|", lista.ToArray());
                var ssMessage = string.Empty;

                // Singular and plural texts differ; two shipments give "Tiene 2 envíos de
                // muestras, pendiente por recibir".
                if (lista.Count == 1)
                    ssMessage = "Tiene 1 envío de muestras pendiente por recibir";
                else
                    ssMessage = string.Format("Tiene {0} envíos de muestras, pendiente por recibir", lista.Count.ToString());

                var objDefaultRepository = ((App)Xamarin.Forms.Application.Current).Kernel.Get<IDefaultRepository>();

                var oMessagesModel = new MessageModel();

                oMessagesModel.Content = ssMessage.ToString();
                oMessagesModel.Type = "kangaroo";
                oMessagesModel.Priority = "MEDM";
                oMessagesModel.Subject = "Muestras pendientes por recibir";

                objDefaultRepository.SaveSystemMessage(oMessagesModel, false);

                objDBService.SaveNotification(Constants.NOTIFY_SAMPLES_RECEIPT, willBeNotified.Value, sIds, ssMessage, "PEND", "");
            }
        }

        /// <summary>
        /// Reports visits from the previous day still pending, throttled only by elapsedMinutes and
        /// the current cycle.
        /// </summary>
        public void CheckEventLastDay(int iMinutes = 0, int elapsedMinutes = 60)
        {
            var objDBService = new DBService();

            if (Default.Sesion.CycleID == null)
                return;

            // The throttle is checked before the events are loaded, so a recent notification
            // returns without touching the event repository.
            var notifications = objDBService.GetNotifications(Constants.NOTIFY_EVENT_LAST_DAY, "", "PEND").OrderByDescending(o => o.WillBeNotified).ToList();
            if (notifications.Count > 0)
            {
                var dateNotified = notifications[0].WillBeNotified;
                var timeSpan = DateTime.Now - dateNotified;

                if (Convert.ToInt32(timeSpan.TotalMinutes) < elapsedMinutes)
                    return;
            }

            DateTime? willBeNotified = null;
            if (iMinutes == 0)
                willBeNotified = DateTime.Now.AddSeconds(30d);
            else
                willBeNotified = DateTime.Now.AddMinutes(iMinutes);

            var objEventRepository = ((App)Xamarin.Forms.Application.Current).Kernel.Get<IEventRepository>();

            if (objEventRepository != null)
            {
                var evModel = new EventModel();
                // The window runs from midnight yesterday to midnight today, inclusive at both
                // ends after the filter below.
                var currDate = DateTime.Now.Date.AddDays(-1);
                evModel.StartSearchDate = currDate;
                evModel.EndSearchDate = currDate.AddDays(1);
                // Pending status is requested from the repository; the in-memory filter below
                // checks only dates, not status.
                evModel.EventSearchStatus = EventSearchStatus.Pend;

                var events = objEventRepository.GetEventList(evModel);
                events = events.Where(s => s.ProgramDate >= evModel.StartSearchDate && s.ProgramDate <= evModel.EndSearchDate).ToList();
                // No message and no notification are stored when there is nothing pending.
                if (events.Count == 0)
                    return;

                string ssMessage = string.Empty;

                if (events.Count == 1)
                    ssMessage = "Tiene 1 visita pendiente del día anterior";
                else
                    ssMessage = string.Format("Tiene {0} visitas pendientes del día anterior", events.Count.ToString());

                var objDefaultRepository = ((App)Xamarin.Forms.Application.Current).Kernel.Get<IDefaultRepository>();

                var oMessagesModel = new MessageModel();

                oMessagesModel.Content = ssMessage.ToString();
                oMessagesModel.Type = "kangaroo";
                oMessagesModel.Priority = "MEDM";
                // The subject shows the two-digit day and the full month name of the previous day,
                // formatted in the current culture.
                oMessagesModel.Subject = string.Format("Tiene visitas pendientes del {0} de {1}", currDate.ToString("dd"), currDate.ToString("MMMM"));

                objDefaultRepository.SaveSystemMessage(oMessagesModel, false);

                objDBService.SaveNotification(Constants.NOTIFY_EVENT_LAST_DAY, willBeNotified.Value, "", ssMessage, "PEND", "");
            }
        }

        /// <summary>
        /// Lists the customers of active to-dos, with a default gap of 180 minutes between
        /// notifications.
        /// </summary>
        public void CheckActiveToDoList(int iMinutes = 0, int elapsedMinutes = 180)
        {
            var objDBService = new DBService();

            if (Default.Sesion.CycleID == null)
                return;

            var notifications = objDBService.GetNotifications(Constants.NOTIFY_TODO_ACTIVITIES, "", "PEND").OrderByDescending(o => o.WillBeNotified).ToList();
            if (notifications.Count > 0)
            {
                var dateNotified = notifications[0].WillBeNotified;
                var timeSpan = DateTime.Now - dateNotified;

                if (Convert.ToInt32(timeSpan.TotalMinutes) < elapsedMinutes)
                    return;
            }

            DateTime? willBeNotified = null;
            if (iMinutes == 0)
                willBeNotified = DateTime.Now.AddSeconds(30d);
            else
                willBeNotified = DateTime.Now.AddMinutes(iMinutes);

            var objToDoRepository = ((App)Xamarin.Forms.Application.Current).Kernel.Get<ITodoRepository>();

            if (objToDoRepository != null)
            {
                var todoModel = new ToDoModel();
                todoModel.Status = "ACTV";
                // Only to-dos with status ACTV are requested, sorted by start date.
                var myToDos = objToDoRepository.GetToDoList(todoModel, ToDoSortEnum.StartDate, true);

                if (myToDos.Count == 0)
                    return;

                var sbMessage = new StringBuilder();
                sbMessage.AppendLine("Tiene tareas pendientes por completar a la fecha de los sig. clientes:");

                foreach (var item in myToDos)
                {
                    // Each to-do adds its own line, so a customer with two active to-dos appears
                    // twice.
                    sbMessage.AppendLine("*" + item.CustomerName);
                }

                var objDefaultRepository = ((App)Xamarin.Forms.Application.Current).Kernel.Get<IDefaultRepository>();

                var oMessage = new MessageModel();
                oMessage.Content = sbMessage.ToString();
                oMessage.Subject = "Tiene tareas pendientes por completar";
                oMessage.Type = "kangaroo";
                oMessage.Priority = "MEDM";

                objDefaultRepository.SaveSystemMessage(oMessage, false);

                // Unlike the other methods, the notification stores only the subject, not the full
                // customer list.
                objDBService.SaveNotification(Constants.NOTIFY_TODO_ACTIVITIES, willBeNotified.Value, "", oMessage.Subject, "PEND", "");
            }
        }
    }
}
