/*
 * Saves a finished visit to a Realm database and reads a stored visit back as an EventModel.
 * SaveEvent works inside one write transaction. It loads or creates the KEvent according to the
 * register type and stamps it as done and pending upload. It then adds product, sample, material,
 * note, image, inventory, optional promo-helper and optional log rows, all keyed by the same event
 * id, reduces sample and material stock, adds an entity log and commits. GetEventModelById loads
 * one KEvent, turns its stored codes into catalog descriptions filtered by customer type and the
 * session's sales force, and maps the EventType string back to an EventRegisterType. Both methods
 * read territory, employee and sales-force values from Global.Default.Sesion.
 */
using System;
using System.Collections.Generic;
using static DrameVik.Global;
using DrameVik.Models;
using static DrameVik.Global;
using Realms;
using System.Linq;

namespace DrameVik.Repositories
{
    public partial class RealmEventRepository : RealmBaseRepository, IEventRepository
    {
        /// <summary>
        /// Callers of SaveEvent get an Obsolete warning at compile time. The product, sample,
        /// material, note, image and inventory lists are enumerated without a null check, so each
        /// must be non-null (it may be empty). The promo log list and the log are skipped when they
        /// are null.
        /// </summary>
        [Obsolete]

        public bool SaveEvent(EventModel EventEntity, List<EventProductModel> EventProductCollection, List<EventSampleModel> EventSampleCollection, List<EventMaterialModel> EventMaterialCollection, List<EventNoteModel> EventNoteCollection, List<EventImage> EventImageCollection, List<EventInventoryModel> EventInventoryCollection, List<EventPromoHelperLog> EventPromoLogCollection = null, EventLogModel log = null, string NewGuid = "")
        {
            bool result = false;
            // Every write below shares this transaction. If an exception is thrown before Commit,
            // disposing the uncommitted Realm transaction discards the event and any child rows
            // already added.
            using (var transaction = _realm.BeginWrite())
            {
                KEvent eventInfo = null;
                // Every child row, the promo logs, the event log and the entity log take their
                // EventId from this value, which links them all to the one event.
                var newGuid = string.Empty;

                // Taking a single timestamp gives every row written in this save identical
                // LastUpdated and ClientLastUpdated values.
                var currentDate = DateTime.Now;
                // New VAP and Express events store this fixed date in ReprogramDate.
                var noDate = new DateTime(1900, 1, 1);

                var typeEvent = "";
                // The date part of RegisterDate is taken at midnight and RegisterTime is added to
                // it. For example, a register time of 09:30 gives that same day at 09:30. The
                // result becomes PlannedDate for new events and RegisterDatetime for every event.
                var myDate = EventEntity.RegisterDate.Date;
                myDate = myDate.Add(EventEntity.RegisterTime);
                if (EventEntity.EventRegisterType == EventRegisterType.Planned)
                {
                    // A planned visit already exists, so it is loaded by the caller's ID and its
                    // id is kept. SingleOrDefault returns null when nothing matches and throws
                    // when more than one row has that id.
                    eventInfo = _realm.All<KEvent>().Where(d => d.EventId == EventEntity.ID).SingleOrDefault();
                    newGuid = EventEntity.ID;
                    typeEvent = "VP";
                }
                else if (EventEntity.EventRegisterType == EventRegisterType.VAP)
                {
                    // A non-empty NewGuid from the caller is used as the id, so the caller knows
                    // the id in advance. Otherwise a fresh GUID string is generated.
                    newGuid =  string.IsNullOrEmpty(NewGuid)? Guid.NewGuid().ToString() : NewGuid;
                    eventInfo = new KEvent { EventId = newGuid };
                    typeEvent = "VAP";
                    eventInfo.CustomerId = EventEntity.CustomerID;
                    eventInfo.EventRegisterType = EventEntity.ERegisterType;
                    eventInfo.CanRegister = "ALLW";
                    eventInfo.EventValue = (double)0;
                    eventInfo.AddressId = EventEntity.AddressId;
                    eventInfo.PlannedDate = myDate;
                    eventInfo.ReprogramDate = noDate;
                }
                else if (EventEntity.EventRegisterType == EventRegisterType.Express)
                {
                    // Express events get their id the same way as VAP: the caller's NewGuid if it
                    // is set, otherwise a new GUID.
                    newGuid = string.IsNullOrEmpty(NewGuid) ? Guid.NewGuid().ToString() : NewGuid;
                    eventInfo = new KEvent { EventId = newGuid };
                    typeEvent = "EXPR";
                    eventInfo.CustomerId = EventEntity.CustomerID;
                    eventInfo.EventRegisterType = EventEntity.ERegisterType;
                    eventInfo.AccompaniedBy = "NOAC";
                    eventInfo.CanRegister = "ALLW";
                    eventInfo.EventValue = (double)0;
                    eventInfo.AddressId = EventEntity.AddressId;
                    eventInfo.PlannedDate = myDate;
                    eventInfo.ReprogramDate = noDate;
                }

                eventInfo.RegisterDatetime = myDate.ToTimeOffset();
                eventInfo.HostRegisterDatetime = DateTime.Now.ToTimeOffset();
                eventInfo.MinutesDuration = EventEntity.MinutesDuration;
                eventInfo.EventType = typeEvent;
                // Every saved visit is marked DONE whatever its earlier status. ShouldSync = true
                // and Uploaded = false below queue it for upload.
                eventInfo.Status = "DONE";
                eventInfo.AccompaniedBy = EventEntity.AccompaniedBy;
                eventInfo.EventComments = EventEntity.Comments;
                eventInfo.EventObjectives = EventEntity.Objective;
                eventInfo.AccompaniedByManager = EventEntity.AccompaniedByManager;
                eventInfo.GeoLatitude = EventEntity.Latitude;
                eventInfo.GeoLongitud = EventEntity.Longitude;
                // Both territory fields take the same session territory.
                eventInfo.TerritoryId = Global.Default.Sesion.TerritoryID;
                eventInfo.TerritoryId2 = Global.Default.Sesion.TerritoryID;
                eventInfo.EmployeeId = Global.Default.Sesion.EmployeeID;
                eventInfo.LastUpdated = currentDate.ToTimeOffset();
                eventInfo.ClientLastUpdated = currentDate.ToTimeOffset();
                eventInfo.SignatureImage = EventEntity.Signature;
                eventInfo.ShouldSync = true;
                eventInfo.Uploaded = false;
                // Planned events came from the realm, so they are added with the update flag. New
                // VAP and Express objects are inserted with a plain Add.
                if (EventEntity.EventRegisterType == EventRegisterType.Planned)
                {
                    //update
                    _realm.Add(eventInfo, true);
                }
                else
                {
                    //insert
                    _realm.Add(eventInfo);
                }


                //Save Product
                foreach (var model in EventProductCollection)
                {
                    // Each product row gets its own GUID and points to the event through newGuid.
                    // Sequence is copied into RealSequence.
                    _realm.Add(new KEventProduct
                    {
                        EventProductId = Guid.NewGuid().ToString(),
                        EventId = newGuid,
                        ProductId = model.ProductId,
                        RealSequence = model.Sequence,
                        ShouldSync = true,
                        LastUpdated = currentDate.ToTimeOffset(),
                        ClientLastUpdated = currentDate.ToTimeOffset(),
                        Uploaded = false
                    });
                }

                //Save Sample
                foreach (var model in EventSampleCollection)
                {
                    // Quantity is read through .Value, so a sample whose Quantity is null throws
                    // InvalidOperationException and aborts the whole transaction.
                    _realm.Add(new KEventSample
                    {
                        EventSampleId = Guid.NewGuid().ToString(),
                        EventId = newGuid,
                        ProductId = model.ProductId,
                        RealQuantity = model.Quantity.Value,
                        LastUpdated = currentDate.ToTimeOffset(),
                        ClientLastUpdated = currentDate.ToTimeOffset(),
                        Uploaded = false
                    });
                }

                //Save Materials
                foreach (var model in EventMaterialCollection)
                {
                    // As with samples, each material needs a non-null Quantity, or .Value throws
                    // and the whole save is rolled back.
                    _realm.Add(new KEventMaterial
                    {
                        EventMaterialId = Guid.NewGuid().ToString(),
                        EventId = newGuid,
                        ProductId = model.ProductId,
                        RealQuantity = model.Quantity.Value,
                        LastUpdated = currentDate.ToTimeOffset(),
                        ShouldSync = true,
                        ClientLastUpdated = currentDate.ToTimeOffset(),
                        Uploaded = false
                    });
                }


                //Save Note
                foreach (var model in EventNoteCollection)
                {
                    // Each note keeps its type, subtype and the product it refers to, under a new
                    // GUID.
                    _realm.Add(new KEventNote
                    {
                        EventNoteId = Guid.NewGuid().ToString(),
                        EventId = newGuid,
                        ShouldSync = true,
                        Note = model.Note,
                        NoteType = model.Type,
                        NoteSubtype = model.SubType,
                        ProductId = model.ProductId,
                        LastUpdated = currentDate.ToTimeOffset(),
                        ClientLastUpdated = currentDate.ToTimeOffset(),
                        Uploaded = false
                    });
                }

                //Save Evidence
                foreach (var model in EventImageCollection)
                {
                    // Each image row also records the event's customer and the session territory,
                    // and uses the save timestamp as its RegisterDatetime.
                    _realm.Add(new KEventImages
                    {
                        EventImagesId = Guid.NewGuid().ToString(),
                        EventId = newGuid,
                        CustomerId = EventEntity.CustomerID,
                        TerritoryId = Global.Default.Sesion.TerritoryID,
                        Note = model.Note,
                        Image = model.Image,
                        ShouldSync = true,
                        RegisterDatetime = currentDate.ToTimeOffset(),
                        ClientLastUpdated = currentDate.ToTimeOffset(),
                        LastUpdated = currentDate.ToTimeOffset(),
                        Uploaded = false
                    });
                }

                //Save Inventory
                foreach (var model in EventInventoryCollection)
                {
                    // Each inventory row copies the model's fields almost one for one. A null
                    // Inventory is stored as 0, and audience_code is always set to "FARM".
                    // Customer type comes from the event and sales force from the session.
                    _realm.Add(new KEventInventory
                    {
                        event_inventory_id = Guid.NewGuid().ToString(),
                        event_id = newGuid,
                        product_id = model.ProductId,
                        territory_id = Global.Default.Sesion.TerritoryID,
                        audience_code = "FARM",
                        customer_type = EventEntity.CustomerType,
                        sales_force_id = Global.Default.Sesion.SalesForceId,
                        modified_date_time = currentDate.ToTimeOffset(),
                        inventory = model.Inventory ?? 0,
                        display = model.Display,
                        sku = model.Sku,
                        inventory_start = model.InventoryStart,
                        inventory_last = model.InventoryLast,
                        inventory_stock = model.InventoryStock,
                        inventory_sp = model.InventorySp,
                        price = model.Price,
                        price_retail = model.PriceRetail,
                        price_promo = model.PricePromo,
                        order_det = model.OrderDet,
                        order_sos = model.OrderSos,
                        sales = model.Sales,
                        mat_pop = model.MatPop,
                        price_shown = model.PriceShown,
                        promo = model.Promo,
                        promo_shown = model.PromoShown,
                        disccount = model.Disccount,
                        transfer_order = model.TransferOrder,
                        catalogo = model.Catalog,
                        exhibit = model.Exhibit,
                        dealer = model.Dealer,
                        line = model.Line,
                        mark = model.Mark,
                        notes = model.Notes,
                        approach_trial = model.ApproachTrial,
                        approach_success = model.ApproachSuccess,
                        should_sync = true,
                        LastUpdated = currentDate.ToTimeOffset(),
                        ClientLastUpdated = currentDate.ToTimeOffset(),
                        Uploaded = false
                    });
                }


                //Evento helper
                if (EventPromoLogCollection != null)
                {
                    // Promo helper logs keep the caller's PromoHelperLogId instead of getting a
                    // new GUID; only EventId is replaced with newGuid. TransactionDate takes
                    // currentDate as a plain DateTime, while the other dates are converted with
                    // ToTimeOffset.
                    foreach (var eventHelper in EventPromoLogCollection)
                    {
                        _realm.Add(new KPromoHelperLog
                        {
                            PromoHelperLogId = eventHelper.PromoHelperLogId,
                            EventId = newGuid,
                            ProductId = eventHelper.ProductId,
                            StartDate = eventHelper.StartDate.ToTimeOffset(),
                            EndDate = eventHelper.EndDate.ToTimeOffset(),
                            CustomerId = eventHelper.CustomerId,
                            TransactionDate = currentDate,
                            EmployeeId = eventHelper.EmployeeId,
                            TerritoryId = eventHelper.TerritoryId,
                            PromoHelperId = eventHelper.PromoHelperId,
                            LastUpdated = currentDate.ToTimeOffset(),
                            ClientLastUpdated = currentDate.ToTimeOffset(),
                            Uploaded = false
                        });
                    }
                }


                //Actualizar inventario de muestras
                var samplesInfo = _realm.All<KSampleInfo>().ToList();
                // All KSampleInfo rows are loaded once, and each delivered sample is then matched
                // against this list in memory.
                if (samplesInfo != null)
                {
                    // Each delivered sample is looked up by ProductId. A sample with no stock row
                    // is skipped. If two stock rows share a ProductId, SingleOrDefault throws and
                    // the transaction is abandoned.
                    foreach (var eventSample in EventSampleCollection)
                    {
                        var sample = samplesInfo.Where(s => s.ProductId == eventSample.ProductId).SingleOrDefault();
                        if (sample != null)
                        {
                            // Stock moves from available to delivered. For example, Available 10
                            // and Delivered 2 with a quantity of 3 become 7 and 5. If the same
                            // product appears twice in the list, both quantities are applied.
                            sample.Available = sample.Available - eventSample.Quantity.Value;
                            sample.Delivered = sample.Delivered + eventSample.Quantity.Value;
                            sample.LastUpdated = currentDate.ToTimeOffset();
                            // The changed stock row is written back with the update flag, inside
                            // the same transaction as the event.
                            _realm.Add(sample, true);
                        }
                    }
                }

                //Actualizar inventario de materiales
                var materialInfo = _realm.All<KMaterialInfo>().ToList();
                // Material stock is adjusted the same way as sample stock, using the KMaterialInfo
                // rows.
                if (materialInfo != null)
                {
                    foreach (var eventMat in EventMaterialCollection)
                    {
                        // A material with no stock row is skipped, and duplicate stock rows for
                        // one ProductId make SingleOrDefault throw.
                        var material = materialInfo.Where(s => s.ProductId == eventMat.ProductId).SingleOrDefault();
                        if (material != null)
                        {
                            // For example, Available 20 and Delivered 0 with a quantity of 5
                            // become 15 and 5.
                            material.Available = material.Available - eventMat.Quantity.Value;
                            material.Delivered = material.Delivered + eventMat.Quantity.Value;
                            material.LastUpdated = currentDate.ToTimeOffset();
                            _realm.Add(material, true);
                        }
                    }
                }


                //Save Log
                if (log != null)
                {
                    // The visit log is written only when one is passed in. It copies the start and
                    // end times and the coordinates, and takes territory and employee from the
                    // session.
                    _realm.Add(new KEventLog
                    {
                        EventLogId = Guid.NewGuid().ToString(),
                        TerritoryId = Global.Default.Sesion.TerritoryID,
                        EmployeeId = Global.Default.Sesion.EmployeeID,
                        EventId = newGuid,
                        StartDate = log.StartDate.ToTimeOffset(),
                        EndDate = log.EndDate.ToTimeOffset(),
                        StartGeoLatitude = log.StartGeoLatitude,
                        StartGeoLongitude = log.StartGeoLongitude,
                        EndGeoLatitude = log.EndGeoLatitude,
                        EndGeoLongitude = log.EndGeoLongitude,
                        LastUpdated = currentDate.ToTimeOffset(),
                        ClientLastUpdated = currentDate.ToTimeOffset(),
                        Uploaded = false
                    });
                }

                // The entity log is built from the sync constant, the stored register type and the
                // event id. It is added before Commit, so it is saved or discarded together with
                // the visit.
                var entityType = Constants.SYNC_REGISTRO_VISITA;
                var entityLog = CreateEntityLog(entityType, eventInfo.EventRegisterType, eventInfo.EventId);
                _realm.Add(entityLog);

                // Nothing written above is persisted until this Commit succeeds.
                transaction.Commit();
            }


            return result;
        }


