/*
 * Reads and writes two kinds of customer data held in a Realm database: active links between
 * customers, and the contacts on a customer's political map. The two relation readers walk active
 * KCustomerRelation rows. They keep a row only when the related customer has a territory link for
 * the session's territory and a KCustomer row, then build display models by joining addresses,
 * zones, CRM rules and user catalogs. GetCustomerMap does the same for KCustomerPoliticalMap rows,
 * taking descriptions from the map catalogs. Both Save methods create, edit or soft-delete one
 * record in a single write transaction with an entity log entry, and the readers stop showing a
 * record once its Status is no longer ACTV.
 */
namespace DrameVik.Repositories
{
    using DrameVik.Models;
    using static DrameVik.Global;
    using Realms;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    /// <summary>
    /// Implements ICustomerRelationRepository over the _realm instance supplied by
    /// RealmBaseRepository; every query and write in the class goes through that field. Filtering
    /// by territory and sales force comes from the shared Default.Sesion values, so results depend
    /// on the session in force when a method is called.
    /// </summary>
    public class RealmCustomerRelationRepository : RealmBaseRepository, ICustomerRelationRepository
    {
        public RealmCustomerRelationRepository() { }

        /// <summary>
        /// Lists the customers that CustomerId is linked to as parent. Catalogs and CRM rules are
        /// loaded once before the loop. Each relation is then enriched from its child customer's
        /// territory link, call address, zone and KCustomer row. A relation is skipped when the
        /// child has no territory link in the session's territory or no KCustomer row, so the
        /// result can be shorter than the number of active relations.
        /// </summary>
        public List<CustomerRelationshipModel> GetCustomerRelationships(string CustomerId)
        {
            var lstCustomers = new List<CustomerRelationshipModel>();
            var status = "ACTV";
            // Only active relations of type CUST where CustomerId is the parent are read;
            // relations soft-deleted by SaveRelationship carry INAC and drop out here.
            Expression<Func<KCustomerRelation, bool>> predicate = q => q.RelationType == "CUST" && q.Status == status && q.ParentCustomerId == CustomerId;

            // GetRelationTypeCatalog always returns exactly one entry (CUST, Cliente), so this is
            // never null and every result gets the same relationship type.
            var catalogRelationTypes = this.GetRelationTypeCatalog().Take(1).SingleOrDefault();
            var catalogRelationsubTypes = this.GetRelationSubTypeCatalog().ToList();

            // ToList materializes the matching relations now, while geography and address below
            // stay as Realm queries that are filtered again for each relation.
            var customerrelation = _realm.All<KCustomerRelation>().Where<KCustomerRelation>(predicate).ToList<KCustomerRelation>();
            var geography = _realm.All<KGeographyArea>();
            var address = _realm.All<KAddress>();
            string Line1Address, Line2Address, Line3Address, ZoneDescription, Address;

            // A single CustomerModel is reused for every relation; each iteration overwrites its
            // five name and type fields before IsAPerson is read.
            CustomerModel customer = new CustomerModel();
            var crmrules = this.GetCrmRules();
            var customerTypes = new List<CrmConfigModel>();
            // Keeps only the customer-type rules (section CSTYPE), ordered by Sort; they supply
            // the label shown as CustomerTypeDescription. The copy loop below leaves customerTypes
            // with the same items in the same order.
            var customerTypesRules = crmrules.Where(z => z.CrmSection == "CSTYPE").OrderBy(o => o.Sort).ToList();
            if (customerTypesRules != null && customerTypesRules.Count > 0)
            {
                foreach (var item in customerTypesRules)
                {
                    customerTypes.Add(item);
                }
            }

            // Audience entries are matched later by Code against the territory link's
            // PromotionSpecialty and by Extra against the customer type.
            var listaSegmentaciones = this.GetUserCatalogs("ESMX").Where(d => d.CatalogRole == "customer_audiences").ToList();

            foreach (var item in customerrelation)
            {
                CustomerRelationshipModel edrelationship = new CustomerRelationshipModel();

                // The child must be assigned to the signed-in territory; relations to customers
                // outside it are left out. The query expects at most one link per customer and
                // territory, since SingleOrDefault throws on two.
                var kcustomerterritory = _realm.All<KCustomerTerritory>().Where(s => s.CustomerId == item.ChildCustomerId && s.TerritoryId == Default.Sesion.TerritoryID).SingleOrDefault();
                if (kcustomerterritory == null)
                {
                    continue;
                }
                KGeographyArea zone = null;
                // The address shown is the call address of the territory link. When that address
                // is missing or has no ZoneId, CustomerAddressLine is left unset.
                var addressInfo = address.Where(s => s.AddressId == kcustomerterritory.CallAddressId).SingleOrDefault();
                if (addressInfo != null)
                {
                    if (addressInfo.ZoneId != null)
                    {
                        var zoneTemp = geography.Where(s => s.GeographyAreaId == addressInfo.ZoneId).ToList();
                        // With no matching zone a blank KGeographyArea is used, so zone is never
                        // null here. The four parts are joined with single spaces even when some
                        // are empty. For example, lines Av 5, empty and Int 2 with zone Centro
                        // give "Av 5  Int 2 Centro", with a double space.
                        zone = zoneTemp.Count > 0 ? zoneTemp.Take(1).SingleOrDefault() : new KGeographyArea();
                        Line1Address = addressInfo != null ? addressInfo.Line1Address : "";
                        Line2Address = addressInfo != null ? addressInfo.Line2Address : "";
                        Line3Address = addressInfo != null ? addressInfo.Line3Address : "";
                        ZoneDescription = zone != null ? zone.Description : "";
                        Address = Line1Address + " " + Line2Address + " " + Line3Address + " " + ZoneDescription;
                        edrelationship.CustomerAddressLine = Address;
                    }
                }

                // The child's KCustomer row supplies the names and type; without it the relation
                // is skipped, even though its address was already resolved.
                var cust = _realm.All<KCustomer>().Where(c => c.CustomerId == item.ChildCustomerId).SingleOrDefault();
                if (cust == null)
                {
                    continue;
                }
                customer.Name1 = cust.Name1;
                customer.Name2 = cust.Name2;
                customer.Name3 = cust.Name3;
                customer.Name4 = cust.Name4;
                customer.CustomerType = cust.CustomerType;
                // Customers for which IsAPerson holds show NameDescription2, others
                // NameDescription4; both are read from the reused model after its fields were set
                // above.
                if (customer.IsAPerson)
                {
                    edrelationship.CustomerName = customer.NameDescription2;
                }
                else
                {
                    edrelationship.CustomerName = customer.NameDescription4;
                }
                edrelationship.ID = item.CustomerRelationId;
                // ParentCustomerID is the queried customer and CustomerID is the child, so the
                // related customer is the row's subject.
                edrelationship.ParentCustomerID = CustomerId;
                edrelationship.CustomerID = item.ChildCustomerId;
                edrelationship.RelationshipType = catalogRelationTypes.Code;
                edrelationship.RelationshipTypeDescription = catalogRelationTypes.Description;
                // A subtype entry matches when its code equals the relation's subtype and it is
                // either tied to the child's customer type or has no customer type at all. With no
                // match the subtype fields stay unset. The catalog must hold at most one matching
                // entry, for example not both a typed and an untyped entry with the same code,
                // since SingleOrDefault throws on two.
                var catalogtype = catalogRelationsubTypes.Where(s => s.Code == item.RelationSubtype
                                                                && (s.CustomerType == cust.CustomerType
                                                                    || s.CustomerType == null)).SingleOrDefault();
                if (catalogtype != null)
                {
                    edrelationship.RelationshipSubType = catalogtype.Code;
                    edrelationship.RelationshipSubTypeDescription = catalogtype.Description;
                }
                // Label of the CSTYPE rule for the child's customer type, or empty when there is
                // none. At most one such rule may exist, as SingleOrDefault throws on duplicates.
                var customertypedescription = customerTypes.Where(s => s.CustomerType == cust.CustomerType).SingleOrDefault();
                edrelationship.CustomerTypeDescription = customertypedescription != null ? customertypedescription.Label : "";
                edrelationship.Comments = item.Comments.ToSafeString();
                // Take(1) before SingleOrDefault yields the first match or null, so duplicates in
                // the audience catalog are accepted here, unlike in the lookups above.
                var catalogspecialty = listaSegmentaciones.Where(s => s.Code == kcustomerterritory.PromotionSpecialty && s.Extra == cust.CustomerType).Take(1).SingleOrDefault();
                edrelationship.SpecialtyDescription = catalogspecialty != null ? catalogspecialty.Description : string.Empty;
                edrelationship.CustomerType = cust.CustomerType;
                lstCustomers.Add(edrelationship);

            }
            return lstCustomers;
        }

