/*
 * Reads and writes event data held in a Realm database: catalog lookups, clarification notes,
 * check-in coordinates, related customers and companions, visit numbers and event dates. Catalog
 * reads all go through GetUserCatalogs("ESMX") and are filtered in memory by role, and in most
 * cases by customer type and the session's sales force. Each write method opens one Realm write
 * transaction, adds a KEntitySyncLog row where it records a change, and commits only when its own
 * condition holds. Session values from Global.Default (sales force, territory, local zone hour,
 * local zone, ForceTimeZone) steer filtering and date conversion. The date helpers treat any value
 * not later than 1900-01-02 as unset.
 */
using DrameVik.Models;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;


namespace DrameVik.Repositories
{
    public partial class RealmEventRepository : RealmBaseRepository, IEventRepository
    {
        

        /// <summary>
        /// Keeps image-type entries whose customer type equals the argument or is "ALL" and whose
        /// sales force matches the session, ordered by SortOrder; an "ALL" entry is returned for
        /// every customer type.
        /// </summary>
        public List<UserCatalogInfo> GetEventImageTypeCatalog(string CustomerType)
        {
            return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_image_type" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).OrderBy(d => d.SortOrder).ToList();
        }

        public List<UserCatalogInfo> GetNoteAclTypeColletion(string CustomerType)
        {
            // Same filtering as the image-type catalog, applied to the note clarification type
            // role.
            return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_note_clarification_type" && (s.CustomerType == CustomerType || s.CustomerType == "ALL") && s.SalesForceId == Global.Default.Sesion.SalesForceId).OrderBy(d => d.SortOrder).ToList();
        }

        public List<UserCatalogInfo> GetNoteAclSubTypeColletion(string type, string CustomerType)
        {
            // Subtypes point to their parent type through Extra, so the type argument must be the
            // parent entry's Code; an unknown code yields an empty list.
            return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_note_clarification_subtype" && s.Extra == type && (s.CustomerType == CustomerType || s.CustomerType == "ALL") && s.SalesForceId == Global.Default.Sesion.SalesForceId).OrderBy(d => d.SortOrder).ToList();
        }


        /// <summary>
        /// Builds view models for an event's notes that have no Deleted stamp, so soft-deleted
        /// notes are left out. Descriptions come from catalogs filtered only by role, not by sales
        /// force or customer type.
        /// </summary>
        public List<EventNoteClarificationModel> GetAclarationNotes(string EventId, string CustomerType)
        {
            var items = new List<EventNoteClarificationModel>();

            var acl = _realm.All<KEventNoteClarification>().Where(s => s.EventId == EventId && s.Deleted == null).ToList();

            if (acl!= null)
            {

                // Both catalogs are loaded once before the loop rather than queried once per note.
                var tipos = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_note_clarification_type").ToList();
                var subtipos = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_note_clarification_subtype").ToList();

                foreach (var item in acl)
                {
                    
                    // SingleOrDefault throws if two type entries share the note's Code; when none
                    // matches, tp is null and the type description becomes empty.
                    var tp = tipos != null ? tipos.Where(s => item.NoteType == s.Code).SingleOrDefault() : new UserCatalogInfo();
                    // A subtype must match both its own code and its parent's code through Extra,
                    // so an unresolved type also leaves the subtype description empty.
                    var stp = subtipos != null ? subtipos.Where(s => item.NoteSubtype == s.Code && tp != null && s.Extra == tp.Code).SingleOrDefault() : new UserCatalogInfo();
                    var ime = new EventNoteClarificationModel
                    {
                        ID = item.EventNoteClarificationId,
                        EventId = item.EventId,
                        Note = item.Note,
                        TypeDescription = tp != null ? tp.Description : string.Empty,
                        SubTypeDescription = stp != null ? stp.Description : string.Empty,
                        Type = item.NoteType,
                        SubType = item.NoteSubtype,
                    };
                    // Copies the combined type and subtype description that the model builds from
                    // the two descriptions set above.
                    ime.TDescription = ime.TypeSubTypeDescription;
                    items.Add(ime);
                }
            }
            return items;
        }