        /// <summary>
        /// Returns null when no KEvent has the given id. Otherwise it returns a model whose codes
        /// are replaced by catalog descriptions, with empty strings or "-----" where no catalog
        /// entry matches.
        /// </summary>
        public EventModel GetEventModelById(string EventId)
        {
            EventModel returnValue = null;
            // SingleOrDefault throws if more than one KEvent shares the id.
            var eventInfo = _realm.All<KEvent>().Where(ev => ev.EventId == EventId).SingleOrDefault();

            if (eventInfo != null)
            {
                // A missing KCustomer leaves the customer type null, so only "ALL" entries match.
                var customer = _realm.All<KCustomer>().Where(s => s.CustomerId == eventInfo.CustomerId).SingleOrDefault();
                var customerType = customer?.CustomerType;
                // The catalog list is read once here and then filtered in memory for each lookup
                // below.
                var catalogs = GetUserCatalogs("ESMX");

                // Each lookup below matches role, code, the session's sales force and either the
                // customer's type or "ALL". Because SingleOrDefault is used, finding both a
                // type-specific entry and an "ALL" entry for one code throws
                // InvalidOperationException.
                var objectiveCatalog = catalogs.Where(s => s.CatalogRole == "event_objc"
                && s.Code == eventInfo.EventObjectives
                && s.SalesForceId == Global.Default.Sesion.SalesForceId
                && (s.CustomerType == customerType || s.CustomerType == "ALL")
                ).SingleOrDefault();

                var commentCatalog = catalogs.Where(s => s.CatalogRole == "event_comments"
                && s.Code == eventInfo.EventComments
                && s.SalesForceId == Global.Default.Sesion.SalesForceId
                && (s.CustomerType == customerType || s.CustomerType == "ALL")).SingleOrDefault();

                var objectiveVirtualCatalog = catalogs.Where(s => s.CatalogRole == "event_virtual_objc"
                && s.Code == eventInfo.EventObjectives
                && s.SalesForceId == Global.Default.Sesion.SalesForceId
                && (s.CustomerType == customerType || s.CustomerType == "ALL")
                ).SingleOrDefault();

                var commentVirtualCatalog = catalogs.Where(s => s.CatalogRole == "event_virtual_comments"
                && s.Code == eventInfo.EventComments
                && s.SalesForceId == Global.Default.Sesion.SalesForceId
                && (s.CustomerType == customerType || s.CustomerType == "ALL")).SingleOrDefault();

                // When no accompanied-by entry matches, the model shows "-----" instead of an
                // empty string.
                var accompaniedByCatalog = catalogs.Where(s => s.CatalogRole == "event_accompanied_by"
                && s.Code == eventInfo.AccompaniedBy
                && s.SalesForceId == Global.Default.Sesion.SalesForceId
                && (s.CustomerType == customerType || s.CustomerType == "ALL")
                ).SingleOrDefault();

                // This lookup also accepts entries whose SalesForceId is null. Because Take(1)
                // comes before SingleOrDefault, several matches give the first one instead of
                // throwing.
                var noRegisterReasonCatalog = catalogs.Where(d => (d.CatalogRole == "event_not_register_reason"
                && (d.CustomerType == customerType || d.CustomerType == "ALL")
                && (d.SalesForceId == Global.Default.Sesion.SalesForceId || d.SalesForceId == null))
                && d.Code == eventInfo.NotRegisterReason
                ).Take(1).SingleOrDefault();

                var notRegisterComment = "";
                if (noRegisterReasonCatalog != null)
                {
                    notRegisterComment = noRegisterReasonCatalog.Description;
                }

                var comentario2 = (commentCatalog != null) ? commentCatalog.Description : "";
                var objetivo = (objectiveCatalog != null) ? objectiveCatalog.Description : "";
                var commentVirtual = (commentVirtualCatalog != null) ? commentVirtualCatalog.Description : "";
                var objetivoVirtual = (objectiveVirtualCatalog != null) ? objectiveVirtualCatalog.Description : "";

                //Planeacion de registro de visita
                var KEventRegisterType = EventRegisterType.Planned;
                // Any EventType other than "EXPR" or "VAP", including "VP" and "VIRT", is reported
                // as Planned.
                if (eventInfo.EventType == "EXPR")
                {
                    KEventRegisterType = EventRegisterType.Express;
                }
                else if (eventInfo.EventType == "VAP")
                {
                    KEventRegisterType = EventRegisterType.VAP;
                }

                var eventRegisterTypeStr = "";
                var contactInStr = "";

                // The register-type catalog is filtered by the customer type found above, which
                // may be null.
                var EventRegisterTypeCatalog = GetEventRegisterTypeCatalog(customerType, true);
                var itemRegisterType = EventRegisterTypeCatalog.Where(s => s.Code == eventInfo.EventRegisterType).SingleOrDefault();

                var ContactInCatalog = GetContactInCatalog(eventInfo.EventRegisterType, customerType);
                // Take(1) lets duplicate contact-in codes resolve to the first match instead of
                // throwing.
                var itemContactIn = ContactInCatalog.Where(s => s.Code == eventInfo.ContactIn).Take(1).SingleOrDefault();

                eventRegisterTypeStr = (itemRegisterType != null) ? itemRegisterType.Description : "";
                contactInStr = (itemContactIn != null) ? itemContactIn.Description : "";


                // Nullable numeric and boolean fields default to 0 or false. ContactEvent is true
                // whenever EventContact holds a non-empty string. Objective and Comments switch to
                // the virtual catalog descriptions for "VIRT" events.
                returnValue = new EventModel()
                {
                    ID = eventInfo.EventId,
                    Objective = (eventInfo.EventType == "VIRT") ? objetivoVirtual : objetivo,
                    Comments = (eventInfo.EventType == "VIRT") ? commentVirtual : comentario2,
                    AccompaniedBy = (accompaniedByCatalog != null) ? accompaniedByCatalog.Description : "-----",
                    MinutesDuration = eventInfo.MinutesDuration ?? 0,
                    AccompaniedByManager = eventInfo.AccompaniedByManager ?? false,
                    Latitude = eventInfo.GeoLatitude ?? 0,
                    Longitude = eventInfo.GeoLongitud ?? 0,
                    NotRegisterReason = eventInfo.NotRegisterReason,
                    NotRegisterComment = eventInfo.NotRegisterComments,
                    NotRegisterCommentDescription = notRegisterComment,
                    Status = eventInfo.Status,
                    ContactEvent = !string.IsNullOrEmpty(eventInfo.EventContact),
                    Signature = eventInfo.SignatureImage,
                    Comment2 = eventInfo.EventComment2,
                    Objective2 = eventInfo.EventObjective2,
                    WithoutInventory = eventInfo.WithoutInventory,
                    WithoutSignature = eventInfo.WithoutSignature,
                    ERegisterType = eventInfo.EventRegisterType,
                    ContactIn = eventInfo.ContactIn,
                    EventRegisterType = KEventRegisterType,
                    ERegisterTypeDescription = eventRegisterTypeStr,
                    ContactInDescription = contactInStr,
                    WithoutSamples = eventInfo.WithoutSamples,
                    SendMail = eventInfo.SendMail
                };


                // revisamos los time zones
                if (!Global.Default.ForceTimeZone)
                {
                    // Without ForceTimeZone, the stored offset is converted directly into
                    // RegisterDate.
                    returnValue.RegisterDate = eventInfo.RegisterDatetime.ToSafeDateTime4();
                }
                else
                {
                    // With ForceTimeZone set, SetRegisterDateUtc fills RegisterDate from the
                    // stored event instead.
                    SetRegisterDateUtc(eventInfo, returnValue);
                }
            }

            // Stays null when the id was not found, so callers must check for null.
            return returnValue;
        }
    }
}