        /// <summary>
        /// Mirrors GetCustomerRelationships from the other side: it reads relations where
        /// CustomerId is the child and builds each row from the parent customer's territory link,
        /// address and KCustomer row. ParentCustomerID is not filled, and CustomerID holds the
        /// parent.
        /// </summary>
        public List<CustomerRelationshipModel> GetCustomerRelationshipsAsAChild(string CustomerId)
        {
            var lstCustomers = new List<CustomerRelationshipModel>();
            var status = "ACTV";
            // Same active CUST filter as the parent view, but matched on ChildCustomerId.
            Expression<Func<KCustomerRelation, bool>> predicate = q => q.RelationType == "CUST"
                                                                       && q.Status == status
                                                                       && q.ChildCustomerId == CustomerId;

            var catalogRelationTypes = this.GetRelationTypeCatalog().Take(1).SingleOrDefault();
            var catalogRelationsubTypes = this.GetRelationSubTypeCatalog().ToList();

            var customerrelation = _realm.All<KCustomerRelation>().Where<KCustomerRelation>(predicate).ToList<KCustomerRelation>();
            var geography = _realm.All<KGeographyArea>();
            var address = _realm.All<KAddress>();
            string Line1Address, Line2Address, Line3Address, ZoneDescription, Address;

            CustomerModel customer = new CustomerModel();
            var crmrules = this.GetCrmRules();
            var customerTypes = new List<CrmConfigModel>();
            var customerTypesRules = crmrules.Where(z => z.CrmSection == "CSTYPE").OrderBy(o => o.Sort).ToList();
            if (customerTypesRules != null && customerTypesRules.Count > 0)
            {
                foreach (var item in customerTypesRules)
                {
                    customerTypes.Add(item);
                }
            }
            var listaSegmentaciones = this.GetUserCatalogs("ESMX").Where(d => d.CatalogRole == "customer_audiences").ToList();

            foreach (var item in customerrelation)
            {
                CustomerRelationshipModel edrelationship = new CustomerRelationshipModel();

                // Here the territory link, and so the address and specialty, belong to the parent
                // customer. The relation is skipped when the parent is not in the session's
                // territory.
                var kcustomerterritory = _realm.All<KCustomerTerritory>().Where(s => s.CustomerId == item.ParentCustomerId && s.TerritoryId == Default.Sesion.TerritoryID).SingleOrDefault();
                if (kcustomerterritory == null)
                {
                    continue;
                }
                KGeographyArea zone = null;
                var addressInfo = address.Where(s => s.AddressId == kcustomerterritory.CallAddressId).SingleOrDefault();
                if (addressInfo != null)
                {
                    if (addressInfo.ZoneId != null)
                    {
                        var zoneTemp = geography.Where(s => s.GeographyAreaId == addressInfo.ZoneId).ToList();
                        zone = zoneTemp.Count > 0 ? zoneTemp.Take(1).SingleOrDefault() : new KGeographyArea();
                        Line1Address = addressInfo != null ? addressInfo.Line1Address : "";
                        Line2Address = addressInfo != null ? addressInfo.Line2Address : "";
                        Line3Address = addressInfo != null ? addressInfo.Line3Address : "";
                        ZoneDescription = zone != null ? zone.Description : "";
                        Address = Line1Address + " " + Line2Address + " " + Line3Address + " " + ZoneDescription;
                        edrelationship.CustomerAddressLine = Address;
                    }
                }

                var cust = _realm.All<KCustomer>().Where(c => c.CustomerId == item.ParentCustomerId).SingleOrDefault();
                if (cust == null)
                {
                    continue;
                }
                customer.Name1 = cust.Name1;
                customer.Name2 = cust.Name2;
                customer.Name3 = cust.Name3;
                customer.Name4 = cust.Name4;
                customer.CustomerType = cust.CustomerType;
                if (customer.IsAPerson)
                {
                    edrelationship.CustomerName = customer.NameDescription2;
                }
                else
                {
                    edrelationship.CustomerName = customer.NameDescription4;
                }
                edrelationship.ID = item.CustomerRelationId;
                edrelationship.CustomerID = item.ParentCustomerId;
                edrelationship.RelationshipType = catalogRelationTypes.Code;
                edrelationship.RelationshipTypeDescription = catalogRelationTypes.Description;
                // Unlike the parent view, only subtype entries whose CustomerType equals the
                // parent's type match here; entries with a null CustomerType are not accepted, so
                // the subtype fields can stay unset for codes the parent view would describe.
                var catalogtype = catalogRelationsubTypes.Where(s => s.Code == item.RelationSubtype
                                                                     && s.CustomerType == cust.CustomerType).SingleOrDefault();
                if (catalogtype != null)
                {
                    edrelationship.RelationshipSubType = catalogtype.Code;
                    edrelationship.RelationshipSubTypeDescription = catalogtype.Description;
                }
                var customertypedescription = customerTypes.Where(s => s.CustomerType == cust.CustomerType).SingleOrDefault();
                edrelationship.CustomerTypeDescription = customertypedescription != null ? customertypedescription.Label : "";

                edrelationship.Comments = item.Comments.ToSafeString();
                var catalogspecialty = listaSegmentaciones.Where(s => s.Code == kcustomerterritory.PromotionSpecialty && s.Extra == cust.CustomerType).Take(1).SingleOrDefault();
                edrelationship.SpecialtyDescription = catalogspecialty != null ? catalogspecialty.Description : string.Empty;
                edrelationship.CustomerType = cust.CustomerType;
                lstCustomers.Add(edrelationship);
            }
            return lstCustomers;
        }