        /// <summary>
        /// Applies each note's pending change inside one write transaction. The flags are checked
        /// in the order new, edited, deleted, so a note flagged both new and deleted is only
        /// inserted. Every applied change is listed by id and object in the returned entry and gets
        /// its own sync log row.
        /// </summary>
        public EventNoteClarificationEntry SaveNoteClarification(string EventId, List<EventNoteClarificationModel> NoteCollection)
        {
            // One timestamp is shared by every note in the batch, so all changes saved together
            // carry the same update time.
            DateTime updatedAt = DateTime.Now;
            var territoryCode = Global.Default.Sesion.TerritoryID;
            var modifs = new EventNoteClarificationEntry();
            using (var trans = _realm.BeginWrite())
            {
                // Set as soon as a flag matches, even when an edited or deleted note is not found
                // afterwards; the transaction is then committed with no change to that note.
                bool _HayRegistrosEditados = false;
                var logType = Constants.SYNC_NOTA_VISITA_ADICIONAL;
                foreach (EventNoteClarificationModel itemNote in NoteCollection)
                {
                    if (itemNote.IsNewAssigned)
                    {
                        _HayRegistrosEditados = true;
                        // A fresh GUID is the key, and Uploaded false marks the note as pending
                        // for sync.
                        var _new = new KEventNoteClarification()
                        {
                            EventNoteClarificationId = Guid.NewGuid().ToString(),
                            EventId = EventId,
                            NoteType = itemNote.Type,
                            NoteSubtype = itemNote.SubType,
                            Note = itemNote.Note,
                            ClientLastUpdated = updatedAt.ToTimeOffset(),
                            LastUpdated = updatedAt.ToTimeOffset(),
                            Uploaded = false
                        };

                        // update: false makes this a plain insert; in Realm, adding an object
                        // whose key already exists throws instead of overwriting it.
                        _realm.Add<KEventNoteClarification>(_new, update: false);
                        modifs.IdModif.Add(_new.EventNoteClarificationId);
                        modifs.EventNoteClarificationInfo.Add(_new);

                        // Every saved change, whether insert, edit or delete, logs the same sync
                        // type with the note's id.
                        KEntitySyncLog updTableLog = CreateEntityLog(logType, "", _new.EventNoteClarificationId.ToString());

                        _realm.Add<KEntitySyncLog>(updTableLog, update: false);

                    }
                    else if (itemNote.IsEdited)
                    {
                        _HayRegistrosEditados = true;
                        //editar .
                        var obj = _realm.All<KEventNoteClarification>().Where(w => w.EventNoteClarificationId == itemNote.ID).SingleOrDefault();

                        // An edit for an id that is not stored is skipped, so it appears neither
                        // in the returned entry nor in the log.
                        if (obj != null)
                        {

                            obj.NoteType = itemNote.Type;
                            obj.NoteSubtype = itemNote.SubType;
                            obj.Note = itemNote.Note;
                            obj.ClientLastUpdated = updatedAt.ToTimeOffset();
                            obj.LastUpdated = updatedAt.ToTimeOffset();
                            obj.Uploaded = false;

                            // The object is already managed by the realm, so its field changes are
                            // stored anyway; update: true keeps this re-add from throwing.
                            _realm.Add<KEventNoteClarification>(obj, update: true);

                            modifs.IdModif.Add(obj.EventNoteClarificationId);
                            modifs.EventNoteClarificationInfo.Add(obj);

                            KEntitySyncLog updTableLog = CreateEntityLog(logType, "", obj.EventNoteClarificationId.ToString());

                            _realm.Add<KEntitySyncLog>(updTableLog, update: false);

                        }

                    }
                    else if (itemNote.Deleted)
                    {
                        _HayRegistrosEditados = true;
                        //eliminar .
                        var obj = _realm.All<KEventNoteClarification>().Where(w => w.EventNoteClarificationId == itemNote.ID).SingleOrDefault();

                        // Deletion is soft: the contents are blanked, EventId is cleared so the
                        // note leaves the event, and Deleted is stamped. Uploaded false lets the
                        // deletion go out with the next sync.
                        if (obj != null)
                        {

                            obj.NoteType = "";
                            obj.NoteSubtype = "";
                            obj.Note = "eliminado---";
                            obj.EventId = null;
                            obj.ClientLastUpdated = updatedAt.ToTimeOffset();
                            obj.LastUpdated = updatedAt.ToTimeOffset();
                            obj.Uploaded = false;
                            obj.Deleted = updatedAt.ToTimeOffset();

                            _realm.Add<KEventNoteClarification>(obj, update: true);

                            modifs.IdModif.Add(obj.EventNoteClarificationId);
                            modifs.EventNoteClarificationInfo.Add(obj);

                            KEntitySyncLog updTableLog = CreateEntityLog(logType, "", obj.EventNoteClarificationId.ToString());

                            _realm.Add<KEntitySyncLog>(updTableLog, update: false);
                        }
                    }
                }
                // When no note carried a flag, the transaction is disposed without a commit, which
                // discards it.
                if (_HayRegistrosEditados)
                {
                    trans.Commit();
                }
            }
            return modifs;
        }

