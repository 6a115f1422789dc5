/*
 * Reads events, products and lookup catalogs from the Realm database and shapes them into the
 * models the event screens use. The event lookups find a KEvent by its id, or the newest finished
 * one for a customer and territory, and copy selected fields into EventEntryModel or EventModel.
 * Most catalog methods filter the shared list returned by GetUserCatalogs("ESMX") by catalog role,
 * by the current session's SalesForceId and by customer type (or "ALL"), then sort by SortOrder.
 * The product and sample lists join active products to their alignments, and a system rule decides
 * whether alignments are narrowed by customer type.
 */
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using Realms;
using DrameVik.Services;
using Newtonsoft.Json;
using System.ComponentModel;
using Acr.UserDialogs;

using Xamarin.Forms;
using Syncfusion.SfSchedule.XForms;
using ContentPage = Xamarin.Forms.ContentPage;

using Xamarin.Essentials;

namespace DrameVik.Repositories
{
    public partial class RealmEventRepository : RealmBaseRepository, IEventRepository
    {
        public EventEntryModel GetEventEntry(string EventId)
        {
            // The whole body is guarded so that any failure returns null instead of throwing. If
            // no event matches, reading eventInfo.EventId throws and the catch returns null. If
            // two events share the id, SingleOrDefault throws and the result is also null.
            try
            {
                EventEntryModel model = new EventEntryModel();
                var eventInfo = _realm.All<KEvent>().Where(ev => ev.EventId == EventId).SingleOrDefault();
                model.ID = eventInfo.EventId;
                model.EventType = eventInfo.EventType;
                model.Status = eventInfo.Status;
                model.ERegisterType = eventInfo.EventRegisterType;
                return model;
            }
            catch{ return null; }
        }

        public EventModel GetLastEvent(string CustomerId, int TerritoryId)
        {
            EventModel model = null;
            // Only events with status "DONE" are considered, and type "EXPR" is left out, so the
            // newest non-"EXPR" finished event wins even if a newer "EXPR" one exists.
            var eventsList = _realm.All<KEvent>().Where(d => d.CustomerId == CustomerId && d.TerritoryId == TerritoryId && d.Status == "DONE" && d.EventType != "EXPR").ToList();
            if (eventsList != null && eventsList.Count > 0)
            {
                // The list is non-empty here, so Take(1) yields exactly one item and
                // SingleOrDefault cannot return null or throw.
                var eventInfo = eventsList.OrderByDescending(s => s.RegisterDatetime).Take(1).SingleOrDefault();
                model = new EventModel() { ID = eventInfo.EventId };
            }
            return model;
        }

        public EventEntryModel GetEventById(string ID)
        {
            EventEntryModel model = null;
            // Unlike GetEventEntry there is no try block, so a duplicate EventId makes
            // SingleOrDefault throw to the caller, while a missing one simply returns null.
            var eventInfo = _realm.All<KEvent>().Where(ev => ev.EventId == ID).SingleOrDefault();
            if(eventInfo != null) 
            {
                var customerInfo = _realm.All<KCustomer>().Where(s => s.CustomerId == eventInfo.CustomerId).SingleOrDefault();
                // A missing customer leaves CustomerType null, and the objective filter below then
                // matches only catalog rows whose CustomerType is "ALL".
                var CustomerType = customerInfo?.CustomerType;

                // Looks up the description for the event's stored objective code. SingleOrDefault
                // throws if two rows match, for example when the same code exists both for the
                // customer's type and for "ALL".
                var eventObjectInfo = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_objc" && s.SalesForceId == Global.Default.Sesion.SalesForceId && s.Code==eventInfo.EventObjectives && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).SingleOrDefault();

                EventEntryModel eEntryModel = new EventEntryModel() { ID =  eventInfo.EventId };
                // When no catalog row matches, the description shows a fixed placeholder instead
                // of staying null.
                eEntryModel.ObjectiveDescription = eventObjectInfo != null ? eventObjectInfo.Description : "------";
                // A null coordinate is stored as 0, not null, so callers see 0 for an event
                // without a recorded location.
                eEntryModel.CustomerLatitude = eventInfo.GeoLatitude != null ? (double?)eventInfo.GeoLatitude : 0;
                eEntryModel.CustomerLongitude = eventInfo.GeoLongitud != null ? (double?)eventInfo.GeoLongitud : 0;

                model = eEntryModel;

                // The Global.Default.ForceTimeZone flag picks how RegisterDateTime is filled. When
                // it is false, the raw value goes through Extend.ToSafeDateTime4. When it is true,
                // SetRegisterDateUtc sets it on the model.
                if (!Global.Default.ForceTimeZone)
                {
                    model.RegisterDateTime = Extend.ToSafeDateTime4(eventInfo.RegisterDatetime);
                }
                else
                {
                    SetRegisterDateUtc(eventInfo, model);
                }
            }
            return model;
        }

        public List<UserCatalogInfo> GetEventObjectivesCatalog(string CustomerType)
        {
            // The catalog methods that follow share this filter and differ in the CatalogRole they
            // ask for. Each row must belong to the session's SalesForceId and carry either the
            // given customer type or "ALL", and results come back ordered by SortOrder.
            return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_objc" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).OrderBy(d => d.SortOrder).ToList();
        }

        public List<UserCatalogInfo> GetEventCommentsCatalog(string CustomerType)
        {
            return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_comments" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).OrderBy(d => d.SortOrder).ToList();
        }

        public List<UserCatalogInfo> GetEventAccompaniedByCatalog(string CustomerType)
        {
            return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_accompanied_by" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).OrderBy(d => d.SortOrder).ToList();
        }