        /// <summary>
        /// Subtype entries from the user catalog for the session's sales force, ordered by
        /// SortOrder; both relation readers load this once per call.
        /// </summary>
        public List<UserCatalogInfo> GetRelationSubTypeCatalog()
        {
            return this.GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "customer_relation_subtype" && s.SalesForceId == Default.Sesion.SalesForceId).OrderBy(d => d.SortOrder).ToList();
        }

        /// <summary>
        /// Same shape as the subtype catalog, for role customer_relation_influence; nothing else in
        /// this class reads it.
        /// </summary>
        public List<UserCatalogInfo> GetRelationinfluenceCatalog()
        {
            return this.GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "customer_relation_influence" && s.SalesForceId == Default.Sesion.SalesForceId).OrderBy(d => d.SortOrder).ToList();
        }

        /// <summary>
        /// Built in memory, not read from Realm: always a single CUST entry described as Cliente,
        /// which the relation readers use as the relationship type of every row.
        /// </summary>
        public List<UserCatalogInfo> GetRelationTypeCatalog()
        {
            var relationType = new List<UserCatalogInfo>();
            relationType.Add(new UserCatalogInfo() { CatalogRole = "customer_relation_type", Code = "CUST", Description = "Cliente" });
            return relationType;
        }

        /// <summary>
        /// Applies one change to a relation inside a write transaction. It creates a new record
        /// when IsNew, and otherwise edits or soft-deletes the record with customer.ID. An entity
        /// log entry naming the relation id is added in the same transaction, so the change and its
        /// log are committed together. The method returns true after Commit; a failure throws
        /// instead, and disposing the uncommitted transaction discards the writes.
        /// </summary>
        public bool SaveRelationship(CustomerRelationshipModel customer)
        {
            var statusSaved = false;
            var salesTerritoryId = Default.Sesion.TerritoryID;
            var salesemployeeId = Default.Sesion.EmployeeID;
            CustomerEntry customerEntry = new CustomerEntry();
            using (var transaction = _realm.BeginWrite())
            {
                var currentDateTime = DateTime.Now;

                var customerRelationId = String.Empty;
                // New relations get a fresh GUID string; existing ones keep customer.ID, which is
                // also the id written to the entity log.
                if (customer.IsNew)
                {
                    customerRelationId = System.Guid.NewGuid().ToString();
                }
                else
                {
                    customerRelationId = customer.ID;
                }

                var entityUpdated = Constants.SYNC_CUSTOMER_RELATIONSHIP;

                if (customer.IsNew)
                {
                    // With update false, Add only inserts, which suits the fresh GUID. The record
                    // starts as ACTV with both timestamps equal and Uploaded false, and its
                    // creator territory is the session's.
                    _realm.Add(new KCustomerRelation()
                    {
                        CustomerRelationId = customerRelationId,
                        ParentCustomerId = customer.ParentCustomerID,
                        ChildCustomerId = customer.CustomerID,
                        AddressId = null,
                        RelationType = customer.RelationshipType,
                        RelationSubtype = customer.RelationshipSubType,
                        CreatorTerritoryId = Default.Sesion.TerritoryID,
                        Comments = customer.Comments,
                        Status = "ACTV",
                        LastUpdated = currentDateTime.ToTimeOffset(),
                        ClientLastUpdated = currentDateTime.ToTimeOffset(),
                        Uploaded = false,
                    },
                                  false);
                }
                else
                {
                    var item = _realm.All<KCustomerRelation>().Where(s => s.CustomerRelationId == customer.ID).SingleOrDefault();
                    if (item != null)
                    {
                        // IsEdited is checked first, so a model flagged as both edited and deleted
                        // is updated, not deactivated. With neither flag set the record is not
                        // changed, though the log entry below is still written.
                        if (customer.IsEdited)
                        {
                            item.RelationType = customer.RelationshipType;
                            item.RelationSubtype = customer.RelationshipSubType;
                            item.Comments = customer.Comments;
                            item.ClientLastUpdated = currentDateTime.ToTimeOffset();
                            item.LastUpdated = currentDateTime.ToTimeOffset();
                            item.Uploaded = false;
                            // item came from _realm.All, so it is already managed and the
                            // assignments above are recorded by the transaction; Add with update
                            // true upserts by primary key.
                            _realm.Add(item, true);
                        }
                        else if (customer.Deleted)
                        {
                            // Deletion is soft: Status INAC hides the relation from both readers,
                            // which read only ACTV rows, while Uploaded false marks the change as
                            // not yet uploaded.
                            item.Status = "INAC";
                            item.ClientLastUpdated = currentDateTime.ToTimeOffset();
                            item.LastUpdated = currentDateTime.ToTimeOffset();
                            item.Uploaded = false;
                            _realm.Add(item, true);
                        }
                    }
                }

                // Logged on every call, even when the record was not found or neither flag was
                // set, using the id chosen above.
                var entityLog = this.CreateEntityLog(entityUpdated, "", customerRelationId);
                _realm.Add(entityLog);

                transaction.Commit();
                statusSaved = true;
            }
            return statusSaved;
        }

        /// <summary>
        /// Copies the CRM configuration rows for the session's sales force, plus the rows with no
        /// sales force, into plain CrmConfigModel objects. Callers can then filter and sort them
        /// with LINQ to Objects outside Realm. Order follows the Realm query, so callers sort by
        /// Sort where it matters.
        /// </summary>
        public List<CrmConfigModel> GetCrmRules()
        {
            var crmconfig = _realm.All<KCrmConfig>().Where(s => s.SalesForceId == Default.Sesion.SalesForceId || s.SalesForceId == null).ToList();

            List<CrmConfigModel> CrmRules = new List<CrmConfigModel>();

            foreach (var item in crmconfig)
            {
                CrmRules.Add(new CrmConfigModel
                {
                    CrmSection = item.CrmSection,
                    CrmField = item.CrmField,
                    CustomerType = item.CustomerType,
                    SalesForceId = item.SalesForceId,
                    Label = item.Label,
                    Visible = item.Visible,
                    Editable = item.Editable,
                    Required = item.Required,
                    RequiredMessage = item.RequiredMessage,
                    Sort = item.Sort,
                    CrmType = item.CrmType,
                    CustomerRegistration = item.CustomerRegistration,
                    ValidationType = item.ValidationType,
                    DataModel = item.DataModel,
                    DataField = item.DataField
                });
            }
            return CrmRules;
        }

        /// <summary>
        /// A null or empty CustomerType returns every position entry; a non-empty one keeps only
        /// entries whose Extra equals it. GetCustomerMap passes an empty value and filters by Extra
        /// for each contact instead.
        /// </summary>
        public List<UserCatalogInfo> GetMapPositionCatalog(string CustomerType = "")
        {
            if (!string.IsNullOrEmpty(CustomerType))
            {
                return this.GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "mp_pol_position" && s.Extra == CustomerType).OrderBy(d => d.SortOrder).ToList();
            }
            return this.GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "mp_pol_position").OrderBy(d => d.SortOrder).ToList();
        }

        /// <summary>
        /// Same rule as GetMapPositionCatalog for area entries: null or empty returns all of them,
        /// otherwise Extra must equal CustomerType.
        /// </summary>
        public List<UserCatalogInfo> GetMapAreaCatalog(string CustomerType = "")
        {
            if (!string.IsNullOrEmpty(CustomerType))
            {
                return this.GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "mp_pol_area" && s.Extra == CustomerType).OrderBy(d => d.SortOrder).ToList();
            }
            return this.GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "mp_pol_area").OrderBy(d => d.SortOrder).ToList();
        }

        /// <summary>
        /// Decision and style catalogs are not split by customer type, so GetCustomerMap matches
        /// them on code alone.
        /// </summary>
        public List<UserCatalogInfo> GetMapDecisionCatalog()
        {
            return this.GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "mp_pol_decision").OrderBy(d => d.SortOrder).ToList();
        }

        public List<UserCatalogInfo> GetMapStyleCatalog()
        {
            return this.GetUserCatalogs("ESMX").Where(s => s.CatalogRole == "mp_pol_style").OrderBy(d => d.SortOrder).ToList();
        }

        /// <summary>
        /// Follows the same flow as SaveRelationship for political map contacts. It inserts with a
        /// new GUID when IsNew, otherwise edits every contact field or soft-deletes with INAC. It
        /// then logs under Constants.SYNC_CUSTOMER_MAP in the same transaction and returns true
        /// once committed. The record's territory is the session's at creation.
        /// </summary>
        public bool SaveCustomerMap(CustomerPoliticalMapModel customer)
        {
            var statusSaved = false;
            var salesTerritoryId = Default.Sesion.TerritoryID;
            var salesemployeeId = Default.Sesion.EmployeeID;

            using (var transaction = _realm.BeginWrite())
            {
                var currentDateTime = DateTime.Now;

                var customerPoliticalMapId = String.Empty;
                if (customer.IsNew)
                {
                    customerPoliticalMapId = Guid.NewGuid().ToString();
                }
                else
                {
                    customerPoliticalMapId = customer.ID;
                }

                var entityUpdated = Constants.SYNC_CUSTOMER_MAP;

                if (customer.IsNew)
                {
                    _realm.Add(new KCustomerPoliticalMap()
                    {
                        CustomerPoliticalMapId = customerPoliticalMapId,
                        CustomerId = customer.CustomerId,
                        TerritoryId = salesTerritoryId,
                        CustomerType = customer.CustomerType,
                        StatusChangeDate = currentDateTime.ToTimeOffset(),
                        Name = customer.Name,
                        Position = customer.Position,
                        Area = customer.Area,
                        Activity = customer.Activity,
                        Decision = customer.Decision,
                        Email = customer.Email,
                        Phone = customer.Phone,
                        Fax = customer.Fax,
                        BirthDate = customer.BirthDate,
                        ContactPeople = customer.ContactPeople,
                        OtherInfo = customer.OtherInfo,
                        Style = customer.Style,
                        Interest = customer.Interest,
                        Status = "ACTV",
                        LastUpdated = currentDateTime.ToTimeOffset(),
                        ClientLastUpdated = currentDateTime.ToTimeOffset(),
                        Uploaded = false,
                    },
                                  false);
                }
                else
                {
                    var item = _realm.All<KCustomerPoliticalMap>().Where(s => s.CustomerPoliticalMapId == customer.ID).SingleOrDefault();
                    if (item != null)
                    {
                        // As in SaveRelationship, an edit wins over a delete, and a missing record
                        // only produces the log entry. CustomerId, TerritoryId and CustomerType
                        // are set at creation and not rewritten here.
                        if (customer.IsEdited)
                        {
                            item.Name = customer.Name;
                            item.Position = customer.Position;
                            item.Area = customer.Area;
                            item.Activity = customer.Activity;
                            item.Decision = customer.Decision;
                            item.Email = customer.Email;
                            item.Phone = customer.Phone;
                            item.Fax = customer.Fax;
                            item.BirthDate = customer.BirthDate;
                            item.ContactPeople = customer.ContactPeople;
                            item.OtherInfo = customer.OtherInfo;
                            item.Style = customer.Style;
                            item.Interest = customer.Interest;
                            item.ClientLastUpdated = currentDateTime.ToTimeOffset();
                            item.LastUpdated = currentDateTime.ToTimeOffset();
                            item.Uploaded = false;
                            _realm.Add(item, true);
                        }
                        else if (customer.Deleted)
                        {
                            item.Status = "INAC";
                            item.ClientLastUpdated = currentDateTime.ToTimeOffset();
                            item.LastUpdated = currentDateTime.ToTimeOffset();
                            item.Uploaded = false;
                            _realm.Add(item, true);
                        }
                    }
                }

                var entityLog = this.CreateEntityLog(entityUpdated, "", customerPoliticalMapId);
                _realm.Add(entityLog);

                transaction.Commit();
                statusSaved = true;
            }
            return statusSaved;
        }

        /// <summary>
        /// Lists the active political map contacts of CustomerId with catalog descriptions for
        /// position, area, decision and style. A contact is skipped when its customer has no
        /// KCustomer row. That customer's type is copied to the result and used to pick the typed
        /// position and area entries.
        /// </summary>
        public List<CustomerPoliticalMapModel> GetCustomerMap(string CustomerId)
        {
            var lstCustomers = new List<CustomerPoliticalMapModel>();
            var status = "ACTV";
            Expression<Func<KCustomerPoliticalMap, bool>> predicate = q => q.Status == status
                                                                            && q.CustomerId == CustomerId;

            var catalogPosition = this.GetMapPositionCatalog("");
            var catalogArea = this.GetMapAreaCatalog("");
            var catalogStyle = this.GetMapStyleCatalog();
            var catalogDecision = this.GetMapDecisionCatalog();

            var customerpoliticalmap = _realm.All<KCustomerPoliticalMap>().Where<KCustomerPoliticalMap>(predicate).ToList<KCustomerPoliticalMap>();

            var crmrules = this.GetCrmRules();
            var customerTypes = new List<CrmConfigModel>();
            var customerTypesRules = crmrules.Where(z => z.CrmSection == "CSTYPE").OrderBy(o => o.Sort).ToList();
            if (customerTypesRules != null && customerTypesRules.Count > 0)
            {
                foreach (var item in customerTypesRules)
                {
                    customerTypes.Add(item);
                }
            }

            foreach (var item in customerpoliticalmap)
            {
                CustomerPoliticalMapModel edrelationship = new CustomerPoliticalMapModel();

                var kcustomer = _realm.All<KCustomer>().Where(s => s.CustomerId == item.CustomerId).SingleOrDefault();
                if (kcustomer == null)
                {
                    continue;
                }

                edrelationship.ID = item.CustomerPoliticalMapId;
                edrelationship.CustomerId = CustomerId;
                edrelationship.CustomerType = kcustomer.CustomerType;

                edrelationship.Name = item.Name;

                edrelationship.Position = item.Position;
                // Position and area entries must match both the code and the customer's type,
                // because those catalogs were loaded unfiltered. A missing match leaves the
                // description unset, and the catalog must hold at most one match, since
                // SingleOrDefault throws on two.
                var catalogtype = catalogPosition.Where(s => s.Code == item.Position && s.Extra == kcustomer.CustomerType).SingleOrDefault();
                if (catalogtype != null)
                {
                    edrelationship.PositionDescription = catalogtype.Description;
                }

                edrelationship.Area = item.Area;
                var catalogCategory = catalogArea.Where(s => s.Code == item.Area && s.Extra == kcustomer.CustomerType).SingleOrDefault();
                if (catalogCategory != null)
                {
                    edrelationship.AreaDescription = catalogCategory.Description;
                }

                edrelationship.Activity = item.Activity;

                edrelationship.Decision = item.Decision;
                // Decision and style match on code only; as above, no match leaves the description
                // unset.
                var catalogDecisions = catalogDecision.Where(s => s.Code == item.Decision).SingleOrDefault();
                if (catalogDecisions != null)
                {
                    edrelationship.DecisionDescription = catalogDecisions.Description;
                }

                edrelationship.Email = item.Email;
                edrelationship.Phone = item.Phone;

                edrelationship.BirthDate = item.BirthDate.ToSafeDateTime2();
                edrelationship.ContactPeople = item.ContactPeople;
                edrelationship.OtherInfo = item.OtherInfo;
                edrelationship.Style = item.Style;
                var catalogStyles = catalogStyle.Where(s => s.Code == item.Style).SingleOrDefault();
                if (catalogStyles != null)
                {
                    edrelationship.StyleDescription = catalogStyles.Description;
                }

                edrelationship.Interest = item.Interest;

                lstCustomers.Add(edrelationship);
            }
            return lstCustomers;
        }
    }
}
