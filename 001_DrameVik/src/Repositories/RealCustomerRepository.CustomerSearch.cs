/*
 * Builds the customer list for a search by reading Realm tables, filtering, joining, enriching and
 * sorting in memory. Territory rows (KCustomerTerritory) are filtered by status, ID and the
 * advanced criteria. Customer rows (KCustomer) are filtered by type, names and specialty. The two
 * sets are joined on CustomerId. Each joined pair then gets its address, geography names, catalog
 * descriptions, an active to-do flag and an open check-in flag, and becomes a CustomerModel.
 * Location, name-search and call-plan filters then run on the built models, and the chosen sort is
 * applied last.
 */
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;

namespace DrameVik.Repositories
{
    public partial class RealCustomerRepository : RealmBaseRepository, ICustomerRepository
    {
        /// <summary>
        /// filter must not be null because its properties are read without checks. A null advanced
        /// means no advanced criteria at all. A sort value with no matching case, such as None,
        /// leaves rows in join order.
        /// </summary>
        public List<CustomerModel> GetCustomerList(CustomerModel filter, CustomerSearchSortEnum sort = CustomerSearchSortEnum.None, CustomerSearchAdvancedModel advanced = null)
        {
            List<CustomerModel> result = new List<CustomerModel>();
            IQueryable<KCustomerTerritory> ct;
            System.Linq.Expressions.Expression<Func<KCustomerTerritory, bool>> FilterAdvComp = null;
            System.Linq.Expressions.Expression<Func<KCustomer, bool>> FilterCompExtra = null;



            // The predicate is chosen in this order: a Status match when a status is given;
            // otherwise rows with a non-empty CustomerId when no ID is given; otherwise an exact
            // ID match. For example, Status "ACTV" with an empty ID keeps every ACTV territory
            // row.
            if (!String.IsNullOrEmpty(filter.Status))
            {
                FilterAdvComp = q => q.Status == filter.Status;
            }
            else
            {
                if (String.IsNullOrEmpty(filter.ID))
                {
                    FilterAdvComp = q => q.CustomerId != "";
                }
                else
                {
                    FilterAdvComp = q => q.CustomerId == filter.ID;
                }
            }

            if (!String.IsNullOrEmpty(filter.ID) && !String.IsNullOrEmpty(filter.Status))
            {
                // This replaces the predicate chosen above, so with both an ID and a status a
                // territory row must match the ID and filter.Status exactly.
                FilterAdvComp = q => q.CustomerId == filter.ID && q.Status == filter.Status;
            }
            
            // The customer type filters KCustomer rows, not territory rows. It is applied to the
            // customer query built further down.
            if (!String.IsNullOrEmpty(filter.CustomerType))
            {
                FilterCompExtra = q => q.CustomerType == filter.CustomerType;
            }
            
            
            ct = null;
            // Starts from every territory row as a query. The advanced single-value criteria below
            // narrow it before anything is read into memory.
            ct = _realm.All<KCustomerTerritory>();

            // Today's date, converted with ToTimeOffset, selects the to-do modules active today. A
            // module counts when StartDate <= today <= EndDate and its status is ACTV. The list is
            // read once so the per-row lookups in the loop run in memory.
            var dtNot = DateTime.Now.Date.ToTimeOffset();
            

            var doToDo = _realm.All<KToDoModule>().Where(s => s.StartDate <= dtNot.Date && s.EndDate >= dtNot.Date && s.Status == "ACTV").ToList();


            // Each non-null single-value criterion adds another Where to the query, so together
            // they act as a logical AND.
            if (advanced != null)
            {
                if (advanced.Target != null)
                {
                    ct = ct.Where(s => s.PromotionSpecialty == advanced.Target.Code);
                }

                if (advanced.CallGoal != null)
                {
                    // The call-goal code is converted to an int once, into a local, so the query
                    // compares the int CallGoal column with a captured plain value.
                    int tempInt = advanced.CallGoal.Code.ToInt();
                    ct = ct.Where(s => s.CallGoal == tempInt);
                }

                if (advanced.Marketing != null)
                {
                    ct = ct.Where(s => s.MarketingValue == advanced.Marketing.Code);
                }

                if (advanced.Category != null)
                {
                    ct = ct.Where(s => s.CurrentCategory == advanced.Category.Code);
                }

                if (advanced.Sequence_1 != null)
                {
                    ct = ct.Where(s => s.Sequence1 == advanced.Sequence_1.Value);
                }

                if (advanced.Sequence_2 != null)
                {
                    ct = ct.Where(s => s.Sequence2 == advanced.Sequence_2.Value);
                }

                if (advanced.Sequence_3 != null)
                {
                    ct = ct.Where(s => s.Sequence3 == advanced.Sequence_3.Value);
                }
            }

            List<KCustomerTerritory> dataComp;

            if (ct != null)
            {
                // The status/ID predicate is added last and ToList runs the query. From here on,
                // the filters on dataComp are LINQ to Objects over this list.
                dataComp = ct.Where(FilterAdvComp).ToList();
            }
            else
            {
                 dataComp = _realm.All<KCustomerTerritory>().Where(FilterAdvComp).ToList();
            }
            if (advanced != null)
            {
                // Flags must match exactly as a whole string. An empty or null Flags value skips
                // this filter.
                if (!String.IsNullOrEmpty(advanced.Flags))
                {
                    dataComp = dataComp.Where(e => e.Flags == advanced.Flags).ToList();
                }
            }

            List<KCustomer> dataSource = new List<KCustomer>();
            IQueryable<KCustomer> source;
            if (FilterCompExtra != null)
            {
                source = _realm.All<KCustomer>().Where(FilterCompExtra);
            }
            else
            {
                source = _realm.All<KCustomer>();
            }

            // This filter applies only when both Name1 and Name3 are given. A customer passes if
            // either name contains its value, ignoring case. For example, Name1 "ana" with Name3
            // "lopez" keeps a customer named "Mariana" even when Name3 does not match.
            if (!String.IsNullOrEmpty(filter.Name1) && !String.IsNullOrEmpty(filter.Name3))
            {
                source = source.Where(w => w.Name1.Contains(filter.Name1, StringComparison.OrdinalIgnoreCase) || w.Name3.Contains(filter.Name3, StringComparison.OrdinalIgnoreCase));
            }

            if (advanced != null)
            {
                if (advanced.Specialty != null)
                {
                    // Exact match of the customer's Specialty1 against the single selected
                    // specialty code.
                    source = source.Where(s => s.Specialty1 == advanced.Specialty.Code);
                }
            }


            if (advanced != null)
            {
                if (advanced.Rx != null)
                {
                    // Rx code "1" keeps only rows where CustomerRx is true. Any other code keeps
                    // rows where it is false or unset (null).
                    if (advanced.Rx.Code == "1")
                    {
                        dataComp = dataComp.Where(e => e.CustomerRx == true).ToList();
                    }
                    else
                    {
                        dataComp = dataComp.Where(s => s.CustomerRx == false || s.CustomerRx == null).ToList();
                    }
                }
            }

            // The customer query runs here. The list-based filters below then work in memory.
            dataSource = source.ToList();
            if (advanced != null)
            {
                if (advanced.Specialties != null)
                {
                    if (advanced.Specialties.Count > 0)
                    {
                        // A customer is kept when its Specialty1 equals any code in the list. A
                        // null or empty list applies no filter. The same rule holds for the
                        // Targets, CallGoals, Marketings and Categories lists below, which filter
                        // territory rows.
                        dataSource = dataSource.Where(e => advanced.Specialties.Exists(d => d == e.Specialty1)).ToList();
                    }
                }

                if (advanced.Targets != null)
                {
                    if (advanced.Targets.Count > 0)
                    {
                        dataComp = dataComp.Where(e => advanced.Targets.Exists(d => d == e.PromotionSpecialty)).ToList();
                    }
                }

                if (advanced.CallGoals != null)
                {
                    if (advanced.CallGoals.Count > 0)
                    {
                        dataComp = dataComp.Where(e => advanced.CallGoals.Exists(d => d == e.CallGoal)).ToList();
                    }
                }

                if (advanced.Marketings != null)
                {
                    if (advanced.Marketings.Count > 0)
                    {
                        dataComp = dataComp.Where(e => advanced.Marketings.Exists(d => d == e.MarketingValue)).ToList();
                    }
                }

                if (advanced.Categories != null)
                {
                    if (advanced.Categories.Count > 0)
                    {
                        dataComp = dataComp.Where(e => advanced.Categories.Exists(d => d == e.CurrentCategory)).ToList();
                    }
                }
            }

            // Creamos las tablas flotantes
            IQueryable<KAddress> ads = _realm.All<KAddress>();
            // These stay as unexecuted queries and are filtered once per joined row inside the
            // loop below.
            IQueryable<KPharmacy> phs = _realm.All<KPharmacy>();
            IQueryable<KInstitution> ins = _realm.All<KInstitution>();
            IQueryable<KDistributor> dis = _realm.All<KDistributor>();
            IQueryable<KGeographyArea> georef = _realm.All<KGeographyArea>();

            // Inner join. A territory row with no matching customer is dropped. A customer with
            // several territory rows appears once per row, so the result can repeat a CustomerId.
            // The join is deferred and runs when the foreach enumerates it.
            var data = from terr in dataComp
                       join c in dataSource on terr.CustomerId equals c.CustomerId
                       select new { ct = terr, c = c };

            var catalogs = GetUserCatalogs("ESMX");

            var cat2 = new List<UserCatalogInfo>();
            var cat3 = new List<UserCatalogInfo>();

            // cat2 is always the customer_audiences catalog. cat3 depends on the requested
            // filter.CustomerType, while the switch inside the loop uses each customer's own type.
            // With no type filter, cat3 holds customer_specialties. A PHAR row then looks up its
            // pharmacy type in that catalog and gets an empty Type2 unless a specialty shares the
            // code.
            switch (filter.CustomerType)
            {
                case "PHAR":
                    cat2 = catalogs.Where(d => d.CatalogRole == "customer_audiences").ToList();
                    cat3 = catalogs.Where(d => d.CatalogRole == "pharmacy_type").ToList();
                    break;
                case "INST":
                    cat2 = catalogs.Where(d => d.CatalogRole == "customer_audiences").ToList();
                    cat3 = catalogs.Where(d => d.CatalogRole == "institution_type").ToList();
                    break;
                case "DIST":
                    cat2 = catalogs.Where(d => d.CatalogRole == "customer_audiences").ToList();
                    cat3 = catalogs.Where(d => d.CatalogRole == "distributor_type").ToList();
                    break;
                default:
                    cat2 = catalogs.Where(d => d.CatalogRole == "customer_audiences").ToList();
                    cat3 = catalogs.Where(d => d.CatalogRole == "customer_specialties").ToList();
                    break;
            }


            // Declared outside the loop, but every branch of the per-row switch assigns both
            // values. So no value carries over from the previous customer.
            string strtpy1 = string.Empty;
            string strtpy2 = string.Empty;

            var statusA = "";
            var statusI = "";
            var statusN = "";
            // Any failure here, such as a missing entry whose null Description is read or a
            // duplicate that makes SingleOrDefault throw, is swallowed. The labels not yet
            // assigned stay empty. If ACTV resolves but INAC fails, statusI and statusN both
            // remain "".
            try
            {
                var sysC = GetSystemCatalogs("ESMX");
                statusA = sysC.Where(s => s.Code == "ACTV" && s.CatalogRole == "customer_status").SingleOrDefault().Description;
                statusI = sysC.Where(s => s.Code == "INAC" && s.CatalogRole == "customer_status").SingleOrDefault().Description;
                statusN = sysC.Where(s => s.Code == "NEW" && s.CatalogRole == "customer_status").SingleOrDefault().Description;
            }
            catch
            {

            }

            // Open visits are those with a CheckIn and no CheckOut. They are read once and matched
            // per row in memory.
            var lstInOut = _realm.All<KCustomerInOut>().Where(s => s.CheckIn != null && s.CheckOut == null).ToList();

            foreach (var item in data)
            {
                // Looks up the territory's call address. SingleOrDefault gives null when none
                // exists and throws if two addresses share the ID.
                var addressInfo = ads.Where(s => s.AddressId == item.ct.CallAddressId).SingleOrDefault();
                KGeographyArea city = null;
                KGeographyArea postalCode = null;
                KGeographyArea brick = null;
                if (addressInfo != null)
                {
                    // City, brick and postal code are resolved only when the address has a ZoneId.
                    // An address without a zone therefore gets empty Cp and Brick even if it has
                    // those IDs.
                    if (addressInfo.ZoneId != null)
                    {
                        // Take(1) before SingleOrDefault avoids the exception on duplicate zone
                        // IDs. The fallback object means city is never null once a ZoneId exists.
                        city = georef.Where(s => s.GeographyAreaId == addressInfo.ZoneId).ToList().Take(1).SingleOrDefault() ?? new KGeographyArea();

                        if (addressInfo.BrickId != null)
                        {
                            // Unlike the city lookup, this one and the postal-code lookup throw if
                            // the geography table holds two rows with the same ID.
                            brick = georef.SingleOrDefault(s => s.GeographyAreaId == addressInfo.BrickId);
                        }


                        if (addressInfo.PostalCodeId != null)
                        {
                            postalCode = georef.SingleOrDefault(s => s.GeographyAreaId == addressInfo.PostalCodeId);
                        }
                    }

                }

                // Picks Type2 from the row's own customer type. Type1 is the same in every branch,
                // and because cat2 already holds only customer_audiences entries, every row gets
                // the first audience description.
                switch (item.c.CustomerType)
                {
                    case "PHAR":
                        // Expects exactly one KPharmacy row per PHAR customer, because
                        // phInfo.PharmacyType is read directly below. Institutions and
                        // distributors follow the same pattern with their own tables.
                        var phInfo = phs.Where(s => s.CustomerId == item.c.CustomerId).SingleOrDefault();
                        var tyy1 = cat2.Where(d => d.CatalogRole == "customer_audiences").Take(1).SingleOrDefault();
                        if (tyy1 != null)
                        {
                            strtpy1 = tyy1.Description;
                        }
                        else
                        {
                            strtpy1 = string.Empty;
                        }

                        var ty1 = cat3.Where(s => s.Code == phInfo.PharmacyType)?.Take(1).SingleOrDefault();
                        if (ty1 != null)
                        {
                            strtpy2 = ty1.Description;
                        }
                        else
                        {
                            strtpy2 = string.Empty;
                        }

                        break;
                    case "INST":
                        var InstInfo = ins.Where(s => s.CustomerId == item.c.CustomerId).SingleOrDefault();
                        var ty2 = cat2.Where(d => d.CatalogRole == "customer_audiences")?.Take(1).SingleOrDefault();
                        if (ty2 != null)
                        {
                            strtpy1 = ty2.Description;
                        }
                        else
                        {
                            strtpy1 = string.Empty;
                        }

                        var ty3 = cat3?.Where(s => s.Code == InstInfo.InstitutionType)?.Take(1).SingleOrDefault();
                        if (ty3 != null)
                        {
                            strtpy2 = ty3.Description;
                        }
                        else
                        {
                            strtpy2 = string.Empty;
                        }
                        break;
                    case "DIST":
                        var DistInfo = dis.Where(s => s.CustomerId == item.c.CustomerId).SingleOrDefault();
                        var ty4 = cat2.Where(d => d.CatalogRole == "customer_audiences")?.Take(1).SingleOrDefault();
                        if (ty4 != null)
                        {
                            strtpy1 = ty4.Description;
                        }
                        else
                        {
                            strtpy1 = string.Empty;
                        }

                        var ty5 = cat3.Where(s => s.Code == DistInfo.DistributorType)?.Take(1).SingleOrDefault();
                        if (ty5 != null)
                        {
                            strtpy2 = ty5.Description;
                        }
                        else
                        {
                            strtpy2 = string.Empty;
                        }

                        break;
                    default:
                        var aud = cat2.Where(d => d.CatalogRole == "customer_audiences")?.Take(1).SingleOrDefault();
                        if (aud != null)
                        {
                            strtpy1 = aud.Description;
                        }
                        else
                        {
                            strtpy1 = string.Empty;
                        }
                        // Doctors and other default types use Specialty1 as the key for cat3.
                        var sp = cat3.Where(d => d.Code == item.c.Specialty1)?.Take(1).SingleOrDefault();
                        if (sp != null)
                        {
                            strtpy2 = sp.Description;
                        }
                        else
                        {
                            strtpy2 = string.Empty;
                        }
                        break;
                }

                // A to-do counts only when territory, account (the customer ID) and call address
                // all match this territory row. The same customer in another territory does not
                // set the flag.
                var doTemp = doToDo.Where(s => s.TerritoryId == item.ct.TerritoryId && s.AccountId == item.ct.CustomerId && s.AddressId == item.ct.CallAddressId);
                // The open check-in is matched on customer and territory only, not on address.
                var doTemp2 = lstInOut.Where(s => s.CustomerId == item.c.CustomerId && s.TerritoryId == item.ct.TerritoryId);

                bool resCP;
                bool resin;

                resCP = doTemp.Count() > 0;
                resin = doTemp2.Count() > 0;

                // Missing data becomes defaults. An empty category shows as "-", null sequence
                // flags become false, and absent address or geography fields become empty strings.
                CustomerModel tempc = new CustomerModel()
                {
                    ID = item.c.CustomerId,
                    Name1 = item.c.Name1,
                    Name2 = item.c.Name2,
                    Name3 = item.c.Name3,
                    Name4 = item.c.Name4,
                    CustomerType = item.c.CustomerType,
                    CallGoal = item.ct.CallGoal,
                    Category = !String.IsNullOrEmpty(item.ct.CurrentCategory) ? item.ct.CurrentCategory : "-",
                    Address1 = addressInfo != null ? addressInfo.Line1Address : "",
                    Address2 = addressInfo != null ? addressInfo.Line2Address : "",
                    Address3 = addressInfo != null ? addressInfo.Line3Address : "",
                    LineAddress2 = city != null ? city.Description : "",
                    Type1 = strtpy1,
                    Type2 = strtpy2,

                    AddressId = item.ct.CallAddressId,
                    Sequence1 = item.ct.Sequence1 == null ? false : item.ct.Sequence1.Value,
                    Sequence2 = item.ct.Sequence2 == null ? false : item.ct.Sequence2.Value,
                    Sequence3 = item.ct.Sequence3 == null ? false : item.ct.Sequence3.Value,

                    Cp = postalCode != null ? postalCode.Description : "",
                    Brick = brick != null ? brick.Description : "",

                    State = addressInfo != null ? addressInfo.StateId.ToSafeStringOrEmpty() : "",
                    City = addressInfo != null ? addressInfo.CityId.ToSafeStringOrEmpty() : "",
                    zone = addressInfo != null ? addressInfo.ZoneId.ToSafeStringOrEmpty() : "",
                    Municipality = addressInfo != null ? addressInfo.MunicipalityId.ToSafeStringOrEmpty() : "",

                    CedProfesional = item.c.License,
                    Status = item.ct.Status,

                    ActiveToDo = resCP,
                    ActiveCheckIn = resin,
                };

                // Statuses other than ACTV, INAC and NEW leave StatusDescription unset.
                if (tempc.Status == "ACTV")
                {
                    tempc.StatusDescription = statusA;
                }
                else if (tempc.Status == "INAC")
                {
                    tempc.StatusDescription = statusI;
                }
                else if (tempc.Status == "NEW")
                {
                    tempc.StatusDescription = statusN;
                }

                result.Add(tempc);
            }

            if (advanced != null)
            {
                // Location filters run on the built models. Each criterion is skipped when null,
                // or when empty for Brick. A row survives only when every supplied criterion
                // matches. CP is compared with the postal-code description, and the other criteria
                // with the Code of the selected item.
                result = result.AsQueryable().Where(q => (advanced.CP == null || q.Cp == advanced.CP) &&
                                                                    (advanced.CpZone == null || q.zone == advanced.CpZone.Code) &&
                                                                    (String.IsNullOrEmpty(advanced.Brick) || q.Brick == advanced.Brick) &&
                                                                    (advanced.State == null || q.State == advanced.State.Code) &&
                                                                    (advanced.City == null || q.City == advanced.City.Code) &&
                                                                    (advanced.Municipality == null || q.Municipality == advanced.Municipality.Code)).ToList();
            }

            // Only the stored names are lowercased, not the search term. So "ana" matches "Ana",
            // but "Ana" does not. NameSearch2 is used only when NameSearch is empty, and it also
            // searches the professional license (CedProfesional).
            if (!string.IsNullOrEmpty(filter.NameSearch))
            {
                result = result.Where(s => s.Name1.ToLower().Contains(filter.NameSearch)
                || (!String.IsNullOrEmpty(s.Name2) && s.Name2.ToLower().Contains(filter.NameSearch))
                || (!String.IsNullOrEmpty(s.Name3) && s.Name3.ToLower().Contains(filter.NameSearch))
                || (!String.IsNullOrEmpty(s.Name4) && s.Name4.ToLower().Contains(filter.NameSearch))
                ).ToList();
            }
            else if (!string.IsNullOrEmpty(filter.NameSearch2))
            {
                result = result.Where(s => s.Name1.ToLower().Contains(filter.NameSearch2)
                || (!String.IsNullOrEmpty(s.Name2) && s.Name2.ToLower().Contains(filter.NameSearch2))
                || (!String.IsNullOrEmpty(s.Name3) && s.Name3.ToLower().Contains(filter.NameSearch2))
                || (!String.IsNullOrEmpty(s.Name4) && s.Name4.ToLower().Contains(filter.NameSearch2))
                || (!String.IsNullOrEmpty(s.CedProfesional) && s.CedProfesional.ToLower().Contains(filter.NameSearch2))
                ).ToList();
            }


            if (advanced != null)
            {
                // Call plans are classified only when a plan filter is requested. All call plans
                // are read once. Each result row then gets exactly one of the three flags.
                if (advanced.PlanCC || advanced.WihtoutPlan || advanced.WithoutPlanCC)
                {
                    var doCallPlans = _realm.All<KCustomerCallPlan>().ToList();

                    foreach (var item in result)
                    {
                        var doCallPlansTemp = doCallPlans.Where(ss => ss.CustomerId == item.ID && ss.Status == "ACTV").ToList();

                        // No active plan sets WithoutPlan. At least one active plan with
                        // EventContact "1" sets PlanCC. Active plans without it set WithoutPlanCC.
                        // For example, two active plans where one has EventContact "1" give
                        // PlanCC.
                        if (doCallPlansTemp.Count == 0)
                        {
                            item.WithoutPlan = true;
                        }
                        else if ((doCallPlansTemp.Where(s => s.EventContact == "1").ToList()).Count > 0)
                        {
                            item.PlanCC = true;
                        }
                        else
                        {
                            item.WithoutPlanCC = true;
                        }
                    }

                    // When several plan options are set, only the first one in this order filters:
                    // PlanCC, then WihtoutPlan, then WithoutPlanCC.
                    if (advanced.PlanCC)
                    {
                        result = result.Where(s => s.PlanCC == true).ToList();
                    }
                    else if (advanced.WihtoutPlan)
                    {
                        result = result.Where(s => s.WithoutPlan == true).ToList();
                    }
                    else if (advanced.WithoutPlanCC)
                    {
                        result = result.Where(s => s.WithoutPlanCC == true).ToList();
                    }
                }
            }


            switch (sort)
            {
                case CustomerSearchSortEnum.Name:
                    // For DCTR and NPRE, the session's CustomerNameType (0 to 4) picks which
                    // NameDescription property to sort by. Any other value leaves the order
                    // unchanged. All other customer types always sort by NameDescription4.
                    if (filter.CustomerType == "DCTR" || filter.CustomerType == "NPRE")
                    {
                        switch (global::DrameVik.Global.Default.Sesion.CustomerNameType)
                        {
                            case 0:
                                // filter.Desc switches every sort below between ascending and
                                // descending order.
                                if (!filter.Desc)
                                {
                                    result = result.OrderBy(s => s.NameDescription0).ToList();
                                }
                                else
                                {
                                    result = result.OrderByDescending(s => s.NameDescription0).ToList();
                                }
                                break;
                            case 1:
                                if (!filter.Desc)
                                {
                                    result = result.OrderBy(s => s.NameDescription1).ToList();
                                }
                                else
                                {
                                    result = result.OrderByDescending(s => s.NameDescription1).ToList();
                                }
                                break;
                            case 2:
                                if (!filter.Desc)
                                {
                                    result = result.OrderBy(s => s.NameDescription2).ToList();
                                }
                                else
                                {
                                    result = result.OrderByDescending(s => s.NameDescription2).ToList();
                                }
                                break;
                            case 3:
                                if (!filter.Desc)
                                {
                                    result = result.OrderBy(s => s.NameDescription3).ToList();
                                }
                                else
                                {
                                    result = result.OrderByDescending(s => s.NameDescription3).ToList();
                                }
                                break;
                            case 4:
                                if (!filter.Desc)
                                {
                                    result = result.OrderBy(s => s.NameDescription4).ToList();
                                }
                                else
                                {
                                    result = result.OrderByDescending(s => s.NameDescription4).ToList();
                                }
                                break;
                        }
                    }
                    else
                    {
                        if (!filter.Desc)
                        {
                            result = result.OrderBy(s => s.NameDescription4).ToList();
                        }
                        else
                        {
                            result = result.OrderByDescending(s => s.NameDescription4).ToList();
                        }
                    }
                    break;
                case CustomerSearchSortEnum.Category:
                    if (!filter.Desc)
                    {
                        // Rows whose category was empty carry "-" and sort by that placeholder
                        // with the default string comparison.
                        result = result.OrderBy(s => s.Category).ToList();
                    }
                    else
                    {
                        result = result.OrderByDescending(s => s.Category).ToList();
                    }
                    break;
                case CustomerSearchSortEnum.Frec:
                    if (!filter.Desc)
                    {
                        // Sorts by visit frequency, the territory's CallGoal value.
                        result = result.OrderBy(s => s.CallGoal).ToList();
                    }
                    else
                    {
                        result = result.OrderByDescending(s => s.CallGoal).ToList();
                    }
                    break;
                case CustomerSearchSortEnum.Aud:
                    if (!filter.Desc)
                    {
                        // Type1 holds the audience description assigned in the loop.
                        result = result.OrderBy(s => s.Type1).ToList();
                    }
                    else
                    {
                        result = result.OrderByDescending(s => s.Type1).ToList();
                    }
                    break;
            }

            // The result is never null. It is empty when no territory row joins a customer or
            // every row is filtered out.
            return result;
        }
    }
}