        public List<UserCatalogInfo> GetEventDurationCatalog(string CustomerType)
        {
            return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_duration" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).OrderBy(d => d.SortOrder).ToList();
        }

        public List<UserCatalogInfo> GetEventRegisterTypeCatalog(string CustomerType, bool All = false)
        {
            // By default, rows with code "VIRT" are left out. Passing All = true returns every
            // register type for the role.
            if (!All)
            {
                return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_register_type" && s.Code != "VIRT" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).OrderBy(d => d.SortOrder).ToList();
            }
            else 
            {
                return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_register_type" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).OrderBy(d => d.SortOrder).ToList();
            }
        }

        public List<UserCatalogInfo> GetContactInCatalog(string extra, string CustomerType)
        {
            // The extra argument must match the row's Extra field exactly, so this list narrows
            // the contact options to one parent value.
            return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "contact_in" && s.Extra == extra && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).OrderBy(d => d.SortOrder).ToList();
        }

        public List<UserCatalogInfo> GetEventVirtualObjectivesCatalog(string CustomerType)
        {
            return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_virtual_objc" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).OrderBy(d => d.SortOrder).ToList();
        }

        public List<UserCatalogInfo> GetEventVirtualCommentsCatalog(string CustomerType)
        {
            return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_virtual_comments" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).OrderBy(d => d.SortOrder).ToList();
        }

        public List<EventProductModel> GetEventPlanProducts(string EventId)
        {
            var model = new List<EventProductModel>();
            return model;
        }

        public List<EventSampleModel> GetEventPlanSamples(string EventId)
        {
            var model = new List<EventSampleModel>();
            return model;
        }

        public List<EventMaterialModel> GetEventPlanMaterial(string EventId)
        {
            var model = new List<EventMaterialModel>();
            return model;
        }

        public List<EventProductModel> GetProductsList(string ProductType, int SalesForceId, string CustomerType)
        {
            List<EventProductModel> model = new List<EventProductModel>();

            List<KProduct> pListFisrt = _realm.All<KProduct>().Where(s => s.Status == "ACTV" && s.ProductType == ProductType).ToList();
            List<KProductAlignment> paList = new List<KProductAlignment>();
            // The rule's Value selects the alignment set. A value of 0 keeps every alignment, and
            // any other value keeps only alignments for the given customer type.
            var isActive = GetSystemRuleById("09c352c7-b270-4198-82af-3129fc6b3ee4", false, CustomerType, null).Value;
            if (isActive == 0)
            {
                paList = _realm.All<KProductAlignment>().ToList();

            }
            else
            {
                paList = _realm.All<KProductAlignment>().Where(s => s.CustomerType == CustomerType).ToList();
            }

            // The join yields one row per matching alignment, so a product aligned twice for the
            // same sales force appears twice. Products without an alignment for SalesForceId are
            // dropped, and order follows the alignment's Sequence.
            var pList = pListFisrt.Join(paList, p => p.ProductId, pa => pa.ProductId, (p, pa) => new { p = p, pa = pa }).Where(a => a.pa.SalesForceId == SalesForceId).OrderBy(a => a.pa.Sequence).Select(a => a.p);
            // A DBService is created here for the promo lookups and is used only inside the loop
            // below.
            DBService DBService = new DBService();
            foreach (var p in pList)
            {
                // Products that have a promo helper get a star prefix in their display name, for
                // example "X" becomes "★ X". The ProductId is unchanged.
                if (DBService.GetPromoHelper(p.ProductId) != null)
                {
                    string promoLimg = "";
                    promoLimg = "★ " + p.ProductName;
                    model.Add(new EventProductModel() { ProductId = p.ProductId, ProductName = promoLimg });
                }
                else
                {
                    model.Add(new EventProductModel() { ProductId = p.ProductId, ProductName = p.ProductName });
                }
            }
            return model;
        }

        public List<UserCatalogInfo> GetEventNoteTypeCatalog(string CustomerType)
        {
            return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_note_type" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).OrderBy(d => d.SortOrder).ToList();
        }

        public List<UserCatalogInfo> GetEventNoteSubType(string NoteType, string CustomerType)
        {
            // Subtypes are linked to their parent note type through the Extra field, so only rows
            // whose Extra equals NoteType are returned.
            return GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_note_subtype" && s.Extra == NoteType && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).OrderBy(d => d.SortOrder).ToList();
        }

        public List<EventSampleModel> GetSamplesList(int SalesForceId, string CustomerType)
        {
            List<EventSampleModel> model = new List<EventSampleModel>();

            // Works the same way as GetProductsList, but the product type is fixed to "SAMP" and
            // names are not marked for promos.
            List<KProduct> pListFisrt = _realm.All<KProduct>().Where(s => s.Status == "ACTV" && s.ProductType=="SAMP").ToList();
            List<KProductAlignment> paList = new List<KProductAlignment>(); 
            if (GetSystemRuleById("09c352c7-b270-4198-82af-3129fc6b3ee4", false, CustomerType, null).Value == 0)
            {
                paList = _realm.All<KProductAlignment>().ToList();

            }
            else
            {
                paList = _realm.All<KProductAlignment>().Where(s => s.CustomerType == CustomerType).ToList();
            }

            // Filters by the SalesForceId parameter, not the session value used by the catalog
            // methods, so the caller decides which sales force's alignment order applies.
            var pList = pListFisrt.Join(paList, p => p.ProductId, pa => pa.ProductId, (p, pa) => new { p = p, pa = pa }).Where(a => a.pa.SalesForceId == SalesForceId).OrderBy(a => a.pa.Sequence).Select(a => a.p);

            foreach (var p in pList)
            {
                model.Add(new EventSampleModel() { ProductId = p.ProductId, ProductName = p.ProductName });
            }
            return model;
        }
    }
}
