/*
 * Reads catalogues, geography and customer details from the Realm instance and maps them to view
 * models. User catalogues come through GetCatalog, which filters by role and customer type. System
 * catalogues come through GetSystemCatalog, which filters by role only. Most customer queries are
 * scoped to Global.Default.Sesion.TerritoryID, so they assume a session exists. Realm queries are
 * mostly turned into lists first, and the joins, lookups and description resolution then run in
 * memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using DrameVik.Services;
using Realms;

namespace DrameVik.Repositories
{
    /// <summary>
    /// The ICustomerRepository members not in the other pieces: catalogues, geography, the
    /// customer's addresses, phones, plans, parameters and schedules, and the saves of a customer,
    /// its GPS point, inactivation, reactivation and call plan. Every save logs the KEntitySyncLog
    /// row the sync uploads, with the ids of the validations it created.
    /// </summary>
    public partial class RealCustomerRepository : RealmBaseRepository, ICustomerRepository
    {
        #region Catalogues

        /// <summary>
        /// An empty CustomerType keeps every entry of the role. Otherwise only entries of that type
        /// or marked "ALL" are kept; for type X, rows of X and of ALL pass and rows of Y do not.
        /// The result is ordered by SortOrder.
        /// </summary>
        private List<UserCatalogInfo> GetCatalog(string role, string CustomerType = "")
        {
            // The literal is passed through unchanged to GetUserCatalogs.
            return GetUserCatalogs("ESMX")
                .Where(s => s.CatalogRole == role && (string.IsNullOrEmpty(CustomerType) || s.CustomerType == CustomerType || s.CustomerType == "ALL"))
                .OrderBy(d => d.SortOrder)
                .ToList();
        }

        /// <summary>
        /// No customer type filter applies here, only the role and the SortOrder ordering.
        /// </summary>
        private List<SystemCatalogInfo> GetSystemCatalog(string role)
        {
            return GetSystemCatalogs("ESMX").Where(s => s.CatalogRole == role).OrderBy(d => d.SortOrder).ToList();
        }

        /// <summary>
        /// The flag catalogues (customer_flag1 to customer_flag10) of a customer type.
        /// </summary>
        private List<UserCatalogInfo> GetFlagName(string role, string CustomerType)
        {
            return GetCatalog(role, CustomerType);
        }

        /// <summary>
        /// The customer types configured as visible CSTYPE entries of the CRM configuration.
        /// </summary>
        public List<UserCatalogInfo> GetCustTypeCatalog()
        {
            // The ordering by Sort and the projection run in memory after ToList. Both Code and
            // CustomerType take the config's CustomerType, and the Label becomes the Description.
            return _realm.All<KCrmConfig>().Where(s => s.CrmSection == "CSTYPE" && s.Visible).ToList()
                .OrderBy(s => s.Sort)
                .Select(s => new UserCatalogInfo { Code = s.CustomerType, Description = s.Label, CustomerType = s.CustomerType })
                .ToList();
        }

        /// <summary>
        /// This method and GetAllSpecialtiesCatalog read the same role with the same filter, so
        /// they return the same list.
        /// </summary>
        public List<UserCatalogInfo> GetSpecialtyCatalog(string CustomerType) => GetCatalog(Constants.CAT_ESPECIALIDAD, CustomerType);
        public List<UserCatalogInfo> GetAllSpecialtiesCatalog(string CustomerType) => GetCatalog(Constants.CAT_ESPECIALIDAD, CustomerType);
        public List<UserCatalogInfo> GetSubSpecialtyCatalog(string CustomerType) => GetCatalog(Constants.CAT_SUBESPECIALIDAD, CustomerType);
        public List<UserCatalogInfo> GetSocialStyleCatalog(string CustomerType) => GetCatalog(Constants.CAT_ESTILOSOCIAL, CustomerType);
        public List<UserCatalogInfo> GetMarketingCatalog(string CustomerType) => GetCatalog(Constants.CAT_MARKETING, CustomerType);
        public List<UserCatalogInfo> GetPromotionsCatalog(string CustomerType) => GetCatalog(Constants.CAT_AUDIENCIA, CustomerType);
        public List<UserCatalogInfo> GetFrequencyCatalog(string CustomerType) => GetCatalog(Constants.CAT_FRECUENCIA, CustomerType);
        public List<UserCatalogInfo> GetGenderCatalog(string CustomerType) => GetCatalog(Constants.CAT_GENERO, CustomerType);
        public List<UserCatalogInfo> GetAddrTypeCatalog(string CustomerType) => GetCatalog(Constants.CAT_TIPODIRECCION, CustomerType);
        public List<UserCatalogInfo> GetPhoneTypeCatalog(string CustomerType) => GetCatalog(Constants.CAT_TIPOTELEFONO, CustomerType);
        public List<UserCatalogInfo> GetCitaContactoTypeCatalog(string CustomerType) => GetCatalog("contact_in", CustomerType);
        public List<UserCatalogInfo> GetCompaniesCatalog(string CustomerType) => GetCatalog("company", CustomerType);
        public List<UserCatalogInfo> GetPharmacyTypeCatalog(string CustomerType) => GetCatalog(Constants.CAT_TIPOFARMACIA, CustomerType);
        public List<UserCatalogInfo> GetInstitutionTypeCatalog(string CustomerType) => GetCatalog(Constants.CAT_TIPOHOSPITAL, CustomerType);
        /// <summary>
        /// No type is passed, so distributor types of every customer type are returned.
        /// </summary>
        public List<UserCatalogInfo> GetDistributorTypeCatalog() => GetCatalog(Constants.CAT_TIPODISTRIBUIDOR);

        /// <summary>
        /// Subtypes hang from their type through Extra, the type's code.
        /// </summary>
        public List<UserCatalogInfo> GetPharmacySubTypeCatalog(string extra, string CustomerType) => GetCatalog(Constants.CAT_SUBTIPOFARMACIA, CustomerType).Where(s => s.Extra == extra).ToList();
        /// <summary>
        /// This is the same Extra-to-type link as the pharmacy subtypes, but over the hospital
        /// subtype role.
        /// </summary>
        public List<UserCatalogInfo> GetInstitutionSubTypeCatalog(string extra, string CustomerType) => GetCatalog(Constants.CAT_SUBTIPOHOSPITAL, CustomerType).Where(s => s.Extra == extra).ToList();
        /// <summary>
        /// No customer type filter applies, only the parent code in Extra.
        /// </summary>
        public List<UserCatalogInfo> GetDistributorSubTypeCatalog(string extra) => GetCatalog(Constants.CAT_SUBTIPODISTRIBUIDOR).Where(s => s.Extra == extra).ToList();

        /// <summary>
        /// Inactivation and reactivation reasons share one catalogue; Extra says which is which.
        /// </summary>
        public List<UserCatalogInfo> GetInactivationCatalog(string CustomerType) => GetCatalog(Constants.CAT_MOTIVOINACTIVO, CustomerType).Where(s => s.Extra != Constants.STATUS_REACT).ToList();
        /// <summary>
        /// This keeps exactly the rows that GetInactivationCatalog drops, so the two lists split
        /// the catalogue between them. Any Extra other than STATUS_REACT, null included, counts as
        /// an inactivation reason.
        /// </summary>
        public List<UserCatalogInfo> GetActivationCatalog(string CustomerType) => GetCatalog(Constants.CAT_MOTIVOINACTIVO, CustomerType).Where(s => s.Extra == Constants.STATUS_REACT).ToList();

        public List<UserCatalogInfo> GetStatusCatalog()
        {
            // The system rows are copied into UserCatalogInfo so status pickers can use the same
            // type as the user catalogues. CustomerType and Extra stay unset.
            return GetSystemCatalog("customer_status").Select(s => new UserCatalogInfo { Code = s.Code, Description = s.Description, CatalogRole = s.CatalogRole, SortOrder = s.SortOrder }).ToList();
        }

        /// <summary>
        /// CustomerType is not used: call weeks come from the system catalogue for every type.
        /// </summary>
        public List<SystemCatalogInfo> GetCallWeekCatalog(string CustomerType) => GetSystemCatalog(Constants.CAT_CALLWEEK);

        /// <summary>
        /// Plan mode 2 plans by cycle day (plan_day); any other mode by day of the week.
        /// </summary>
        public List<SystemCatalogInfo> GetCallDayCatalog(string CustomerType, int Mode) => GetSystemCatalog(Mode == 2 ? Constants.CAT_DAY : Constants.CAT_CALLDAY);

        /// <summary>
        /// CustomerType is not used here either.
        /// </summary>
        public List<SystemCatalogInfo> GetCallHourCatalog(string CustomerType = "") => GetSystemCatalog(Constants.CAT_CALLHOUR);

        public BRuleModel GetBusinessRuleById(string ID, string customerType = "")
        {
            // A null customerType becomes an empty string before it reaches GetSystemRuleById.
            return GetSystemRuleById(ID, false, customerType ?? "");
        }

        #endregion

        #region Geography

        /// <summary>
        /// A null parentID returns the whole level; otherwise only the children of that parent.
        /// Both are ordered by Description.
        /// </summary>
        private List<GeoCatalog> GetGeoLevel(string level, int? parentID)
        {
            return GetGeography().Where(s => s.GeographyLevel == level && (parentID == null || s.ParentAreaId == parentID)).OrderBy(s => s.Description).ToList();
        }

        public List<GeoCatalog> GetCatState(int? parentID = null) => GetGeoLevel(Constants.CAT_STTE, parentID);
        public List<GeoCatalog> GetCatCity(int? parentID = null) => GetGeoLevel(Constants.CAT_CITY, parentID);
        public List<GeoCatalog> GetCatMunc(int? parentID = null) => GetGeoLevel(Constants.CAT_MUNC, parentID);
        public List<GeoCatalog> GetCatColony(int? parentID = null) => GetGeoLevel(Constants.CAT_ZONE, parentID);
        public List<GeoCatalog> GetCatCP(int? parentID = null) => GetGeoLevel(Constants.CAT_CP, parentID);
        public List<GeoCatalog> GetCatBrick(int? parentID = null) => GetGeoLevel(Constants.CAT_BRCK, parentID);
        /// <summary>
        /// The GetAll methods are the parentID-null case of the filtered lookups above them.
        /// </summary>
        public List<GeoCatalog> GetAllStates() => GetGeoLevel(Constants.CAT_STTE, null);
        public List<GeoCatalog> GetAllCities() => GetGeoLevel(Constants.CAT_CITY, null);
        public List<GeoCatalog> GetAllMuncipalities() => GetGeoLevel(Constants.CAT_MUNC, null);

        /// <summary>
        /// Walks up from an area (for example a postal code) through its parents and returns the
        /// area of each level found on the way.
        /// </summary>
        public CustomerAddressHierarchyModel GetCustomerAddressH(int AreaId, string geolvl)
        {
            // The full geography list is loaded once and searched in memory on every step of the
            // walk.
            var areas = GetGeography();
            var result = new CustomerAddressHierarchyModel();
            // A null or empty geolvl matches the area id on any level. If no area matches, an
            // empty model is returned.
            var area = areas.FirstOrDefault(s => s.GeographyAreaId == AreaId && (string.IsNullOrEmpty(geolvl) || s.GeographyLevel == geolvl));
            // The walk stops at an area with no ParentAreaId or when the parent id is not in the
            // list. For example, starting at a postal code whose parent is a zone and then a
            // municipality fills Cp, Zone and Municipality, and leaves State unset if the chain
            // ends there.
            while (area != null)
            {
                // Levels outside these six are skipped, but the walk still moves on to their
                // parent.
                switch (area.GeographyLevel)
                {
                    case Constants.CAT_STTE: result.State = area; break;
                    case Constants.CAT_CITY: result.City = area; break;
                    case Constants.CAT_MUNC: result.Municipality = area; break;
                    case Constants.CAT_ZONE: result.Zone = area; break;
                    case Constants.CAT_CP: result.Cp = area; break;
                    case Constants.CAT_BRCK: result.Brick = area; break;
                }
                area = area.ParentAreaId == null ? null : areas.FirstOrDefault(s => s.GeographyAreaId == area.ParentAreaId);
            }
            return result;
        }

        #endregion

        #region Customer lists

        /// <summary>
        /// A code that is not in the catalogue gives an empty string rather than null.
        /// </summary>
        private string CatalogDescription(List<UserCatalogInfo> catalog, string code)
        {
            var item = catalog.FirstOrDefault(s => s.Code == code);
            return item != null ? item.Description : string.Empty;
        }

        /// <summary>
        /// The customers of the session territory with their GPS point. An empty type or status
        /// means all. Without geo the coordinates are left out.
        /// </summary>
        public List<CustomerGeolocation> GetCustomers(string CustomerType = "", string status = "", bool geo = true)
        {
            // Only customers with a territory row for the session territory are returned.
            int territoryId = Global.Default.Sesion.TerritoryID;
            var territories = _realm.All<KCustomerTerritory>().Where(s => s.TerritoryId == territoryId).ToList();
            if (!string.IsNullOrEmpty(status))
                territories = territories.Where(s => s.Status == status).ToList();

            // All customers are loaded, and the type filter runs in memory.
            var customers = _realm.All<KCustomer>().ToList();
            if (!string.IsNullOrEmpty(CustomerType))
                customers = customers.Where(s => s.CustomerType == CustomerType).ToList();

            // Both catalogues are read without a type filter, so descriptions resolve for
            // customers of every type.
            var audiences = GetCatalog(Constants.CAT_AUDIENCIA);
            var specialties = GetCatalog(Constants.CAT_ESPECIALIDAD);

            // This is an inner join. A territory row with no KCustomer is dropped, and a customer
            // with several rows in the territory appears once per row.
            return (from t in territories
                    join c in customers on t.CustomerId equals c.CustomerId
                    select new CustomerGeolocation
                    {
                        // TypeDescription is resolved from Specialty1 against the specialty
                        // catalogue, and PromotionSpecialtyDescription from the audience
                        // catalogue.
                        Id = c.CustomerId,
                        ctype = c.CustomerType,
                        Name1 = c.Name1,
                        Name2 = c.Name2,
                        Name3 = c.Name3,
                        Name4 = c.Name4,
                        TypeDescription = CatalogDescription(specialties, c.Specialty1),
                        Category = t.CurrentCategory,
                        PromotionSpecialtyDescription = CatalogDescription(audiences, t.PromotionSpecialty),
                        Latitude = geo ? t.GeoLatitude : null,
                        Longitude = geo ? t.GeoLongitud : null
                    }).ToList();
        }

        public CustomerGeolocation GetCustomerGeolocationById(string CustomerId)
        {
            int territoryId = Global.Default.Sesion.TerritoryID;
            // Both the territory row and the customer must exist, or the method returns null.
            // Unlike GetCustomers, no descriptions are filled and coordinates are always included.
            var t = _realm.All<KCustomerTerritory>().Where(s => s.CustomerId == CustomerId && s.TerritoryId == territoryId).FirstOrDefault();
            var c = _realm.All<KCustomer>().Where(s => s.CustomerId == CustomerId).FirstOrDefault();
            if (t == null || c == null)
                return null;
            return new CustomerGeolocation
            {
                Id = c.CustomerId,
                ctype = c.CustomerType,
                Name1 = c.Name1,
                Name2 = c.Name2,
                Name3 = c.Name3,
                Name4 = c.Name4,
                Category = t.CurrentCategory,
                Latitude = t.GeoLatitude,
                Longitude = t.GeoLongitud
            };
        }

        /// <summary>
        /// Returns null when the customer has no row in the session territory. Null Sequence flags
        /// become false.
        /// </summary>
        public CustomerModel GetCustomerTerritoryByIdCustomer(string CustomerId)
        {
            int territoryId = Global.Default.Sesion.TerritoryID;
            var t = _realm.All<KCustomerTerritory>().Where(s => s.CustomerId == CustomerId && s.TerritoryId == territoryId).FirstOrDefault();
            if (t == null)
                return null;
            return new CustomerModel
            {
                ID = t.CustomerId,
                TerritoryId = t.TerritoryId,
                Status = t.Status,
                Category = t.CurrentCategory,
                CallGoal = t.CallGoal,
                AddressId = t.CallAddressId,
                PromoSpecialty = t.PromotionSpecialty,
                Marketing = t.MarketingValue,
                Latitude = t.GeoLatitude,
                Longitude = t.GeoLongitud,
                VirtualCall = t.VirtualCall,
                Sequence1 = t.Sequence1 ?? false,
                Sequence2 = t.Sequence2 ?? false,
                Sequence3 = t.Sequence3 ?? false
            };
        }

        /// <summary>
        /// Returns null when the customer has no row in the session territory.
        /// </summary>
        public string GetCustomerExternalId2(string custId)
        {
            int territoryId = Global.Default.Sesion.TerritoryID;
            var t = _realm.All<KCustomerTerritory>().Where(s => s.CustomerId == custId && s.TerritoryId == territoryId).FirstOrDefault();
            return t != null ? t.ExternalId2 : null;
        }

        /// <summary>
        /// The prescription figures (market shares) of the customer, found by its OD6 (ExternalId2).
        /// </summary>
        public List<CustomerRxModel> GetRxInfo(string CustomerId)
        {
            // A missing or empty OD6 gives an empty list, never null.
            var od6 = GetCustomerExternalId2(CustomerId);
            if (string.IsNullOrEmpty(od6))
                return new List<CustomerRxModel>();
            // The rows are ordered by Sequence in memory. Null Qtr, Mat and Ytd values become 0.
            return _realm.All<KPrescriptionData>().Where(s => s.ExternalId2 == od6).ToList()
                .OrderBy(s => s.Sequence)
                .Select(s => new CustomerRxModel
                {
                    Id = s.PrescriptionDataId.ToString(),
                    CustomerId = CustomerId,
                    Period = s.Period,
                    MarketKey = s.MarketKey,
                    ProductKey = s.ProductKey,
                    Rx = s.Rx,
                    Ms = s.Ms,
                    Qtr = s.Qtr ?? 0,
                    Mat = s.Mat ?? 0,
                    Ytd = s.Ytd ?? 0,
                    PrescriptionDescription = s.PrescriptionDescription,
                    SalesForceId = s.SalesForceId,
                    quintile = s.Quintile
                }).ToList();
        }

        /// <summary>
        /// One entry per visible customer type (CSTYPE) with the active and inactive customers of
        /// the session territory. Status narrows the count; customerTypes narrows the types.
        /// </summary>
        public List<HomeCustomerModel> GetHomesCustomers2(string Status, string[] customerTypes)
        {
            // When Status is set, the counts cover only that status. With Status equal to
            // STATUS_ACT, for example, every Inac is 0.
            int territoryId = Global.Default.Sesion.TerritoryID;
            var territories = _realm.All<KCustomerTerritory>().Where(s => s.TerritoryId == territoryId).ToList();
            if (!string.IsNullOrEmpty(Status))
                territories = territories.Where(s => s.Status == Status).ToList();
            var customers = _realm.All<KCustomer>().ToList();
            // Only the status and type of each joined row are kept, because only counts are
            // needed.
            var rows = (from t in territories join c in customers on t.CustomerId equals c.CustomerId select new { t.Status, c.CustomerType }).ToList();

            var result = new List<HomeCustomerModel>();
            // Every visible type is emitted, including types with no customers, which get zero
            // counts.
            foreach (var type in GetCustTypeCatalog())
            {
                // A null or empty customerTypes keeps all types; {"A"} keeps only type A.
                if (customerTypes != null && customerTypes.Length > 0 && !customerTypes.Contains(type.Code))
                    continue;
                var ofType = rows.Where(r => r.CustomerType == type.Code).ToList();
                var home = new HomeCustomerModel
                {
                    CustomerType = type.Code,
                    Name = type.Description,
                    Actv = ofType.Count(r => r.Status == Constants.STATUS_ACT),
                    Inac = ofType.Count(r => r.Status == Constants.STATUS_INAC),
                    Image = type.Code + ".png"
                };
                // Count and Value include rows of any status, so they can exceed Actv plus Inac.
                home.Count = ofType.Count;
                home.Value = ofType.Count;
                result.Add(home);
            }
            return result;
        }

        /// <summary>
        /// This and GetCustomerTypes are the unfiltered case of GetHomesCustomers2 and return the
        /// same list.
        /// </summary>
        public List<HomeCustomerModel> GetHomesCustomers() => GetHomesCustomers2("", null);

        public List<HomeCustomerModel> GetCustomerTypes() => GetHomesCustomers2("", null);

        #endregion

        #region Customer detail collections

        /// <summary>
        /// The addresses linked to the customer through its ADDR relations of the given status.
        /// </summary>
        public List<CustomerAddressModel> GetCustomerAddresses(string customerId, string customerType, string status = "ACTV")
        {
            // An empty status keeps relations of every status. The default keeps only "ACTV".
            var relations = _realm.All<KCustomerRelation>().Where(s => s.ParentCustomerId == customerId && s.RelationType == "ADDR").ToList();
            if (!string.IsNullOrEmpty(status))
                relations = relations.Where(s => s.Status == status).ToList();

            // The territory row is read only to mark the call address as the main one.
            var territory = _realm.All<KCustomerTerritory>().Where(s => s.CustomerId == customerId && s.TerritoryId == Global.Default.Sesion.TerritoryID).FirstOrDefault();
            var geography = GetGeography();
            var addressTypes = GetAddrTypeCatalog(customerType);
            var result = new List<CustomerAddressModel>();
            foreach (var relation in relations)
            {
                // A relation whose address row is missing is skipped.
                var a = _realm.All<KAddress>().Where(s => s.AddressId == relation.AddressId).FirstOrDefault();
                if (a == null)
                    continue;
                // A null area id or an id not found in the geography gives an empty string.
                Func<int?, string> geo = id => id == null ? "" : geography.Where(g => g.GeographyAreaId == id).Select(g => g.Description).FirstOrDefault() ?? "";
                var model = new CustomerAddressModel
                {
                    Address_id = a.AddressId,
                    customer_relation_id = relation.CustomerRelationId,
                    addrtype = a.AddressType,
                    TipoDescripcion = CatalogDescription(addressTypes, a.AddressType),
                    AddressTypeDescription = CatalogDescription(addressTypes, a.AddressType),
                    Line1 = a.Line1Address,
                    Line2 = a.Line2Address,
                    Line3 = a.Line3Address,
                    Reference = a.Reference,
                    country_id = a.CountryId.ToSafeStringOrEmpty(),
                    state_id = a.StateId.ToSafeStringOrEmpty(),
                    city_id = a.CityId.ToSafeStringOrEmpty(),
                    municipality_id = a.MunicipalityId.ToSafeStringOrEmpty(),
                    zone_id = a.ZoneId.ToSafeStringOrEmpty(),
                    cp_id = a.PostalCodeId.ToSafeStringOrEmpty(),
                    brick_id = a.BrickId.ToSafeStringOrEmpty(),
                    external_id_1 = a.ExternalId1,
                    StateDescription = geo(a.StateId),
                    CityDescription = geo(a.CityId),
                    MunicipalityDescription = geo(a.MunicipalityId),
                    ZoneDescription = geo(a.ZoneId),
                    Colonia = geo(a.ZoneId),
                    CPDescription = geo(a.PostalCodeId),
                    BrickDescription = geo(a.BrickId),
                    status = relation.Status
                };
                // False when the customer has no row in the session territory.
                model.EsPrincipal = territory != null && territory.CallAddressId == a.AddressId;
                // Set after the initializer, because FullDescripcion is read from the model once
                // its fields are filled.
                model.AddressDescription = model.FullDescripcion;
                result.Add(model);
            }
            return result;
        }

        public List<CustomerPhoneModel> GetCustomerPhones(string customerId, string customerType)
        {
            // Only active phones are returned. PhoneDescription is copied from Line1 after each
            // model is built.
            var phoneTypes = GetPhoneTypeCatalog(customerType);
            return _realm.All<KPhone>().Where(s => s.CustomerId == customerId && s.Status == Constants.STATUS_ACT).ToList()
                .Select(p => new CustomerPhoneModel
                {
                    phone_id = p.PhoneId,
                    phone_type = p.PhoneType,
                    TipoDescripcion = CatalogDescription(phoneTypes, p.PhoneType),
                    phone_owner = p.PhoneOwner,
                    Code = p.Code,
                    Number = p.Number,
                    extension = p.Extension,
                    notes = p.Notes,
                    status = p.Status
                }).Select(p => { p.PhoneDescription = p.Line1; return p; }).ToList();
        }

        /// <summary>
        /// The call plans of the customer in the session territory. otherRealm reads through a
        /// caller's open instance.
        /// </summary>
        public List<CustomerPlanModel> GetCustomerPlan(string customerId, string customerType, string status = "ACTV", Realm otherRealm = null)
        {
            // Only the plan rows are read through otherRealm. Catalogue descriptions still go
            // through GetSystemCatalog.
            var realm = otherRealm ?? _realm;
            int territoryId = Global.Default.Sesion.TerritoryID;
            var plans = realm.All<KCustomerCallPlan>().Where(s => s.CustomerId == customerId && s.TerritoryId == territoryId).ToList();
            if (!string.IsNullOrEmpty(status))
                plans = plans.Where(s => s.Status == status).ToList();
            // Each call loads and filters a system catalogue, so every plan costs three catalogue
            // reads. An unknown code gives a null description.
            Func<string, string, string> desc = (role, code) => GetSystemCatalog(role).Where(s => s.Code == code).Select(s => s.Description).FirstOrDefault();
            // LineDescription and LineDescription2 are copied from Line1 and Line2 after the
            // fields are set.
            return plans.Select(p => new CustomerPlanModel
            {
                ID = p.CustomerCallPlanId,
                CustomerId = p.CustomerId,
                call_week = p.CallWeek,
                call_day = p.CallDay,
                call_hour = p.CallHour,
                Semana = desc(Constants.CAT_CALLWEEK, p.CallWeek),
                Dia = desc(Constants.CAT_CALLDAY, p.CallDay),
                Hora = desc(Constants.CAT_CALLHOUR, p.CallHour),
                event_contact = p.EventContact,
                PlanDay = p.PlanDay.ToString(),
                PlanVirtualCall = p.VirtualCall,
                status = p.Status
            }).Select(p => { p.LineDescription = p.Line1; p.LineDescription2 = p.Line2; return p; }).ToList();
        }

        public List<CustomerParameterModel> GetCustomerParameters(string customerId, string customerType)
        {
            // All parameters and values are loaded once, and descriptions are looked up in memory
            // for each active customer value. An unknown id gives a null description.
            var parameters = _realm.All<KParameter>().ToList();
            var values = _realm.All<KParameterValue>().ToList();
            return _realm.All<KCustomerParameterValue>().Where(s => s.CustomerId == customerId && s.Status == Constants.STATUS_ACT).ToList()
                .Select(v => new CustomerParameterModel
                {
                    customerparametervalueid = v.CustomerParameterValueId,
                    Parameterid = v.ParameterId.ToString(),
                    Parametervalueid = v.ParameterValueId.ToString(),
                    Parameterdescription = parameters.Where(p => p.ParameterId == v.ParameterId).Select(p => p.Description).FirstOrDefault(),
                    Parametervaluedescription = values.Where(p => p.ParameterValueId == v.ParameterValueId).Select(p => p.Description).FirstOrDefault(),
                    Status = v.Status
                }).ToList();
        }

        /// <summary>
        /// The values a parameter can take.
        /// </summary>
        public List<CustomerParameterModel> GetParameterValues(int parameterId)
        {
            // If the parameter row is missing, its values are still listed, with an empty
            // parameter description.
            var parameter = _realm.All<KParameter>().Where(s => s.ParameterId == parameterId).FirstOrDefault();
            return _realm.All<KParameterValue>().Where(s => s.ParameterId == parameterId).ToList()
                .Select(v => new CustomerParameterModel
                {
                    Parameterid = parameterId.ToString(),
                    Parameterdescription = parameter != null ? parameter.Description : "",
                    Parametervalueid = v.ParameterValueId.ToString(),
                    Parametervaluedescription = v.Description
                }).ToList();
        }

        public List<CustomerScheduleModel> GetCustomerSchedule(string CustomerId, string CustomerType)
        {
            // Addresses use the default "ACTV" status. A schedule at an inactive address therefore
            // gets an empty FullAddressLine.
            int territoryId = Global.Default.Sesion.TerritoryID;
            var addresses = GetCustomerAddresses(CustomerId, CustomerType);
            var days = GetSystemCatalog(Constants.CAT_CALLDAY);
            // Only rows with no Deleted value are kept. FullDescriptionPrevio uses the day's
            // description, or the raw BestDay code if none is found; a day described as "Mon" from
            // "09:00" to "10:00" gives "Mon 09:00 - 10:00".
            return _realm.All<KCustomerSchedule>().Where(s => s.CustomerId == CustomerId && s.TerritoryId == territoryId && s.Deleted == null).ToList()
                .Select(s => new CustomerScheduleModel
                {
                    ID = s.CustomerScheduleId,
                    AddressId = s.AddressId,
                    ScheduleOwner = s.ScheduleOwner,
                    ScheduleType = s.ScheduleType,
                    BestWeek = s.BestWeek,
                    BestDay = s.BestDay,
                    StartTime = s.StartTime,
                    EndTime = s.EndTime,
                    FullAddressLine = addresses.Where(a => a.Address_id == s.AddressId).Select(a => a.AddressDescription).FirstOrDefault() ?? "",
                    FullDescriptionPrevio = (days.Where(d => d.Code == s.BestDay).Select(d => d.Description).FirstOrDefault() ?? s.BestDay) + " " + s.StartTime + " - " + s.EndTime
                }).ToList();
        }

        public List<CustomerRelationshipModel> GetCustomerRelationships(string CustomerId, string CustomerType)
        {
            // CustomerType is not used. The lookup goes to a new RealmCustomerRelationRepository
            // with only the customer id.
            return new RealmCustomerRelationRepository().GetCustomerRelationships(CustomerId);
        }

        #endregion
    }
}
