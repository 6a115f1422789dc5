/*
 * Builds read-only view data for visits from the local Realm database through the repository's
 * shared `_realm` instance. `GetEventModelById2` looks up one event, follows it to its customer,
 * that customer's territory record, and the call address and zone. It then turns stored codes into
 * display text using the user and system catalogs. `GetEventNotesByCustomer` gathers the notes of
 * a customer's completed events, newest first, each joined with its promotional product and its
 * note type descriptions.
 */
using Realms;
using DrameVik.Models;
using System;
using System.Linq;
using System.Collections.Generic;
using Syncfusion.Data.Engine;
using Acr.UserDialogs;

namespace DrameVik.Repositories
{
    public partial class RealmEventRepository : RealmBaseRepository, IEventRepository
    {


        /// <summary>
        /// Any exception raised while loading or joining records, such as a missing customer or
        /// territory row, is caught at the end and turns into a null return instead of a partly
        /// filled model.
        /// </summary>
        public EventModel GetEventModelById2(string EventId)
        {
            EventModel model = null;
            try
            {
                // `SingleOrDefault` throws when two rows match, so duplicate ids land in the outer
                // catch and give null.
                var eventInfo = _realm.All<KEvent>().Where(w => w.EventId == EventId).SingleOrDefault();
                var customer = _realm.All<KCustomer>().Where(w => w.CustomerId == eventInfo.CustomerId).SingleOrDefault();
                var CustomerType = customer.CustomerType;
                // The territory row is matched on both customer and the event's territory, so the
                // same customer seen from another territory yields different call address, goal
                // and category.
                var custTerritory = _realm.All<KCustomerTerritory>().Where(s => s.CustomerId == customer.CustomerId && s.TerritoryId == eventInfo.TerritoryId).SingleOrDefault();
                var addressId = custTerritory.CallAddressId;
                var PromotionalSpecitalty = custTerritory.PromotionSpecialty;
                var addresses = _realm.All<KAddress>();
                var pharmacies = _realm.All<KPharmacy>();
                var institutions = _realm.All<KInstitution>();
                var distributors = _realm.All<KDistributor>();
                var geographies = _realm.All<KGeographyArea>();
                var userCatalogs = GetUserCatalogs("ESMX");
                List<UserCatalogInfo> catalogListType1 = new List<UserCatalogInfo>();
                List<UserCatalogInfo> catalogListType2 = new List<UserCatalogInfo>();
                var catalogList = GetSystemCatalogs("ESMX", null);
                List<SystemCatalogInfo> catalogLisTostatus = new List<SystemCatalogInfo>();
                List<SystemCatalogInfo> catalogLisToType = new List<SystemCatalogInfo>();
                // Both lists come from one system catalog fetch and are split by role, so event
                // status and event type codes are translated from separate code sets.
                catalogLisTostatus = catalogList.Where(d => d.CatalogRole == "event_status").ToList();
                catalogLisToType = catalogList.Where(d => d.CatalogRole == "event_type").ToList();
                // Each branch sets the audience list from the `customer_audiences` role and picks
                // a second, type-specific role. Rows for the customer's own type or `ALL` are
                // kept. The `INST` branch keeps every `institution_type` row regardless of
                // customer type.
                switch (customer.CustomerType)
                {
                    case "PHAR":
                        catalogListType1 = userCatalogs.Where(d => d.CatalogRole == "customer_audiences" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                        catalogListType2 = userCatalogs.Where(d => d.CatalogRole == "pharmacy_type" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                        break;
                    case "INST":
                        catalogListType1 = userCatalogs.Where(d => d.CatalogRole == "customer_audiences" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                        catalogListType2 = userCatalogs.Where(d => d.CatalogRole == "institution_type").ToList();
                        break;
                    case "DIST":
                        catalogListType1 = userCatalogs.Where(d => d.CatalogRole == "customer_audiences" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                        catalogListType2 = userCatalogs.Where(d => d.CatalogRole == "distributor_type" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                        break;
                    default:
                        catalogListType1 = userCatalogs.Where(d => d.CatalogRole == "customer_audiences" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                        catalogListType2 = userCatalogs.Where(d => d.CatalogRole == "customer_specialties" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                        break;
                }
                var type1Description = string.Empty;
                var type2Description = string.Empty;
                // `Take(1)` leaves at most one element, so `SingleOrDefault` cannot throw here;
                // the first catalog row with a matching code wins, and an unknown code gives an
                // empty description.
                var statusDesc = catalogLisTostatus.Where(d => d.Code == eventInfo.Status).Take(1).SingleOrDefault();
                var Status = statusDesc != null ? statusDesc.Description : string.Empty;
                var evenTypeDesc = catalogLisToType.Where(d => d.Code == eventInfo.EventType).Take(1).SingleOrDefault();
                var EventType = evenTypeDesc != null ? evenTypeDesc.Description : string.Empty;

                KGeographyArea geography = null;
                // The address comes from the territory's call address, not from any address on the
                // customer record.
                var address = addresses.Where(s => s.AddressId == custTerritory.CallAddressId).SingleOrDefault();

                // The zone lookup runs only when an address exists and has a `ZoneId`; otherwise
                // `geography` stays null and `LineAddress2` becomes empty.
                if (address != null)
                {
                    if (address.ZoneId != null)
                    {
                        geography = geographies.Where(s => s.GeographyAreaId == address.ZoneId).SingleOrDefault();
                    }
                }
                // For pharmacy, institution and distributor customers, both type descriptions are
                // filled only when the matching detail row exists. With no such row, both stay
                // empty, even though the audience code comes from the territory record.
                switch (customer.CustomerType)
                {
                    case "PHAR":
                        KPharmacy phInfo = pharmacies.Where(s => s.CustomerId == customer.CustomerId).SingleOrDefault();
                        if (phInfo != null)
                        {
                            // The audience is matched against the territory's promotion specialty,
                            // not against a field of the pharmacy row.
                            var pharmacyAudien = catalogListType1.Where(s => s.Code == custTerritory.PromotionSpecialty).Take(1).SingleOrDefault();
                            type1Description = pharmacyAudien != null ? pharmacyAudien.Description : string.Empty;
                            var pharmacyType = catalogListType2.Where(s => s.Code == phInfo.PharmacyType).Take(1).SingleOrDefault();
                            type2Description = pharmacyType != null ? pharmacyType.Description : string.Empty;
                        }
                        break;
                    case "INST":
                        KInstitution InstInfo = institutions.Where(s => s.CustomerId == customer.CustomerId).SingleOrDefault();
                        if (InstInfo != null)
                        {
                            var instituteAudien = catalogListType1.Where(s => s.Code == custTerritory.PromotionSpecialty).Take(1).SingleOrDefault();
                            type1Description = instituteAudien != null ? instituteAudien.Description : string.Empty;
                            var instituteType = catalogListType2.Where(s => s.Code == InstInfo.InstitutionType).Take(1).SingleOrDefault();
                            type2Description = instituteType != null ? instituteType.Description : string.Empty;
                        }
                        break;
                    case "DIST":
                        KDistributor DistInfo = distributors.Where(s => s.CustomerId == customer.CustomerId).SingleOrDefault();
                        if (DistInfo != null)
                        {
                            var distributorAudien = catalogListType1.Where(s => s.Code == custTerritory.PromotionSpecialty).Take(1).SingleOrDefault();
                            type1Description = distributorAudien != null ? distributorAudien.Description : string.Empty;
                            var distributorType = catalogListType2.Where(s => s.Code == DistInfo.DistributorType).Take(1).SingleOrDefault();
                            type2Description = distributorType != null ? distributorType.Description : string.Empty;
                        }
                        break;
                    default:
                        // Here no detail table is consulted: the audience again comes from the
                        // territory's promotion specialty and the second description from the
                        // customer's `Specialty1`. Errors are swallowed locally, so failed lookups
                        // leave empty descriptions but still return a model.
                        try
                        {
                            var specialty1 = catalogListType1.Where(s => s.Code == custTerritory.PromotionSpecialty).Take(1).SingleOrDefault();
                            type1Description = specialty1 != null ? specialty1.Description : string.Empty;
                            var audience = catalogListType2.Where(s => s.Code == customer.Specialty1).Take(1).SingleOrDefault();
                            type2Description = audience != null ? audience.Description : string.Empty;
                        }
                        catch { }
                        break;
                }

                // The register type follows the raw event type code: `EXPR` gives Express, `VAP`
                // gives VAP, and every other code, including null, stays Planned.
                var eventRegisterType = EventRegisterType.Planned;

                if (eventInfo.EventType == "EXPR")
                {
                    eventRegisterType = EventRegisterType.Express;
                }
                else if (eventInfo.EventType == "VAP")
                {
                    eventRegisterType = EventRegisterType.VAP;
                }
                // Raw codes such as `Status` and `EventType` are copied alongside their catalog
                // descriptions, so callers can branch on the code and display the text.
                model = new EventModel
                {
                    ID = eventInfo.EventId,
                    Name1 = customer.Name1,
                    Name2 = customer.Name2,
                    Name3 = customer.Name3,
                    Name4 = customer.Name4,
                    CustomerID = customer.CustomerId,
                    CallGoal = custTerritory.CallGoal,
                    Category = !string.IsNullOrEmpty(custTerritory.CurrentCategory) ? custTerritory.CurrentCategory : "-",
                    Address1 = address != null ? address.Line1Address : "",
                    Address2 = address != null ? address.Line2Address : "",
                    Address3 = address != null ? address.Line3Address : "",
                    LineAddress2 = geography != null ? geography.Description : "",
                    Type1 = type1Description,
                    Type2 = type2Description,
                    Status = eventInfo.Status,
                    EventType = eventInfo.EventType,
                    CustomerType = customer.CustomerType,
                    StatusDescription = Status,
                    EventTypeDescription = EventType,
                    NotRegisterReason = eventInfo.NotRegisterReason,
                    NotRegisterComment = eventInfo.NotRegisterComments,
                    ReprogramEvent = eventInfo.ReprogramDate >= new DateTime(1900,01,02),
                    EventRegisterType = eventRegisterType,
                    ContactEvent = !string.IsNullOrEmpty(eventInfo.EventContact),
                    WithoutInventory = eventInfo.WithoutInventory,
                    WithoutSignature = eventInfo.WithoutSignature,
                    ERegisterType = eventInfo.EventRegisterType,
                    WithoutSamples = eventInfo.WithoutSamples,
                    SendMail = eventInfo.SendMail,
                    AddressId = addressId,
                    PromotionalSpecitalty = PromotionalSpecitalty
                };

                // With `ForceTimeZone` off, the program date is set through `SetProgramDate` and
                // the register date through `ToSafeDateTime4`. With it on, both dates go through
                // the `Utc` helpers instead.
                if (!Global.Default.ForceTimeZone)
                {
                    SetProgramDate(eventInfo, model);
                    model.RegisterDate = eventInfo.RegisterDatetime.ToSafeDateTime4();
                }else
                {
                    SetProgramDateUtc(eventInfo, model);
                    SetRegisterDateUtc(eventInfo, model);
                }
            }
            catch
            {
                return null;
            }
            return model;
        }

        /// <summary>
        /// Unlike the method above, nothing here is wrapped in a try block, so errors from the
        /// queries reach the caller. `TerritoryId` is accepted but not used in any query.
        /// </summary>
        public List<EventNoteModel> GetEventNotesByCustomer(string CustomerId, int TerritoryId)
        {
            var result = new List<EventNoteModel>();
            // Only events with status `DONE` are included, across all territories of the customer.
            var events = _realm.All<KEvent>().Where(s => s.CustomerId == CustomerId && s.Status == "DONE").ToList();
            var customer = _realm.All<KCustomer>().Where(s => s.CustomerId == CustomerId).SingleOrDefault();
            var CustomerType = customer.CustomerType;

            if (events != null && events.Count > 0)
            {
                // Sorting by planned date descending puts the notes of the most recently planned
                // events first. Notes inside one event keep the order Realm returned them in.
                events = events.OrderByDescending(o => o.PlannedDate).ToList();
                foreach (var item in events)
                {
                    // Events without notes add nothing and skip the product and catalog loads
                    // below.
                    var notes = _realm.All<KEventNote>().Where(s => s.EventId == item.EventId).ToList();

                    if (notes != null && notes.Count > 0)
                    {
                        // Products and note catalogs are reloaded for every event that has notes.
                        // Only products of type `PROM` can be joined to a note.
                        var products = _realm.All<KProduct>().Where(s => s.ProductType == "PROM").ToList();

                        // Note types and subtypes are restricted to the signed-in session's sales
                        // force and to the customer's type or `ALL`.
                        var EvNoteTypes = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_note_type" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).ToList();
                        var EvNoteSubTypes = GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "event_note_subtype" && s.SalesForceId == Global.Default.Sesion.SalesForceId && (s.CustomerType == CustomerType || s.CustomerType == "ALL")).ToList();

                        // A left join: `DefaultIfEmpty` keeps a note whose product id matches no
                        // promotional product, pairing it with a null product. A note matching two
                        // products with the same id would appear twice.
                        var queryResult = notes.SelectMany(eN => products.Where(s => s.ProductId == eN.ProductId).DefaultIfEmpty(), (eN, p) => new { eN, p }).ToList();
                        foreach (var itemQuery in queryResult)
                        {
                            // `SingleOrDefault` here has no `Take(1)` guard, so two catalog rows
                            // sharing a code throw. No match gives null, and the description falls
                            // back to empty.
                            var eventNoteType = EvNoteTypes != null ? EvNoteTypes.Where(s => s.Code == itemQuery.eN.NoteType).SingleOrDefault() : new UserCatalogInfo();
                            var eventNoteSubType = EvNoteSubTypes != null ? EvNoteSubTypes.Where(s => s.Code == itemQuery.eN.NoteSubtype).SingleOrDefault() : new UserCatalogInfo();
                            // A note without a promotional product gets `ProductId` 0 and an empty
                            // name. `ProductName` carries the product code, not a name, and
                            // `EventDate` is the event's register time, not the planned date used
                            // for sorting.
                            result.Add(new EventNoteModel { EventId = item.EventId, Note = itemQuery.eN.Note, ProductId = itemQuery.p != null ? itemQuery.p.ProductId : 0, ProductName = itemQuery.p != null ? itemQuery.p.ProductCode : string.Empty, TypeDescription = eventNoteType != null ? eventNoteType.Description : string.Empty, SubTypeDescription = eventNoteSubType != null ? eventNoteSubType.Description : string.Empty, EventDate = item.RegisterDatetime.ToSafeDateTime4() });
                        }
                    }
                }
            }

            // An empty list is returned when the customer has no completed events or none of them
            // have notes.
            return result;
        }
    }
}
