/*
 * Reads an event's child records from the local Realm database and maps them into view models.
 * Each child table is joined to product rows, and notes and images also get descriptions from user
 * catalogs filtered by the session's sales force and a customer type. Each reader filters by
 * EventId, builds a new list and returns it empty, not null, when nothing matches. Only the
 * product reader first checks that the event itself exists. SaveNewPlanDate is the one writer:
 * inside a single write transaction it reschedules a pending event and adds a sync log entry, so
 * both are committed together or not at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using static DrameVik.Global;
using Xamarin.Essentials;
using DrameVik.ViewModels;
using Realms;

namespace DrameVik.Repositories
{
    public partial class RealmEventRepository : RealmBaseRepository, IEventRepository
    {

        /// <summary>
        /// Returns the event's products ordered by RealSequence, or an empty list when no KEvent
        /// has this id; SingleOrDefault throws if two KEvent rows share the id.
        /// </summary>
        public List<EventProductModel> GetEventProducts(string EventId)
        {
            List<EventProductModel> products = new List<EventProductModel>();

            var eventObj = _realm.All<KEvent>().Where(w => w.EventId == EventId).SingleOrDefault();
            if (eventObj != null)
            {
                // ToList loads every product into memory, so the Join below runs in memory over
                // the whole product list.
                var productsRealm = _realm.All<KProduct>().ToList();
                var eventProductsRealm = _realm.All<KEventProduct>().Where(s => s.EventId == EventId);
                // Inner join: link rows whose ProductId matches no product are dropped, and a
                // product linked twice appears twice. RealSequence is nullable and read with
                // .Value below, so each joined link row is expected to carry a sequence.
                var productsDetails = productsRealm.Join(eventProductsRealm, p => p.ProductId, ep => ep.ProductId, (p, ep) => new { p, ep })
                    .OrderBy(a => a.ep.RealSequence)
                    .Select(a => new { a.ep, a.p });

                if (productsDetails != null)
                {
                    foreach (var product in productsDetails)
                    {
                        products.Add(new EventProductModel()
                        {
                            EventId = EventId,
                            ID = product.ep.EventProductId,
                            ProductId = product.p.ProductId,
                            ProductName = product.p.ProductName,
                            Sequence = product.ep.RealSequence.Value
                        });
                    }
                }
            }
          
            return products;
        }

        /// <summary>
        /// Unlike GetEventProducts, this does not check that the event exists; an unknown id just
        /// yields no samples.
        /// </summary>
        public List<EventSampleModel> GetEventSamples(string EventId)
        {
            List<EventSampleModel> samples = new List<EventSampleModel>();

            var eventSampleRealm = _realm.All<KEventSample>().Where(s => s.EventId == EventId);
            var productsRealm = _realm.All<KProduct>().ToList();

            // Products are the outer sequence of the Join, so samples come out in product-list
            // order, not in the order of the sample rows, and samples with an unknown product are
            // dropped.
            var samplesProducts = productsRealm.Join(eventSampleRealm, p => p.ProductId, ep => ep.ProductId, (p, ep) => new { ep, p });


            if (samplesProducts != null)
            {
                foreach (var sample in samplesProducts)
                {
                    // Quantity2 carries the same RealQuantity as text, so the two fields always
                    // start out equal.
                    samples.Add(new EventSampleModel()
                    {
                        EventId = EventId,
                        ID = sample.ep.EventSampleId,
                        ProductId = sample.p.ProductId,
                        ProductName = sample.p.ProductName,
                        Quantity = sample.ep.RealQuantity,
                        Quantity2 = sample.ep.RealQuantity.ToString()
                    });
                }
            }
            return samples;
        }

        /// <summary>
        /// Same pattern as GetEventSamples: an inner join in product-list order that drops material
        /// rows whose product is missing.
        /// </summary>
        public List<EventMaterialModel> GetEventMaterials(string EventId)
        {
            List<EventMaterialModel> materials = new List<EventMaterialModel>();

            var eventMaterialRealm = _realm.All<KEventMaterial>().Where(s => s.EventId == EventId);
            var productsRealm = _realm.All<KProduct>().ToList();

            var materialsProducts = productsRealm.Join(eventMaterialRealm, p => p.ProductId, em => em.ProductId, (p, em) => new { p, em });

            if (materialsProducts != null)
            {
                foreach (var material in materialsProducts)
                {
                    materials.Add(new EventMaterialModel()
                    {
                        EventId = EventId,
                        ProductId = material.p.ProductId,
                        ProductName = material.p.ProductName,
                        Quantity = material.em.RealQuantity,
                        ID = material.em.EventMaterialId
                    });
                }
            }
            return materials;
        }

        /// <summary>
        /// Lists the event's notes with their product and catalog descriptions. The catalogs come
        /// from GetUserCatalogs("ESMX") and keep only entries for the session's sales force and for
        /// either this customer type or "ALL".
        /// </summary>
        public List<EventNoteModel> GetEventNotes(string EventId, string CustomerType)
        {
            List<EventNoteModel> Notes = new List<EventNoteModel>();

            var eventNoteRealm = _realm.All<KEventNote>().Where(s => s.EventId == EventId).ToList();
            if (eventNoteRealm != null)
            {
                // Only active promotional products are candidates, so a note that points at any
                // other product still appears below, but with ProductId 0 and an empty name.
                var productsRealm = _realm.All<KProduct>().Where(s => s.Status == "ACTV" && s.ProductType == "PROM").ToList();
                var catalogType = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_note_type" && s.SalesForceId == Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).ToList();
                var catalogSubType = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_note_subtype" && s.SalesForceId == Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).ToList();

                // DefaultIfEmpty makes this a left join: p is null when no candidate product
                // matches. A note matching two products would be emitted twice.
                var notesProducts = eventNoteRealm.SelectMany(
                    eN => productsRealm.Where(s => s.ProductId == eN.ProductId).DefaultIfEmpty(),
                    (eN, p) => new { eN, p });

                foreach (var note in notesProducts.ToList())
                {
                    // Notes with a negative ProductId are skipped; zero and positive ids are kept.
                    if (!(note.eN.ProductId < 0))
                    {
                        // c1 is null when no catalog entry has the note's type code, which leaves
                        // TypeDescription empty. If the filtered catalog holds the same Code
                        // twice, for example once for the customer type and once for "ALL",
                        // SingleOrDefault throws.
                        var c1 = catalogType != null ? catalogType.Where(isi => isi.Code == note.eN.NoteType).SingleOrDefault() : new UserCatalogInfo();
                        var c2 = catalogSubType != null ? catalogSubType.Where(isj => isj.Code == note.eN.NoteSubtype).SingleOrDefault() : new UserCatalogInfo();

                        Notes.Add(new EventNoteModel()
                        {
                            ID = note.eN.EventNoteId,
                            EventId = EventId,
                            Note = note.eN.Note,
                            ProductId = note.p != null ? note.p.ProductId : 0,
                            ProductName = note.p != null ? note.p.ProductCode : string.Empty,
                            TypeDescription = c1 != null ? c1.Description : string.Empty,
                            SubTypeDescription = c2 != null ? c2.Description : string.Empty,
                            Type = note.eN.NoteType,
                            SubType = note.eN.NoteSubtype
                        });
                    }
                }
            }
            return Notes;
        }

        /// <summary>
        /// Lists the event's images with a type description. Images whose CustomerId is null are
        /// left out by the query.
        /// </summary>
        public List<EventImage> GetEventImages(string EventId, string CustomerType)
        {

            List<EventImage> images = new List<EventImage>();
            var eventImagesRealm = _realm.All<KEventImages>().Where(s => s.EventId == EventId && s.CustomerId != null).ToList();
            if (eventImagesRealm != null)
            {
                var typeCatalog = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_image_type" && (s.CustomerType == CustomerType || s.CustomerType == "ALL") && s.SalesForceId == Default.Sesion.SalesForceId).ToList();

                foreach (var item in eventImagesRealm)
                {
                    // As with notes, an unmatched ImageType gives an empty description, and a Code
                    // listed twice in the filtered catalog makes SingleOrDefault throw.
                    var itemType = typeCatalog != null ? typeCatalog.Where(s => item.ImageType == s.Code).SingleOrDefault() : new UserCatalogInfo();
                    images.Add(new EventImage()
                    {
                        ID = item.EventImagesId,
                        EventId = EventId,
                        Image = item.Image,
                        CustomerId = item.CustomerId,
                        EventImageType = item.ImageType,
                        EventImageTypeDescription = itemType != null ? itemType.Description : string.Empty,
                        Note = item.Note
                    });
                }
            }
            return images;
        }

        /// <summary>
        /// Builds one inventory model per inventory row, copying the stored fields and adding
        /// product code, price per unit, session sales force and the customer's type.
        /// </summary>
        public List<EventInventoryModel> GetEventInventory(string EventId, string CustomerId)
        {
            List<EventInventoryModel> events = new List<EventInventoryModel>();
            var invetoryEventsRealm = _realm.All<KEventInventory>().Where(s => s.event_id == EventId).ToList();
            if (invetoryEventsRealm != null)
            {
                var productRealm = _realm.All<KProduct>().Where(p => p.ProductType == "INVE").ToList();
                // DefaultIfEmpty makes this a left join, so p is null for an inventory row with no
                // matching INVE product. Such a row is kept with an empty description and a zero
                // price per unit. OrderBy sorts only the matches for one row,
                // so the output keeps the order of the inventory rows.
                var eventsProducts = invetoryEventsRealm
                    .SelectMany(eI => productRealm.Where(s => s.ProductId == eI.product_id).DefaultIfEmpty().OrderBy(p => p?.ProductCode), (eI, p) => new { eI, p });


                // customerType is resolved once for all rows; it stays empty when CustomerId is
                // null or empty or no KCustomer has that id.
                var customerType = string.Empty;

                if (!string.IsNullOrEmpty(CustomerId))
                {
                    // SingleOrDefault throws if two customers share the id.
                    var customer = _realm.All<KCustomer>().Where(c => c.CustomerId == CustomerId).SingleOrDefault();

                    if (customer != null)
                    {
                        customerType = customer.CustomerType;
                    }
                }

                foreach (var item in eventsProducts)
                {
                    events.Add(new EventInventoryModel()
                    {
                        ID = item.eI.event_inventory_id,
                        EventId = EventId,
                        ProductId = item.eI.product_id,
                        ProductDescription = item.p != null ? item.p.ProductCode : string.Empty,
                        PricePerUnit = item.p?.PricePerUnit ?? 0,
                        SalesForceId = Default.Sesion.SalesForceId,
                        CustomerType = customerType,
                        Inventory = item.eI.inventory,
                        Display = item.eI.display,
                        Sku = item.eI.sku,
                        InventoryStart = item.eI.inventory_start,
                        InventoryLast = item.eI.inventory_last,
                        InventoryStock = item.eI.inventory_stock,
                        InventorySp = item.eI.inventory_sp,
                        Price = item.eI.price,
                        PriceRetail = item.eI.price_retail,
                        PricePromo = item.eI.price_promo,
                        OrderDet = item.eI.order_det,
                        OrderSos = item.eI.order_sos,
                        Sales = item.eI.sales,
                        MatPop = item.eI.mat_pop,
                        PriceShown = item.eI.price_shown,
                        Promo = item.eI.promo,
                        PromoShown = item.eI.promo_shown,
                        Disccount = item.eI.disccount,
                        TransferOrder = item.eI.transfer_order,
                        Catalog = item.eI.catalogo,
                        Exhibit = item.eI.exhibit,
                        Dealer = item.eI.dealer,
                        Line = item.eI.line,
                        Mark = item.eI.mark,
                        Notes = item.eI.notes,
                        ApproachTrial = item.eI.approach_trial,
                        ApproachSuccess = item.eI.approach_success
                    });
                }
            }
            return events;
        }

        /// <summary>
        /// Reschedules a pending event and returns true, or returns false when the event is missing
        /// or its Status is not "PEND".
        /// </summary>
        public bool SaveNewPlanDate(string EventId, DateTime newDate)
        {
            var result = false;
            // Leaving the using block without Commit disposes the transaction and rolls back every
            // change made inside it, so a failure or a non-pending event writes nothing.
            using (var trans = _realm.BeginWrite())
            {
                var evento = _realm.All<KEvent>().Where(d => d.EventId == EventId).SingleOrDefault();
                if (evento != null)
                {
                    // Only events still in "PEND" status can be rescheduled.
                    if (evento.Status == "PEND")
                    {
                        // The new plan date goes to ReprogramDate, and both update stamps are set
                        // to the current local time. Uploaded is cleared to false.
                        evento.ReprogramDate = newDate.ToTimeOffset();
                        evento.LastUpdated = DateTime.Now.ToTimeOffset();
                        evento.ClientLastUpdated = DateTime.Now.ToTimeOffset();
                        evento.Uploaded = false;

                        // With ForceTimeZone the local zone hour and a UTC copy are also stored.
                        // ToUniversalTime treats a DateTime of Unspecified kind as local time.
                        if (Default.ForceTimeZone)
                        {
                            evento.TimeZoneHour = Default.LocalZoneHour;
                            evento.UtcReprogramDate = newDate.ToUniversalTime();
                        }

                        // The second argument true asks Realm to update an existing object with
                        // the same primary key instead of adding a duplicate.
                        _realm.Add(evento, true);
                        var synctitle = Constants.SYNC_VISITA_REAGENDADA;
                        // The log entry records the rescheduling under the SYNC_VISITA_REAGENDADA
                        // title with the event's register type and id. It is added in the same
                        // transaction, so it is committed only together with the event change.
                        var syncLog = CreateEntityLog(synctitle, evento.EventRegisterType, evento.EventId, null);
                        _realm.Add(syncLog, false);

                        trans.Commit();
                        result = true;
                    }
                }
            }
            return result;
        }
    }
}
