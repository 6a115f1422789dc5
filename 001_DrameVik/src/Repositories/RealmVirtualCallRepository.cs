/*
 * Reads and writes the local Realm store for virtual visits: it lists the promotional material and
 * survey questions for the session's cycle, switches an event between visit kinds, tracks a
 * per-event status header, records a finished visit with all its child rows, and caches the
 * external call response as JSON. Each write method opens one Realm write transaction, upserts
 * records, appends a sync log entry built by CreateEntityLog, and commits once at the end. Rows it
 * touches are flagged with Uploaded = false and, on most entities, ShouldSync = true. Several
 * methods share Default.Sesion for cycle, territory and employee values.
 */
using DrameVik.Models;
using static DrameVik.Global;
using DrameVik.Services.Enum;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DrameVik.Repositories
{
    /// <summary>
    /// Repository for virtual-visit data, built on the shared Realm instance _realm from
    /// RealmBaseRepository; each write method commits its own transaction.
    /// </summary>
    public class RealmVirtualCallRepository : RealmBaseRepository, IVirtualCallRepository
    {
        public RealmVirtualCallRepository()
        {
        }

        #region Visita Virtual
        /// <summary>
        /// Builds the promotional items for a virtual visit, filtered by customer type, promotion
        /// specialty and the session's current cycle. Each item carries its product name.
        /// </summary>
        public List<VirtualCallPromotionalModel> GetPromotionalList(string customerType, string promoSpecialty, string type)
        {
            var list = new List<VirtualCallPromotionalModel>();
            // Loads every product into memory once, so each plan row below can look up its name
            // without another query.
            var products = _realm.All<KProduct>().ToList();

            List<KPromotionalVirtualCallPlan> data;

            // The type filter applies only when type has a value; null or empty returns plans of
            // every type for that specialty, cycle and customer type.
            if (!string.IsNullOrEmpty(type))
                data = _realm.All<KPromotionalVirtualCallPlan>().Where(s => s.PromotionSpecialty == promoSpecialty && s.CycleId == Default.Sesion.CycleID && s.Type == type && s.CustomerType == customerType).ToList();
            else
                data = _realm.All<KPromotionalVirtualCallPlan>().Where(s => s.PromotionSpecialty == promoSpecialty && s.CycleId == Default.Sesion.CycleID && s.CustomerType == customerType).ToList();

            foreach (var item in data)
            {
                var promotional = new VirtualCallPromotionalModel();
                promotional.ID = item.PromotionalVirtualCallPlanId;
                promotional.ProductId = item.ProductId;
                // Take(1) keeps only the first product with this id, so SingleOrDefault never
                // throws on duplicates and gives null when there is no match.
                var product = products.Where(a => a.ProductId == item.ProductId).Take(1).SingleOrDefault();
                // A plan whose product is missing from the store still appears, with "-----" as
                // its name instead of being dropped.
                promotional.ProductName = product != null ? product.ProductName : "-----";
                promotional.Sequence = item.Sequence;
                promotional.Notes = item.Notes;
                promotional.Url = item.Url;

                list.Add(promotional);
            }

            return list;
        }

        /// <summary>
        /// Changes the visit kind of event ID in one transaction and always logs the change for
        /// sync. The outcome depends on typeVis and on whether a KEventPlan exists for the event.
        /// Example: typeVis 1 with a plan gives EventType "VIRT"; typeVis 1 without a plan gives
        /// "VAP" with register type "VIRT". With typeVis 2, a plan gives "VP"; no plan gives "VAP"
        /// with an empty register type. Any typeVis other than 1, 2 or 3 leaves the event
        /// unchanged, but the log is still written and the method returns true.
        /// </summary>
        public bool ConvertVP(string ID, int typeVis = 1)
        {
            bool result = false;
            // All reads and writes below share this transaction. If an exception escapes before
            // Commit, disposing it discards every change, including the log entry.
            using (var transaction = _realm.BeginWrite())
            {
                // SingleOrDefault throws if more than one event has this id, and returns null if
                // none does.
                var vc = _realm.All<KEvent>().Where(d => d.EventId == ID).SingleOrDefault();
                var dateTime = DateTime.Now;

                if (typeVis == 1)
                {
                    // A plan row for the event decides the branch: with a plan, only EventType
                    // changes and EventRegisterType keeps its old value.
                    var Ep = _realm.All<KEventPlan>().Where(s => s.EventId == ID).SingleOrDefault();
                    if (Ep != null)
                    {
                        vc.EventType = "VIRT";
                    }
                    else
                    {
                        vc.EventType = "VAP";
                        vc.EventRegisterType = "VIRT";
                    }
                    // These three fields mark the event as changed locally and not yet sent.
                    vc.ShouldSync = true;
                    vc.ClientLastUpdated = dateTime.ToTimeOffset();
                    vc.Uploaded = false;

                    // With update set to true, Add writes over the stored event that has the same
                    // primary key instead of inserting a second one.
                    _realm.Add(vc, true);
                }
                else if (typeVis == 2)
                {
                    var Ep = _realm.All<KEventPlan>().Where(s => s.EventId == ID).SingleOrDefault();
                    if (Ep != null)
                    {
                        vc.EventType = "VP";
                    }
                    else
                    {
                        vc.EventType = "VAP";
                        vc.EventRegisterType = "";
                    }
                    vc.ShouldSync = true;
                    vc.ClientLastUpdated = dateTime.ToTimeOffset();
                    vc.Uploaded = false;

                    _realm.Add(vc, true);
                }
                else if (typeVis == 3)
                {
                    // Case 3 skips the plan lookup and always sets the same pair of values.
                    vc.EventType = "VAP";
                    vc.EventRegisterType = "VIRT";
                    vc.ShouldSync = true;
                    vc.ClientLastUpdated = dateTime.ToTimeOffset();
                    vc.Uploaded = false;

                    _realm.Add(vc, true);
                }

                // The sync log is written for every typeVis, even when no branch above ran. It has
                // an empty register type and the event's id.
                var tableName = Constants.SYNC_VISITA_CAMBIO_VP_VC;

                var log = CreateEntityLog(tableName, "", vc.EventId);
                _realm.Add(log, false);

                // Commit runs only after the event and its log are both staged, so the change and
                // its sync record are saved together.
                transaction.Commit();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Lists the survey questions for a promotion specialty in the session's current cycle,
        /// mapped field by field to view models in storage order.
        /// </summary>
        public List<VirtualCallSurveyModel> GetSurveyList(string promoSpecialty)
        {
            var list = new List<VirtualCallSurveyModel>();
            var data = _realm.All<KSurveyVirtualCall>().Where(s => s.PromotionSpecialty == promoSpecialty && s.CycleId == Default.Sesion.CycleID).ToList();

            foreach (var item in data)
            {
                var promotional = new VirtualCallSurveyModel();
                promotional.ID = item.SurveyVirtualCallId;
                promotional.Sequence = item.Sequence;
                promotional.Question = item.Question;
                promotional.QuestionType = item.QuestionType;
                promotional.Options = item.Options;

                list.Add(promotional);
            }

            return list;
        }

        /// <summary>
        /// Creates or updates the single status header for log.EventId and marks it as not
        /// uploaded. It returns true once the commit succeeds.
        /// </summary>
        public bool SaveLog(VirtualEventHeader log)
        {
            bool result = false;
            using (var transaction = _realm.BeginWrite())
            {
                // The event id acts as the header's lookup key. SingleOrDefault throws if two
                // headers share it.
                var current = _realm.All<KVirtualEventHeader>().Where(d => d.EventId == log.EventId).SingleOrDefault();
                var isEdit = true;
                // For an existing header, only CurrentStatus is taken from the input. The date
                // fields keep their stored values, and LaunchDate is not touched.
                if (current != null)
                {
                    current.EventId = log.EventId;
                    // Convert.ToInt32 stores the enum status as its integer value. GetLog casts it
                    // back.
                    current.CurrentStatus = Convert.ToInt32(log.CurrentStatus);
                    current.CompleteDate = current.CompleteDate;
                    current.ReLaunchDate = current.ReLaunchDate;
                }
                else
                {
                    // A new header gets the event id and status. Its date fields stay at whatever
                    // KVirtualEventHeader sets by default.
                    current = new KVirtualEventHeader();
                    isEdit = false;

                    current.EventId = log.EventId;
                    current.CurrentStatus = Convert.ToInt32(log.CurrentStatus);
                    current.CompleteDate = current.CompleteDate;
                    current.LaunchDate = current.LaunchDate;
                    current.ReLaunchDate = current.ReLaunchDate;
                }

                current.LastUpdated = DateTime.Now.ToTimeOffset();
                current.Uploaded = false;

                // isEdit chooses update mode: true overwrites the existing header, false inserts
                // the new one.
                _realm.Add(current, isEdit);

                transaction.Commit();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns null when no header exists for EventId. Otherwise it copies the header into a
        /// VirtualEventHeader, converting its stored time fields with ToSafeDateTime2.
        /// </summary>
        public VirtualEventHeader GetLog(string EventId)
        {
            VirtualEventHeader result = null;

            var log = _realm.All<KVirtualEventHeader>().Where(s => s.EventId == EventId).SingleOrDefault();

            if (log != null)
            {
                result = new VirtualEventHeader();
                result.EventId = log.EventId;
                result.CompleteDate = log.CompleteDate.ToSafeDateTime2();
                // The stored integer is cast straight to VisitStatus, so it reverses the
                // Convert.ToInt32 done in SaveLog.
                result.CurrentStatus = (VisitStatus)log.CurrentStatus;
                result.LaunchDate = log.LaunchDate.ToSafeDateTime2();
                result.ReLaunchDate = log.ReLaunchDate.ToSafeDateTime2();
            }
            return result;
        }

        /// <summary>
        /// Saves a completed virtual visit in one transaction. It upserts the KEvent, then its
        /// products, notes, inventory, poll answers, media, resource views and an optional event
        /// log, and finally adds a sync log whose id is LogId. Every collection and array argument
        /// is enumerated, so each must be non-null. Child rows are keyed by the local EventId
        /// chosen below.
        /// </summary>
        public bool SaveEvent(
            string NewGuid,
            string LogId,
            string PromoSp,
            EventModel EventEntity,
            List<EventProductModel> EventProductCollection,
            List<EventNoteModel> EventNoteCollection,
            List<EventInventoryModel> EventInventoryCollection,
            ResourceUse[] ResourceArray,
            MediaEvent[] MediaEventArray,
            PollAnswer[] PollAnswerArray,
            EventLogModel log = null)
        {
            bool result = false;
            using (var transaction = _realm.BeginWrite())
            {
                // Null register type and contact values are replaced with empty strings, so the
                // event is never written with null for them.
                if (EventEntity.ERegisterType == null)
                    EventEntity.ERegisterType = "";
                if (EventEntity.ContactIn == null)
                    EventEntity.ContactIn = "";

                KEvent evemt = null;
                var EventId = "";
                var date = DateTime.Now;
                var visitType = "";

                // The register timestamp is the calendar date of RegisterDate plus the
                // RegisterTime offset. Example: RegisterDate 10:45 on a given day with
                // RegisterTime 09:30 gives 09:30 on that day.
                var _registerDatetime = EventEntity.RegisterDate;
                var datetime = _registerDatetime.Date;
                datetime = datetime.Add(EventEntity.RegisterTime);
                evemt = _realm.All<KEvent>().Where(d => d.EventId == EventEntity.ID).SingleOrDefault();

                // A caller-supplied NewGuid becomes the id for a brand-new event. An empty or null
                // one is replaced by a fresh GUID.
                EventId = string.IsNullOrEmpty(NewGuid) ? Guid.NewGuid().ToString() : NewGuid;

                if (evemt == null)
                    evemt = new KEvent
                    {
                        EventId = EventId
                    };

                // Only events already typed "VIRT" or "VAP" switch EventId back to EventEntity.ID
                // and take the contact and register type. An address is copied only if the event
                // has none yet.
                if (evemt.EventType == "VIRT")
                {
                    visitType = "VIRT";
                    EventId = EventEntity.ID;
                    evemt.ContactIn = EventEntity.ContactIn;
                    evemt.EventRegisterType = EventEntity.ERegisterType;
                    if (string.IsNullOrEmpty(evemt.AddressId))
                        evemt.AddressId = EventEntity.AddressId;
                }
                else if (evemt.EventType == "VAP")
                {
                    visitType = "VAP";
                    EventId = EventEntity.ID;
                    evemt.ContactIn = EventEntity.ContactIn;
                    evemt.EventRegisterType = EventEntity.ERegisterType;
                    if (string.IsNullOrEmpty(evemt.AddressId))
                        evemt.AddressId = EventEntity.AddressId;
                }

                evemt.RegisterDatetime = datetime.ToTimeOffset();
                evemt.HostRegisterDatetime = DateTime.Now.ToTimeOffset();

                evemt.MinutesDuration = EventEntity.MinutesDuration;
                // visitType stays empty unless one of the two branches above ran. A new event, or
                // one of any other type, therefore ends up with an empty EventType.
                evemt.EventType = visitType;
                // Saving through this method always sets the event's status to "DONE".
                evemt.Status = "DONE";
                evemt.AccompaniedBy = "";
                evemt.EventComments = EventEntity.Comments;
                evemt.EventObjectives = EventEntity.Objective;
                evemt.EventComment2 = EventEntity.Comment2.ToCleanString();
                evemt.EventObjective2 = EventEntity.Objective2.ToCleanString();
                evemt.ContactIn = EventEntity.ContactIn;
                evemt.AccompaniedByManager = EventEntity.AccompaniedByManager;
                evemt.GeoLatitude = EventEntity.Latitude;
                evemt.GeoLongitud = EventEntity.Longitude;
                // Both territory fields and the employee come from the current session, not from
                // EventEntity.
                evemt.TerritoryId = Default.Sesion.TerritoryID;
                evemt.TerritoryId2 = Default.Sesion.TerritoryID;

                evemt.EmployeeId = Default.Sesion.EmployeeID;

                evemt.LastUpdated = date.ToTimeOffset();
                evemt.ClientLastUpdated = date.ToTimeOffset();
                evemt.SignatureImage = EventEntity.Signature;
                evemt.ShouldSync = true;
                evemt.Uploaded = false;

                evemt.WithoutInventory = EventEntity.WithoutInventory;
                evemt.WithoutSignature = EventEntity.WithoutSignature;
                evemt.WithoutSamples = EventEntity.WithoutSamples;

                // Update mode is chosen by whether an event with the resolved EventId already
                // exists in the store.
                if (_realm.All<KEvent>().Where(s => s.EventId == EventId).SingleOrDefault() != null)
                {
                    _realm.Add(evemt, true);
                }
                else
                {
                    _realm.Add(evemt, false);
                }

                // Existing product rows are loaded once. Edits and deletions below are matched
                // against this list by EventProductId.
                var productEvVsVc = _realm.All<KEventProduct>().Where(s => s.EventId == EventId).ToList();

                foreach (var item in EventProductCollection)
                {
                    // The flags are checked in order: IsNew first, then IsEdited, then Deleted. An
                    // item flagged both new and deleted is therefore inserted. An item with no
                    // flag set is ignored.
                    if (item.IsNew)
                    {
                        _realm.Add(new KEventProduct
                        {
                            EventProductId = Guid.NewGuid().ToString(),
                            EventId = EventId,
                            ProductId = item.ProductId,
                            RealSequence = item.Sequence,
                            ShouldSync = true,
                            LastUpdated = date.ToTimeOffset(),
                            ClientLastUpdated = date.ToTimeOffset(),
                            Uploaded = false
                        }, false);
                    }
                    else if (item.IsEdited)
                    {
                        // If the edited or deleted id matches no stored row, the item is skipped
                        // silently.
                        var ep = productEvVsVc.Where(s => s.EventProductId == item.ID).SingleOrDefault();
                        if (ep != null)
                        {
                            ep.ProductId = item.ProductId;
                            ep.RealSequence = item.Sequence;
                            ep.ShouldSync = true;
                            ep.LastUpdated = date.ToTimeOffset();
                            ep.ClientLastUpdated = date.ToTimeOffset();
                            ep.Uploaded = false;
                            _realm.Add(ep, true);
                        }
                    }
                    else if (item.Deleted)
                    {
                        var ep = productEvVsVc.Where(s => s.EventProductId == item.ID).SingleOrDefault();
                        if (ep != null)
                        {
                            // A deleted product keeps its row, with ProductId and RealSequence set
                            // to -1, and is flagged for upload.
                            ep.ProductId = -1;
                            ep.RealSequence = -1;
                            ep.ShouldSync = true;
                            ep.LastUpdated = date.ToTimeOffset();
                            ep.ClientLastUpdated = date.ToTimeOffset();
                            ep.Uploaded = false;
                            _realm.Add(ep, true);
                        }
                    }
                }

                // Notes have no IsNew flag: any non-deleted note whose id is not stored is
                // inserted under a fresh GUID, and its incoming ID is not used.
                var NoteEvVsVc = _realm.All<KEventNote>().Where(s => s.EventId == EventId).ToList();

                foreach (var item in EventNoteCollection)
                {
                    if (item.Deleted)
                    {
                        var note = NoteEvVsVc.Where(s => s.EventNoteId == item.ID).SingleOrDefault();
                        if (note != null)
                        {
                            // A deleted note keeps its row but has its text, type and subtype
                            // emptied and ProductId set to -1.
                            note.Note = "";
                            note.NoteType = "";
                            note.NoteSubtype = "";
                            note.ProductId = -1;
                            note.LastUpdated = date.ToTimeOffset();
                            note.ShouldSync = true;
                            note.ClientLastUpdated = date.ToTimeOffset();
                            note.Uploaded = false;
                            _realm.Add(note, true);
                        }
                    }
                    else
                    {
                        var note = NoteEvVsVc.Where(s => s.EventNoteId == item.ID).SingleOrDefault();
                        if (note != null)
                        {
                            note.Note = item.Note;
                            note.NoteType = item.Type;
                            note.NoteSubtype = item.SubType;
                            note.ProductId = item.ProductId;                        
                            note.LastUpdated = date.ToTimeOffset();
                            note.ShouldSync = true;
                            note.ClientLastUpdated = date.ToTimeOffset();
                            note.Uploaded = false;
                            _realm.Add(note, true);
                        }
                        else
                        {
                            _realm.Add(new KEventNote
                            {
                                EventNoteId = Guid.NewGuid().ToString(),
                                EventId = EventId,
                                ShouldSync = true,
                                Note = item.Note,
                                NoteType = item.Type,
                                NoteSubtype = item.SubType,
                                ProductId = item.ProductId,
                                LastUpdated = date.ToTimeOffset(),
                                ClientLastUpdated = date.ToTimeOffset(),
                                Uploaded = false
                            }, false);
                        }

                    }
                }

                // Inventory rows use the same match-or-insert rule as notes, matching on
                // event_inventory_id against the rows already stored for EventId.
                var InvEvVsVc = _realm.All<KEventInventory>().Where(s => s.event_id == EventId).ToList();

                foreach (var item in EventInventoryCollection)
                {
                    if (item.Deleted)
                    {

                        var inv = InvEvVsVc.Where(s => s.event_inventory_id == item.ID).SingleOrDefault();
                        if (inv != null)
                        {
                            // A deleted inventory row keeps all its figures; only product_id
                            // becomes -1.
                            inv.product_id = -1;
                            inv.should_sync = true;
                            inv.LastUpdated = date.ToTimeOffset();
                            inv.ClientLastUpdated = date.ToTimeOffset();
                            inv.Uploaded = false;

                            _realm.Add(inv, true);
                        }
                    }
                    else
                    {
                        var inv = InvEvVsVc.Where(s => s.event_inventory_id == item.ID).SingleOrDefault();
                        if (inv != null)
                        {
                            inv.modified_date_time = date.ToTimeOffset();

                            // A null Inventory is stored as 0. Every other field is copied as
                            // given.
                            inv.inventory = item.Inventory == null ? 0 : (double)item.Inventory;
                            inv.display = item.Display;
                            inv.sku = item.Sku;
                            inv.inventory_start = item.InventoryStart;
                            inv.inventory_last = item.InventoryLast;
                            inv.inventory_stock = item.InventoryStock;
                            inv.inventory_sp = item.InventorySp;
                            inv.price = item.Price;
                            inv.price_retail = item.PriceRetail;
                            inv.price_promo = item.PricePromo;
                            inv.order_det = item.OrderDet;
                            inv.order_sos = item.OrderSos;
                            inv.sales = item.Sales;
                            inv.mat_pop = item.MatPop;
                            inv.price_shown = item.PriceShown;
                            inv.promo = item.Promo;
                            inv.promo_shown = item.PromoShown;
                            inv.disccount = item.Disccount;
                            inv.transfer_order = item.TransferOrder;
                            inv.catalogo = item.Catalog;
                            inv.exhibit = item.Exhibit;
                            inv.dealer = item.Dealer;
                            inv.line = item.Line;
                            inv.mark = item.Mark;
                            inv.notes = item.Notes;
                            inv.approach_trial = item.ApproachTrial;
                            inv.approach_success = item.ApproachSuccess;
                            inv.should_sync = true;
                            inv.LastUpdated = date.ToTimeOffset();
                            inv.ClientLastUpdated = date.ToTimeOffset();
                            inv.Uploaded = false;

                            _realm.Add(inv, true);
                        }
                        else
                        {
                            // New inventory rows also take territory and sales force from the
                            // session, customer type from EventEntity and a fixed audience code.
                            // Updates leave those fields as they are.
                            _realm.Add(new KEventInventory
                            {
                                event_inventory_id = Guid.NewGuid().ToString(),
                                event_id = EventId,
                                product_id = item.ProductId,
                                territory_id = Default.Sesion.TerritoryID,
                                audience_code = "FARM",
                                customer_type = EventEntity.CustomerType,
                                sales_force_id = Default.Sesion.SalesForceId,
                                modified_date_time = date.ToTimeOffset(),


                                inventory = item.Inventory == null ? 0 : (double)item.Inventory,
                                display = item.Display,
                                sku = item.Sku,
                                inventory_start = item.InventoryStart,
                                inventory_last = item.InventoryLast,
                                inventory_stock = item.InventoryStock,
                                inventory_sp = item.InventorySp,
                                price = item.Price,
                                price_retail = item.PriceRetail,
                                price_promo = item.PricePromo,
                                order_det = item.OrderDet,
                                order_sos = item.OrderSos,
                                sales = item.Sales,
                                mat_pop = item.MatPop,
                                price_shown = item.PriceShown,
                                promo = item.Promo,
                                promo_shown = item.PromoShown,
                                disccount = item.Disccount,
                                transfer_order = item.TransferOrder,
                                catalogo = item.Catalog,
                                exhibit = item.Exhibit,
                                dealer = item.Dealer,
                                line = item.Line,
                                mark = item.Mark,
                                notes = item.Notes,
                                approach_trial = item.ApproachTrial,
                                approach_success = item.ApproachSuccess,
                                should_sync = true,
                                LastUpdated = date.ToTimeOffset(),
                                ClientLastUpdated = date.ToTimeOffset(),
                                Uploaded = false
                            }, false);
                        }
                    }
                }

                // Poll answers are matched to stored rows by question id within this event. A
                // matching answer is overwritten, and a new question gets a new row.
                var QEvVsVc = _realm.All<KEventVirtualSuvey>().Where(s => s.EventId == EventId).ToList();

                foreach (var item in PollAnswerArray)
                {
                    // Two stored answers for the same question would make SingleOrDefault throw
                    // and abort the whole save.
                    var dataPoll = QEvVsVc.Where(s => s.SurveyVirtualCallId == item.questionId).SingleOrDefault();

                    if (dataPoll != null)
                    {
                        dataPoll.Answer = item.answer;
                        dataPoll.Uploaded = false;

                        _realm.Add(dataPoll, true);
                    }
                    else
                    {
                        _realm.Add(new KEventVirtualSuvey
                        {
                            EventVirtualSuveyId = Guid.NewGuid().ToString(),
                            EventId = EventId,
                            SurveyVirtualCallId = item.questionId,
                            Answer = item.answer,
                            LastUpdated = date.ToTimeOffset(),
                            Uploaded = false
                        }, false);
                    }
                }


                // Media entries are matched by EventVirtualCallMediaId against the incoming
                // partyId. Unmatched entries are inserted with a fresh GUID as their id.
                var MediaEvVsVc = _realm.All<KEventVirtualCallMedia>().Where(s => s.EventId == EventId).ToList();

                foreach (var item in MediaEventArray)
                {

                    var dataMedia = MediaEvVsVc.Where(s => s.EventVirtualCallMediaId == item.partyId).SingleOrDefault();

                    if (dataMedia != null)
                    {
                        dataMedia.Posted = item.postedAt.ToTimeOffset();
                        dataMedia.Type = item.eventType.ToString();
                        dataMedia.Uploaded = false;

                        _realm.Add(dataMedia, true);
                    }
                    else
                    {
                        _realm.Add(new KEventVirtualCallMedia
                        {
                            EventVirtualCallMediaId = Guid.NewGuid().ToString(),
                            EventId = EventId,
                            Posted = item.postedAt.ToTimeOffset(),
                            Type = item.eventType.ToString(),
                            LastUpdated = date.ToTimeOffset(),
                            Uploaded = false
                        }, false);
                    }
                }

                // Resource views are always inserted, never matched. They are numbered from 1 in
                // array order, so three resources get sequences 1, 2 and 3.
                int seqDet = 1;

                foreach (var item in ResourceArray)
                {
                    _realm.Add(new KEventVirtualCallDetail
                    {
                        EventVirtualCallDetailId = Guid.NewGuid().ToString(),
                        PromotionalVirtualCallPlanId = item.resourceId,
                        EventId = EventId,

                        Duration = item.viewLength,
                        Page = item.pageNumber,
                        Sequence = seqDet,
                        LastUpdated = date.ToTimeOffset(),
                        Uploaded = false
                    }, false);

                    seqDet++;
                }

                // The event log is optional. When given, it records start and end times and
                // coordinates under a new GUID.
                if (log != null)
                {

                    var obj = new KEventLog()
                    {
                        EventLogId = Guid.NewGuid().ToString(),
                        TerritoryId = Default.Sesion.TerritoryID,
                        EmployeeId = Default.Sesion.EmployeeID,
                        EventId = EventId,

                        StartDate = log.StartDate.ToTimeOffset(),
                        EndDate = log.EndDate.ToTimeOffset(),

                        StartGeoLatitude = log.StartGeoLatitude,
                        StartGeoLongitude = log.StartGeoLongitude,

                        EndGeoLatitude = log.EndGeoLatitude,
                        EndGeoLongitude = log.EndGeoLongitude,


                        LastUpdated = date.ToTimeOffset(),
                        ClientLastUpdated = date.ToTimeOffset(),

                        Uploaded = false
                    };

                    _realm.Add(obj, false);
                }

                // The sync log carries the event's register type and its own EventId. For a new
                // event that is the GUID chosen earlier, not EventEntity.ID.
                var tableName = Constants.SYNC_REGISTRO_VISITA_VIRTUAL;

                var log2 = CreateEntityLog(tableName, evemt.EventRegisterType, evemt.EventId);

                // The caller's LogId replaces the id that CreateEntityLog assigned, so the caller
                // can refer to this log entry later.
                log2.EntityLogId = LogId;

                _realm.Add(log2, false);

                // Every row from this method, including the sync log, is saved in this single
                // commit.
                transaction.Commit();
            }
            return result;
        }


        /// <summary>
        /// Marks the event as finished with status "VFNS" and stores the external response, if
        /// given, as JSON. It returns false and commits nothing when no event has EventId.
        /// </summary>
        public bool SaveVirtualEventFinished(string EventId, VirtualCallResponse external)
        {
            bool result = false;
            using (var transaction = _realm.BeginWrite())
            {
                // One timestamp is used for the register time, both update times and the response,
                // so all of them match exactly.
                var DATE_C = DateTime.Now.ToTimeOffset();

                var vc = _realm.All<KEvent>().Where(s => s.EventId == EventId).SingleOrDefault();
                if (vc != null)
                {
                    vc.RegisterDatetime = DATE_C;
                    vc.Status = "VFNS";
                    vc.LastUpdated = DATE_C;
                    vc.ClientLastUpdated = DATE_C;
                    vc.Uploaded = false;

                    if (external != null)
                    {
                        // The response is kept as indented JSON text. GetResponseFromLocal reads
                        // it back.
                        var json = Newtonsoft.Json.JsonConvert.SerializeObject(external, Newtonsoft.Json.Formatting.Indented);

                        var vc_r = _realm.All<KVirtualCallResponse>().Where(s => s.EventId == EventId).SingleOrDefault();

                        // Each event keeps at most one stored response; a later call overwrites
                        // its content and timestamp.
                        if (vc_r != null)
                        {
                            vc_r.Content = json;
                            vc_r.Timestamp = DATE_C;

                            _realm.Add(vc_r, true);
                        }
                        else
                        {
                            var virtualCallResponse = new KVirtualCallResponse();
                            virtualCallResponse.Content = json;
                            virtualCallResponse.Timestamp = DATE_C;
                            virtualCallResponse.EventId = EventId;

                            // Add without an update flag inserts this as a new object.
                            _realm.Add(virtualCallResponse);
                        }
                    }

                    _realm.Add(vc, true);

                    // The sync log is written with this table constant, carrying the event's
                    // register type and id.
                    var tableName = Constants.SYNC_VISITA_REAGENDADA;

                    var log = CreateEntityLog(tableName, vc.EventRegisterType, vc.EventId);
                    _realm.Add(log, false);

                    // Commit happens only inside the found-event branch. Otherwise the transaction
                    // is disposed without committing, and nothing is written.
                    transaction.Commit();
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the stored external response for EventId, or null when none is stored or its
        /// JSON cannot be read.
        /// </summary>
        public VirtualCallResponse GetResponseFromLocal(string EventId)
        {
            VirtualCallResponse result = null;

            var res = _realm.All<KVirtualCallResponse>().Where(s => s.EventId == EventId).SingleOrDefault();
            if (res != null)
            {
                try
                {
                    // Any deserialization error is caught and ignored, so bad content yields null,
                    // the same as a missing record.
                    result = Newtonsoft.Json.JsonConvert.DeserializeObject<VirtualCallResponse>(res.Content);
                }
                catch (Exception)
                { }
            }

            return result;
        }
        #endregion
    }
}
