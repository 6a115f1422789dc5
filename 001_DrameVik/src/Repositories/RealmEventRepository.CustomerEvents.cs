/*
 * Builds display models for a customer's events from Realm data, writes event log records, and
 * lists the products planned for an event. GetEventsByCustomer loads the customer's events newest
 * first and joins each one with its customer, territory link, address, zone and catalog
 * descriptions; any event whose lookups throw is left out of the result. SaveEventLog adds one
 * KEventLog inside a Realm write transaction. GetEventPlanProduct uses a system rule to decide
 * whether plan definitions are matched per event number. It returns the matched products in plan
 * sequence.
 */
using DrameVik.Models;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DrameVik.Repositories
{
    public partial class RealmEventRepository
    {
        /// <summary>
        /// Returns an empty list when the customer has no events. Otherwise it returns one
        /// EventModel per event that is built without an exception.
        /// </summary>
        public List<EventModel> GetEventsByCustomer(string CustomerId)
        {
            List<EventModel> events = new List<EventModel>();

            // The Realm query is materialised here, so the sorting and the loop work on an
            // in-memory list.
            List<KEvent> eventList = _realm.All<KEvent>().Where(s => s.CustomerId == CustomerId).ToList();
            if (eventList != null && eventList.Count > 0)
            {
                // Sorting by PlannedDate descending puts the latest planned event first in the
                // returned list.
                eventList = eventList.OrderByDescending(o => o.PlannedDate).ToList();
                foreach (KEvent eventInfo in eventList)
                {
                    // Every lookup below sits inside this try. A missing customer or territory
                    // link makes a later dereference throw, and the empty catch then drops only
                    // that event and moves on.
                    try
                    {

                        // SingleOrDefault yields null when no customer matches and throws when
                        // more than one does. Either case ends in the catch for this event.
                        KCustomer customer = _realm.All<KCustomer>().Where(w => w.CustomerId == eventInfo.CustomerId).SingleOrDefault();

                        string CustomerType = customer.CustomerType;
                        // The territory link is matched on both the customer and the event's
                        // TerritoryId. It supplies the call address, category and promotion
                        // specialty used below.
                        KCustomerTerritory custTerritory = _realm.All<KCustomerTerritory>().Where(s => s.CustomerId == customer.CustomerId && s.TerritoryId == eventInfo.TerritoryId).SingleOrDefault();

                        var addressList = _realm.All<KAddress>();
                        var phList = _realm.All<KPharmacy>();
                        var instList = _realm.All<KInstitution>();
                        var distList = _realm.All<KDistributor>();
                        var geoData = _realm.All<KGeographyArea>();

                        // Both catalog lists are fetched again for every event in the loop, with
                        // the same fixed argument each time.
                        List<UserCatalogInfo> catalogList = GetUserCatalogs("ESMX");
                        var AudiencieslistCatalog = new List<UserCatalogInfo>();
                        var SpecialtylistCatalog = new List<UserCatalogInfo>();
                        List<SystemCatalogInfo> cataologInfoList = GetSystemCatalogs("ESMX");
                        var typeOfEventList = new List<SystemCatalogInfo>();
                        var statusList = new List<SystemCatalogInfo>();
                        statusList = cataologInfoList.Where(d => d.CatalogRole == "event_status").ToList();
                        typeOfEventList = cataologInfoList.Where(d => d.CatalogRole == "event_type").ToList();

                        // Every branch picks audiences the same way. Only the catalog role used
                        // for the specialty list changes with the customer type: pharmacy_type,
                        // institution_type, distributor_type, or customer_specialties for any
                        // other type. Entries tagged "ALL" are kept alongside those for the
                        // customer's own type.
                        switch (customer.CustomerType)
                        {
                            case "PHAR":
                                AudiencieslistCatalog = catalogList.Where(d => d.CatalogRole == "customer_audiences" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                                SpecialtylistCatalog = catalogList.Where(d => d.CatalogRole == "pharmacy_type" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                                break;
                            case "INST":
                                AudiencieslistCatalog = catalogList.Where(d => d.CatalogRole == "customer_audiences" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                                SpecialtylistCatalog = catalogList.Where(d => d.CatalogRole == "institution_type" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                                break;
                            case "DIST":
                                AudiencieslistCatalog = catalogList.Where(d => d.CatalogRole == "customer_audiences" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                                SpecialtylistCatalog = catalogList.Where(d => d.CatalogRole == "distributor_type" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                                break;
                            default:
                                AudiencieslistCatalog = catalogList.Where(d => d.CatalogRole == "customer_audiences" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                                SpecialtylistCatalog = catalogList.Where(d => d.CatalogRole == "customer_specialties" && (d.CustomerType == CustomerType || d.CustomerType == "ALL")).ToList();
                                break;
                        }
                        var EventStatus = string.Empty;
                        var TypeofEvent = string.Empty;
                        // Take(1) before SingleOrDefault returns the first matching entry when
                        // codes repeat, and null when none match, instead of throwing. A null
                        // leaves the description empty.
                        var statusevents = statusList.Where(d => d.Code == eventInfo.Status).Take(1).SingleOrDefault();
                        var StatusDescription = statusevents != null ? statusevents.Description : string.Empty;
                        var typeevento = typeOfEventList.Where(d => d.Code == eventInfo.EventType).Take(1).SingleOrDefault();

                        var EventTypeDescription = typeevento != null ? typeevento.Description : string.Empty;

                        KGeographyArea zon = null;
                        // The address comes from the territory link's CallAddressId, not from the
                        // event. With no matching address, the address fields and zone stay empty.
                        KAddress addressInfo = addressList.Where(s => s.AddressId == custTerritory.CallAddressId).SingleOrDefault();
                        if (addressInfo != null)
                        {
                            if (addressInfo.ZoneId != null)
                            {
                                // The zone is looked up only when the address has a ZoneId. Its
                                // description later fills LineAddress2.
                                zon = geoData.Where(s => s.GeographyAreaId == addressInfo.ZoneId).SingleOrDefault();
                            }
                        }
                        // EventStatus here holds the audience description found by the territory's
                        // PromotionSpecialty with Extra equal to the customer type. TypeofEvent
                        // holds the specialty description. They become Type1 and Type2, not the
                        // event's status or type.
                        switch (customer.CustomerType)
                        {
                            case "PHAR":
                                // A pharmacy customer with no KPharmacy row leaves phInfo null, so
                                // reading PharmacyType throws and the event is skipped. The INST
                                // and DIST branches behave the same way with their own tables.
                                var phInfo = phList.Where(s => s.CustomerId == customer.CustomerId).SingleOrDefault();
                                var PharmacyType = AudiencieslistCatalog.Where(s => s.Code == custTerritory.PromotionSpecialty && s.Extra == customer.CustomerType).Take(1).SingleOrDefault();
                                EventStatus = (PharmacyType != null ? PharmacyType.Description : string.Empty);
                                var phType = SpecialtylistCatalog.Where(s => s.Code == phInfo.PharmacyType).Take(1).SingleOrDefault();
                                TypeofEvent = phType != null ? phType.Description : string.Empty;
                                break;
                            case "INST":
                                var InstInfo = instList.Where(s => s.CustomerId == customer.CustomerId).SingleOrDefault();
                                var InstituType = AudiencieslistCatalog.Where(s => s.Code == custTerritory.PromotionSpecialty && s.Extra == customer.CustomerType).Take(1).SingleOrDefault();
                                EventStatus = InstituType != null ? InstituType.Description : string.Empty;
                                var instType = SpecialtylistCatalog.Where(s => s.Code == InstInfo.InstitutionType).Take(1).SingleOrDefault();
                                TypeofEvent = instType != null ? instType.Description : string.Empty;
                                break;
                            case "DIST":
                                var DistInfo = distList.Where(s => s.CustomerId == customer.CustomerId).SingleOrDefault();
                                var Distritype = AudiencieslistCatalog.Where(s => s.Code == custTerritory.PromotionSpecialty && s.Extra == customer.CustomerType).Take(1).SingleOrDefault();
                                EventStatus = Distritype != null ? (Distritype.Description) : string.Empty;
                                var distType = SpecialtylistCatalog.Where(s => s.Code == DistInfo.DistributorType).Take(1).SingleOrDefault();
                                TypeofEvent = distType != null ? distType.Description : string.Empty;
                                break;
                            default:
                                var FromSpeciality = AudiencieslistCatalog.Where(s => s.Code == custTerritory.PromotionSpecialty && s.Extra == customer.CustomerType).Take(1).SingleOrDefault();
                                EventStatus = FromSpeciality != null ? FromSpeciality.Description : string.Empty;
                                // Customers of any other type take their specialty from the
                                // customer's own Specialty1 instead of a type-specific table.
                                var prom = SpecialtylistCatalog.Where(s => s.Code == customer.Specialty1).Take(1).SingleOrDefault();
                                TypeofEvent = prom != null ? prom.Description : string.Empty;
                                break;
                        }

                        // Only the exact codes "EXPR" and "VAP" change the register type. Any
                        // other code, including null, stays Planned.
                        EventRegisterType eventRegisterType = EventRegisterType.Planned;
                        if (eventInfo.EventType == "EXPR")
                        {
                            eventRegisterType = EventRegisterType.Express;
                        }
                        else if (eventInfo.EventType == "VAP")
                        {
                            eventRegisterType = EventRegisterType.VAP;
                        }

                        // Category falls back to "-" when the territory's CurrentCategory is null
                        // or empty. ReprogramEvent is true only for a ReprogramDate on or after 2
                        // January 1900, so 1 January 1900 counts as not reprogrammed. ContactEvent
                        // is true for any non-empty EventContact.
                        EventModel model = new EventModel
                        {
                            ID = eventInfo.EventId,
                            Name1 = customer.Name1,
                            Name2 = customer.Name2,
                            Name3 = customer.Name3,
                            Name4 = customer.Name4,
                            CustomerID = customer.CustomerId,
                            Category = custTerritory.CurrentCategory == null || custTerritory.CurrentCategory == "" ? "-" : custTerritory.CurrentCategory,
                            Address1 = addressInfo == null ? "" : addressInfo.Line1Address,
                            Address2 = addressInfo == null ? "" : addressInfo.Line2Address,
                            Address3 = addressInfo == null ? "" : addressInfo.Line3Address,
                            LineAddress2 = zon == null ? "" : zon.Description,
                            Type1 = EventStatus,
                            Type2 = TypeofEvent,
                            AddressId = addressInfo == null ? default : addressInfo.AddressId,
                            Status = eventInfo.Status,
                            EventType = eventInfo.EventType,
                            CustomerType = customer.CustomerType,
                            StatusDescription = StatusDescription,
                            EventTypeDescription = EventTypeDescription,
                            PromotionalSpecitalty = custTerritory.PromotionSpecialty,
                            ERegisterType = eventInfo.EventRegisterType,
                            ReprogramEvent = eventInfo.ReprogramDate >= new DateTime(1900, 1, 2),
                            EventRegisterType = eventRegisterType,
                            ContactEvent = !string.IsNullOrEmpty(eventInfo.EventContact),
                            WithoutInventory = eventInfo.WithoutInventory,
                            WithoutSignature = eventInfo.WithoutSignature,
                            WithoutSamples = eventInfo.WithoutSamples,
                            SendMail = eventInfo.SendMail
                        };

                        // The ForceTimeZone setting decides which helpers fill the program and
                        // register dates. With it off, RegisterDate is converted here directly.
                        if (!Global.Default.ForceTimeZone)
                        {
                            SetProgramDate(eventInfo, model);
                            model.RegisterDate = eventInfo.RegisterDatetime.ToSafeDateTime4();
                        }
                        else
                        {
                            SetProgramDateUtc(eventInfo, model);
                            SetRegisterDateUtc(eventInfo, model);
                        }

                        events.Add(model);
                    }
                    catch (Exception)
                    {

                    }

                }
            }

            return events;

        }

        /// <summary>
        /// The log gets a fresh GUID id, and both update stamps use the current local time.
        /// Uploaded is left null. The method returns true once Write returns, and exceptions from
        /// the write are not caught here.
        /// </summary>
        public bool SaveEventLog(EventLogModel log)
        {
            _realm.Write(() =>
            {
                KEventLog logInfo = new KEventLog();
                logInfo.EventLogId = Guid.NewGuid().ToString();
                logInfo.EventId = log.EventId;
                logInfo.StartDate = log.StartDate.ToTimeOffset();
                logInfo.EndDate = log.EndDate.ToTimeOffset();
                logInfo.StartGeoLatitude = log.StartGeoLatitude;
                logInfo.StartGeoLongitude = log.StartGeoLongitude;
                logInfo.EndGeoLatitude = log.EndGeoLatitude;
                logInfo.EndGeoLongitude = log.EndGeoLongitude;
                logInfo.LastUpdated = DateTime.Now.ToTimeOffset();
                logInfo.ClientLastUpdated = DateTime.Now.ToTimeOffset();
                logInfo.Uploaded = null;
                _realm.Add(logInfo);
            });

            return true;
        }

        /// <summary>
        /// ProductType defaults to "PROM", and NumEvent is only consulted when the system rule's
        /// value is non-zero.
        /// </summary>
        public List<EventProductModel> GetEventPlanProduct(string CustomerType, string PromotionalSpecialty, int CycleId,string ProductType= "PROM" ,int? NumEvent = null)
        {
            // A missing rule is treated as value 0, the same as a rule that is present with value
            // 0.
            var eventProd = GetSystemRuleById("53d72b8c-66e7-49be-958d-e6659790dceb", false, CustomerType);
            var EventProdVal = eventProd != null ? eventProd.Value : 0;
            var eventProductList = new List<EventProductModel>();
            var _prod = new List<KPromotionalPlanDefinition>();
            // With value 0, only definitions whose NumVisit is null match. Otherwise definitions
            // must carry the event number, so a rule value of 1 with NumEvent null selects
            // definitions whose NumVisit is 1.
            if (EventProdVal == 0)
            {
                _prod = _realm.All<KPromotionalPlanDefinition>().Where(s => s.CycleId == CycleId && s.CustomerType == CustomerType && s.PromotionSpecialty == PromotionalSpecialty && s.NumVisit == null && s.ProductType == ProductType).ToList();
            }
            else
            {

                if (NumEvent == null)
                {
                    NumEvent = 1;
                }
                _prod = _realm.All<KPromotionalPlanDefinition>().Where(s => s.CycleId == CycleId && s.CustomerType == CustomerType && s.PromotionSpecialty == PromotionalSpecialty && s.NumVisit == NumEvent && s.ProductType == ProductType).ToList();
            }
            if (_prod != null && _prod.Count > 0)
            {
                // All products are loaded into a list so the join runs in memory. Output follows
                // each definition's Sequence. A product referenced by two definitions appears
                // twice, and definitions without a matching product are dropped.
                var _eventProdArray = _realm.All<KProduct>().ToList().Join(_prod, p => p.ProductId, ep => ep.ProductId, (p, ep) => new { p, ep }).OrderBy(a => a.ep.Sequence).Select(a => a.p);

                var _helper = new DrameVik.Services.DBService();
                foreach (var product in _eventProdArray)
                {
                    var productNameStr = "";
                    // Products for which the helper returns a non-null record get a star prefix on
                    // their display name.
                    if (_helper.GetPromoHelper(product.ProductId) != null)
                    {
                        productNameStr = "★ " + product.ProductName;
                    }
                    else
                    {
                        productNameStr =   product.ProductName;
                    }

                    // EventId is left empty because these entries describe the plan and are not
                    // yet tied to an event.
                    eventProductList.Add(new EventProductModel
                    {
                        EventId = string.Empty,
                        ProductId = product.ProductId,
                        ProductName = productNameStr
                    });
                }
            }
            return eventProductList;
        }
    }
}
