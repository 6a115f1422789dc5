/*
 * Marks a sent customer's local records as uploaded, and lists in-progress events for the current
 * session cycle. GetEventProgress filters events by status inside Realm, works out a pivot date
 * for each in memory, and keeps those whose pivot falls within Default.Sesion's cycle start and
 * end, both ends inclusive. SaveCustomerUploaded takes a CustomerEntry, such as one built by
 * GetCustomerToPost, looks up each record it names by id, and sets Uploaded in one transaction.
 * GetCustomerToPost with no lastDate selects only rows where Uploaded == false, so the rows marked
 * here drop out of the next unsent-only collection.
 */
using System;
using System.Linq;
using static DrameVik.Global;
using DrameVik.Models;
using Realms;
using Xamarin.Essentials;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    {
        /// <summary>
        /// Returns only events whose Status is "PROG" and whose pivot lies within the cycle. The
        /// Realm filter runs first, so the status check narrows the set before any date conversion.
        /// </summary>
        public SyncArray GetEventProgress()
        {
            // The first ToList pulls the matching events out of Realm so the Select and its
            // ToSafeDateTime2 calls run in memory, where Realm's query translation does not apply.
            var data = realm.All<KEvent>().Where(e => e.Status == "PROG").ToList()
                .Select(s => new
                {
                    s = s,
                    PivotDateTime = (s.Status == "PEND" && s.ReprogramDate > new DateTimeOffset(new DateTime(1900, 1, 2))) ? s.ReprogramDate.ToSafeDateTime2() :
                        s.Status == "PEND" ? s.PlannedDate.ToSafeDateTime2() :
                        s.RegisterDatetime.ToSafeDateTime2()
                }).ToList()
                .Where(s => s.PivotDateTime >= Default.Sesion.CycleStartDate &&
                    s.PivotDateTime <= Default.Sesion.CycleEndDate).Select(e => e.s).ToList();
            
            // Callers get null, not an empty SyncArray, when nothing falls in the cycle.
            if (data != null && data.Count > 0)
                return new SyncArray
                {
                    EventeArray = data.ToArray()
                };

            return null;
        }

        /// <summary>
        /// Sets Uploaded on each local row named by customerEntry. CustomerInfo must be non-null,
        /// because its CustomerId is read by the first lookups, while every list may be null or
        /// empty. The entry's objects supply only their ids. The rows flagged are the ones found in
        /// bw, so an entry built from another instance still updates this one.
        /// </summary>
        public void SaveCustomerUploaded(CustomerEntry customerEntry)
        {
            // otherRealm, when set, takes priority so the flags land in that instance; otherwise a
            // fresh instance is opened from config.
            Realm bw = otherRealm != null ? otherRealm : Realm.GetInstance(config);
            // All Uploaded flags go in one write transaction. If any lookup throws before Commit,
            // disposing the transaction rolls it back, so no flag from this call is kept.
            using (var trans = bw.BeginWrite())
            {
                // SingleOrDefault throws if more than one local row shares the id; a missing row
                // is skipped.
                var actElement = bw.All<KCustomer>().Where(e => e.CustomerId == customerEntry.CustomerInfo.CustomerId).SingleOrDefault();
                if (actElement != null)
                {
                    // Only Uploaded changes. Every other field of the stored customer keeps its
                    // local value, even if the entry's copy differs.
                    actElement.Uploaded = true;
                    bw.Add(actElement, true);
                }

                // Only the link for the current session's territory is marked; the customer's rows
                // for other territories stay unchanged.
                var actentry = bw.All<KCustomerTerritory>().Where(e => e.CustomerId == customerEntry.CustomerInfo.CustomerId && e.TerritoryId == Default.Sesion.TerritoryID).SingleOrDefault();
                // A customer with no link for this territory gets nothing marked here, and the
                // method carries on with the detail tables.
                if (actentry != null)
                {
                    actentry.Uploaded = true;
                    bw.Add(actentry, true);
                }

                // Each customer-type table is checked by the same CustomerId, and a table with no
                // row for this customer is skipped.
                var actdoctor = bw.All<KDoctor>().Where(e => e.CustomerId == customerEntry.CustomerInfo.CustomerId).SingleOrDefault();
                // All five detail tables are checked whatever CustomerType is. If a customer has
                // rows in two type tables, both are marked, even though GetCustomerToPost collects
                // only the one matching the type.
                if (actdoctor != null)
                {
                    actdoctor.Uploaded = true;
                    bw.Add(actdoctor, true);
                }


                var actins = bw.All<KInstitution>().Where(e => e.CustomerId == customerEntry.CustomerInfo.CustomerId).SingleOrDefault();
                if (actins != null)
                {
                    actins.Uploaded = true;
                    bw.Add(actins, true);
                }

                var actphr = bw.All<KPharmacy>().Where(e => e.CustomerId == customerEntry.CustomerInfo.CustomerId).SingleOrDefault();
                if (actphr != null)
                {
                    actphr.Uploaded = true;
                    bw.Add(actphr, true);
                }

                var actnopres = bw.All<KNoPrescriber>().Where(e => e.CustomerId == customerEntry.CustomerInfo.CustomerId).SingleOrDefault();
                if (actnopres != null)
                {
                    actnopres.Uploaded = true;
                    bw.Add(actnopres, true);
                }

                var actdist = bw.All<KDistributor>().Where(e => e.CustomerId == customerEntry.CustomerInfo.CustomerId).SingleOrDefault();
                if (actdist != null)
                {
                    actdist.Uploaded = true;
                    bw.Add(actdist, true);
                }





                // A null or empty list skips this step. Ids not stored locally are ignored, and a
                // repeated id only sets the flag again.
                if (customerEntry.AddessInfo != null && customerEntry.AddessInfo.Count > 0)
                {
                    // Each address is matched by AddressId alone. An address row also reached
                    // through another customer's relations is therefore marked for that customer
                    // as well.
                    foreach (var itemA in customerEntry.AddessInfo)
                    {
                        var actaddress = bw.All<KAddress>().Where(w => w.AddressId == itemA.AddressId).SingleOrDefault();
                        if (actaddress != null)
                        {
                            actaddress.Uploaded = true;
                            bw.Add(actaddress, true);
                        }
                    }
                }

                if (customerEntry.PhonesInfo != null && customerEntry.PhonesInfo.Count > 0)
                {
                    foreach (var itemP in customerEntry.PhonesInfo)
                    {
                        // In date mode the entry can hold rows with Deleted set. They are still
                        // stored locally, so they are found and marked like any other row.
                        var actphone = bw.All<KPhone>().Where(w => w.PhoneId == itemP.PhoneId).SingleOrDefault();
                        if (actphone != null)
                        {
                            actphone.Uploaded = true;
                            bw.Add(actphone, true);
                        }
                    }
                }

                if (customerEntry.CustomerCallPlansInfo != null && customerEntry.CustomerCallPlansInfo.Count > 0)
                {
                    foreach (var itemCCp in customerEntry.CustomerCallPlansInfo)
                    {
                        // Call plans are matched by CustomerCallPlanId only. The territory filter
                        // used when the list was built is not applied again, and an id is expected
                        // to identify a single row.
                        var actcallplan = bw.All<KCustomerCallPlan>().Where(w => w.CustomerCallPlanId == itemCCp.CustomerCallPlanId).SingleOrDefault();
                        if (actcallplan != null)
                        {
                            actcallplan.Uploaded = true;
                            bw.Add(actcallplan, true);
                        }
                    }
                }

                if (customerEntry.CustomerParameterValuesInfo != null && customerEntry.CustomerParameterValuesInfo.Count > 0)
                {
                    foreach (var itemCpv in customerEntry.CustomerParameterValuesInfo)
                    {
                        // Parameter values follow the same id-only match. A value listed twice is
                        // looked up twice and ends with the same flag.
                        var actcpv = bw.All<KCustomerParameterValue>().Where(w => w.CustomerParameterValueId == itemCpv.CustomerParameterValueId).SingleOrDefault();
                        if (actcpv != null)
                        {
                            actcpv.Uploaded = true;
                            bw.Add(actcpv, true);
                        }
                    }
                }

                if (customerEntry.CustomerRelationsInfo != null && customerEntry.CustomerRelationsInfo.Count > 0)
                {
                    foreach (var itemCR in customerEntry.CustomerRelationsInfo)
                    {
                        // Only the relation rows are marked here. The addresses they point to are
                        // handled by the address loop above.
                        var actrelation = bw.All<KCustomerRelation>().Where(w => w.CustomerRelationId == itemCR.CustomerRelationId).SingleOrDefault();
                        if (actrelation != null)
                        {
                            actrelation.Uploaded = true;
                            bw.Add(actrelation, true);
                        }
                    }
                }

                if (customerEntry.CustomerSchedulesInfo != null && customerEntry.CustomerSchedulesInfo.Count > 0)
                {
                    foreach (var itemCS in customerEntry.CustomerSchedulesInfo)
                    {
                        // Each iteration runs its own Realm query, so a list of n schedules costs
                        // n lookups inside the open transaction.
                        var actschedule = bw.All<KCustomerSchedule>().Where(w => w.CustomerScheduleId == itemCS.CustomerScheduleId).SingleOrDefault();
                        if (actschedule != null)
                        {
                            actschedule.Uploaded = true;
                            bw.Add(actschedule, true);
                        }
                    }
                }

                if (customerEntry.CustomerNoteInfo != null && customerEntry.CustomerNoteInfo.Count > 0)
                {
                    foreach (var itemCSn in customerEntry.CustomerNoteInfo)
                    {
                        var actregistration = bw.All<KCustomerNote>().Where(w => w.CustomerNoteId == itemCSn.CustomerNoteId).SingleOrDefault();
                        if (actregistration != null)
                        {
                            actregistration.Uploaded = true;
                            bw.Add(actregistration, true);
                        }
                    }
                }

                // Validations chosen through ValidationsIds in GetCustomerToPost may already be
                // uploaded. Setting the flag again leaves them unchanged.
                if (customerEntry.ValidationInfo != null && customerEntry.ValidationInfo.Count > 0)
                {
                    foreach (var itemV in customerEntry.ValidationInfo)
                    {
                        // SingleOrDefault throws if two validation rows share an id. That
                        // exception aborts the transaction and undoes every flag set earlier in
                        // this call.
                        var item = bw.All<KValidationEvent>().Where(w => w.ValidationEventId == itemV.ValidationEventId).SingleOrDefault();
                        if (item != null)
                        {
                            item.Uploaded = true;
                            bw.Add(item, true);
                        }
                    }
                }


                // Nothing written above is visible outside this transaction until this Commit.
                trans.Commit();

            }
        }
    }
}
