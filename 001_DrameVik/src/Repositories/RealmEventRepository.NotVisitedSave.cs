/*
 * Records visits that did not take place, and reads the promotional plan and reason catalogs those
 * visits use. GetEventPlanSample and GetEventPlanMaterial share one system rule that decides
 * whether plan definitions are looked up per visit number or only by their general, visit-less
 * rows. SaveEvent writes the event, an optional event log and a sync log entry in a single Realm
 * write transaction on the shared _realm. SaveEventStatus later opens its own Realm instance from
 * config and stamps an event and its child records as uploaded.
 */
using DrameVik.Models;
using static DrameVik.Global;
using Newtonsoft.Json;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DrameVik.Repositories
{
    public partial class RealmEventRepository : RealmBaseRepository, IEventRepository
    {
        /// <summary>
        /// Builds the sample lines of a plan for one customer type, specialty, cycle and product
        /// type. The same system rule is read here and in GetEventPlanMaterial, so the two always
        /// switch modes together.
        /// </summary>
        public List<EventSampleModel> GetEventPlanSample(string CustomerType, string PromotionalSpecialty, int CycleId, string ProductType = "SAMP", int? NumEvent = null)
        {
            BRuleModel rule = GetSystemRuleById("53d72b8c-66e7-49be-958d-e6659790dceb", false, CustomerType);
            // A missing rule counts as 0. Any nonzero value turns on per-visit definitions, not
            // only 1.
            int enableDefPlan = rule == null ? 0 : rule.Value;
            List<EventSampleModel> listPlan = new List<EventSampleModel>();
            List<KPromotionalPlanDefinition> listDef = null;
            if (enableDefPlan == 0)
            {
                // With the rule off, only definitions whose NumVisit is null match, and NumEvent
                // is ignored even when given.
                listDef = _realm.All<KPromotionalPlanDefinition>().Where(s => s.CycleId == CycleId && s.CustomerType == CustomerType && s.PromotionSpecialty == PromotionalSpecialty && s.NumVisit == null && s.ProductType == ProductType).ToList();
            }
            else
            {
                // With the rule on and no visit number passed, the first visit is assumed. For
                // example, rule value 1 and NumEvent null select the rows with NumVisit 1.
                if (NumEvent == null) NumEvent = 1;
                listDef = _realm.All<KPromotionalPlanDefinition>().Where(s => s.CycleId == CycleId && s.CustomerType == CustomerType && s.PromotionSpecialty == PromotionalSpecialty && s.NumVisit ==  NumEvent && s.ProductType == ProductType).ToList();
            }
            // When no definition matches, the empty list is returned rather than null.
            if (listDef != null && listDef.Count > 0)
            {
                // All products are loaded into memory and inner-joined to the definitions on
                // ProductId. A definition whose product is not stored yields no line, and a
                // product id shared by several products yields one line per product. Lines come
                // out in the definitions' Sequence order.
                foreach (var item in _realm.All<KProduct>().ToList().Join(listDef, p => p.ProductId, ep => ep.ProductId, (p, ep) => new { p, ep }).OrderBy(a => a.ep.Sequence).Select(a => new { a.p, a.ep }))
                {
                    // Quantity comes from the plan definition, while the name comes from the
                    // product. EventId stays empty.
                    listPlan.Add(new EventSampleModel
                    {
                        EventId = string.Empty,
                        ProductId = item.p.ProductId,
                        ProductName = item.p.ProductName,
                        Quantity = item.ep.Quantity
                    });
                }
            }

            return listPlan;
        }

        /// <summary>
        /// Works the same way as GetEventPlanSample, with product type "MATE" by default, and
        /// returns material lines instead of sample lines.
        /// </summary>
        public List<EventMaterialModel> GetEventPlanMaterial(string CustomerType, string PromotionalSpecialty, int CycleId, string ProductType = "MATE", int? NumEvent = null)
        {
            BRuleModel rule = GetSystemRuleById("53d72b8c-66e7-49be-958d-e6659790dceb", false, CustomerType);
            int enableDefPlan = rule == null ? 0 : rule.Value;
            List<EventMaterialModel> listPlan = new List<EventMaterialModel>();
            List<KPromotionalPlanDefinition> listDef = null;
            if (enableDefPlan == 0)
            {
                listDef = _realm.All<KPromotionalPlanDefinition>().Where(s => s.CycleId == CycleId && s.CustomerType == CustomerType && s.PromotionSpecialty == PromotionalSpecialty && s.NumVisit == null && s.ProductType == ProductType).ToList();
            }
            else
            {
                if (NumEvent == null) NumEvent = 1;
                listDef = _realm.All<KPromotionalPlanDefinition>().Where(s => s.CycleId == CycleId && s.CustomerType == CustomerType && s.PromotionSpecialty == PromotionalSpecialty && s.NumVisit == NumEvent && s.ProductType == ProductType).ToList();
            }
            if (listDef != null && listDef.Count > 0)
            {
                foreach (var item in _realm.All<KProduct>().ToList().Join(listDef, p => p.ProductId, ep => ep.ProductId, (p, ep) => new { p, ep }).OrderBy(a => a.ep.Sequence).Select(a => new { a.p, a.ep }))
                {
                    listPlan.Add(new EventMaterialModel
                    {
                        EventId = string.Empty,
                        ProductId = item.p.ProductId,
                        ProductName = item.p.ProductName,
                        Quantity = item.ep.Quantity
                    });
                }
            }

            return listPlan;
        }

        /// <summary>
        /// Returns the reasons a visit can be recorded as not done, sorted by SortOrder. A reason
        /// qualifies when it matches the customer type or is marked "ALL", and when it belongs to
        /// the session's sales force or has no sales force at all.
        /// </summary>
        public List<UserCatalogInfo> GetAllEventReasonCatalog(string CustomerType)
        {
            return GetUserCatalogs("ESMX")
                .Where(s => s.CatalogRole == "event_not_register_reason"
                     && (s.CustomerType == CustomerType || s.CustomerType == "ALL")
                     && (s.SalesForceId == DrameVik.Global.Default.Sesion.SalesForceId
                      || s.SalesForceId == null)
                        ).OrderBy(d => d.SortOrder).ToList();
        }

        /// <summary>
        /// Stores a visit as not visited ("NVIS"), creating the event if it is not found. It always
        /// returns true, because a failure surfaces as an exception. If anything throws before
        /// Commit, disposing the uncommitted transaction discards every write made in it, including
        /// the logs.
        /// </summary>
        public bool SaveEvent(EventModel EventEntity, string LogId, EventLogModel log = null)
        {
            bool res = false;
            using (var transaction = _realm.BeginWrite())
            {
                KEvent kevent = null;
                string EventId = string.Empty;
                DateTime currentDatetime = DateTime.Now;
                String entity_id =  "";

                if (EventEntity.EventRegisterType == EventRegisterType.Planned)
                {
                    // Planned visits are looked up by the caller's ID as given. SingleOrDefault
                    // returns null when none match and throws if more than one does.
                    kevent = _realm.All<KEvent>().Where(d => d.EventId == EventEntity.ID).SingleOrDefault();
                    EventId = EventEntity.ID;
                    // The event type code depends on the register type: "VP" for planned, "EXPR"
                    // for express, and "VAP" for all others.
                    entity_id = "VP";
                }
                else
                {
                    // A VAP or Express visit already stored (one scheduled with Agendar) is found by
                    // its id; one with no id gets a new one.
                    EventId = string.IsNullOrEmpty(EventEntity.ID) ? Guid.NewGuid().ToString() : EventEntity.ID;
                    kevent = _realm.All<KEvent>().Where(d => d.EventId == EventId).SingleOrDefault();
                    entity_id = EventEntity.EventRegisterType == EventRegisterType.Express ? "EXPR" : "VAP";
                }

                // Creation fields such as CanRegister, PlannedDate and ReprogramDate are set only
                // on a new row. An existing event keeps the values it already has.
                if (kevent == null)
                {
                    // Not stored yet: a new row for the visit's customer, as SaveEvent in
                    // RealmEventRepository.FinishedVisitSave.cs builds one. The caller uploads it
                    // by EventEntity.ID.
                    kevent = new KEvent { EventId = EventId };
                    kevent.CustomerId = EventEntity.CustomerID;
                    kevent.AddressId = EventEntity.AddressId;
                    kevent.CanRegister = "ALLW";
                    // PlannedDate is the register date's midnight plus RegisterTime. For example,
                    // a time of 09:30 gives 09:30 on that day.
                    kevent.PlannedDate = EventEntity.RegisterDate.Date.Add(EventEntity.RegisterTime);
                    kevent.ReprogramDate = new DateTime(1900, 1, 1);
                    // Writes the id back so that the caller sees a generated id.
                    EventEntity.ID = EventId;
                }

                // Everything below is set on both new and existing rows, overwriting what an
                // existing event held.
                DateTime datetemp = EventEntity.RegisterDate.Date;
                datetemp = datetemp.Add(EventEntity.RegisterTime);
                kevent.RegisterDatetime = datetemp.ToTimeOffset();
                kevent.HostRegisterDatetime = DateTime.Now.ToTimeOffset();
                kevent.MinutesDuration = EventEntity.MinutesDuration;
                kevent.EventType = entity_id;
                kevent.Status = "NVIS";
                kevent.NotRegisterReason = EventEntity.NotRegisterReason;
                kevent.NotRegisterComments = EventEntity.NotRegisterComment;
                kevent.EventRegisterType = EventEntity.ERegisterType;
                kevent.ContactIn = EventEntity.ContactIn;
                kevent.AccompaniedBy = EventEntity.AccompaniedBy;
                kevent.EventComments = EventEntity.Comments;
                kevent.EventObjectives = EventEntity.Objective;
                kevent.AccompaniedByManager = EventEntity.AccompaniedByManager;
                kevent.GeoLatitude = EventEntity.Latitude;
                kevent.GeoLongitud = EventEntity.Longitude;
                // Territory, both territory fields and employee come from the current session, not
                // from EventEntity.
                kevent.TerritoryId = DrameVik.Global.Default.Sesion.TerritoryID;
                kevent.TerritoryId2 = DrameVik.Global.Default.Sesion.TerritoryID;
                kevent.EmployeeId = DrameVik.Global.Default.Sesion.EmployeeID;
                kevent.LastUpdated = currentDatetime.ToTimeOffset();
                kevent.ClientLastUpdated = currentDatetime.ToTimeOffset();
                kevent.SignatureImage = EventEntity.Signature;
                // ShouldSync true with Uploaded null marks the row as pending upload.
                // SaveEventStatus later sets Uploaded to true.
                kevent.ShouldSync = true;
                kevent.Uploaded = null;
                kevent.EventComment2 = EventEntity.Comment2.ToCleanString();
                kevent.EventObjective2 = EventEntity.Objective2.ToCleanString();

                // Planned events are upserted by primary key. Other register types are added
                // without the update flag.
                if (EventEntity.EventRegisterType == EventRegisterType.Planned)
                {
                 _realm.Add(kevent, update: true);
                }
                else
                {
                 _realm.Add(kevent, update: false);
                }


                // The visit log is optional. Each call adds a new log row with a fresh id rather
                // than updating an earlier one.
                if (log != null)
                {
                    KEventLog eventLog = new KEventLog();
                    eventLog.EventLogId = Guid.NewGuid().ToString();
                    eventLog.TerritoryId = DrameVik.Global.Default.Sesion.TerritoryID;
                    eventLog.EmployeeId = DrameVik.Global.Default.Sesion.EmployeeID;
                    // Links the log to the event's id set above.
                    eventLog.EventId = EventId;
                    eventLog.StartDate = log.StartDate.ToTimeOffset();
                    eventLog.EndDate = log.EndDate.ToTimeOffset();
                    eventLog.StartGeoLatitude = log.StartGeoLatitude;
                    eventLog.StartGeoLongitude = log.StartGeoLongitude;
                    eventLog.EndGeoLatitude = log.EndGeoLatitude;
                    eventLog.EndGeoLongitude = log.EndGeoLongitude;
                    eventLog.LastUpdated = currentDatetime.ToTimeOffset();
                    eventLog.ClientLastUpdated = currentDatetime.ToTimeOffset();
                    eventLog.Uploaded = null;

                    _realm.Add<KEventLog>(eventLog, update: false);
                }                                 

                // The sync log entry takes its id from the caller's LogId, so the caller can refer
                // to this entry by the id it passed in.
                string sync_type = Constants.SYNC_REGISTRO_NO_VISITADO;                
                KEntitySyncLog entityLog = CreateEntityLog(sync_type, kevent.EventRegisterType, kevent.EventId);
                entityLog.EntityLogId = LogId;
                _realm.Add<KEntitySyncLog>(entityLog, update: false);
                // Commit makes the event, the optional event log and the sync entry visible
                // together.
                transaction.Commit();
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Reads a system rule with the same false flag that the plan methods pass. An omitted
        /// customer type is sent as an empty string.
        /// </summary>
        public BRuleModel GetRuleById(string Id, string customerType = "")
        {
            return GetSystemRuleById(Id, false, customerType);
        }

        /// <summary>
        /// Marks an event and its related records as uploaded, giving them all one shared
        /// timestamp. It uses a Realm instance opened from config instead of _realm.
        /// </summary>
        public bool SaveEventStatus(string EventId)
        {
            bool res = false;
            DateTime currentDatetime = DateTime.Now;
            Realm realm = Realm.GetInstance(config);
            using (var transaction = realm.BeginWrite())
            {
                 // Each child table is read by event id. Inventory matches on its event_id field.
                 var kevent = realm.All<KEvent>().Where(e => e.EventId == EventId).SingleOrDefault();
                 var eventProduct = realm.All<KEventProduct>().Where(e => e.EventId == EventId).ToList();
                 var eventSample = realm.All<KEventSample>().Where(e => e.EventId == EventId).ToList();
                 var eventMaterial = realm.All<KEventMaterial>().Where(e => e.EventId == EventId).ToList();
                 var eventNotes = realm.All<KEventNote>().Where(e => e.EventId == EventId).ToList();
                 var eventInventory = realm.All<KEventInventory>().Where(e => e.event_id == EventId).ToList();
                 var eventLog = realm.All<KEventLog>().Where(e => e.EventId == EventId).ToList();
                 var promoHelperLog = realm.All<KPromoHelperLog>().Where(e => e.EventId == EventId).ToList();
                 var eventImage = realm.All<KEventImages>().Where(e => e.EventId == EventId).ToList();

                // Only the timestamps and the Uploaded flag are touched here. The event's other
                // fields keep their stored values.
                kevent.LastUpdated = currentDatetime;
                kevent.ClientLastUpdated = currentDatetime;
                kevent.Uploaded = true;

                // The objects come from this realm's queries, so they are already managed and
                // their changes inside the write transaction are stored. Add with update true is
                // applied to each of them.
                foreach (var item in eventProduct)
                {
                    item.LastUpdated = currentDatetime;
                    item.ClientLastUpdated = currentDatetime;
                    item.Uploaded = true;
                    realm.Add(item, update: true);
                }

                foreach (var item in eventSample)
                {
                    item.LastUpdated = currentDatetime;
                    item.ClientLastUpdated = currentDatetime;
                    item.Uploaded = true;
                    realm.Add(item, update: true);
                }

                foreach (var item in eventMaterial)
                {
                    item.LastUpdated = currentDatetime;
                    item.ClientLastUpdated = currentDatetime;
                    item.Uploaded = true;
                    realm.Add(item, update: true);
                }

                foreach (var item in eventInventory)
                {
                    item.LastUpdated = currentDatetime;
                    item.ClientLastUpdated = currentDatetime;
                    item.Uploaded = true;
                    realm.Add(item, update: true);
                }

                foreach (var item in eventLog)
                {
                    item.LastUpdated = currentDatetime;
                    item.ClientLastUpdated = currentDatetime;
                    item.Uploaded = true;
                    realm.Add(item, update: true);
                }

                foreach (var item in promoHelperLog)
                {
                    item.LastUpdated = currentDatetime;
                    item.ClientLastUpdated = currentDatetime;
                    item.Uploaded = true;
                    realm.Add(item, update: true);
                }

                foreach (var item in eventImage)
                {
                    item.LastUpdated = currentDatetime;
                    item.ClientLastUpdated = currentDatetime;
                    item.Uploaded = true;
                    realm.Add(item, update: true);
                }


                // Notes are changed in place as managed objects, without a call to Add.
                foreach (var item in eventNotes)
                {
                    item.LastUpdated = currentDatetime;
                    item.ClientLastUpdated = currentDatetime;
                    item.Uploaded = true;
                }

                // All the flags are committed together, so either every record is marked as
                // uploaded or none is.
                transaction.Commit();

                res = true;
            }
            return res;
        }
    }
}
