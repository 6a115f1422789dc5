/*
 * Gathers one customer's data for upload from a Realm database and returns it as a single
 * CustomerEntry. The method runs in one of two modes. With no lastDate it picks records still
 * flagged as not uploaded. With a lastDate it picks records changed from that date to the end of
 * today, or deleted since then. Most queries are also limited to the session territory from
 * Global.Default.Sesion, and the customer's CustomerType decides which one type-specific detail
 * record is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrameVik.Models;
using Realms;
using static DrameVik.Global;
using Syncfusion.XForms.Buttons;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    {
        /// <summary>
        /// Returns the customer's pending or changed data as one CustomerEntry. ValidationsIds is a
        /// pipe-separated list of validation event ids and is read only when lastDate is null.
        /// </summary>
        public CustomerEntry GetCustomerToPost(string CustomerId, DateTime? lastDate = null, string ValidationsIds = null, Realm db = null)
        {
            Realm realm1;
            // When otherRealm is set, a new instance is opened from config instead of using the
            // service's own realm field; every query below goes through realm1 either way.
            if (otherRealm != null)
            {
                realm1 = Realm.GetInstance(config);
            }
            else
                realm1 = this.realm;

            // Holds the values the query lambdas compare against. endDate is today's date at
            // 23:59:59, so the change window closes at the end of the current day whatever time
            // the call is made.
            var singleData = new
            {
                CustomerId = CustomerId,
                TerritoryId = Global.Default.Sesion.TerritoryID,
                lastDate = lastDate,
                endDate = DateTime.Now.Date.Add(new TimeSpan(23, 59, 59))
            };

            // SingleOrDefault returns null when no row matches and throws when several do. The
            // customer must exist, because the switch below reads CustomerType from it.
            var CustomerInfo = realm1.All<KCustomer>().Where(s => s.CustomerId == singleData.CustomerId).SingleOrDefault();
            // The territory link is matched on both territory and customer, and is null when the
            // customer has no link to the session territory.
            var CustomerTerritoryInfo = realm1.All<KCustomerTerritory>().Where(s => s.TerritoryId == singleData.TerritoryId && s.CustomerId == singleData.CustomerId).SingleOrDefault();

            List<KCustomerRelation> CustomerRelationsInfo = null;
            // In change mode the condition groups as (LastUpdated between lastDate and endDate) or
            // (Deleted on or after lastDate), because && binds tighter than ||. Deletions
            // therefore have no upper bound. Relations are limited to those this territory created
            // with this customer as parent.
            if (lastDate == null)
                CustomerRelationsInfo = realm1.All<KCustomerRelation>().Where(s => s.CreatorTerritoryId == singleData.TerritoryId && s.ParentCustomerId == singleData.CustomerId && s.Uploaded == false).ToList();
            else
                CustomerRelationsInfo = realm1.All<KCustomerRelation>().Where(s => s.CreatorTerritoryId == singleData.TerritoryId && s.ParentCustomerId == singleData.CustomerId && (s.LastUpdated >= lastDate && s.LastUpdated <= singleData.endDate || (s.Deleted != null && s.Deleted >= lastDate))).ToList();

            var AddessInfo = new List<KAddress>();
            // Each relation's address is looked up by AddressId. Relations whose address is not
            // found are skipped, and relations that share an AddressId add that address once per
            // relation.
            foreach (var item in CustomerRelationsInfo)
            {
                var address = realm1.All<KAddress>().Where(s => s.AddressId == item.AddressId).SingleOrDefault();
                if (address != null)
                {
                    AddessInfo.Add(address);
                }
            }

            // The switch sets at most one of these five; any other CustomerType leaves all five
            // null.
            KDoctor DoctorInfo = null;
            KInstitution InstitutionInfo = null;
            KPharmacy PharmacyInfo = null;
            KNoPrescriber NoPrescriberInfo = null;
            KDistributor DistributorInfo = null;


            switch (CustomerInfo.CustomerType)
            {
                case "DCTR":
                    // Here and in the four cases below, pending mode requires Uploaded == false.
                    // Change mode takes the detail record without checking its timestamps, so it
                    // is returned whenever it exists.
                    if (lastDate == null)
                        DoctorInfo = realm1.All<KDoctor>().Where(s => s.CustomerId == singleData.CustomerId && s.Uploaded == false).SingleOrDefault();
                    else
                        DoctorInfo = realm1.All<KDoctor>().Where(s => s.CustomerId == singleData.CustomerId).SingleOrDefault();


                    break;
                case "INST":
                    if (lastDate == null)
                        InstitutionInfo = realm1.All<KInstitution>().Where(s => s.CustomerId == singleData.CustomerId && s.Uploaded == false).SingleOrDefault();
                    else
                        InstitutionInfo = realm1.All<KInstitution>().Where(s => s.CustomerId == singleData.CustomerId).SingleOrDefault();

                    break;
                case "PHAR":
                    if (lastDate == null)
                        PharmacyInfo = realm1.All<KPharmacy>().Where(s => s.CustomerId == singleData.CustomerId && s.Uploaded == false).SingleOrDefault();
                    else
                        PharmacyInfo = realm1.All<KPharmacy>().Where(s => s.CustomerId == singleData.CustomerId).SingleOrDefault();

                    break;
                case "NPRE":
                    if (lastDate == null)
                        NoPrescriberInfo = realm1.All<KNoPrescriber>().Where(s => s.CustomerId == singleData.CustomerId && s.Uploaded == false).SingleOrDefault();
                    else
                        NoPrescriberInfo = realm1.All<KNoPrescriber>().Where(s => s.CustomerId == singleData.CustomerId).SingleOrDefault();

                    break;
                case "DIST":
                    if (lastDate == null)
                        DistributorInfo = realm1.All<KDistributor>().Where(s => s.CustomerId == singleData.CustomerId && s.Uploaded == false).SingleOrDefault();
                    else
                        DistributorInfo = realm1.All<KDistributor>().Where(s => s.CustomerId == singleData.CustomerId).SingleOrDefault();

                    break;
            }

            List<KPhone> PhonesInfo = null;
            // Phones are matched by customer only, with no territory filter, unlike the call
            // plans, parameter values, schedules and notes that follow.
            if (lastDate == null)
                PhonesInfo = realm1.All<KPhone>().Where(s => s.CustomerId == singleData.CustomerId && s.Uploaded == false).ToList();
            else
                PhonesInfo = realm1.All<KPhone>().Where(s => s.CustomerId == singleData.CustomerId && (s.LastUpdated >= lastDate && s.LastUpdated <= singleData.endDate || (s.Deleted != null && s.Deleted >= lastDate))).ToList();

            List<KCustomerCallPlan> CustomerCallPlansInfo = null;
            if (lastDate == null)
                CustomerCallPlansInfo = realm1.All<KCustomerCallPlan>().Where(s => s.CustomerId == singleData.CustomerId && s.TerritoryId == singleData.TerritoryId && s.Uploaded == false).ToList();
            else
                CustomerCallPlansInfo = realm1.All<KCustomerCallPlan>().Where(s => s.CustomerId == singleData.CustomerId && s.TerritoryId == singleData.TerritoryId && (s.LastUpdated >= lastDate && s.LastUpdated <= singleData.endDate || (s.Deleted != null && s.Deleted >= lastDate))).ToList();

            List<KCustomerParameterValue> CustomerParameterValuesInfo = null;
            if (lastDate == null)
                CustomerParameterValuesInfo = realm1.All<KCustomerParameterValue>().Where(s => s.CustomerId == singleData.CustomerId && s.TerritoryId == singleData.TerritoryId && s.Uploaded == false).ToList();
            else
                CustomerParameterValuesInfo = realm1.All<KCustomerParameterValue>().Where(s => s.CustomerId == singleData.CustomerId && s.TerritoryId == singleData.TerritoryId && (s.LastUpdated >= lastDate && s.LastUpdated <= singleData.endDate || (s.Deleted != null && s.Deleted >= lastDate))).ToList();

            List<KCustomerSchedule> CustomerSchedulesInfo = null;
            if (lastDate == null)
                CustomerSchedulesInfo = realm1.All<KCustomerSchedule>().Where(s => s.CustomerId == singleData.CustomerId && s.TerritoryId == singleData.TerritoryId && s.Uploaded == false).ToList();
            else
                CustomerSchedulesInfo = realm1.All<KCustomerSchedule>().Where(s => s.CustomerId == singleData.CustomerId && s.TerritoryId == singleData.TerritoryId && (s.LastUpdated >= lastDate && s.LastUpdated <= singleData.endDate || (s.Deleted != null && s.Deleted >= lastDate))).ToList();

            List<KCustomerNote> CustomerNoteInfo = null;
            if (lastDate == null)
                CustomerNoteInfo = realm1.All<KCustomerNote>().Where(s => s.CustomerId == singleData.CustomerId && s.TerritoryId == singleData.TerritoryId && s.Uploaded == false).ToList();
            else
                CustomerNoteInfo = realm1.All<KCustomerNote>().Where(s => s.CustomerId == singleData.CustomerId && s.TerritoryId == singleData.TerritoryId && (s.LastUpdated >= lastDate && s.LastUpdated <= singleData.endDate || (s.Deleted != null && s.Deleted >= lastDate))).ToList();

            List<KValidationEvent> ValidationInfo = null;
            if (lastDate == null)
            {
                // An empty string is treated the same as null. When ids are given, the Uploaded
                // flag is ignored: every validation this territory created for the customer is
                // loaded and kept only if its id is in the list. For example, "A|B" keeps just
                // events A and B.
                if (!string.IsNullOrEmpty(ValidationsIds))
                {
                    var validations = realm1.All<KValidationEvent>().Where(s => s.CustomerId == singleData.CustomerId && s.CreatorTerritoryId == singleData.TerritoryId).ToList();
                    var validationIdsArray = ValidationsIds.Split('|');
                    // This filter runs in memory over the list that ToList returned.
                    ValidationInfo = validations.Where(s => validationIdsArray.Contains(s.ValidationEventId)).ToList();
                }
                else
                {
                    ValidationInfo = realm1.All<KValidationEvent>().Where(s => s.CustomerId == singleData.CustomerId && s.CreatorTerritoryId == singleData.TerritoryId && s.Uploaded == false).ToList();
                }
            }
            else
                ValidationInfo = realm1.All<KValidationEvent>().Where(s => s.CustomerId == singleData.CustomerId && s.CreatorTerritoryId == singleData.TerritoryId && (s.LastUpdated >= lastDate && s.LastUpdated <= singleData.endDate || (s.Deleted != null && s.Deleted >= lastDate))).ToList();


            // Every list in the result is non-null, though any may be empty. CustomerTerritoryInfo
            // and the detail fields the switch did not set can be null.
            return new CustomerEntry()
            {
                CustomerInfo = CustomerInfo,
                CustomerTerritoryInfo = CustomerTerritoryInfo,
                AddessInfo = AddessInfo,
                DoctorInfo = DoctorInfo,
                InstitutionInfo = InstitutionInfo,
                PharmacyInfo = PharmacyInfo,
                DistributorInfo = DistributorInfo,
                NoPrescriberInfo = NoPrescriberInfo,
                PhonesInfo = PhonesInfo,
                CustomerCallPlansInfo = CustomerCallPlansInfo,
                CustomerParameterValuesInfo = CustomerParameterValuesInfo,
                CustomerRelationsInfo = CustomerRelationsInfo,
                CustomerSchedulesInfo = CustomerSchedulesInfo,
                ValidationInfo = ValidationInfo,
                CustomerNoteInfo = CustomerNoteInfo
            };
        }
    }
}
