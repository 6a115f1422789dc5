/*
 * Assembles one CustomerModel for a customer id from the local Realm database through the shared
 * _realm instance, reading the territory assignment, the customer row and the pharmacy,
 * institution, distributor, doctor and no-prescriber detail tables. It then cross-joins those rows
 * and, for each combination, turns stored codes into display descriptions using catalogs from
 * helper methods of the repository (user catalogs, companies, genders, flags, system rules). It
 * also adds the address, zone, phones, parameters, birth date and virtual-call state. It reads
 * Global.Default.Sesion for the current territory and the virtual-call switch, so a session must
 * be set up before it is called.
 */
using DrameVik;
using DrameVik.Models;
using DrameVik.ViewModels;
using Realms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DrameVik.Repositories
{
    public partial class RealCustomerRepository : RealmBaseRepository, ICustomerRepository
    {
        /// <summary>
        /// Returns the model built in the last iteration of the combination loop. If the join
        /// yields no combinations, the empty CustomerModel created first is returned unchanged.
        /// </summary>
        public CustomerModel GetCustomerbyID(string CustomerID)
        {
            var result = new CustomerModel();

            // By default the territory rows are those of the session's territory. This query is
            // lazy: nothing is read until ToList.
            var stateTerrytory = _realm.All<KCustomerTerritory>().Where(q => q.TerritoryId == Global.Default.Sesion.TerritoryID);

            if (!string.IsNullOrEmpty(CustomerID))
            {
                // With a non-empty id, the territory rows are instead selected by customer id
                // alone, in every territory, replacing the session-territory filter above.
                stateTerrytory = _realm.All<KCustomerTerritory>().Where(q => q.CustomerId == CustomerID);
            }

            // Every later use of the customer row reads cust[0], so the first row matching the id
            // is the one that decides the type, RFC and catalogs.
            var stateCustomer = _realm.All<KCustomer>().Where(q => q.CustomerId == CustomerID);

            var customerTerrytory = stateTerrytory.ToList();
            var cust = stateCustomer.ToList();

            // Kept as an unfiltered lazy query. Each loop iteration searches it for the single
            // address that territory row points to.
            var addressSource = _realm.All<KAddress>();

            // Each type-specific table is loaded for the same id. Normally only the table matching
            // the customer's type has rows, as the comment inside the loop notes.
            var pharmacy = _realm.All<KPharmacy>().Where(w => w.CustomerId == CustomerID).ToList();
            var institution = _realm.All<KInstitution>().Where(w => w.CustomerId == CustomerID).ToList();
            var distributor = _realm.All<KDistributor>().Where(w => w.CustomerId == CustomerID).ToList();
            var noPrescriber = _realm.All<KNoPrescriber>().Where(w => w.CustomerId == CustomerID).ToList();
            var doctor = _realm.All<KDoctor>().Where(w => w.CustomerId == CustomerID).ToList();

            var geographyAreas = _realm.All<KGeographyArea>();

            // Builds a cross join: every territory row × every customer row × each detail list.
            // DefaultIfEmpty turns an empty detail list into one null entry, so a missing table
            // does not remove the combination. For example, 2 territory rows, 1 customer, 1
            // pharmacy row and empty doctor, institution, distributor and no-prescriber lists give
            // 2×1×1×1×1×1×1 = 2 items. The last SelectMany flattens the nested anonymous wrappers
            // (a.a.a.a.a.ct and so on) into one object with named fields.
            var onlyOne = customerTerrytory.SelectMany(ct => cust, (ct, c) => new { ct, c })
                           .SelectMany(a => doctor.DefaultIfEmpty(), (a, doc) => new { a, doc })
                           .SelectMany(a => pharmacy.DefaultIfEmpty(), (a, phar) => new { a, phar })
                           .SelectMany(a => institution.DefaultIfEmpty(), (a, inst) => new { a, inst })
                           .SelectMany(a => distributor.DefaultIfEmpty(), (a, dist) => new { a, dist })
                           .SelectMany(a => noPrescriber.DefaultIfEmpty(), (a, pres) => new { ct = a.a.a.a.a.ct, c = a.a.a.a.a.c, doc = a.a.a.a.doc, phar = a.a.a.phar, inst = a.a.inst, dist = a.dist, pres = pres })
                           .ToList();

            // The user catalog is loaded once. Every type, subtype, specialty, social style and
            // promotion description below is filtered from this list by CatalogRole.
            var CustomerTypes = GetUserCatalogs("ESMX");
            // phCatalog and instCatalog hold the type and subtype catalogs picked by the first
            // switch. The second switch inside the loop reads them again.
            IList<UserCatalogInfo> phCatalog = new List<UserCatalogInfo>();
            IList<UserCatalogInfo> instCatalog = new List<UserCatalogInfo>();

            var customerSocial = "";
            var customerUrl = "";
            var customerRfc = cust[0].Rfc;
            var customerTypeDesc = "";
            var customerSubTypeDesc = "";
            var customerCompany = "";
            // The company catalog depends on the customer type. Only the PHAR, INST and DIST
            // branches use it, to resolve CompanyId.
            var companies = GetCompaniesCatalog(cust[0].CustomerType);

            // This switch runs once per call. It picks the type/subtype catalogs for the
            // customer's type and fills the company-level fields (social name, URL, type, subtype,
            // company) from the first detail row of that type. Any other type, including doctors,
            // gets the doctor catalogs and keeps these fields empty.
            switch (cust[0].CustomerType)
            {
                case "PHAR":
                    phCatalog = CustomerTypes.Where(w => w.CatalogRole == "pharmacy_type").ToList();
                    instCatalog = CustomerTypes.Where(w => w.CatalogRole == "pharmacy_subtype").ToList();
                    // With no pharmacy row, the social name, URL and descriptions stay as empty
                    // strings.
                    var tmpPharmacy = (pharmacy != null && pharmacy.Count > 0) ? pharmacy[0] : null;
                    if (tmpPharmacy != null)
                    {
                        customerSocial = tmpPharmacy.Social;
                        customerUrl = tmpPharmacy.Url;

                        var phTypes = CustomerTypes.Where(w => w.CatalogRole == "pharmacy_type" && w.Code == tmpPharmacy.PharmacyType).Take(1);
                        // Take(1) limits the sequence to at most one element, so SingleOrDefault
                        // cannot throw on duplicate codes. With no match it returns null and the
                        // description is "". The query is evaluated twice, once for the test and
                        // once for the value.
                        customerTypeDesc = phTypes.SingleOrDefault() != null ? phTypes.SingleOrDefault().Description : "";

                        var phSubTypes = CustomerTypes.Where(w => w.CatalogRole == "pharmacy_subtype" && w.Code == tmpPharmacy.PharmacySubtype).Take(1);
                        customerSubTypeDesc = phSubTypes.SingleOrDefault() != null ? phSubTypes.SingleOrDefault().Description : "";

                        // Company codes are matched against the type-dependent catalog from
                        // GetCompaniesCatalog. customerCompany stays "" when no code matches.
                        var companyName = companies.Where(w => w.Code == tmpPharmacy.CompanyId).Take(1);
                        if (companyName.SingleOrDefault() != null)
                        {
                            customerCompany = companyName.SingleOrDefault().Description;
                        }
                    }
                    
                    break;
                case "INST":
                    // Same pattern as the pharmacy branch, using the institution catalogs and the
                    // first institution row.
                    phCatalog = CustomerTypes.Where(w => w.CatalogRole == "institution_type").ToList();
                    instCatalog = CustomerTypes.Where(w => w.CatalogRole == "institution_subtype").ToList();

                    var tmpInstitution = (institution != null && institution.Count > 0) ? institution[0] : null;
                    if (tmpInstitution != null)
                    {
                        customerSocial = tmpInstitution.Social;
                        customerUrl = tmpInstitution.Url;

                        var phTypes = CustomerTypes.Where(w => w.CatalogRole == "institution_type" && w.Code == tmpInstitution.InstitutionType).Take(1);
                        customerTypeDesc = phTypes.SingleOrDefault() != null ? phTypes.SingleOrDefault().Description : "";

                        var phSubTypes = CustomerTypes.Where(w => w.CatalogRole == "institution_subtype" && w.Code == tmpInstitution.InstitutionSubtype).Take(1);
                        customerSubTypeDesc = phSubTypes.SingleOrDefault() != null ? phSubTypes.SingleOrDefault().Description : "";

                        var companyName = companies.Where(w => w.Code == tmpInstitution.CompanyId).Take(1);
                        if (companyName.SingleOrDefault() != null)
                        {
                            customerCompany = companyName.SingleOrDefault().Description;
                        }
                    }
                    
                    break;
                case "DIST":
                    // Same pattern again, using the distributor catalogs and the first distributor
                    // row.
                    phCatalog = CustomerTypes.Where(w => w.CatalogRole == "distributor_type").ToList();
                    instCatalog = CustomerTypes.Where(w => w.CatalogRole == "distributor_subtype").ToList();

                    var tmpDist = (distributor != null && distributor.Count > 0) ? distributor[0] : null;
                    if (tmpDist != null)
                    {
                        customerSocial = tmpDist.Social;
                        customerUrl = tmpDist.Url;

                        var phTypes = CustomerTypes.Where(w => w.CatalogRole == "distributor_type" && w.Code == tmpDist.DistributorType).Take(1);
                        customerTypeDesc = phTypes.SingleOrDefault() != null ? phTypes.SingleOrDefault().Description : "";

                        var phSubTypes = CustomerTypes.Where(w => w.CatalogRole == "distributor_subtype" && w.Code == tmpDist.DistributorSubtype).Take(1);
                        customerSubTypeDesc = phSubTypes.SingleOrDefault() != null ? phSubTypes.SingleOrDefault().Description : "";

                        var companyName = companies.Where(w => w.Code == tmpDist.CompanyId).Take(1);
                        if (companyName.SingleOrDefault() != null)
                        {
                            customerCompany = companyName.SingleOrDefault().Description;
                        }
                    }
                    
                    break;
                default:
                    // Doctors and any unrecognized type use these two catalogs. In the loop's
                    // default case both are searched by the territory row's CurrentSpeciality.
                    phCatalog = CustomerTypes.Where(w => w.CatalogRole == "doctors_pharmacy_type").ToList();
                    instCatalog = CustomerTypes.Where(w => w.CatalogRole == "doctors_institution_type").ToList();
                    break;
            }

            // Declared outside the loop, so each iteration overwrites them. Only the values from
            // the last combination reach the returned model.
            var prescriberCatalogIDName = string.Empty;
            var prescriberSubTypeCatalogIDName = string.Empty;
            var doctorCatalogIDName = string.Empty;
            var doctorSubTypeCatalogIDName = string.Empty;
            var doctorPromotionCatalogIDName = string.Empty;
            foreach (var item in onlyOne)
            {

                // Expects at most one address per id. With none, the address fields and AddressId
                // below become "".
                var addressInfo = addressSource.SingleOrDefault(s => s.AddressId == item.ct.CallAddressId);
                KGeographyArea zoneDescription = null;
                if (addressInfo != null && addressInfo.ZoneId != null)
                {
                    // The cast to int? lets the area id compare with the nullable ZoneId. When no
                    // area matches, a new KGeographyArea is used, so zoneDescription is never null
                    // once a zone id exists and LineAddress2 takes that object's Description.
                    var geographyAreasList = geographyAreas.Where(s => (int?)s.GeographyAreaId == addressInfo.ZoneId).ToList();
                    zoneDescription = geographyAreasList.Count > 0 ? geographyAreasList.Take(1).SingleOrDefault() : new KGeographyArea();
                }

                // Only the first phone record is used: Line1 becomes Phone and notes becomes
                // Notes. Both show "-" when there is no record or the value is empty.
                List<CustomerPhoneModel> customerPhones = GetCustomerPhones(item.c.CustomerId, cust[0].CustomerType);
                string phone1 = "", phone2 = "";
                if (customerPhones != null && customerPhones.Count > 0)
                {
                    phone1 = customerPhones[0].Line1;
                    phone2 = customerPhones[0].notes;
                }
                // The parameters are copied into an ObservableCollection, which is the type the
                // model's CustomerParametersModel property is given.
                var customerParams = new ObservableCollection<CustomerParameterModel>();
                IList<CustomerParameterModel> customerParamList = GetCustomerParameters(item.c.CustomerId, cust[0].CustomerType);
                foreach (CustomerParameterModel customerParameter in customerParamList)
                {
                    customerParams.Add(customerParameter);
                }

                var especialidad = new List<UserCatalogInfo>();
                var subespecialidad = new List<UserCatalogInfo>();
                var estiloSocial = new List<UserCatalogInfo>();
                var marketing = new List<UserCatalogInfo>();
                // These four catalogs are re-filtered from CustomerTypes on each iteration. The
                // specialty role name comes from Constants.CAT_ESPECIALIDAD, not a literal.
                especialidad = CustomerTypes.Where(w => w.CatalogRole == Constants.CAT_ESPECIALIDAD).ToList();
                subespecialidad = CustomerTypes.Where(w => w.CatalogRole == "doctors_subtype").ToList();
                estiloSocial = CustomerTypes.Where(w => w.CatalogRole == "social_style").ToList();
                marketing = CustomerTypes.Where(w => w.CatalogRole == "doctors_promotion_specialty").ToList();

                // Specialty comes from the customer row (Specialty1). Subtype and promotion
                // specialty come from the territory row, so they can differ between combinations.
                var spTypeCat = especialidad.Where(w => w.Code == item.c.Specialty1).Take(1).SingleOrDefault();
                doctorCatalogIDName = spTypeCat != null ? spTypeCat.Description : string.Empty;

                var spSubTypeCat = subespecialidad.Where(w => w.Code == item.ct.PrescriberSubtype).Take(1).SingleOrDefault();
                doctorSubTypeCatalogIDName = spSubTypeCat != null ? spSubTypeCat.Description : string.Empty;

                // The doctor row takes precedence. The no-prescriber row is used only when there
                // is no doctor row, and ss stays "" when neither exists.
                var ss = "";
                if (item.doc != null) { ss = item.doc.SocialStyle; }
                else if (item.pres != null) { ss = item.pres.SocialStyle; }
                var spSocialStyleCat = estiloSocial.Where(w => w.Code == ss).Take(1).SingleOrDefault();
                var socialStyleName = spSocialStyleCat != null ? spSocialStyleCat.Description : string.Empty;

                var spPromotionSpecialityCat = marketing.Where(w => w.Code == item.ct.PromotionSpecialty).Take(1).SingleOrDefault();
                doctorPromotionCatalogIDName = spPromotionSpecialityCat != null ? spPromotionSpecialityCat.Description : string.Empty;

                var sCustomerType = cust[0].CustomerType;

                // Each customer has the detail row of its own type only; the others are null.
                switch (sCustomerType)
                {
                    case "PHAR":
                        var phInfo = item.phar;
                        // The pharmacy type is checked against both role and code, while the
                        // subtype lookup below matches only by code. instCatalog already holds
                        // only pharmacy_subtype entries.
                        var pharmType = phCatalog.Where(w => w.CatalogRole == "pharmacy_type" && w.Code == phInfo.PharmacyType).Take(1).SingleOrDefault();
                        if (pharmType != null)
                        {
                            prescriberCatalogIDName = pharmType.Description;
                        }
                        else
                        {
                            prescriberCatalogIDName = string.Empty;
                        }
                        var pharmSubType = instCatalog.Where(w => w.Code == phInfo.PharmacySubtype).Take(1).SingleOrDefault();
                        if (pharmSubType != null)
                        {
                            prescriberSubTypeCatalogIDName = pharmSubType.Description;
                        }
                        else
                        {
                            prescriberSubTypeCatalogIDName = string.Empty;
                        }
                        break;
                    case "INST":
                        var InstInfo = item.inst;
                        // The institution branch follows the pharmacy branch exactly, reading the
                        // institution detail row.
                        var instType = phCatalog.Where(w => w.CatalogRole == "institution_type" && w.Code == InstInfo.InstitutionType).Take(1).SingleOrDefault();
                        if (instType != null)
                        {
                            prescriberCatalogIDName = instType.Description;
                        }
                        else
                        {
                            prescriberCatalogIDName = string.Empty;
                        }
                        var instSubType = instCatalog.Where(w => w.Code == InstInfo.InstitutionSubtype).Take(1).SingleOrDefault();
                        if (instSubType != null)
                        {
                            prescriberSubTypeCatalogIDName = instSubType.Description;
                        }
                        else
                        {
                            prescriberSubTypeCatalogIDName = string.Empty;
                        }
                        break;
                    case "DIST":
                        var DistInfo = item.dist;
                        // The distributor branch follows the same pattern, reading the distributor
                        // detail row.
                        var distType = phCatalog.Where(w => w.CatalogRole == "distributor_type" && w.Code == DistInfo.DistributorType).Take(1).SingleOrDefault();
                        if (distType != null)
                        {
                            prescriberCatalogIDName = distType.Description;
                        }
                        else
                        {
                            prescriberCatalogIDName = string.Empty;
                        }
                        var distSubType = instCatalog.Where(w => w.Code == DistInfo.DistributorSubtype).Take(1).SingleOrDefault();
                        if (distSubType != null)
                        {
                            prescriberSubTypeCatalogIDName = distSubType.Description;
                        }
                        else
                        {
                            prescriberSubTypeCatalogIDName = string.Empty;
                        }
                        break;
                    default:
                        // For doctors and other types, both the type and the subtype are looked up
                        // with the same CurrentSpeciality code, in the two doctor catalogs chosen
                        // by the first switch.
                        var prescType = phCatalog.Where(s => s.Code == item.ct.CurrentSpeciality).Take(1).SingleOrDefault();
                        if (prescType != null)
                        {
                            prescriberCatalogIDName = prescType.Description;
                        }
                        else
                        {
                            prescriberCatalogIDName = String.Empty;
                        }
                        var prescSubType = instCatalog.Where(s => s.Code == item.ct.CurrentSpeciality).Take(1).SingleOrDefault();
                        prescriberSubTypeCatalogIDName = prescSubType != null ? prescSubType.Description : string.Empty;
                        break;
                }
                DateTime? fNac = null;
                var gender = "";
                string genderName = "";
                // Birth date and gender are resolved only for DCTR and NPRE customers. For other
                // types fNac stays null and gender and genderName stay "".
                if (sCustomerType == "DCTR" || sCustomerType == "NPRE")
                {
                    if (item.doc != null)
                    {
                        // A date is built only when day, month and year are all present. new
                        // DateTime throws ArgumentOutOfRangeException for an impossible
                        // combination such as day 31 of month 2.
                        if (item.doc.BirthDay != null && item.doc.BirthYear != null && item.doc.BirthMonth != null)
                        {
                            DateTime fNacTemp = new DateTime(item.doc.BirthYear.Value, item.doc.BirthMonth.Value, item.doc.BirthDay.Value);
                            fNac = fNacTemp;
                        }
                        gender = item.doc.Gender;
                    }
                    else if (item.pres != null)
                    {
                        if (item.pres.BirthDay != null && item.pres.BirthYear != null && item.pres.BirthMonth != null)
                        {
                            DateTime fNacTemp = new DateTime(item.pres.BirthYear.Value, item.pres.BirthMonth.Value, item.pres.BirthDay.Value);
                            fNac = fNacTemp;
                        }
                        gender = item.pres.Gender;
                    }

                    // The gender catalog is loaded on each iteration. SingleOrDefault expects at
                    // most one entry per code; with no match, genderName stays "".
                    var genders = GetGenderCatalog("");
                    if (gender != null)
                    {
                        var currGender = genders.Where(g => g.Code == gender).SingleOrDefault();
                        if (currGender != null) genderName = currGender.Description;
                    }
                }

                // Each of the ten flag slots has its own catalog for this customer type. The
                // stored code for slot n is the territory row's ExternalIdn.
                var flag1Collection = GetFlagName("customer_flag1", sCustomerType);
                var flag2Collection = GetFlagName("customer_flag2", sCustomerType);
                var flag3Collection = GetFlagName("customer_flag3", sCustomerType);
                var flag4Collection = GetFlagName("customer_flag4", sCustomerType);
                var flag5Collection = GetFlagName("customer_flag5", sCustomerType);
                var flag6Collection = GetFlagName("customer_flag6", sCustomerType);
                var flag7Collection = GetFlagName("customer_flag7", sCustomerType);
                var flag8Collection = GetFlagName("customer_flag8", sCustomerType);
                var flag9Collection = GetFlagName("customer_flag9", sCustomerType);
                var flag10Collection = GetFlagName("customer_flag10", sCustomerType);

                // Matching has no Take(1), so each flag catalog is expected to hold at most one
                // entry per code. A null or unmatched code gives a null entry and an empty name
                // below.
                var flag1 = flag1Collection.Where(s => s.Code == item.ct.ExternalId1).SingleOrDefault();
                var flag2 = flag2Collection.Where(s => s.Code == item.ct.ExternalId2).SingleOrDefault();
                var flag3 = flag3Collection.Where(s => s.Code == item.ct.ExternalId3).SingleOrDefault();
                var flag4 = flag4Collection.Where(s => s.Code == item.ct.ExternalId4).SingleOrDefault();
                var flag5 = flag5Collection.Where(s => s.Code == item.ct.ExternalId5).SingleOrDefault();
                var flag6 = flag6Collection.Where(s => s.Code == item.ct.ExternalId6).SingleOrDefault();
                var flag7 = flag7Collection.Where(s => s.Code == item.ct.ExternalId7).SingleOrDefault();
                var flag8 = flag8Collection.Where(s => s.Code == item.ct.ExternalId8).SingleOrDefault();
                var flag9 = flag9Collection.Where(s => s.Code == item.ct.ExternalId9).SingleOrDefault();
                var flag10 = flag10Collection.Where(s => s.Code == item.ct.ExternalId10).SingleOrDefault();

                var nflag1 = flag1 == null ? "" : flag1.Description;
                var nflag2 = flag2 == null ? "" : flag2.Description;
                var nflag3 = flag3 == null ? "" : flag3.Description;
                var nflag4 = flag4 == null ? "" : flag4.Description;
                var nflag5 = flag5 == null ? "" : flag5.Description;
                var nflag6 = flag6 == null ? "" : flag6.Description;
                var nflag7 = flag7 == null ? "" : flag7.Description;
                var nflag8 = flag8 == null ? "" : flag8.Description;
                var nflag9 = flag9 == null ? "" : flag9.Description;
                var nflag10 = flag10 == null ? "" : flag10.Description;

                // Identity, names and call goal come from the customer and territory rows of this
                // combination. The type comes from cust[0].
                var customerData = new CustomerModel { ID = item.c.CustomerId, Name1 = item.c.Name1, Name2 = item.c.Name2, Name3 = item.c.Name3, Name4 = item.c.Name4, CustomerType = sCustomerType, CallGoal = item.ct.CallGoal };

                // Display fields fall back to "-" when empty. Address, email and flag names fall
                // back to "" instead.
                customerData.Category = !string.IsNullOrEmpty(item.ct.CurrentCategory) ? item.ct.CurrentCategory : "-";
                customerData.Address1 = addressInfo != null ? addressInfo.Line1Address : "";
                customerData.Address2 = addressInfo != null ? addressInfo.Line2Address : "";
                customerData.Address3 = addressInfo != null ? addressInfo.Line3Address : "";
                // LineAddress2 holds the zone's description, not a second address line. It is ""
                // when the address has no zone id.
                customerData.LineAddress2 = zoneDescription != null ? zoneDescription.Description : "";

                // Type1 and Type2 hold the descriptions resolved by the second switch for this
                // iteration.
                customerData.Type1 = prescriberCatalogIDName;
                customerData.Type2 = prescriberSubTypeCatalogIDName;
                customerData.Phone = !string.IsNullOrEmpty(phone1) ? phone1 : "-"; 
                customerData.Notes = !string.IsNullOrEmpty(phone2) ? phone2 : "-";
                customerData.Subespecialidad = !string.IsNullOrEmpty(doctorSubTypeCatalogIDName) ? doctorSubTypeCatalogIDName : "-";
                customerData.Status = item.ct.Status;
                customerData.Especialidad = !string.IsNullOrEmpty(doctorCatalogIDName) ? doctorCatalogIDName : "-";
                customerData.EstiloSocial = !string.IsNullOrEmpty(socialStyleName) ? socialStyleName : "-";
                customerData.Marketing = !string.IsNullOrEmpty(doctorPromotionCatalogIDName) ? doctorPromotionCatalogIDName : "-";
                customerData.CedProfesional = !string.IsNullOrEmpty(item.c.License) ? item.c.License : "-";
                // Nested conditional: the doctor row wins, then the no-prescriber row, otherwise
                // null. For example, doc null and pres with BirthDay 5 gives BirthDay = 5.
                customerData.BirthDay = item.doc == null ? item.pres == null ? null : item.pres.BirthDay : item.doc.BirthDay;
                customerData.BirthMonth = item.doc == null ? item.pres == null ? null : item.pres.BirthMonth : item.doc.BirthMonth;
                customerData.BirthYear = item.doc == null ? item.pres == null ? null : item.pres.BirthYear : item.doc.BirthYear;
                customerData.Latitude = item.ct.GeoLatitude;
                customerData.Longitude = item.ct.GeoLongitud;
                customerData.Email = !string.IsNullOrEmpty(item.c.Email) ? item.c.Email : "";
                // Flag1 to Flag10 keep the raw codes. NFlag1 to NFlag10 carry the resolved
                // descriptions.
                customerData.Flag1 = item.ct.ExternalId1;
                customerData.Flag2 = item.ct.ExternalId2;
                customerData.Flag3 = item.ct.ExternalId3;
                customerData.Flag4 = item.ct.ExternalId4;
                customerData.Flag5 = item.ct.ExternalId5;
                customerData.Flag6 = item.ct.ExternalId6;
                customerData.Flag7 = item.ct.ExternalId7;
                customerData.Flag8 = item.ct.ExternalId8;
                customerData.Flag9 = item.ct.ExternalId9;
                customerData.Flag10 = item.ct.ExternalId10;
                customerData.NFlag1 = nflag1;
                customerData.NFlag2 = nflag2;
                customerData.NFlag3 = nflag3;
                customerData.NFlag4 = nflag4;
                customerData.NFlag5 = nflag5;
                customerData.NFlag6 = nflag6;
                customerData.NFlag7 = nflag7;
                customerData.NFlag8 = nflag8;
                customerData.NFlag9 = nflag9;
                customerData.NFlag10 = nflag10;
                customerData.CustomerParametersModel = customerParams;
                // The company-level fields were computed once before the loop, so every
                // combination gets the same values.
                customerData.RSocial = customerSocial;
                customerData.Url = customerUrl;
                customerData.Rfc = customerRfc;
                customerData.TypeDescription = customerTypeDesc;
                customerData.SubTypeDescription = customerSubTypeDesc;
                customerData.Company = customerCompany;
                customerData.Gender = gender;
                customerData.GenderDescription = genderName;
                customerData.SocialStyle = ss;
                customerData.PromoSpecialty = item.ct.PromotionSpecialty;
                customerData.AddressId = addressInfo != null ? addressInfo.AddressId : "";
                // A null nullable flag on the territory row is stored as false.
                customerData.Sequence1 = item.ct.Sequence1 == null ? false : (bool)item.ct.Sequence1;
                customerData.Sequence2 = item.ct.Sequence2 == null ? false : (bool)item.ct.Sequence2;
                customerData.Sequence3 = item.ct.Sequence3 == null ? false : (bool)item.ct.Sequence3;
                customerData.License2 = item.c.License2;
                customerData.License3 = item.c.License3;
                customerData.VirtualCall = item.ct.VirtualCall;
                // Each iteration replaces result, so with several territory rows the last
                // combination is the one returned.
                result = customerData;
                // FechaNacd is set only when all three birth-date parts were present. Otherwise
                // the model keeps its own default.
                if (fNac != null) result.FechaNacd = fNac;

                // Virtual-call state is computed only when the session enables virtual calls and
                // the system rule fetched by this fixed id, for this customer type, has Value 1.
                // Otherwise CustomerVirtualCall is never assigned here.
                if (Global.Default.Sesion.EnableVirtualCall && GetSystemRuleById("08a1baef-ae47-4cc5-852f-0c1d23423a9d", false, result.CustomerType, null).Value == 1)
                {
                    // The call plans are limited to this customer in the session's territory, even
                    // when the territory rows above were chosen by customer id across all
                    // territories.
                    var holder = _realm.All<KCustomerCallPlan>().Where(s => s.CustomerId == item.c.CustomerId && s.TerritoryId == Global.Default.Sesion.TerritoryID).ToList();
                    // True when the territory row's own VirtualCall is true. Otherwise true only
                    // if at least one call plan has VirtualCall set to true; a null value counts
                    // as false.
                    result.CustomerVirtualCall = (result.VirtualCall != null && result.VirtualCall == true) ? true : 
                                                    holder.Where(s => s.VirtualCall != null && (bool)s.VirtualCall).Take(1).SingleOrDefault() != null;
                }
            }


            // Returns the model from the last iteration, or the empty model when the join produced
            // nothing.
            return result;
        }
    }
}
