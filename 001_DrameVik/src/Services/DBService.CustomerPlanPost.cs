/*
 * Builds per-customer upload payloads from the local Realm database and later flags the sent rows
 * as uploaded. GetCustomerStatusToPost and GetCustomerPlanToPost read a customer, its link to the
 * session's territory and a pipe-separated selection of validation events into a CustomerEntry.
 * The plan variant also collects call plans. SaveCustomerPlanUploaded takes such an entry back and
 * sets Uploaded on the call plans and validation events it lists. SaveCustomerUploaded2 does the
 * same from a SafeCustomerEntry, which carries ids instead of objects. Every save re-reads each
 * row by id inside a single write transaction, so the flags are committed together or not at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static DrameVik.Global;
using DrameVik.Models;
using Realms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    {        
        /// <summary>
        /// Returns the customer, its territory link and the chosen validation events, without call
        /// plans; lastDate does not take part in any query here.
        /// </summary>
        public CustomerEntry GetCustomerStatusToPost(string CustomerId, DateTime ? lastDate = null, string ValidationIds = null)
        {
            // The objects returned are live Realm objects bound to the instance obtained here.
            Realm _realm;
            if (otherRealm != null)
            {
                _realm = Realm.GetInstance(config);
            }
            else
            {
                _realm = Realm.GetInstance(config);
            }

            KCustomer KCustomer;
            KCustomerTerritory criteria2;
            List<KValidationEvent> validationsToPost = null;
            var max = DateTime.Now;
            max = max.Date;
            DateTime endDate;
            endDate = max.Add(new TimeSpan(23, 59, 59));
            // Every lookup below is scoped to the territory of the current session, read once so
            // all queries agree.
            var TerritoryId = Default.Sesion.TerritoryID;


            // SingleOrDefault gives null when no customer has this id and throws if more than one
            // matches, so CustomerId is expected to be unique.
            KCustomer = _realm.All<KCustomer>()
                    .Where(s => s.CustomerId == CustomerId)
                    .SingleOrDefault();

            // Null when the customer has no link to the session territory; callers receive that
            // null in CustomerTerritoryInfo.
            criteria2 = _realm.All<KCustomerTerritory>()
                      .Where(s => s.TerritoryId == TerritoryId && s.CustomerId == CustomerId)
                      .SingleOrDefault();

            // With no ids given, ValidationInfo stays null rather than an empty list, which the
            // save methods treat as nothing to flag.
            if (!String.IsNullOrEmpty(ValidationIds))
            {
                // Loads every validation event of this customer created from this territory; the
                // id filter then runs in memory on the array.
                var _validationsToPost = _realm.All<KValidationEvent>()
                    .Where(s => s.CustomerId == CustomerId
                    && s.CreatorTerritoryId == TerritoryId
                    ).ToArray();

                // For example "A|B" selects events A and B. Ids with no matching event, or that
                // belong to another customer or territory, are dropped without error.
                string[] validationIdsArray = ValidationIds.Split('|');
                validationsToPost = _validationsToPost.Where(s => validationIdsArray.Contains(s.ValidationEventId)).ToList();
                }

            return new CustomerEntry()
            {
                CustomerInfo = KCustomer,
                CustomerTerritoryInfo = criteria2,
                ValidationInfo = validationsToPost
            };


        }

        /// <summary>
        /// Like GetCustomerStatusToPost, but also gathers call plans: those not yet uploaded when
        /// lastDate is null, otherwise those changed or deleted since lastDate.
        /// </summary>
        public CustomerEntry GetCustomerPlanToPost(string CustomerId, DateTime ? lastDate = null, string ValidationIds = null)
        {
            Realm _realm;
            // With otherRealm set, a fresh instance is opened from config; otherwise the shared
            // realm field is used. The returned objects belong to whichever instance was picked.
            if (otherRealm != null)
            {
                _realm = Realm.GetInstance(config);
            }
            else
            {
                _realm = realm;
            }

            KCustomer KCustomer;
            KCustomerTerritory criteria2;
            List<KValidationEvent> validationsToPost = null;
            List<KCustomerCallPlan> callPlansToPost = null;
            // endDate is the last second of today. At 14:30, Date gives today's midnight, and
            // adding 23:59:59 gives today's 23:59:59.
            var max = DateTime.Now;
            max = max.Date;
            DateTime endDate;
            endDate = max.Add(new TimeSpan(23, 59, 59));
            var TerritoryId = Default.Sesion.TerritoryID;


            KCustomer = _realm.All<KCustomer>()
                    .Where(s => s.CustomerId == CustomerId)
                    .SingleOrDefault();

            criteria2 = _realm.All<KCustomerTerritory>()
                      .Where(s => s.TerritoryId == TerritoryId && s.CustomerId == CustomerId)
                      .SingleOrDefault();

            if (lastDate == null)
            {
                // Without lastDate only the upload flag decides: every plan for this customer and
                // territory still marked not uploaded.
                callPlansToPost = _realm.All<KCustomerCallPlan>()
                   .Where(s => 
                   s.CustomerId == CustomerId
                   && s.TerritoryId == TerritoryId
                   && s.Uploaded == false
                   ).ToList();
            }
            else
            {
                // With lastDate the upload flag is ignored. A plan qualifies if LastUpdated falls
                // between lastDate and the end of today, or if Deleted is set at or after
                // lastDate, so deletions are included even when LastUpdated is older. With
                // lastDate at 09:00, a plan updated at 10:00 today qualifies, and so does one
                // deleted at 12:00 even if last updated before 09:00.
                callPlansToPost = _realm.All<KCustomerCallPlan>()
                    .Where(s => 
                    s.CustomerId == CustomerId 
                    && s.TerritoryId == TerritoryId
                    && (s.LastUpdated >= lastDate
                    && s.LastUpdated <= endDate
                    || (s.Deleted != null && s.Deleted >= lastDate)
                    )
                    ).ToList();
            }


            // Same id selection as in GetCustomerStatusToPost; a null or empty string leaves
            // ValidationInfo null.
            if (!String.IsNullOrEmpty(ValidationIds))
            {
                var _validationsToPost = _realm.All<KValidationEvent>()
                    .Where(s => s.CustomerId == CustomerId
                    && s.CreatorTerritoryId == TerritoryId
                    ).ToArray();

                string[] validationIdsArray = ValidationIds.Split('|');
                validationsToPost = _validationsToPost.Where(s => validationIdsArray.Contains(s.ValidationEventId)).ToList();
            }

            // CustomerCallPlansInfo is always a list here, possibly empty, while ValidationInfo
            // may be null.
            return new CustomerEntry()
            {
                CustomerInfo = KCustomer,
                CustomerTerritoryInfo = criteria2,
                CustomerCallPlansInfo = callPlansToPost,
                ValidationInfo = validationsToPost
            };


        }

        /// <summary>
        /// Marks the call plans and validation events of an entry as uploaded. Each one is looked
        /// up again by id in a newly opened instance, so objects read through another instance can
        /// be passed in; ids with no stored row are skipped.
        /// </summary>
        public void SaveCustomerPlanUploaded(CustomerEntry customerEntry)
        {
            Realm realm = Realm.GetInstance(config);
            // All updates share one write transaction. If anything throws before Commit, disposing
            // the transaction discards every change made so far.
            using (var trans = realm.BeginWrite())
            {
                // A null or empty list is skipped, so an entry from GetCustomerStatusToPost only
                // touches its validation events.
                if (customerEntry.CustomerCallPlansInfo != null && customerEntry.CustomerCallPlansInfo.Count > 0)
                {
                    foreach (var info in customerEntry.CustomerCallPlansInfo)
                    {
                        var item = realm.All<KCustomerCallPlan>()
                            .Where(w => w.CustomerCallPlanId == info.CustomerCallPlanId)
                            .SingleOrDefault();
                        if (item != null)
                        {
                            item.Uploaded = true;
                            // Add with update set to true writes over the row with the same
                            // primary key instead of inserting a second copy.
                            realm.Add(item, true);
                        }
                    }
                }


                if (customerEntry.ValidationInfo != null && customerEntry.ValidationInfo.Count > 0)
                {
                    foreach (var info in customerEntry.ValidationInfo)
                    {
                        var item = realm.All<KValidationEvent>()
                            .Where(w => w.ValidationEventId == info.ValidationEventId)
                            .SingleOrDefault();

                        if (item != null)
                        {
                            item.Uploaded = true;
                            realm.Add(item, true);
                        }
                    }
                }

                // Nothing is persisted until this commit, so readers see either all flags or none.
                trans.Commit();
            }
        }
        /// <summary>
        /// Marks a whole customer upload as sent, working from ids. The customer-level rows are
        /// matched by CustomerId; then each child list of ids is matched against its own key field.
        /// </summary>
        public void SaveCustomerUploaded2(SafeCustomerEntry customerEntry)
        {
            Realm realm = Realm.GetInstance(config);
            using (var trans = realm.BeginWrite())
            {

                // An empty CustomerId skips only the customer-level rows; the id lists further
                // down are still processed.
                if (!String.IsNullOrEmpty(customerEntry.CustomerId))
                {
                    var itemCustomer = realm.All<KCustomer>()
                           .Where(e => e.CustomerId == customerEntry.CustomerId)
                           .SingleOrDefault();
                    if (itemCustomer != null)
                    {
                        itemCustomer.Uploaded = true;
                        realm.Add(itemCustomer, true);
                    }

                    // Only the link for the session's territory is flagged; links to other
                    // territories keep their current Uploaded value.
                    var itemTerritoty = realm.All<KCustomerTerritory>()
                         .Where(e => e.CustomerId == customerEntry.CustomerId
                         && e.TerritoryId == Default.Sesion.TerritoryID
                         ).SingleOrDefault();
                    if (itemTerritoty != null)
                    {
                        itemTerritoty.Uploaded = true;
                        realm.Add(itemTerritoty, true);
                    }

                    // The customer may have a row in the doctor, institution, pharmacy,
                    // no-prescriber or distributor table. Each one found is flagged and absent
                    // ones are skipped. As above, SingleOrDefault throws if a table has two rows
                    // for one customer.
                    var itemDoctor = realm.All<KDoctor>()
                              .Where(e => e.CustomerId == customerEntry.CustomerId)
                              .SingleOrDefault();
                    if (itemDoctor != null)
                    {
                        itemDoctor.Uploaded = true;
                        realm.Add(itemDoctor, true);
                    }

                    var itemInstitution = realm.All<KInstitution>()
                              .Where(e => e.CustomerId == customerEntry.CustomerId)
                              .SingleOrDefault();
                    if (itemInstitution != null)
                    {
                        itemInstitution.Uploaded = true;
                        realm.Add(itemInstitution, true);
                    }

                    var itemPharmacy = realm.All<KPharmacy>()
                              .Where(e => e.CustomerId == customerEntry.CustomerId)
                              .SingleOrDefault();
                    if (itemPharmacy != null)
                    {
                        itemPharmacy.Uploaded = true;
                        realm.Add(itemPharmacy, true);
                    }

                    var itemNoPrescriber = realm.All<KNoPrescriber>()
                             .Where(e => e.CustomerId == customerEntry.CustomerId)
                             .SingleOrDefault();
                    if (itemNoPrescriber != null)
                    {
                        itemNoPrescriber.Uploaded = true;
                        realm.Add(itemNoPrescriber, true);
                    }

                    var itemDistributor= realm.All<KDistributor>()
                         .Where(e => e.CustomerId == customerEntry.CustomerId)
                         .SingleOrDefault();
                    if (itemDistributor != null)
                    {
                        itemDistributor.Uploaded = true;
                        realm.Add(itemDistributor, true);
                    }

                }

                // From here each list holds plain ids compared directly with the row key, unlike
                // CustomerEntry, which holds the objects.
                if (customerEntry.AddessInfo != null && customerEntry.AddessInfo.Count > 0)
                {
                    foreach (var info in customerEntry.AddessInfo)
                    {
                        var item = realm.All<KAddress>()
                            .Where(w => w.AddressId == info)
                            .SingleOrDefault();
                        if (item != null)
                        {
                            item.Uploaded = true;
                            realm.Add(item, true);
                        }
                    }
                }

                // Same pattern for phones: a null or empty list is skipped and ids with no stored
                // row are ignored.
                if (customerEntry.PhonesInfo != null && customerEntry.PhonesInfo.Count > 0)
                {
                    foreach (var info in customerEntry.PhonesInfo)
                    {
                        var item = realm.All<KPhone>()
                            .Where(w => w.PhoneId == info)
                            .SingleOrDefault();
                        if (item != null)
                        {
                            item.Uploaded = true;
                            realm.Add(item, true);
                        }
                    }
                }

                // Call plan ids are matched on CustomerCallPlanId, the same key
                // SaveCustomerPlanUploaded uses.
                if (customerEntry.CustomerCallPlansInfo != null && customerEntry.CustomerCallPlansInfo.Count > 0)
                {
                    foreach (var info in customerEntry.CustomerCallPlansInfo)
                    {
                        var item = realm.All<KCustomerCallPlan>()
                            .Where(w => w.CustomerCallPlanId == info)
                            .SingleOrDefault();
                        if (item != null)
                        {
                            item.Uploaded = true;
                            realm.Add(item, true);
                        }
                    }
                }


                if (customerEntry.CustomerParameterValuesInfo != null && customerEntry.CustomerParameterValuesInfo.Count > 0)
                {
                    foreach (var info in customerEntry.CustomerParameterValuesInfo)
                    {
                        var item = realm.All<KCustomerParameterValue>()
                            .Where(w => w.CustomerParameterValueId == info)
                            .SingleOrDefault();
                        if (item != null)
                        {
                            item.Uploaded = true;
                            realm.Add(item, true);
                        }
                    }
                }

                if (customerEntry.CustomerRelationsInfo != null && customerEntry.CustomerRelationsInfo.Count > 0)
                {
                    foreach (var info in customerEntry.CustomerRelationsInfo)
                    {
                        var item = realm.All<KCustomerRelation>()
                            .Where(w => w.CustomerRelationId == info)
                            .SingleOrDefault();
                        if (item != null)
                        {
                            item.Uploaded = true;
                            realm.Add(item, true);
                        }
                    }
                }

                if (customerEntry.CustomerSchedulesInfo != null && customerEntry.CustomerSchedulesInfo.Count > 0)
                {
                    foreach (var info in customerEntry.CustomerSchedulesInfo)
                    {
                        var item = realm.All<KCustomerSchedule>()
                            .Where(w => w.CustomerScheduleId== info)
                            .SingleOrDefault();
                        if (item != null)
                        {
                            item.Uploaded = true;
                            realm.Add(item, true);
                        }
                    }
                }


                // Notes follow the same pattern; a row missing from the database leaves no trace
                // and raises no error.
                if (customerEntry.CustomerNoteInfo != null && customerEntry.CustomerNoteInfo.Count > 0)
                {
                    foreach (var info in customerEntry.CustomerNoteInfo)
                    {
                        var item = realm.All<KCustomerNote>()
                            .Where(w => w.CustomerNoteId == info)
                            .SingleOrDefault();
                        if (item != null)
                        {
                            item.Uploaded = true;
                            realm.Add(item, true);
                        }
                    }
                }


                // Validation event ids here are the same keys selected by the pipe-separated
                // string in the read methods.
                if (customerEntry.ValidationInfo != null && customerEntry.ValidationInfo.Count > 0)
                {
                    foreach (var info in customerEntry.ValidationInfo)
                    {
                        var item = realm.All<KValidationEvent>()
                            .Where(w => w.ValidationEventId == info)
                            .SingleOrDefault();
                        if (item != null)
                        {
                            item.Uploaded = true;
                            realm.Add(item, true);
                        }
                    }
                }

                // One commit for the customer rows and every child list, so a failure in any
                // lookup leaves all Uploaded flags unchanged.
                trans.Commit();
            }
        }
    }        
}