        /// <summary>
        /// Stores check-in coordinates only while the event has none. Latitude and longitude are
        /// checked one by one, so a later call can fill in whichever is still missing. The method
        /// returns true in every case, including when the event is missing or nothing changed.
        /// </summary>
        public bool SaveCheckInOut(string EventId, EventCheckInOutModel checkinout)
        {

            using (var trans = _realm.BeginWrite())
            {
                bool registreEditado = false;
                DateTime updatedAt = DateTime.Now;
                var territoryCode = Global.Default.Sesion.TerritoryID;
                var eventRealm = _realm.All<KEvent>().Where(s => s.EventId == EventId).SingleOrDefault();
                if (eventRealm != null)
                {
                    // The register time is changed in the transaction but is kept only if a
                    // coordinate is also written, because the commit below depends on that.
                    eventRealm.RegisterDatetime = updatedAt.ToTimeOffset();

                    if (checkinout.InLatitude.HasValue)
                    {
                        // An existing value is never overwritten: with a stored latitude of 19.4,
                        // an incoming 20.0 is ignored and leaves the flag false.
                        if (!eventRealm.GeoLatituteIn.HasValue)
                        {
                            eventRealm.GeoLatituteIn = checkinout.InLatitude.Value;
                            registreEditado = true;
                        }
                    }

                    if (checkinout.InLongitude.HasValue)
                    {
                        if (!eventRealm.GeoLongitudeIn.HasValue)
                        {
                            eventRealm.GeoLongitudeIn = checkinout.InLongitude.Value;
                            registreEditado = true;
                        }
                    }

                    if (registreEditado)
                    {
                        //actualizar evento.
                        _realm.Add<KEvent>(eventRealm, update: true);


                        trans.Commit();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns null when the event id is not found; SingleOrDefault throws if more than one
        /// event has the id.
        /// </summary>
        public DateTime? GetStarRegisterDate(string EventId)
        {
            var eventRealm = _realm.All<KEvent>().Where(s => s.EventId == EventId).SingleOrDefault();
            if (eventRealm != null)
            {
                return eventRealm.RegisterDatetime.ToSafeDateTime4();
            }


            return null;
        }

        /// <summary>
        /// Lists the event's related customers, skipping rows whose RelationId is null or empty;
        /// every result is marked Checked.
        /// </summary>
        public List<CustomerRelationshipMultiple> GetEventMultiple(string EventId)
        {
            var eventMultiple = _realm.All<KEventMultiple>().Where(s => s.EventId == EventId && s.RelationId != null && s.RelationId != "").ToList();
            var data = new List<CustomerRelationshipMultiple>();
            foreach (var item in eventMultiple)
            {
                var cust = _realm.All<KCustomer>().Where(c => c.CustomerId == item.RelationId).SingleOrDefault();
                var CustVM = new CustomerModel();
                var relatName = "";
                // A relation whose customer is not stored is still returned, with an empty
                // description.
                if (cust != null)
                {
                CustVM.Name1 = cust.Name1;
                CustVM.Name2 = cust.Name2;
                CustVM.Name3 = cust.Name3;
                CustVM.Name4 = cust.Name4;
                CustVM.CustomerType = cust.CustomerType;

                // The model fills only names and type, so IsAPerson picks which of its name
                // formats becomes the description.
                if (CustVM.IsAPerson)
                {
                    relatName = CustVM.NameDescription2;
                }
                else
                {
                    relatName = CustVM.NameDescription4;
                }
                }

                var cr = new CustomerRelationshipMultiple
                {
                    ID = item.EventMultipleId,
                    RelationId = item.RelationId,
                    Description = relatName,
                    Checked = true,
                    MultipleType = item.MultipleType
                };
                data.Add(cr);
            }

            return data;
        }

        /// <summary>
        /// Lists companions recorded for the event and takes their descriptions from the companion
        /// catalog for the customer's type; a customer that is not found passes a null type.
        /// </summary>
        public List<EventAccompaniedMultipleModel> GetEventAccompaniedMultiples(string EventId, string CustEvent)
        {
            var ListaAcompanated = _realm.All<KEventAccompaniedBy>().Where(s => s.EventId == EventId && s.AccompaniedByValue != null).ToList(); //lo de accmpained by.
            var listaAcompanatedMultiple = new List<EventAccompaniedMultipleModel>();
            var eventInfo = _realm.All<KEvent>().Where(s => s.EventId == EventId).SingleOrDefault();
            var customer = _realm.All<KCustomer>().Where(s => s.CustomerId == CustEvent).SingleOrDefault();

            var catalogs = GetEventAccompaniedByCatalog(customer != null ? customer.CustomerType : null);

            foreach (var item in ListaAcompanated)
            {
                string _Acom = "";
                // Take(1) before SingleOrDefault picks the first of any duplicate codes rather
                // than throwing; a code missing from the catalog gives an empty description.
                var descripcion = catalogs.Where(s => s.Code == item.AccompaniedByValue).Take(1).SingleOrDefault();
                if (descripcion != null)
                {
                    _Acom = descripcion.Description;
                }
                EventAccompaniedMultipleModel itemCustRelM = new EventAccompaniedMultipleModel
                {
                    Checked = true,
                    Code = item.AccompaniedByValue,
                    EventId = item.EventId,
                    ID = item.EventAccompaniedById,
                    Description = _Acom
                };

                listaAcompanatedMultiple.Add(itemCustRelM);
            }

            return listaAcompanatedMultiple;
        }

        /// <summary>
        /// Returns the plan's visit number, or null when the event has no plan; more than one plan
        /// for the event makes SingleOrDefault throw.
        /// </summary>
        public int? GetEventNumVisit(string EventId)
        {
            var ev_plan = _realm.All<KEventPlan>().Where(w => w.EventId == EventId).SingleOrDefault();
            if (ev_plan != null)
            {
                return ev_plan.NumVisit;
            }
            return null;
        }

        private void SetProgramDate(KEvent eventInfo, EventModel ev)
        {
            // The reprogrammed date wins only when it is later than 1900-01-02. A default
            // reprogram date such as 0001-01-01 falls back to the planned date. "VAP" and "EXPR"
            // events use the raw LocalDateTime instead of ToSafeDateTime2.
            ev.ProgramDate = eventInfo.EventType != "VAP" && eventInfo.EventType != "EXPR"
                            ? eventInfo.ReprogramDate.ToSafeDateTime2() > new DateTime(1900, 1, 2) ? eventInfo.ReprogramDate.ToSafeDateTime2() : eventInfo.PlannedDate.ToSafeDateTime2()
                            : eventInfo.ReprogramDate.LocalDateTime > new DateTime(1900, 1, 2) ? eventInfo.ReprogramDate.LocalDateTime : eventInfo.PlannedDate.LocalDateTime;
        }

        private void SetProgramDateUtc(KEvent eventInfo, EventModel ev)
        {
            TimeZoneInfo tInfo = null;

            // The event's own offset is applied only when it has a zone hour that differs from the
            // session's; otherwise the UTC value is converted with a null zone.
            if (eventInfo.TimeZoneHour.HasValue && eventInfo.TimeZoneHour != Global.Default.LocalZoneHour)
            {
                // The test is negated, so a null or unset UtcReprogramDate makes the lifted
                // comparison false and chooses the planned date.
                ev.ProgramDate = (!(eventInfo.UtcReprogramDate > new DateTime(1900, 1, 2)) ? eventInfo.UtcPlannedDate.ToSafeDateTimeCalculatingByOffset(eventInfo.TimeZoneHour.Value) : eventInfo.UtcReprogramDate.ToSafeDateTimeCalculatingByOffset(eventInfo.TimeZoneHour.Value));
            }
            else
                ev.ProgramDate = (eventInfo.UtcReprogramDate > new DateTime(1900, 1, 2) ? eventInfo.UtcReprogramDate.ToSafeDateTimeFromUtc(tInfo) : eventInfo.UtcPlannedDate.ToSafeDateTimeFromUtc(tInfo));

        }


        /// <summary>
        /// Uses the event's offset only when its zone hour is set and differs from the session's;
        /// in every branch a missing UTC register time falls back to the stored RegisterDatetime.
        /// </summary>
        private void SetRegisterDateUtc(KEvent eventInfo, EventModel ev)
        {
            if (eventInfo.TimeZoneHour.HasValue)
            {
                if (eventInfo.TimeZoneHour.Value != Global.Default.LocalZoneHour)
                {
                    if (eventInfo.UtcRegisterDatetime.HasValue)
                        ev.RegisterDate = eventInfo.UtcRegisterDatetime.ToSafeDateTimeCalculatingByOffset(eventInfo.TimeZoneHour.Value).Value;
                    else
                        ev.RegisterDate = eventInfo.RegisterDatetime.ToSafeDateTime4();
                }
                else
                {
                    if (eventInfo.UtcRegisterDatetime.HasValue)
                        ev.RegisterDate = eventInfo.UtcRegisterDatetime.Value.ToSafeDateTimeFromUtc(null);
                    else
                        ev.RegisterDate = eventInfo.RegisterDatetime.ToSafeDateTime4();
                }
            }
            else
            {
                if (eventInfo.UtcRegisterDatetime.HasValue)
                    ev.RegisterDate = eventInfo.UtcRegisterDatetime.Value.ToSafeDateTimeFromUtc(null);
                else
                    ev.RegisterDate = eventInfo.RegisterDatetime.ToSafeDateTime4();
            }

        }

        /// <summary>
        /// Fills or clears the UTC copies of the planned, reprogrammed and register dates, but only
        /// for events with no TimeZoneHour. An empty EventId applies the change to every such
        /// event. The transaction is committed even when no event matches.
        /// </summary>
        public void RefreshEventDates(string EventId = "", bool Reset = false)
        {
            using (var trans = _realm.BeginWrite())
            {
                TimeZoneInfo tInfo = TimeZoneInfo.FindSystemTimeZoneById("America/Mexico_City");

                if (!Reset)
                {
                    IQueryable<KEvent> events;

                    if (EventId == "")
                    {
                        events = _realm.All<KEvent>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        events = _realm.All<KEvent>().Where(s => s.EventId == EventId && s.TimeZoneHour == null);
                    }

                    foreach (var eventInfo in events)
                    {
                        var tmp = TimeZoneInfo.ConvertTime(eventInfo.PlannedDate, tInfo);

                        // The stored value is read as device local time and shifted to UTC; on a
                        // device at UTC-6, 10:00 becomes 16:00.
                        DateTime UtcTime = TimeZoneInfo.ConvertTime(eventInfo.PlannedDate.ToSafeDateTime3(), TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        eventInfo.UtcPlannedDate = UtcTime;

                        UtcTime = TimeZoneInfo.ConvertTime(eventInfo.ReprogramDate.ToSafeDateTime3(), TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        eventInfo.UtcReprogramDate = UtcTime;

                        UtcTime = TimeZoneInfo.ConvertTime(eventInfo.RegisterDatetime.ToSafeDateTime3(), TimeZoneInfo.Local, TimeZoneInfo.Utc);
                        eventInfo.UtcRegisterDatetime = UtcTime;


                        // The event is already managed, so this upsert only confirms the changes
                        // made inside the transaction.
                        _realm.Add(eventInfo, true);
                    }
                }
                else
                {
                    IQueryable<KEvent> events;

                    if (EventId == "")
                    {
                        events = _realm.All<KEvent>().Where(s => s.TimeZoneHour == null);
                    }
                    else
                    {
                        events = _realm.All<KEvent>().Where(s => s.EventId == EventId && s.TimeZoneHour == null);
                    }
                    foreach (var eventInfo in events)
                    {
                        // A reset nulls all three UTC copies, so the date helpers above fall back
                        // to planned dates and to RegisterDatetime.
                        eventInfo.UtcPlannedDate = null;
                        eventInfo.UtcRegisterDatetime = null;
                        eventInfo.UtcReprogramDate = null;
                        _realm.Add(eventInfo, true);
                    }
                }

                trans.Commit();

            }
        }


        /// <summary>
        /// Returns null for null input. Otherwise it gives device local time, or, when
        /// ForceTimeZone is set, the wall-clock time in the session's LocalZone with the offset
        /// dropped.
        /// </summary>
        private static DateTime? ToSafeDateTimeFromUtc(DateTimeOffset? value)
        {
            if (value.HasValue)
            {
                if (!Global.Default.ForceTimeZone)
                {
                    return value.Value.LocalDateTime;
                }
                else
                {
                    var _ClientValue = TimeZoneInfo.ConvertTime(value.Value, Global.Default.LocalZone);

                    return _ClientValue.DateTime;
                }
            }
            return null;
        }
    }
}
