/*
 * Saves a customer and everything attached to it into the local Realm database as one write
 * transaction. SaveCustomer finds or creates the KCustomer record and the KCustomerTerritory row
 * for the session territory. It then passes every field comparison through a local Change
 * function, which records a pending validation on edits and applies the value when allowed.
 * SavePerson and SaveEntity receive that same function through the ChangeHandler delegate, so they
 * share its isNew flag, the applyEdits rule and the list of validation IDs. After the child
 * collections are saved, both main records are upserted, new customers get a creation validation
 * at the head of the ID list, and one entity log holding all IDs is added before the commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using DrameVik.Services;

namespace DrameVik.Repositories
{
    public partial class RealCustomerRepository : RealmBaseRepository, ICustomerRepository
    {
        /// <summary>
        /// Saves a new or edited customer with its detail record, addresses, phones, call plans,
        /// parameters, schedules and notes in one write. On an edit every changed field becomes a
        /// pending validation (code: customer type + change, e.g. DCTRUPDN1) carrying the old and
        /// new raw values; the value is also changed locally unless the session rule
        /// ValidationDoesNotEditValue is on. The returned entry carries the CNEW/CEDI log.
        /// </summary>
        public CustomerEntry SaveCustomer(CustomerModel customer,
            List<CustomerAddressModel> AddressCollection, List<CustomerPhoneModel> PhoneCollection,
              List<CustomerPlanModel> PlanCollection, List<CustomerParameterModel> ParameterCollection,
                List<CustomerScheduleModel> ScheduleCollection, List<CustomerNoteModel> NoteCollection,
                  List<CrmConfigModel> CrmConfigModel)
        {
            // One timestamp is taken up front so that the creation, status-change and update
            // stamps on every record written by this call are identical.
            var now = DateTime.Now.ToTimeOffset();
            int territoryId = Global.Default.Sesion.TerritoryID;
            string type = customer.CustomerType;
            // Collects the ValidationEventId of each validation created in this call, in creation
            // order, including any added by the address, plan and parameter helpers that receive
            // this list. The entity log gets the list at the end.
            var validationIds = new List<string>();
            var result = new CustomerEntry();

            // All reads and writes below share this transaction. If any step throws before Commit,
            // the transaction is disposed without committing, and none of the records, validations
            // or the log are kept.
            using (var transaction = _realm.BeginWrite())
            {
                // A null or empty ID gets a fresh GUID. A non-empty ID that is not found in Realm
                // is also saved as a new customer, under that same ID.
                string customerId = string.IsNullOrEmpty(customer.ID) ? Guid.NewGuid().ToString() : customer.ID;
                var kc = _realm.All<KCustomer>().Where(s => s.CustomerId == customerId).FirstOrDefault();
                // isNew concerns the customer record only. It decides whether field changes create
                // validations, whether values are always applied, and whether the creation
                // validation and the new-customer log code are used.
                bool isNew = kc == null;
                if (isNew)
                {
                    // The new record is not added to Realm here. Its fields are filled first, and
                    // it is stored by the upsert after the helpers have run.
                    kc = new KCustomer
                    {
                        CustomerId = customerId,
                        CustomerType = type,
                        Status = Constants.STATUS_NEW,
                        CreatorTerritoryId = territoryId,
                        CreatorEmployeeId = Global.Default.Sesion.EmployeeID,
                        CreationDate = now,
                        StatusChangeDate = now
                    };
                }
                // An existing customer seen for the first time in this territory gets a fresh
                // territory row. Its field changes still create validations, because isNew refers
                // only to the customer.
                var ct = _realm.All<KCustomerTerritory>().Where(s => s.CustomerId == customerId && s.TerritoryId == territoryId).FirstOrDefault();
                if (ct == null)
                {
                    ct = new KCustomerTerritory
                    {
                        CustomerTerritoryId = Guid.NewGuid().ToString(),
                        CustomerId = customerId,
                        TerritoryId = territoryId,
                        Status = Constants.STATUS_NEW,
                        StatusChangeDate = now
                    };
                }
                // New customers always take the entered values. For existing ones, the values are
                // written only when the session rule is off; otherwise the stored values stay and
                // only the validations carry the new ones.
                bool applyEdits = isNew || !Global.Default.Sesion.ValidationDoesNotEditValue;

                // Records one field change: on an edit a pending validation, and the local value
                // unless edits wait for approval.
                void Change(string code, string table, string oldValue, string newValue, Action apply)
                {
                    // Null and empty compare equal, so a change from null to "" creates neither a
                    // validation nor an edit.
                    if ((oldValue ?? "") == (newValue ?? ""))
                        return;
                    if (!isNew)
                    {
                        // The validation code is the customer type followed by the change suffix.
                        // The validation is added to Realm at once, so it is part of this
                        // transaction.
                        var v = CreateValidation(" ", " ", oldValue ?? "", newValue ?? "", false, customerId, type + code, "", table, Constants.VAL_APPLY_STANDARD, oldValue ?? "", newValue ?? "");
                        _realm.Add(v);
                        validationIds.Add(v.ValidationEventId);
                    }
                    // The apply action runs after the validation is recorded. On an edit with the
                    // session rule on, it is skipped and the record keeps its old value.
                    if (applyEdits)
                        apply();
                }

                // Each line compares a stored customer field with a model field and passes a
                // setter. Some model fields map to record fields with other names, such as
                // CedProfesional to License and Especialidad to Specialty1.
                Change("UPDN1", "customer", kc.Name1, customer.Name1, () => kc.Name1 = customer.Name1);
                Change("UPDN2", "customer", kc.Name2, customer.Name2, () => kc.Name2 = customer.Name2);
                Change("UPDN3", "customer", kc.Name3, customer.Name3, () => kc.Name3 = customer.Name3);
                Change("UPDN4", "customer", kc.Name4, customer.Name4, () => kc.Name4 = customer.Name4);
                Change("UPDMAIL", "customer", kc.Email, customer.Email, () => kc.Email = customer.Email);
                Change("UPDLIC", "customer", kc.License, customer.CedProfesional, () => kc.License = customer.CedProfesional);
                Change("UPDLIC2", "customer", kc.License2, customer.License2, () => kc.License2 = customer.License2);
                Change("UPDLIC3", "customer", kc.License3, customer.License3, () => kc.License3 = customer.License3);
                Change("UPDESP", "customer", kc.Specialty1, customer.Especialidad, () => kc.Specialty1 = customer.Especialidad);
                Change("UPDSUBESP", "customer", kc.Specialty2, customer.Subespecialidad, () => kc.Specialty2 = customer.Subespecialidad);
                Change("UPDRFC", "customer", kc.Rfc, customer.Rfc, () => kc.Rfc = customer.Rfc);
                // The call goal is compared as text: the stored value through ToString and the
                // model value through ToSafeStringOrEmpty. When the change is applied, a null
                // model goal is written as 0.
                Change("UPDFREC", "customer_territory", ct.CallGoal.ToString(), customer.CallGoal.ToSafeStringOrEmpty(), () => ct.CallGoal = customer.CallGoal ?? 0);
                Change("UPDAUD", "customer_territory", ct.PromotionSpecialty, customer.PromoSpecialty, () => ct.PromotionSpecialty = customer.PromoSpecialty);
                Change("UPDMRK", "customer_territory", ct.MarketingValue, customer.Marketing, () => ct.MarketingValue = customer.Marketing);
                // Category is set only when the customer is created, with no validation. An edit
                // never changes it here.
                if (isNew)
                    ct.CurrentCategory = customer.Category;

                // flags and stored are parallel arrays matched by position. Model Flag1 pairs with
                // ExternalId1 and produces code UPFLG1, and so on up to Flag10, ExternalId10 and
                // UPFLG10.
                var flags = new[] { customer.Flag1, customer.Flag2, customer.Flag3, customer.Flag4, customer.Flag5, customer.Flag6, customer.Flag7, customer.Flag8, customer.Flag9, customer.Flag10 };
                var stored = new[] { ct.ExternalId1, ct.ExternalId2, ct.ExternalId3, ct.ExternalId4, ct.ExternalId5, ct.ExternalId6, ct.ExternalId7, ct.ExternalId8, ct.ExternalId9, ct.ExternalId10 };
                for (int i = 0; i < 10; i++)
                {
                    // n holds this iteration's index for the lambda, which calls SetFlag with the
                    // 1-based position n + 1.
                    int n = i;
                    Change("UPFLG" + (n + 1), "customer_territory", stored[n], flags[n], () => SetFlag(ct, n + 1, flags[n]));
                }

                // Doctor and non-prescriber types save a person detail record, while pharmacy,
                // institution and distributor types save an entity record. Any other type saves no
                // detail record.
                switch (type)
                {
                    case Constants.DCTR_CODE:
                    case Constants.NPRE_CODE:
                        SavePerson(customer, customerId, type, now, Change);
                        break;
                    case Constants.PHAR_CODE:
                    case Constants.INST_CODE:
                    case Constants.DIST_CODE:
                        SaveEntity(customer, customerId, type, now, Change);
                        break;
                }

                // Both main records are stamped and marked not uploaded on every save, even when
                // no field differed.
                kc.LastUpdated = now;
                kc.ClientLastUpdated = now;
                kc.Uploaded = false;
                ct.LastUpdated = now;
                ct.ClientLastUpdated = now;
                ct.Uploaded = false;

                // Only addresses, plans and parameters receive validationIds; plans and parameters
                // also receive isNew.
                SaveAddresses(AddressCollection, customerId, type, territoryId, now, ct, validationIds);
                SavePhones(PhoneCollection, customerId, now);
                SavePlans(PlanCollection, customerId, type, territoryId, now, validationIds, isNew);
                SaveParameters(ParameterCollection, customerId, type, territoryId, now, validationIds, isNew);
                SaveSchedules(ScheduleCollection, customerId, territoryId, now);
                SaveNotes(NoteCollection, customerId, territoryId, now);

                // update: true makes these calls insert the new objects and update the ones
                // already stored, so one path serves both cases.
                _realm.Add(kc, update: true);
                _realm.Add(ct, update: true);

                if (isNew)
                {
                    // The creation validation is created after all field work but inserted at
                    // index 0, so the log lists it first. A null posibleduplicated is passed as
                    // false.
                    var change = CreateValidation(" ", " ", Constants.STATUS_NEW, Constants.STATUS_NEW, false, customerId, type + "NEWCUST", "ALTA", "customer_territory", "", "", "", customer.posibleduplicated ?? false);
                    _realm.Add(change);
                    validationIds.Insert(0, change.ValidationEventId);
                }

                // One log entry per save, with the creation or edit code chosen by isNew and every
                // validation ID gathered above.
                var log = CreateEntityLog(isNew ? Constants.SYNC_ALTA_CLIENTE : Constants.SYNC_EDICION_CLIENTE, type, customerId, validationIds);
                _realm.Add(log);

                transaction.Commit();

                // The result is filled only after Commit. If anything throws earlier, no entry is
                // returned.
                result.CustomerInfo = kc;
                result.CustomerTerritoryInfo = ct;
                result.SyncLogEntry = log;
            }
            return result;
        }

        /// <summary>
        /// Writes the flag value into ExternalId1 to ExternalId10 by 1-based position. Any n
        /// outside 1 to 10 changes nothing.
        /// </summary>
        private static void SetFlag(KCustomerTerritory ct, int n, string value)
        {
            switch (n)
            {
                case 1: ct.ExternalId1 = value; break;
                case 2: ct.ExternalId2 = value; break;
                case 3: ct.ExternalId3 = value; break;
                case 4: ct.ExternalId4 = value; break;
                case 5: ct.ExternalId5 = value; break;
                case 6: ct.ExternalId6 = value; break;
                case 7: ct.ExternalId7 = value; break;
                case 8: ct.ExternalId8 = value; break;
                case 9: ct.ExternalId9 = value; break;
                case 10: ct.ExternalId10 = value; break;
            }
        }

        /// <summary>
        /// Has the same signature as the local Change function in SaveCustomer, so that function
        /// can be passed to the detail helpers.
        /// </summary>
        private delegate void ChangeHandler(string code, string table, string oldValue, string newValue, Action apply);

        /// <summary>
        /// DCTR customers use the doctor table, and every other type passed here uses the
        /// no_prescriber table. Both branches follow the same steps.
        /// </summary>
        private void SavePerson(CustomerModel customer, string customerId, string type, DateTimeOffset now, ChangeHandler change)
        {
            // CustomerModel starts FechaNacd at 1900-01-01, which means no birth date.
            var birth = customer.FechaNacd.HasValue && customer.FechaNacd.Value.Year > 1900 ? customer.FechaNacd : null;
            // All three parts are null when there is no usable birth date.
            int? year = birth?.Year, month = birth?.Month, day = birth?.Day;
            if (type == Constants.DCTR_CODE)
            {
                // The detail record is found by customer ID or created with it. Store is called
                // afterwards whether or not anything changed.
                var d = _realm.All<KDoctor>().Where(s => s.CustomerId == customerId).FirstOrDefault() ?? new KDoctor { CustomerId = customerId };
                change("UPDESTILO", "doctor", d.SocialStyle, customer.SocialStyle, () => d.SocialStyle = customer.SocialStyle);
                // The birth date is compared as yyyy-MM-dd text; for example, 1985, 3, 7 gives
                // "1985-03-07". The three parts are applied together.
                change("UPDBIRTH", "doctor", BirthText(d.BirthYear, d.BirthMonth, d.BirthDay), BirthText(year, month, day), () => { d.BirthYear = year; d.BirthMonth = month; d.BirthDay = day; });
                // Gender and prefix are written directly with no validation, even on an edit while
                // the session rule holds back other changes.
                d.Gender = customer.Gender;
                d.PrefixCode = customer.Prefix;
                Store(d, now);
            }
            else
            {
                var d = _realm.All<KNoPrescriber>().Where(s => s.CustomerId == customerId).FirstOrDefault() ?? new KNoPrescriber { CustomerId = customerId };
                change("UPDESTILO", "no_prescriber", d.SocialStyle, customer.SocialStyle, () => d.SocialStyle = customer.SocialStyle);
                change("UPDBIRTH", "no_prescriber", BirthText(d.BirthYear, d.BirthMonth, d.BirthDay), BirthText(year, month, day), () => { d.BirthYear = year; d.BirthMonth = month; d.BirthDay = day; });
                d.Gender = customer.Gender;
                d.PrefixCode = customer.Prefix;
                Store(d, now);
            }
        }

        private static string BirthText(int? year, int? month, int? day)
        {
            // Any null part gives "", so a record with a partial date compares like one with no
            // date.
            return year == null || month == null || day == null ? "" : string.Format("{0:0000}-{1:00}-{2:00}", year, month, day);
        }

        /// <summary>
        /// Pharmacies, institutions and distributors share type, subtype, company, URL and social
        /// name; each in its own table.
        /// </summary>
        private void SaveEntity(CustomerModel customer, string customerId, string type, DateTimeOffset now, ChangeHandler change)
        {
            string table;
            string[] old;
            // set receives the five final values in the order type, subtype, company, URL, social.
            // It writes them to the chosen record and stores it.
            Action<string, string, string, string, string> set;
            switch (type)
            {
                case Constants.PHAR_CODE:
                    var p = _realm.All<KPharmacy>().Where(s => s.CustomerId == customerId).FirstOrDefault() ?? new KPharmacy { CustomerId = customerId };
                    table = "pharmacy";
                    old = new[] { p.PharmacyType, p.PharmacySubtype, p.CompanyId, p.Url, p.Social };
                    set = (t, st, c, u, so) => { p.PharmacyType = t; p.PharmacySubtype = st; p.CompanyId = c; p.Url = u; p.Social = so; Store(p, now); };
                    break;
                case Constants.INST_CODE:
                    var i = _realm.All<KInstitution>().Where(s => s.CustomerId == customerId).FirstOrDefault() ?? new KInstitution { CustomerId = customerId };
                    table = "institution";
                    old = new[] { i.InstitutionType, i.InstitutionSubtype, i.CompanyId, i.Url, i.Social };
                    set = (t, st, c, u, so) => { i.InstitutionType = t; i.InstitutionSubtype = st; i.CompanyId = c; i.Url = u; i.Social = so; Store(i, now); };
                    break;
                // The default branch serves DIST. SaveCustomer calls this method only for the
                // three entity types.
                default:
                    var d = _realm.All<KDistributor>().Where(s => s.CustomerId == customerId).FirstOrDefault() ?? new KDistributor { CustomerId = customerId };
                    table = "distributor";
                    old = new[] { d.DistributorType, d.DistributorSubtype, d.CompanyId, d.Url, d.Social };
                    set = (t, st, c, u, so) => { d.DistributorType = t; d.DistributorSubtype = st; d.CompanyId = c; d.Url = u; d.Social = so; Store(d, now); };
                    break;
            }
            // value starts as a copy of the stored values, and each apply updates only its own
            // slot. set then writes all five at once, so when edits are held back it writes the
            // old values back unchanged.
            var value = (string[])old.Clone();
            change("UPTY", table, old[0], customer.PharmaInstType, () => value[0] = customer.PharmaInstType);
            change("UPSUBTY", table, old[1], customer.PharmaInstSubtype, () => value[1] = customer.PharmaInstSubtype);
            change("UPCOM", table, old[2], customer.Company, () => value[2] = customer.Company);
            change("UPURL", table, old[3], customer.Url, () => value[3] = customer.Url);
            change("UPDRSOC", table, old[4], customer.RSocial, () => value[4] = customer.RSocial);
            set(value[0], value[1], value[2], value[3], value[4]);
        }
    }
}
