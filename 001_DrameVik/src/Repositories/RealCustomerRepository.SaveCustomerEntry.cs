/*
 * Stores a customer captured on the device in the local Realm database and provides two read
 * helpers. SaveCustomerEntry runs a single write transaction that does five things: it adds the
 * customer row, a link to the session's territory and one detail row picked by the customer type
 * code; it inserts or updates addresses, address relations and phones by their own ids; and it
 * adds a validation event and an entity log that points to that event. The customer, territory,
 * detail, address, relation and phone rows all get ClientLastUpdated from one timestamp taken at
 * the start. AskForCustomerInDb reports whether a customer id is already stored, and GetZonesCp
 * lists postal-code areas labelled with their parent zone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using Realms;

namespace DrameVik.Repositories
{
    public partial class RealCustomerRepository : RealmBaseRepository, ICustomerRepository
    {
        /// <summary>
        /// Returns true once the transaction commits. If any step throws, the using block disposes
        /// the uncommitted Realm transaction, which rolls back every write made so far, so no
        /// half-saved customer stays in the database and the exception reaches the caller.
        /// </summary>
        public bool SaveCustomerEntry(CustomerEntry entity)
        {
            bool result = false;
            // Read once so every row this save creates or updates carries the same
            // ClientLastUpdated value, keeping them identifiable as one client-side change.
            DateTime now = DateTime.Now;

            // The territory comes from the current session, not from the entry. It is used for the
            // new territory link and as CreatorTerritoryId on every saved relation, replacing
            // whatever the input relation held.
            int territoryId = Global.Default.Sesion.TerritoryID;

            using (var transaction = _realm.BeginWrite())
            {
                KCustomer customer = null;
                KCustomerTerritory customerTerritory = null;

                KDoctor doctor;
                KInstitution institution;
                KPharmacy pharmacy;
                KNoPrescriber noPrescriber;
                KDistributor distributor;

                string customerId = string.Empty;

                // CustomerInfo and CustomerTerritoryInfo must be non-null, as must the detail info
                // object matching the type code. A null one throws here or below, and the whole
                // save is rolled back.
                customerId = entity.CustomerInfo.CustomerId;

                // The customer is always added as a new object, unlike addresses, relations and
                // phones, which are first looked up by id. AskForCustomerInDb gives the existence
                // check for this id.
                customer = new KCustomer { CustomerId = customerId };
                customerTerritory = new KCustomerTerritory
                {
                    CustomerTerritoryId = Guid.NewGuid().ToString(),
                    CustomerId = customerId,
                    TerritoryId = territoryId
                };

                var cData = entity.CustomerInfo;
                customer.CustomerType = cData.CustomerType;
                customer.Specialty1 = cData.Specialty1;
                customer.Specialty2 = cData.Specialty2;
                customer.Name1 = cData.Name1;
                customer.Name2 = cData.Name2;
                customer.Name3 = cData.Name3;
                customer.Name4 = cData.Name4;
                customer.Email = cData.Email;
                customer.Rfc = cData.Rfc;
                customer.License = cData.License;
                customer.License2 = cData.License2;
                customer.License3 = cData.License3;
                customer.Status = cData.Status;
                customer.CreatorTerritoryId = cData.CreatorTerritoryId;
                customer.CreatorEmployeeId = cData.CreatorEmployeeId;
                customer.CreationDate = cData.CreationDate;
                customer.StatusChangeDate = cData.StatusChangeDate;
                customer.LastUpdated = cData.LastUpdated;
                // Only ClientLastUpdated takes the local time; LastUpdated and Uploaded are copied
                // unchanged from the input.
                customer.ClientLastUpdated = now.ToTimeOffset();
                customer.Uploaded = cData.Uploaded;

                var selectData = entity.CustomerTerritoryInfo;
                // The territory link ignores any status or upload flag in the input: it is always
                // stored as "NEW", stamped with now and marked not uploaded.
                customerTerritory.Status = "NEW";
                customerTerritory.StatusChangeDate = now.ToTimeOffset();
                customerTerritory.MarketingValue = selectData.MarketingValue;
                customerTerritory.ContactIn = selectData.ContactIn;
                customerTerritory.CurrentCategory = selectData.CurrentCategory;
                customerTerritory.CallAddressId = selectData.CallAddressId;
                customerTerritory.CallGoal = selectData.CallGoal;
                customerTerritory.CurrentValue = selectData.CurrentValue;
                customerTerritory.PromotionSpecialty = selectData.PromotionSpecialty;
                customerTerritory.ExternalId1 = selectData.ExternalId1;
                customerTerritory.ExternalId2 = selectData.ExternalId2;
                customerTerritory.ExternalId3 = selectData.ExternalId3;
                customerTerritory.ExternalId4 = selectData.ExternalId4;
                customerTerritory.ExternalId5 = selectData.ExternalId5;
                customerTerritory.ExternalId6 = selectData.ExternalId6;
                customerTerritory.ExternalId7 = selectData.ExternalId7;
                customerTerritory.ExternalId8 = selectData.ExternalId8;
                customerTerritory.ExternalId9 = selectData.ExternalId9;
                customerTerritory.ExternalId10 = selectData.ExternalId10;

                customerTerritory.LastUpdated = now.ToTimeOffset();
                customerTerritory.ClientLastUpdated = now.ToTimeOffset();
                customerTerritory.Uploaded = false;

                // Both rows are added before the type switch, so they are stored even when the
                // type code matches no case below.
                _realm.Add(customer);
                _realm.Add(customerTerritory);

                // Only these five codes add a detail row, and the code decides which info object
                // is read. For example, "PHAR" reads only PharmacyInfo, so the other info objects
                // may be null. Any other code stores just the customer and its territory link.
                switch (cData.CustomerType)
                {
                    case "DCTR":
                        var dData = entity.DoctorInfo;
                        doctor = new KDoctor
                        {
                            CustomerId = customerId,
                            Gender = dData.Gender,
                            Title = dData.Title,
                            PrefixCode = dData.PrefixCode,
                            SocialStyle = dData.SocialStyle,
                            BirthYear = dData.BirthYear,
                            BirthMonth = dData.BirthMonth,
                            BirthDay = dData.BirthDay,
                            ClientLastUpdated = now.ToTimeOffset(),
                            LastUpdated = dData.LastUpdated,
                            Uploaded = dData.Uploaded
                        };
                        _realm.Add(doctor);
                        break;
                    case "INST":
                        var iData = entity.InstitutionInfo;
                        institution = new KInstitution
                        {
                            CustomerId = customerId,
                            InstitutionType = iData.InstitutionType,
                            InstitutionSubtype = iData.InstitutionSubtype,
                            CompanyId = iData.CompanyId,
                            Url = iData.Url,
                            Social = iData.Social,
                            ClientLastUpdated = now.ToTimeOffset(),
                            LastUpdated = iData.LastUpdated,
                            Uploaded = iData.Uploaded
                        };
                        _realm.Add(institution);
                        break;
                    case "PHAR":
                        var pData = entity.PharmacyInfo;
                        pharmacy = new KPharmacy
                        {
                            CustomerId = customerId,
                            PharmacyType = pData.PharmacyType,
                            PharmacySubtype = pData.PharmacySubtype,
                            CompanyId = pData.CompanyId,
                            Url = pData.Url,
                            Social = pData.Social,
                            ClientLastUpdated = now.ToTimeOffset(),
                            LastUpdated = pData.LastUpdated,
                            Uploaded = pData.Uploaded
                        };
                        _realm.Add(pharmacy);
                        break;
                    case "NPRE":
                        var nData = entity.NoPrescriberInfo;
                        noPrescriber = new KNoPrescriber
                        {
                            CustomerId = customerId,
                            Title = nData.Title,
                            Gender = nData.Gender,
                            PrefixCode = nData.PrefixCode,
                            SocialStyle = nData.SocialStyle,
                            BirthYear = nData.BirthYear,
                            BirthMonth = nData.BirthMonth,
                            BirthDay = nData.BirthDay,
                            ClientLastUpdated = now.ToTimeOffset(),
                            LastUpdated = nData.LastUpdated,
                            Uploaded = nData.Uploaded
                        };
                        _realm.Add(noPrescriber);
                        break;
                    case "DIST":
                        var dstData = entity.DistributorInfo;
                        distributor = new KDistributor
                        {
                            CustomerId = customerId,
                            DistributorType = dstData.DistributorType,
                            DistributorSubtype = dstData.DistributorSubtype,
                            CompanyId = dstData.CompanyId,
                            Url = dstData.Url,
                            Social = dstData.Social,
                            ClientLastUpdated = now.ToTimeOffset(),
                            LastUpdated = dstData.LastUpdated,
                            Uploaded = dstData.Uploaded
                        };
                        _realm.Add(distributor);
                        break;
                }

                // A null collection is skipped and an empty one writes nothing; the same holds for
                // relations and phones below.
                if (entity.AddessInfo != null)
                {
                    foreach (var temp in entity.AddessInfo)
                    {
                        // Returns null when no stored address has this id. SingleOrDefault throws
                        // if two or more do, which aborts the whole save.
                        var add = _realm.All<KAddress>().Where(s => s.AddressId == temp.AddressId).SingleOrDefault();

                        if (add == null)
                        {
                            var addr = new KAddress()
                            {
                                AddressId = temp.AddressId,
                                AddressType = temp.AddressType,
                                Line1Address = temp.Line1Address,
                                Line2Address = temp.Line2Address,
                                Line3Address = temp.Line3Address,
                                BrickId = temp.BrickId,
                                CityId = temp.CityId,
                                CountryId = temp.CountryId,
                                ExternalId1 = temp.ExternalId1,
                                MunicipalityId = temp.MunicipalityId,
                                PostalCodeId = temp.PostalCodeId,
                                StateId = temp.StateId,
                                ZoneId = temp.ZoneId,
                                ClientLastUpdated = now.ToTimeOffset(),
                                LastUpdated = temp.LastUpdated,
                                Uploaded = temp.Uploaded
                            };

                            _realm.Add(addr);
                        }
                        else
                        {
                            // The existing row is already managed by this realm, so assigning its
                            // properties inside the open transaction changes the stored record.
                            // AddressId is left alone because it is the lookup key.
                            add.AddressType = temp.AddressType;
                            add.Line1Address = temp.Line1Address;
                            add.Line2Address = temp.Line2Address;
                            add.Line3Address = temp.Line3Address;
                            add.BrickId = temp.BrickId;
                            add.CityId = temp.CityId;
                            add.CountryId = temp.CountryId;
                            add.ExternalId1 = temp.ExternalId1;
                            add.MunicipalityId = temp.MunicipalityId;
                            add.PostalCodeId = temp.PostalCodeId;
                            add.StateId = temp.StateId;
                            add.ZoneId = temp.ZoneId;
                            add.ClientLastUpdated = now.ToTimeOffset();
                            add.LastUpdated = temp.LastUpdated;
                            add.Uploaded = temp.Uploaded;

                            _realm.Add(add, true);
                        }
                    }
                }

                if (entity.CustomerRelationsInfo != null)
                {
                    foreach (var temp in entity.CustomerRelationsInfo)
                    {
                        // Only relations whose type is exactly "ADDR" are stored; any other type
                        // is skipped without error.
                        if (temp.RelationType != "ADDR")
                            continue;

                        // Looked up by CustomerRelationId: a miss inserts a new relation, and a
                        // single match is overwritten field by field.
                        var cust = _realm.All<KCustomerRelation>().Where(s => s.CustomerRelationId == temp.CustomerRelationId).SingleOrDefault();

                        if (cust == null)
                        {
                            var relation = new KCustomerRelation
                            {
                                AddressId = temp.AddressId,
                                ChildCustomerId = temp.ChildCustomerId,
                                CreatorTerritoryId = territoryId,
                                Comments = temp.Comments,
                                ParentCustomerId = temp.ParentCustomerId,
                                RelationType = temp.RelationType,
                                RelationSubtype = temp.RelationSubtype,
                                Status = temp.Status,
                                LastUpdated = temp.LastUpdated,
                                ClientLastUpdated = now.ToTimeOffset(),
                                CustomerRelationId = temp.CustomerRelationId,
                                Uploaded = temp.Uploaded
                            };

                            _realm.Add(relation);
                        }
                        else
                        {
                            cust.AddressId = temp.AddressId;
                            cust.ChildCustomerId = temp.ChildCustomerId;
                            cust.CreatorTerritoryId = territoryId;
                            cust.Comments = temp.Comments;
                            cust.ParentCustomerId = temp.ParentCustomerId;
                            cust.RelationType = temp.RelationType;
                            cust.RelationSubtype = temp.RelationSubtype;
                            cust.Status = temp.Status;
                            cust.LastUpdated = temp.LastUpdated;
                            cust.ClientLastUpdated = now.ToTimeOffset();
                            cust.Uploaded = temp.Uploaded;

                            _realm.Add(cust, true);
                        }
                    }
                }

                if (entity.PhonesInfo != null)
                {
                    foreach (var temp in entity.PhonesInfo)
                    {
                        // Phones are matched by PhoneId. Their CustomerId comes from each phone
                        // entry, not from the customer being saved here.
                        var phon = _realm.All<KPhone>().Where(s => s.PhoneId == temp.PhoneId).SingleOrDefault();

                        if (phon == null)
                        {
                            var ph = new KPhone
                            {
                                AddressId = temp.AddressId,
                                Code = temp.Code,
                                Extension = temp.Extension,
                                CustomerId = temp.CustomerId,
                                Notes = temp.Notes,
                                Number = temp.Number,
                                PhoneId = temp.PhoneId,
                                PhoneOwner = temp.PhoneOwner,
                                PhoneType = temp.PhoneType,
                                Status = temp.Status,
                                LastUpdated = temp.LastUpdated,
                                ClientLastUpdated = now.ToTimeOffset(),
                                Uploaded = temp.Uploaded
                            };

                            _realm.Add(ph);
                        }
                        else
                        {
                            phon.AddressId = temp.AddressId;
                            phon.Code = temp.Code;
                            phon.Extension = temp.Extension;
                            phon.CustomerId = temp.CustomerId;
                            phon.Notes = temp.Notes;
                            phon.Number = temp.Number;
                            phon.PhoneOwner = temp.PhoneOwner;
                            phon.PhoneType = temp.PhoneType;
                            phon.Status = temp.Status;
                            phon.LastUpdated = temp.LastUpdated;
                            phon.ClientLastUpdated = now.ToTimeOffset();
                            phon.Uploaded = temp.Uploaded;

                            _realm.Add(phon, true);
                        }
                    }
                }

                var validation = "";
                // The validation code is the type code followed by "NEWCUST", for example "INST"
                // gives "INSTNEWCUST". An unrecognised type gives an empty code, yet the event is
                // still created below.
                switch (cData.CustomerType)
                {
                    case "DCTR":
                        validation = "DCTRNEWCUST";
                        break;
                    case "PHAR":
                        validation = "PHARNEWCUST";
                        break;
                    case "INST":
                        validation = "INSTNEWCUST";
                        break;
                    case "NPRE":
                        validation = "NPRENEWCUST";
                        break;
                    case "DIST":
                        validation = "DISTNEWCUST";
                        break;
                    default:
                        validation = "";
                        break;
                }

                // The validation event must exist before the log, because the log stores its
                // ValidationEventId. Both are added inside the same transaction, so they commit or
                // roll back together with the customer.
                var change = CreateValidation(" ", " ", "NEW", "NEW", false, customerId, validation, "ALTA", "customer_territory","","","", false);
                _realm.Add(change);

                var value = "";
                value = Constants.SYNC_ALTA_CLIENTE;

                // The log ties the sync action, the customer type and the customer id to a
                // one-element list holding the new event's id.
                var log = CreateEntityLog(value, cData.CustomerType, customerId, new List<string> { change.ValidationEventId });

                _realm.Add(log);

                // Commit is the last step, so every row added above becomes visible together;
                // nothing written in this method is stored before this call.
                result = true;
                transaction.Commit();

            }

            return result;
        }

        /// <summary>
        /// Returns true when exactly one stored customer has this id and false when none does.
        /// SingleOrDefault throws if the id appears more than once.
        /// </summary>
        public bool AskForCustomerInDb(string CustomerId)
        {
            bool result = false;

            var query = _realm.All<KCustomer>().Where(s => s.CustomerId == CustomerId).SingleOrDefault();
            if (query != null)
                result = true;
            
            return result;
        }

        /// <summary>
        /// Builds the postal-code list for selection. Each "CP" area is paired with the "ZONE" area
        /// whose GeographyAreaId equals the postal code's ParentAreaId. The result keeps the postal
        /// code's id and a "postal code - zone" description.
        /// </summary>
        public List<GeoCatalog> GetZonesCp()
        {
            // Materialised once so the join below runs against a fixed list of postal-code areas
            // rather than a second pass over GetGeography.
            var zonescp = GetGeography().Where(s => s.GeographyLevel == "CP").ToList();

            // The cast to int? makes the zone id match ParentAreaId's type. A postal code with a
            // null parent therefore matches no zone and is left out. Sorting is by zone
            // description only, so postal codes within one zone keep their join order.
            var result = GetGeography().Where(s => s.GeographyLevel == "ZONE").Join(zonescp, a => (int?)a.GeographyAreaId, b => b.ParentAreaId, (a, b) => new { a, b }).ToList().OrderBy(o => o.a.Description).ToList();

            List<GeoCatalog> temp = new List<GeoCatalog>();

            foreach (var temporal in result)
            {
                string format = "{0} - {1}";

                // For example, a postal code described "01000" under a zone described "Centro"
                // becomes an entry with the postal code's id and description "01000 - Centro".
                temp.Add(new GeoCatalog
                {
                    GeographyAreaId = temporal.b.GeographyAreaId,
                    Description = string.Format(format, temporal.b.Description, temporal.a.Description )
                });
            }

            return temp;
        }
    }
}
