/*
 * Moves a day's pending visits in a Realm store to another day, and serves small code/description
 * lists for pickers. Both rescheduling methods work inside one write transaction and select visits
 * planned on the start day, from midnight to 23:59:59. Each pending visit is shifted by the
 * whole-day gap between the two dates into ReprogramDate, while PlannedDate is kept, and gets its
 * Uploaded flag cleared and a sync log entry. The invert method then does the same in reverse for
 * visits planned on the destination day, so the two days swap. The catalog methods either build
 * fixed lists or filter the "ESMX" user catalogs by role and sort them.
 */
using DrameVik.Models;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DrameVik.Repositories
{
    public partial class RealmEventRepository : RealmBaseRepository, IEventRepository
    {
        // Reagendar deja en pendiente la visita del Dia a la visita en la fecha de destino

        public bool SaveNewPlanDateReagendar(DateTime inicio, DateTime Destino)
        {
            // Stays false unless the commit below runs, so any exception inside the transaction
            // makes the method return false.
            var save = false;
            try
            {
                // All changes and log entries share one Realm write; if anything throws before
                // Commit, disposing the transaction discards them.
                using (var db = _realm.BeginWrite())
                {

                    DateTime Inicio = inicio.Date;
                    // Upper bound of the start day; together with Inicio the query matches visits
                    // planned from 00:00:00 to 23:59:59 on that date.
                    DateTime Inicio2 = Inicio.Date.Add(new TimeSpan(23, 59, 59));
                    DateTime Reprogramdinicio = new DateTime(1900, 1, 2);

                    // The ReprogramDate condition drops only visits whose ReprogramDate is exactly
                    // 1900-01-02 00:00:00; every other value, earlier or later, passes. ToList
                    // materializes the matches before the loop edits them.
                    var events = _realm.All<KEvent>().Where(d => d.PlannedDate >= Inicio && d.PlannedDate <= Inicio2
                                && (d.ReprogramDate < Reprogramdinicio || d.ReprogramDate > Reprogramdinicio)).ToList();

                    foreach (var SearchEvento in events)
                    {
                        // Only the dates are subtracted, so the time of day is kept: a visit
                        // planned at 10:00 with a destination three days later gets a
                        // ReprogramDate of 10:00 three days later, and a destination before the
                        // start gives a negative shift.
                        var Diffind = Destino.Date - inicio.Date;

                        // Reloads the visit by EventId; SingleOrDefault throws if two visits share
                        // the id, which here ends in a false result.
                        var Event = _realm.All<KEvent>().Where(d => d.EventId == SearchEvento.EventId).SingleOrDefault();

                        // Only visits in status "PEND" are moved; others in the range are left as
                        // they were.
                        if (Event != null && Event.Status == "PEND")
                        {
                            Event.ReprogramDate = Event.PlannedDate.Add(Diffind);

                            Event.LastUpdated = DateTime.Now.ToTimeOffset();
                            Event.ClientLastUpdated = DateTime.Now.ToTimeOffset();
                            Event.Uploaded = false;

                            // With the forced time zone, the local zone hour and a UTC copy of the
                            // new date are stored alongside it.
                            if (DrameVik.Global.Default.ForceTimeZone == true)
                            {
                                Event.TimeZoneHour = DrameVik.Global.Default.LocalZoneHour;
                                Event.UtcReprogramDate = Event.ReprogramDate.ToUniversalTime();
                            }
                            // With update set, the already stored object is written back instead
                            // of being added as a new one.
                            _realm.Add(Event, true);

                            var EntitySyncType = Constants.SYNC_VISITA_REAGENDADA;
                            // One reschedule sync log entry per moved visit, added in the same
                            // transaction so it commits or is discarded with the change.
                            var EntityLog = CreateEntityLog(EntitySyncType, Event.EventRegisterType, Event.EventId, null);
                            _realm.Add(EntityLog);
                        }

                    }

                    db.Commit();
                    // Set after the commit even when no visit matched, so true means the write
                    // succeeded, not that something moved.
                    save = true;
                }
            }
            catch (Exception e)
            {

            }

            return save;
        }

        // Invertir deja en pendiente la visita del Dia a la visita en la fecha de destino, y tambien todas las visitas de la fecha de destino a la fecha de inicio

        public bool SaveNewPlanInvertir(DateTime inicio, DateTime FechaDestino)
        {
            // Unlike the method above, true here means at least one visit was moved; a committed
            // write with no pending visits returns false.
            var save = false;
            try
            {

                // The destination day uses the same 00:00:00 to 23:59:59 window as the start day.
                DateTime Inicio = inicio.Date;
                DateTime Inicio2 = Inicio.Date.Add(new TimeSpan(23, 59, 59));
                DateTime Destino = FechaDestino.Date;
                DateTime Destino2 = Destino.Date.Add(new TimeSpan(23, 59, 59));
                DateTime Reprogramdinicio = new DateTime(1900, 1, 2);

                using (var db = _realm.BeginWrite())
                {

                    // Despite its name, this list holds the start day's visits, which are pushed
                    // to the destination.
                    var DestinoEvents= _realm.All<KEvent>().Where(d => d.PlannedDate >= Inicio && d.PlannedDate <= Inicio2
                                 && (d.ReprogramDate < Reprogramdinicio || d.ReprogramDate > Reprogramdinicio)).ToList();

                    foreach (var SearchEvento in DestinoEvents)
                    {
                        var Diffind = FechaDestino.Date - inicio.Date;

                        var Event = _realm.All<KEvent>().Where(d => d.EventId == SearchEvento.EventId).SingleOrDefault();

                        if (Event != null && Event.Status == "PEND")
                        {
                            Event.ReprogramDate = Event.PlannedDate.Add(Diffind);

                            Event.LastUpdated = DateTime.Now.ToTimeOffset();
                            Event.ClientLastUpdated = DateTime.Now.ToTimeOffset();
                            Event.Uploaded = false;

                            if (DrameVik.Global.Default.ForceTimeZone == true)
                            {
                                Event.TimeZoneHour = DrameVik.Global.Default.LocalZoneHour;
                                Event.UtcReprogramDate = Event.ReprogramDate.ToUniversalTime();
                            }
                            _realm.Add(Event, true);

                            var EntitySyncType = Constants.SYNC_VISITA_REAGENDADA;
                            var EntityLog = CreateEntityLog(EntitySyncType, Event.EventRegisterType, Event.EventId, null);
                            _realm.Add(EntityLog);

                            save = true;
                        }

                    }
                    // Filters on PlannedDate, which the first loop leaves unchanged, so visits
                    // just moved to the destination are not picked up again; if both dates are the
                    // same day, the same visits are selected again and shifted by zero.
                    var dia = _realm.All<KEvent>().Where(d => d.PlannedDate >= Destino && d.PlannedDate <= Destino2
                                 && (d.ReprogramDate < Reprogramdinicio || d.ReprogramDate > Reprogramdinicio)).ToList();

                    foreach (var SearchEvento in dia)
                    {
                        // Opposite sign of the first shift, for example minus three days when the
                        // destination is three days after the start.
                        var Diffind = inicio.Date - FechaDestino.Date;

                        var Event = _realm.All<KEvent>().Where(d => d.EventId == SearchEvento.EventId).SingleOrDefault();

                        if (Event != null && Event.Status == "PEND")
                        {
                            Event.ReprogramDate = Event.PlannedDate.Add(Diffind);

                            Event.LastUpdated = DateTime.Now.ToTimeOffset();
                            Event.ClientLastUpdated = DateTime.Now.ToTimeOffset();
                            Event.Uploaded = false;

                            if (DrameVik.Global.Default.ForceTimeZone == true)
                            {
                                Event.TimeZoneHour = DrameVik.Global.Default.LocalZoneHour;
                                Event.UtcReprogramDate = Event.ReprogramDate.ToUniversalTime();
                            }
                            _realm.Add(Event, true);

                            var EntitySyncType = Constants.SYNC_VISITA_REAGENDADA;
                            var EntityLog = CreateEntityLog(EntitySyncType, Event.EventRegisterType, Event.EventId, null);
                            _realm.Add(EntityLog);
                            save = true;
                        }

                    }

                    // Only reached when both loops finish, so the swap is stored as a whole or not
                    // at all.
                    db.Commit();
                }
            }
            catch (Exception e)
            {
                // Rethrown so that the caller tracks it and reports false, even when save was
                // already set for a visit that the rolled-back write did not move.
                throw;
            }

            return save;
        }

        /// <summary>
        /// Builds a new Yes/No list with Spanish descriptions on each call.
        /// </summary>
        public List<UserCatalogInfo> GetContactEventCatalog()
        {
            var list = new List<UserCatalogInfo>()
            {
                    new UserCatalogInfo { Code = "Yes", Description= "Si" },
                    new UserCatalogInfo { Code = "No", Description= "No" }
            };

            return list;
        }

        public List<UserCatalogInfo> GetCategoryCatalog(string CustomerType)
        {

            // Keeps "current_category" entries for the given customer type plus those marked
            // "ALL", ordered by SortOrder.
            return GetUserCatalogs("ESMX")
                .Where(s => s.CatalogRole == "current_category" && ( s.CustomerType == CustomerType || s.CustomerType == "ALL")) 
                .OrderBy(d => d.SortOrder)
                .ToList();
        }


        /// <summary>
        /// Offers the same yes/no choice as the contact catalog, but coded "1" and "0".
        /// </summary>
        public List<UserCatalogInfo> GetRxCatalog()
        {
            var list = new List<UserCatalogInfo>()
            {
                    new UserCatalogInfo { Code = "1", Description= "Si" },
                    new UserCatalogInfo { Code = "0", Description= "No" }
            };

            return list;
        }

        /// <summary>
        /// A fixed address-type list in which code and description are the same text.
        /// </summary>
        public List<UserCatalogInfo> GetAddressTypeCatalog()
        {
            var list = new List<UserCatalogInfo>()
            {
                    new UserCatalogInfo { Code = "Ciudad", Description= "Ciudad" },
                    new UserCatalogInfo { Code = "Colonia", Description= "Colonia" },
                    new UserCatalogInfo { Code = "Estado", Description= "Estado" }
            };

            return list;
        }

        public List<UserCatalogInfo> GetAllSpecialtiesCatalog()
        {
            // Every "customer_audiences" entry from the "ESMX" catalogs, with no customer-type
            // filter, sorted by SortOrder.
            return GetUserCatalogs("ESMX")
                .Where(s => s.CatalogRole == "customer_audiences")
                .OrderBy(d => d.SortOrder)
                .ToList();
        }

        public List<UserCatalogInfo> GetAllMarketingCatalog()
        {
            // Same pattern for the "cust_mark_value" role.
            return GetUserCatalogs("ESMX")
                .Where(s => s.CatalogRole == "cust_mark_value")
                .OrderBy(d => d.SortOrder)
                .ToList();
        }

    }
}
