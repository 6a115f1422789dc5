/*
 * Saves one visit and its child records to the local Realm database inside a single write
 * transaction. It creates the event when no stored event matches EventEntity.ID and updates it
 * otherwise. SaveOrUpdateEvent first fills the KEvent header from the entity, the register type,
 * the status and the current session. It then walks each child collection and inserts, updates or
 * soft-deletes rows under the same event id, giving the event and the child rows it writes one
 * shared timestamp and Uploaded set to false. When the event has no visit log yet, it also
 * subtracts sample and material quantities from the stock tables. Finally it appends an optional
 * visit log and an entity sync log before committing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static DrameVik.Constants;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    public partial class RealmEventRepository : RealmBaseRepository, IEventRepository
    {
        /// <summary>
        /// The required collections are each walked with foreach, so passing null for any of them
        /// throws NullReferenceException. The optional ones are skipped when null. status selects
        /// PROG, PEND or DONE. NewGuid, when non-empty, becomes the working event id for
        /// non-Planned visits. LogId becomes the id of the sync log entry written at the end.
        /// </summary>
        public bool SaveOrUpdateEvent(EventSearchStatus status, string NewGuid, string LogId, string PromoSp, EventModel EventEntity, List<EventProductModel> EventProductCollection, List<EventSampleModel> EventSampleCollection,
            List<EventMaterialModel> EventMaterialCollection,
            List<EventNoteModel> EventNoteCollection, List<EventImage> EventImageCollection, List<EventInventoryModel> EventInventoryCollection,
            List<EventPromoHelperLog> EventPromoLogCollection = null, EventLogModel log = null, EventCheckInOutModel checkinout = null, List<CustomerRelationshipMultiple> EventMultipleCollection = null, List<EventAccompaniedMultipleModel> EventAccompaniedCollection = null)
        {
            bool flag = false;

            // The using block disposes the transaction. If anything throws before Commit, Realm
            // rolls the transaction back, so none of the event, child rows, stock changes or logs
            // from this call are kept.
            using (var trans = _realm.BeginWrite())
            {
                // Null register type and contact are turned into empty strings before they are
                // copied onto kEvent, so whatever is copied below is an empty string rather than
                // null.
                if (EventEntity.ERegisterType == null)
                {
                    EventEntity.ERegisterType = "";
                }
                if (EventEntity.ContactIn == null)
                {
                    EventEntity.ContactIn = "";
                }
                string eId = "";
                DrameVik.Models.KEvent kEvent = null;

                // createdDate is read once and reused for every LastUpdated, ClientLastUpdated and
                // similar stamp below, so all rows saved by one call carry the same instant.
                DateTime createdDate = DateTime.Now;
                // nullDate is the placeholder for an unset date. It fills ReprogramDate for VAP
                // and Express visits and RegisterDatetime for pending visits.
                DateTime nullDate = new DateTime(1900, 1, 1);
                // eventType stays empty when the register type is none of Planned, VAP or Express
                // and the stored event is not VIRT. That empty string is then written to
                // kEvent.EventType below.
                string eventType = "";
                var dateOnly = EventEntity.RegisterDate;
                // The visit moment combines the calendar day of RegisterDate with RegisterTime.
                // For example, a RegisterDate holding 17:45 and a RegisterTime of 09:30 give 09:30
                // on that same day, because .Date drops the 17:45 first.
                var newDateWithTime = dateOnly.Date + EventEntity.RegisterTime;

                // Set when no visit log exists yet for the event. It gates the stock deduction
                // near the end, so samples and materials are counted out of stock only on a save
                // where the event had no log.
                bool flagInsertLog = false;

                // Looks up an existing event by EventEntity.ID. SingleOrDefault returns null when
                // none is found and throws if more than one stored event has that id.
                kEvent = _realm.All<DrameVik.Models.KEvent>().Where(p => p.EventId == EventEntity.ID).SingleOrDefault();

                // eId is the id under which child rows, the visit log and the stock-independent
                // lookups below are keyed. The caller's NewGuid wins when non-empty; otherwise a
                // new GUID string is generated. Planned visits replace it with EventEntity.ID
                // further down.
                eId = string.IsNullOrEmpty(NewGuid) ? Guid.NewGuid().ToString() : NewGuid;

                // Only a newly created event receives eId as its primary key. An event found by
                // the lookup above keeps the id it already has.
                if (kEvent == null)
                {
                    kEvent = new DrameVik.Models.KEvent
                    {
                        EventId = eId
                    };
                }

                // This check runs on the id the visit log is stored under, which for Planned
                // visits is EventEntity.ID. It also runs before this call adds its own log, so that
                // log only affects later saves.
                var logEventId = EventEntity.EventRegisterType == EventRegisterType.Planned ? EventEntity.ID : eId;
                // ToList materializes the matching logs immediately, before this call adds its own
                // log.
                var logs = _realm.All<KEventLog>()
                                .Where(s => s.EventId == logEventId)
                                .ToList();
                if (logs == null || logs.Count <= 0)
                {
                    flagInsertLog = true;
                }

                // Planned visits only refresh contact and register type on the event. VAP and
                // Express visits also set customer, address, planned date, reprogram date and
                // promotion specialty.
                if (EventEntity.EventRegisterType == EventRegisterType.Planned)
                {
                    // For Planned visits, child rows and logs are attached to EventEntity.ID
                    // rather than to the generated or supplied id.
                    eId = EventEntity.ID;
                    kEvent.ContactIn = EventEntity.ContactIn;
                    kEvent.EventRegisterType = EventEntity.ERegisterType;
                    eventType = "VP";
                }
                else if (EventEntity.EventRegisterType == EventRegisterType.VAP)
                {
                    eventType = "VAP";
                    // VAP takes the customer from the entity. The Planned branch leaves whatever
                    // customer is already on the event.
                    kEvent.CustomerId = EventEntity.CustomerID;
                    kEvent.EventRegisterType = EventEntity.ERegisterType;
                    kEvent.ContactIn = EventEntity.ContactIn;
                    kEvent.CanRegister = "ALLW";
                    kEvent.EventValue = 0;

                    // An address already stored on the event is kept. The entity's address is used
                    // only to fill an empty one.
                    if (string.IsNullOrEmpty(kEvent.AddressId))
                    {
                        kEvent.AddressId = EventEntity.AddressId;
                    }

                    // The planned date is set to the registered moment, and the reprogram date is
                    // reset to the placeholder.
                    kEvent.PlannedDate = (DateTimeOffset)newDateWithTime;
                    kEvent.ReprogramDate = (DateTimeOffset)nullDate;
                    kEvent.PromotionSpecialty = PromoSp;
                }
                else if (EventEntity.EventRegisterType == EventRegisterType.Express)
                {
                    // Express follows the same steps as VAP but uses its own type code and also
                    // sets AccompaniedBy.
                    eventType = "EXPR";
                    kEvent.CustomerId = EventEntity.CustomerID;
                    kEvent.EventRegisterType = EventEntity.ERegisterType;
                    kEvent.ContactIn = EventEntity.ContactIn;
                    kEvent.AccompaniedBy = "NOAC";
                    kEvent.CanRegister = "ALLW";
                    kEvent.EventValue = 0;

                    if (string.IsNullOrEmpty(kEvent.AddressId))
                    {
                        kEvent.AddressId = EventEntity.AddressId;
                    }

                    kEvent.PlannedDate = (DateTimeOffset)newDateWithTime;
                    kEvent.ReprogramDate = (DateTimeOffset)nullDate;
                    kEvent.PromotionSpecialty = PromoSp;
                }

                // A stored VIRT event keeps its VIRT type whatever its register type, because
                // eventType is replaced here before it is written back to kEvent.
                if (kEvent.EventType == "VIRT")
                {
                    eventType = "VIRT";
                }

                // These three fields are written for every status. The pending branch below then
                // partly resets them.
                kEvent.RegisterDatetime = newDateWithTime.ToTimeOffset();
                kEvent.HostRegisterDatetime = DateTime.Now.ToTimeOffset();
                kEvent.MinutesDuration = EventEntity.MinutesDuration;
                kEvent.EventType = eventType;

                // Any status other than Progress or Pend is saved as DONE.
                if (status == EventSearchStatus.Progress)
                {
                    kEvent.Status = "PROG";
                }
                else if (status == EventSearchStatus.Pend)
                {
                    kEvent.Status = "PEND";
                    // Pending visits carry no register moment: the register time becomes the
                    // placeholder date, and duration and host register time are cleared.
                    kEvent.RegisterDatetime = (DateTimeOffset)new DateTime(1900, 1, 1);
                    kEvent.MinutesDuration = null;
                    kEvent.HostRegisterDatetime = null;
                }
                else
                {
                    kEvent.Status = "DONE";
                }

                // These common fields are copied for every register type. They overwrite anything
                // the type branches above wrote to the same properties.
                kEvent.AccompaniedBy = EventEntity.AccompaniedBy;
                kEvent.EventComments = EventEntity.Comments;
                kEvent.EventObjectives = EventEntity.Objective;
                kEvent.EventComment2 = EventEntity.Comment2.ToCleanString();
                kEvent.EventObjective2 = EventEntity.Objective2.ToCleanString();
                kEvent.AccompaniedByManager = EventEntity.AccompaniedByManager;
                kEvent.GeoLatitude = EventEntity.Latitude;
                kEvent.GeoLongitud = EventEntity.Longitude;
                // Territory and employee come from the current session rather than from the
                // entity, so the event is attributed to the session user at the moment of saving.
                // Both territory fields get the same value.
                kEvent.TerritoryId = Global.Default.Sesion.TerritoryID;
                kEvent.TerritoryId2 = Global.Default.Sesion.TerritoryID;
                kEvent.EmployeeId = Global.Default.Sesion.EmployeeID;
                kEvent.LastUpdated = createdDate.ToTimeOffset();
                kEvent.ClientLastUpdated = createdDate.ToTimeOffset();
                kEvent.SignatureImage = EventEntity.Signature;
                // Every save sets ShouldSync and clears Uploaded, including for an event that was
                // uploaded earlier.
                kEvent.ShouldSync = true;
                kEvent.Uploaded = false;
                kEvent.WithoutInventory = EventEntity.WithoutInventory;
                kEvent.WithoutSignature = EventEntity.WithoutSignature;
                kEvent.WithoutSamples = EventEntity.WithoutSamples;
                kEvent.SendMail = EventEntity.SendMail;

                // When ForceTimeZone is on, UTC copies of the dates are stored along with the
                // configured zone hour. ToUniversalTime treats a DateTime of Local or Unspecified
                // kind as device-local time, so the conversion uses the device's zone, not
                // LocalZoneHour.
                if (Global.Default.ForceTimeZone)
                {
                    kEvent.TimeZoneHour = Global.Default.LocalZoneHour;
                    // UTC planned and reprogram dates are written only for VAP and Express,
                    // matching the branches that set their local versions above.
                    if (EventEntity.EventRegisterType == EventRegisterType.Express || EventEntity.EventRegisterType == EventRegisterType.VAP)
                    {
                        kEvent.UtcPlannedDate = (DateTimeOffset)newDateWithTime.ToUniversalTime();
                        kEvent.UtcReprogramDate = (DateTimeOffset)nullDate.ToUniversalTime();
                    }
                    // Pending visits get the placeholder in UTC as their register time, mirroring
                    // the local reset above.
                    kEvent.UtcRegisterDatetime = (status == EventSearchStatus.Pend) ? (DateTimeOffset)nullDate.ToUniversalTime() : (DateTimeOffset)newDateWithTime.ToUniversalTime();
                    kEvent.UtcHostRegisterDatetime = (DateTimeOffset)DateTime.Now.ToUniversalTime();
                }

                // Each check-out and signature coordinate is copied only when present. A null
                // leaves the value already stored on the event unchanged, and the null check makes
                // the double casts safe from InvalidOperationException.
                if (checkinout != null)
                {
                    if (checkinout.OutLatitude != null)
                    {
                        kEvent.GeoLatituteOut = (double)checkinout.OutLatitude;
                    }
                    if (checkinout.OutLongitude != null)
                    {
                        kEvent.GeoLongitudeOut = (double)checkinout.OutLongitude;
                    }
                    if (checkinout.SignatureLatitude != null)
                    {
                        kEvent.GeoLatituteSignature = (double)checkinout.SignatureLatitude;
                    }
                    if (checkinout.SignatureLongitude != null)
                    {
                        kEvent.GeoLongitudeSignature = (double)checkinout.SignatureLongitude;
                    }
                }

                // Checks whether a stored event already has the id eId. If it does, Add is called
                // with update true, so Realm merges by primary key instead of throwing on a
                // duplicate key; otherwise the event is inserted. An event found by the first
                // lookup is already managed by this realm, so the assignments above already
                // changed it inside the transaction.
                var eventDb = _realm.All<DrameVik.Models.KEvent>().Where(s => s.EventId == eId).SingleOrDefault();
                _realm.Add<DrameVik.Models.KEvent>(
                    kEvent,
                    eventDb != null);

                // Existing product rows for the event are loaded once into a list. Lookups inside
                // the loop search this list, and rows inserted by the loop do not appear in it.
                var eventProductDb = _realm.All<DrameVik.Models.KEventProduct>().Where(s => s.EventId == eId).ToList();

                // Flags are checked in the order IsNew, IsEdited, Deleted. An item marked both new
                // and deleted is therefore inserted, and an item with none of the three flags is
                // ignored.
                foreach (EventProductModel item in EventProductCollection)
                {
                    if (item.IsNew)
                    {
                        // New rows get a fresh GUID as key rather than the model's ID. They are
                        // added with update false, so a key clash would throw instead of merging.
                        _realm.Add(new DrameVik.Models.KEventProduct
                        {
                            EventProductId = Guid.NewGuid().ToString(),
                            EventId = eId,
                            ProductId = item.ProductId,
                            RealSequence = item.Sequence,
                            ShouldSync = true,
                            LastUpdated = createdDate.ToTimeOffset(),
                            ClientLastUpdated = createdDate.ToTimeOffset(),
                            Uploaded = false
                        }, false);
                    }
                    else if (item.IsEdited)
                    {
                        // An edit whose ID matches no stored row for this event is dropped without
                        // error. SingleOrDefault throws if two rows share the ID.
                        var eventProduct = eventProductDb.Where(s => s.EventProductId == item.ID).SingleOrDefault();
                        if (eventProduct != null)
                        {
                            eventProduct.ProductId = item.ProductId;
                            eventProduct.RealSequence = item.Sequence;
                            eventProduct.ShouldSync = true;
                            eventProduct.LastUpdated = createdDate.ToTimeOffset();
                            eventProduct.ClientLastUpdated = createdDate.ToTimeOffset();
                            eventProduct.Uploaded = false;
                            // The row came from the realm and is already managed, so the
                            // assignments above already changed it within the transaction. Add
                            // with update true hands back that same object.
                            _realm.Add<DrameVik.Models.KEventProduct>(eventProduct, true);
                        }
                    }
                    else if (item.Deleted)
                    {
                        var eventProduct = eventProductDb.Where(s => s.EventProductId == item.ID).SingleOrDefault();
                        if (eventProduct != null)
                        {
                            // Deletion keeps the row and marks it for upload with product and
                            // sequence set to -1, instead of removing it from the realm.
                            eventProduct.ProductId = -1;
                            eventProduct.RealSequence = -1;
                            eventProduct.ShouldSync = true;
                            eventProduct.LastUpdated = createdDate.ToTimeOffset();
                            eventProduct.ClientLastUpdated = createdDate.ToTimeOffset();
                            eventProduct.Uploaded = false;
                            _realm.Add<DrameVik.Models.KEventProduct>(eventProduct, true);
                        }
                    }
                }

                var eventSampleDb = _realm.All<DrameVik.Models.KEventSample>().Where(s => s.EventId == eId).ToList();

                // Samples follow the same new, edited, deleted order. Quantity is nullable, and
                // .Value throws InvalidOperationException when a new or edited sample has no
                // quantity.
                foreach (EventSampleModel item in EventSampleCollection)
                {
                    if (item.IsNew)
                    {
                        _realm.Add(new DrameVik.Models.KEventSample
                        {
                            EventSampleId = Guid.NewGuid().ToString(),
                            EventId = eId,
                            ProductId = item.ProductId,
                            RealQuantity = (item.Quantity.Value),
                            LastUpdated = createdDate.ToTimeOffset(),
                            ClientLastUpdated = createdDate.ToTimeOffset(),
                            Uploaded = false
                        }, false);
                    }
                    else if (item.IsEdited)
                    {
                        var eventSample = eventSampleDb.Where(s => s.EventSampleId == item.ID).SingleOrDefault();
                        if (eventSample != null)
                        {
                            eventSample.ProductId = item.ProductId;
                            eventSample.RealQuantity = (item.Quantity.Value);
                            eventSample.LastUpdated = createdDate.ToTimeOffset();
                            eventSample.ClientLastUpdated = createdDate.ToTimeOffset();
                            eventSample.Uploaded = false;
                            _realm.Add<DrameVik.Models.KEventSample>(eventSample, true);
                        }
                    }
                    else if (item.Deleted)
                    {
                        var eventSample = eventSampleDb.Where(s => s.EventSampleId == item.ID).SingleOrDefault();
                        if (eventSample != null)
                        {
                            // As with products, a deleted sample stays in the realm with product
                            // and quantity both set to -1.
                            eventSample.ProductId = -1;
                            eventSample.RealQuantity = -1;
                            eventSample.LastUpdated = createdDate.ToTimeOffset();
                            eventSample.ClientLastUpdated = createdDate.ToTimeOffset();
                            eventSample.Uploaded = false;
                            _realm.Add<DrameVik.Models.KEventSample>(eventSample, true);
                        }
                    }
                }

                var eventMaterialDb = _realm.All<DrameVik.Models.KEventMaterial>().Where(s => s.EventId == eId).ToList();

                // Materials follow the same pattern as samples, with the same requirement that new
                // and edited items carry a Quantity.
                foreach (EventMaterialModel item in EventMaterialCollection)
                {
                    if (item.IsNew)
                    {
                        _realm.Add(new DrameVik.Models.KEventMaterial
                        {
                            EventMaterialId = Guid.NewGuid().ToString(),
                            EventId = eId,
                            ProductId = item.ProductId,
                            RealQuantity = (item.Quantity.Value),
                            LastUpdated = createdDate.ToTimeOffset(),
                            ShouldSync = true,
                            ClientLastUpdated = createdDate.ToTimeOffset(),
                            Uploaded = false
                        }, false);
                    }
                    else if (item.IsEdited)
                    {
                        var eventMaterial = eventMaterialDb.Where(s => s.EventMaterialId == item.ID).SingleOrDefault();
                        if (eventMaterial != null)
                        {
                            eventMaterial.ProductId = item.ProductId;
                            eventMaterial.RealQuantity = (item.Quantity.Value);
                            eventMaterial.LastUpdated = createdDate.ToTimeOffset();
                            eventMaterial.ShouldSync = true;
                            eventMaterial.ClientLastUpdated = createdDate.ToTimeOffset();
                            eventMaterial.Uploaded = false;
                            _realm.Add<DrameVik.Models.KEventMaterial>(eventMaterial, true);
                        }
                    }
                    else if (item.Deleted)
                    {
                        var eventMaterial = eventMaterialDb.Where(s => s.EventMaterialId == item.ID).SingleOrDefault();
                        if (eventMaterial != null)
                        {
                            // A deleted material keeps its row with product and quantity set to
                            // -1.
                            eventMaterial.ProductId = -1;
                            eventMaterial.RealQuantity = -1;
                            eventMaterial.LastUpdated = createdDate.ToTimeOffset();
                            eventMaterial.ClientLastUpdated = createdDate.ToTimeOffset();
                            eventMaterial.ShouldSync = true;
                            eventMaterial.Uploaded = false;
                            _realm.Add<DrameVik.Models.KEventMaterial>(eventMaterial, true);
                        }
                    }
                }

                var eventNoteDb = _realm.All<DrameVik.Models.KEventNote>().Where(s => s.EventId == eId).ToList();
                // Notes have no IsNew or IsEdited check. Every item that is not Deleted is matched
                // by ID and updated, or inserted when no stored note for this event matches.
                foreach (EventNoteModel item in EventNoteCollection)
                {
                    if (item.Deleted)
                    {
                        var eventNote = eventNoteDb.Where(s => s.EventNoteId == item.ID).SingleOrDefault();
                        if (eventNote != null)
                        {
                            // A deleted note is blanked instead of removed: text, type and subtype
                            // become empty strings and the product becomes -1.
                            eventNote.Note = "";
                            eventNote.NoteType = "";
                            eventNote.NoteSubtype = "";
                            eventNote.ProductId = -1;
                            eventNote.LastUpdated = createdDate.ToTimeOffset();
                            eventNote.ShouldSync = true;
                            eventNote.ClientLastUpdated = createdDate.ToTimeOffset();
                            eventNote.Uploaded = false;
                            _realm.Add<DrameVik.Models.KEventNote>(eventNote, true);
                        }
                    }
                    else
                    {
                        var eventNote = eventNoteDb.Where(s => s.EventNoteId == item.ID).SingleOrDefault();
                        if (eventNote != null)
                        {
                            eventNote.Note = item.Note;
                            eventNote.NoteType = item.Type;
                            eventNote.NoteSubtype = item.SubType;
                            eventNote.ProductId = item.ProductId;
                            eventNote.LastUpdated = createdDate.ToTimeOffset();
                            eventNote.ShouldSync = true;
                            eventNote.ClientLastUpdated = createdDate.ToTimeOffset();
                            eventNote.Uploaded = false;
                            _realm.Add<DrameVik.Models.KEventNote>(eventNote, true);
                        }
                        else
                        {
                            // The inserted note receives a new GUID, so the model's ID is not kept
                            // as the note's key.
                            _realm.Add(new DrameVik.Models.KEventNote
                            {
                                EventNoteId = Guid.NewGuid().ToString(),
                                EventId = eId,
                                ShouldSync = true,
                                Note = item.Note,
                                NoteType = item.Type,
                                NoteSubtype = item.SubType,
                                ProductId = item.ProductId,
                                LastUpdated = createdDate.ToTimeOffset(),
                                ClientLastUpdated = createdDate.ToTimeOffset(),
                                Uploaded = false
                            }, false);
                        }
                    }
                }

                var eventImageDb = _realm.All<DrameVik.Models.KEventImages>().Where(s => s.EventId == eId).ToList();
                // Images follow the note pattern: deleted items are blanked, and other items
                // update a matching row or become a new one.
                foreach (EventImage item in EventImageCollection)
                {
                    if (item.Deleted)
                    {
                        var eventImage = eventImageDb.Where(s => s.EventImagesId == item.ID).SingleOrDefault();
                        if (eventImage != null)
                        {
                            // Deleting an image nulls its customer, note, picture bytes and type
                            // but keeps the row and refreshes its register time.
                            eventImage.CustomerId = null;
                            eventImage.Note = null;
                            eventImage.Image = null;
                            eventImage.ImageType = null;
                            eventImage.RegisterDatetime = createdDate.ToTimeOffset();
                            eventImage.LastUpdated = createdDate.ToTimeOffset();
                            eventImage.ShouldSync = true;
                            eventImage.ClientLastUpdated = createdDate.ToTimeOffset();
                            eventImage.Uploaded = false;
                            _realm.Add<DrameVik.Models.KEventImages>(eventImage, true);
                        }

                    }
                    else
                    {
                        var eventImage = eventImageDb.Where(s => s.EventImagesId == item.ID).SingleOrDefault();
                        if (eventImage != null)
                        {
                            // Updating an existing image changes only its note and type. Image is
                            // not copied from the item, so the stored picture stays as it was.
                            eventImage.Note = item.Note;
                            eventImage.RegisterDatetime = createdDate.ToTimeOffset();
                            eventImage.LastUpdated = createdDate.ToTimeOffset();
                            eventImage.ImageType = item.EventImageType;
                            eventImage.ShouldSync = true;
                            eventImage.ClientLastUpdated = createdDate.ToTimeOffset();
                            eventImage.Uploaded = false;
                            _realm.Add<DrameVik.Models.KEventImages>(eventImage, true);
                        }
                        else
                        {
                            // New images take the customer from the event entity and the territory
                            // from the session, not from the item.
                            _realm.Add(new DrameVik.Models.KEventImages
                            {
                                EventImagesId = Guid.NewGuid().ToString(),
                                EventId = eId,
                                CustomerId = EventEntity.CustomerID,
                                TerritoryId = Global.Default.Sesion.TerritoryID,
                                Note = item.Note,
                                Image = item.Image,
                                ImageType = item.EventImageType,
                                ShouldSync = true,
                                RegisterDatetime = createdDate.ToTimeOffset(),
                                ClientLastUpdated = createdDate.ToTimeOffset(),
                                LastUpdated = createdDate.ToTimeOffset(),
                                Uploaded = false
                            }, false);
                        }
                    }
                }

                // Inventory rows use snake_case property names and are matched on
                // event_inventory_id. As with notes, any non-deleted item is either an update or
                // an insert.
                var eventInventoryDb = _realm.All<DrameVik.Models.KEventInventory>().Where(s => s.event_id == eId).ToList();
                foreach (EventInventoryModel item in EventInventoryCollection)
                {
                    if (item.Deleted)
                    {
                        var eventInventory = eventInventoryDb.Where(s => s.event_inventory_id == item.ID).SingleOrDefault();
                        if (eventInventory != null)
                        {
                            // Soft delete only moves product_id to -1. The other inventory figures
                            // stay in the row.
                            eventInventory.product_id = -1;
                            eventInventory.should_sync = true;
                            eventInventory.LastUpdated = createdDate.ToTimeOffset();
                            eventInventory.ClientLastUpdated = createdDate.ToTimeOffset();
                            eventInventory.Uploaded = false;
                            _realm.Add<DrameVik.Models.KEventInventory>(eventInventory, true);
                        }

                    }
                    else
                    {
                        var eventInventory = eventInventoryDb.Where(s => s.event_inventory_id == item.ID).SingleOrDefault();
                        if (eventInventory != null)
                        {
                            eventInventory.modified_date_time = createdDate.ToTimeOffset();
                            // A null Inventory is stored as 0. The other figures are copied as
                            // they are, nulls included.
                            eventInventory.inventory = item.Inventory == null ? 0 : (double)item.Inventory;
                            eventInventory.display = item.Display;
                            eventInventory.sku = item.Sku;
                            eventInventory.inventory_start = item.InventoryStart;
                            eventInventory.inventory_last = item.InventoryLast;
                            eventInventory.inventory_stock = item.InventoryStock;
                            eventInventory.inventory_sp = item.InventorySp;
                            eventInventory.price = item.Price;
                            eventInventory.price_retail = item.PriceRetail;
                            eventInventory.price_promo = item.PricePromo;
                            eventInventory.order_det = item.OrderDet;
                            eventInventory.order_sos = item.OrderSos;
                            eventInventory.sales = item.Sales;
                            eventInventory.mat_pop = item.MatPop;
                            eventInventory.price_shown = item.PriceShown;
                            eventInventory.promo = item.Promo;
                            eventInventory.promo_shown = item.PromoShown;
                            eventInventory.disccount = item.Disccount;
                            eventInventory.transfer_order = item.TransferOrder;
                            eventInventory.catalogo = item.Catalog;
                            eventInventory.exhibit = item.Exhibit;
                            eventInventory.dealer = item.Dealer;
                            eventInventory.line = item.Line;
                            eventInventory.mark = item.Mark;
                            eventInventory.notes = item.Notes;
                            eventInventory.approach_trial = item.ApproachTrial;
                            eventInventory.approach_success = item.ApproachSuccess;
                            eventInventory.should_sync = true;
                            eventInventory.LastUpdated = createdDate.ToTimeOffset();
                            eventInventory.ClientLastUpdated = createdDate.ToTimeOffset();
                            eventInventory.Uploaded = false;
                            _realm.Add<DrameVik.Models.KEventInventory>(eventInventory, true);
                        }
                        else
                        {
                            // A new inventory row takes territory and sales force from the
                            // session, customer type from the event entity, and a fixed audience
                            // code.
                            _realm.Add(new DrameVik.Models.KEventInventory
                            {
                                event_inventory_id = Guid.NewGuid().ToString(),
                                event_id = eId,
                                product_id = item.ProductId,
                                territory_id = Global.Default.Sesion.TerritoryID,
                                audience_code = "FARM",
                                customer_type = EventEntity.CustomerType,
                                sales_force_id = Global.Default.Sesion.SalesForceId,
                                modified_date_time = createdDate.ToTimeOffset(),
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
                                LastUpdated = createdDate.ToTimeOffset(),
                                ClientLastUpdated = createdDate.ToTimeOffset(),
                                Uploaded = false
                            }, false);
                        }
                    }
                }

                // Promo helper logs are insert-only. Each log is keyed by the caller's
                // PromoHelperLogId, and an id already stored for this event is skipped rather than
                // updated.
                if (EventPromoLogCollection != null)
                {
                    var eventPromoLog = _realm.All<DrameVik.Models.KPromoHelperLog>().Where(s => s.EventId == eId).ToList();

                    foreach (EventPromoHelperLog itemLog in EventPromoLogCollection)
                    {
                        var eventPromoHelperLog = eventPromoLog.Where(s => s.PromoHelperLogId == itemLog.PromoHelperLogId).SingleOrDefault();
                        if (eventPromoHelperLog == null)
                        {
                            // The log keeps the caller's customer, employee and territory ids
                            // rather than the session's. TransactionDate casts the local
                            // createdDate, so it carries the device's offset.
                            _realm.Add(new DrameVik.Models.KPromoHelperLog()
                            {
                                PromoHelperLogId = itemLog.PromoHelperLogId,
                                EventId = eId,
                                ProductId = itemLog.ProductId,
                                StartDate = itemLog.StartDate.ToTimeOffset(),
                                EndDate = itemLog.EndDate.ToTimeOffset(),
                                CustomerId = itemLog.CustomerId,
                                TransactionDate = (DateTimeOffset)createdDate,
                                EmployeeId = itemLog.EmployeeId,
                                TerritoryId = itemLog.TerritoryId,
                                PromoHelperId = itemLog.PromoHelperId,
                                LastUpdated = createdDate.ToTimeOffset(),
                                ClientLastUpdated = createdDate.ToTimeOffset(),
                                Uploaded = false
                            }, false);
                        }
                    }
                }

                #region Add Multiple Collection
                if (EventMultipleCollection != null)
                {
                    // Only rows without a Deleted stamp are loaded. An edit or delete aimed at an
                    // already deleted link therefore finds nothing and is ignored.
                    var eventMultipleCustomerDb = _realm.All<DrameVik.Models.KEventMultiple>().Where(s => s.EventId == eId && s.Deleted == null).ToList();
                    foreach (var item in EventMultipleCollection)
                    {
                        if (item.IsNew)
                        {
                            // New links store the item's CustomerId as RelationId under a fresh
                            // GUID key.
                            _realm.Add(new DrameVik.Models.KEventMultiple
                            {
                                EventId = eId,
                                EventMultipleId = Guid.NewGuid().ToString(),
                                RelationId = item.CustomerId,
                                MultipleType = item.MultipleType,
                                RegisterDatetime = createdDate.ToTimeOffset(),
                                ClientLastUpdated = createdDate.ToTimeOffset(),
                                LastUpdated = createdDate.ToTimeOffset(),
                                Uploaded = false
                            }, false);
                        }
                        else if (item.IsEdited)
                        {
                            var eventMultipleItem = eventMultipleCustomerDb.Where(s => s.EventMultipleId == item.ID).SingleOrDefault();
                            if (eventMultipleItem != null)
                            {
                                eventMultipleItem.RelationId = item.CustomerId;
                                eventMultipleItem.MultipleType = item.MultipleType;
                                eventMultipleItem.LastUpdated = createdDate.ToTimeOffset();
                                eventMultipleItem.ClientLastUpdated = createdDate.ToTimeOffset();
                                eventMultipleItem.Uploaded = false;
                                _realm.Add<DrameVik.Models.KEventMultiple>(eventMultipleItem, true);
                            }
                        }
                        else if (item.Deleted)
                        {
                            var eventMultipleItem = eventMultipleCustomerDb.Where(s => s.EventMultipleId == item.ID).SingleOrDefault();
                            if (eventMultipleItem != null)
                            {
                                // Deletion stamps Deleted with createdDate and clears RelationId
                                // while keeping the row. On later saves, that stamp is what
                                // excludes the row from the query above.
                                eventMultipleItem.Deleted = createdDate.ToTimeOffset();
                                eventMultipleItem.RelationId = null;
                                eventMultipleItem.Uploaded = false;
                                eventMultipleItem.ClientLastUpdated = createdDate.ToTimeOffset();
                                eventMultipleItem.LastUpdated = createdDate.ToTimeOffset();
                                _realm.Add<DrameVik.Models.KEventMultiple>(eventMultipleItem, true);
                            }
                        }
                    }
                }

                // Accompanying entries follow the same new, edited, deleted pattern and the same
                // exclusion of stamped rows. The code is stored in AccompaniedByValue and cleared
                // on delete.
                if (EventAccompaniedCollection != null)
                {
                    var eventAccompaniedDb = _realm.All<DrameVik.Models.KEventAccompaniedBy>().Where(s => s.EventId == eId && s.Deleted == null).ToList();
                    foreach (var item in EventAccompaniedCollection)
                    {
                        if (item.IsNew)
                        {
                            _realm.Add(new DrameVik.Models.KEventAccompaniedBy
                            {
                                EventId = eId,
                                EventAccompaniedById = Guid.NewGuid().ToString(),
                                AccompaniedByValue = item.Code,
                                ClientLastUpdated = createdDate.ToTimeOffset(),
                                LastUpdated = createdDate.ToTimeOffset(),
                                Uploaded = false
                            }, false);
                        }
                        else if (item.IsEdited)
                        {
                            var eventAccompaniedItem = eventAccompaniedDb.Where(s => s.EventAccompaniedById == item.ID).SingleOrDefault();
                            if (eventAccompaniedItem != null)
                            {
                                eventAccompaniedItem.AccompaniedByValue = item.Code;
                                eventAccompaniedItem.LastUpdated = createdDate.ToTimeOffset();
                                eventAccompaniedItem.ClientLastUpdated = createdDate.ToTimeOffset();
                                eventAccompaniedItem.Uploaded = false;
                                _realm.Add<DrameVik.Models.KEventAccompaniedBy>(eventAccompaniedItem, true);
                            }
                        }
                        else if (item.Deleted)
                        {
                            var eventAccompaniedItem = eventAccompaniedDb.Where(s => s.EventAccompaniedById == item.ID).SingleOrDefault();
                            if (eventAccompaniedItem != null)
                            {
                                eventAccompaniedItem.Deleted = createdDate.ToTimeOffset();
                                eventAccompaniedItem.AccompaniedByValue = null;
                                eventAccompaniedItem.Uploaded = false;
                                eventAccompaniedItem.ClientLastUpdated = createdDate.ToTimeOffset();
                                eventAccompaniedItem.LastUpdated = createdDate.ToTimeOffset();
                                _realm.Add<DrameVik.Models.KEventAccompaniedBy>(eventAccompaniedItem, true);
                            }
                        }
                    }
                }
                #endregion

                // Stock is adjusted only when the event had no visit log before this call, so
                // later saves of a logged visit do not draw the same quantities again. For
                // example, Available 10 and Delivered 2 with a sample quantity of 3 become 7 and
                // 5.
                if (flagInsertLog)
                {
                    //ACTUALIZANDO INVENTARIO DE MUESTRAS
                    var sampleInfo = _realm.All<DrameVik.Models.KSampleInfo>().ToList();
                    if (sampleInfo != null)
                    {
                        foreach (EventSampleModel eventSample in EventSampleCollection)
                        {
                            // Each product may have at most one stock row, since SingleOrDefault
                            // throws on duplicates. Samples for products without a stock row are
                            // skipped, and .Value throws for a null quantity.
                            var grp = sampleInfo.Where(s => s.ProductId == eventSample.ProductId).SingleOrDefault();
                            if (grp != null)
                            {
                                grp.Available = grp.Available - (eventSample.Quantity.Value);
                                grp.Delivered = grp.Delivered + (eventSample.Quantity.Value);
                                grp.LastUpdated = createdDate.ToTimeOffset();
                                _realm.Add<DrameVik.Models.KSampleInfo>(grp, true);
                            }
                        }
                    }
                    //ACTUALIZANDO INVENTARIO DE MATERIALES
                    var materialInfo = _realm.All<DrameVik.Models.KMaterialInfo>().ToList();
                    if (materialInfo != null)
                    {
                        foreach (EventMaterialModel eventMat in EventMaterialCollection)
                        {
                            // Materials are deducted from their own stock rows in the same way,
                            // moving each quantity from Available to Delivered.
                            var grp = materialInfo.Where(s => s.ProductId == eventMat.ProductId).SingleOrDefault();
                            if (grp != null)
                            {
                                grp.Available = grp.Available - (eventMat.Quantity.Value);
                                grp.Delivered = grp.Delivered + (eventMat.Quantity.Value);
                                grp.LastUpdated = createdDate.ToTimeOffset();
                                _realm.Add<DrameVik.Models.KMaterialInfo>(grp, true);
                            }
                        }
                    }
                }

                //REGISTER LOG
                if (log != null)
                {
                    // The visit log is written only when the caller passes one. It is stored under
                    // eId with the session's territory and employee, and its presence makes later
                    // saves of this event skip the stock deduction.
                    var objLog = new KEventLog();
                    {
                        // The log id is a fresh GUID, so each call that passes a log adds a new
                        // row rather than replacing an earlier one.
                        objLog.EventLogId = Guid.NewGuid().ToString();
                        objLog.TerritoryId = Global.Default.Sesion.TerritoryID;
                        objLog.EmployeeId = Global.Default.Sesion.EmployeeID;
                        objLog.EventId = eId;
                        objLog.StartDate = log.StartDate.ToTimeOffset();
                        objLog.EndDate = log.EndDate.ToTimeOffset();
                        objLog.StartGeoLatitude = log.StartGeoLatitude;
                        objLog.StartGeoLongitude = log.StartGeoLongitude;
                        objLog.EndGeoLatitude = log.EndGeoLatitude;
                        objLog.EndGeoLongitude = log.EndGeoLongitude;
                        objLog.LastUpdated = createdDate.ToTimeOffset();
                        objLog.ClientLastUpdated = createdDate.ToTimeOffset();
                        objLog.Uploaded = false;
                    };
                    _realm.Add<DrameVik.Models.KEventLog>(objLog, false);
                }
                //AGREGANDO LOG DE SYNC
                var eventSyncType = Constants.SYNC_REGISTRO_VISITA;
                // CreateEntityLog builds the sync entry from the visit sync type and from the
                // register type and id stored on kEvent.
                var log_sync_entidad = CreateEntityLog(eventSyncType, kEvent.EventRegisterType, kEvent.EventId);
                // The caller's LogId replaces the id CreateEntityLog assigned, and the entry is
                // then inserted with update false.
                log_sync_entidad.EntityLogId = LogId;
                _realm.Add<DrameVik.Models.KEntitySyncLog>(log_sync_entidad, false);
                // Commit makes the event, its children, the stock changes and both logs visible
                // together.
                trans.Commit();
            }

            return flag;
        }
    }
}
