/*
 * Sets or clears the Uploaded flag on stored Realm records whose ids appear in a SyncArray batch.
 * The caller passes an instance of a model class and the batch that carries rows of that kind. The
 * runtime type of that instance decides which array of the batch is read and which Realm table is
 * searched. Each id in that array is looked up in the table, and any record found gets the given
 * flag. All changes happen in one write transaction on the class's shared realm instance, which is
 * committed once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ninject;
using Realms;
using DrameVik.Models;
using Xamarin.Forms;
using static DrameVik.Constants;
using static Xamarin.Forms.Device;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Syncfusion.DataSource.Extensions;
using System.Net.Http;
using System.Collections.Concurrent;
using System.Net.Http.Headers;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    {
        /// <summary>
        /// Dispatch uses the exact runtime type, because type.GetType() is compared with
        /// typeof(...). A subclass instance, or a System.Type value such as typeof(KEvent),
        /// therefore matches no branch, and the call commits without writing anything. A null type
        /// throws NullReferenceException inside the open transaction. The uploaded argument
        /// defaults to true, and passing false writes false to the same records, so one method both
        /// marks and unmarks a batch.
        /// </summary>
        public void SaveInfoUploaded(object type, SyncArray obj, bool uploaded = true)
        {
            // Every branch collects its ids into this one list of strings. Numeric keys are turned
            // into strings here and parsed back before each query.
            List<string> items = new List<string>();
            // One transaction covers the whole batch. If anything throws before Commit, such as a
            // null array in Select or two stored rows sharing an id in SingleOrDefault, the using
            // block disposes the transaction uncommitted. No flag from this call is then kept.
            using (Transaction trans = realm.BeginWrite())
            {
                // The checks run from top to bottom and only the first match runs, so each call
                // touches exactly one table.
                if (type.GetType().Equals(typeof(KEvent)))
                {
                    // The ids are read from the batch's event array and copied into a list. An
                    // empty array skips the loop, and a null array makes Select throw
                    // ArgumentNullException.
                    items = obj.EventeArray.Select(s => s.EventId).ToList();
                    // Each id costs one query, so a batch of n events runs n lookups inside the
                    // same transaction.
                    foreach (var item in items)
                    {
                        // SingleOrDefault returns null when no event has this EventId and throws
                        // InvalidOperationException when more than one does. An id repeated in the
                        // batch just sets the same record twice.
                        KEvent info = realm.All<KEvent>()
                            .Where(w => w.EventId == item)
                            .SingleOrDefault();
                        // Ids with no stored record are skipped without error, so the batch may
                        // name rows this realm does not hold.
                        if (info != null)
                        {
                            // The object comes from a realm query and is therefore managed.
                            // Changing its property inside the write transaction changes the
                            // stored value once the transaction commits.
                            info.Uploaded = uploaded;
                            // When update is true, Add on an object whose primary key already
                            // exists updates that row instead of inserting a second one.
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KEventInventory)))
                {
                    // Inventory rows are matched on event_inventory_id. That property name must
                    // exist both on the batch elements and on the stored KEventInventory model.
                    items = obj.EventInventoryArray.Select(s => s.event_inventory_id).ToList();
                    foreach (var item in items)
                    {
                        // This is the same lookup rule as for events: null for no match, and an
                        // exception for more than one match.
                        KEventInventory info = realm.All<KEventInventory>()
                            .Where(w => w.event_inventory_id == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KEventProduct)))
                {
                    // Product rows are matched by EventProductId, and the same skip-if-missing
                    // rule applies below.
                    items = obj.EventProductArray.Select(s => s.EventProductId).ToList();
                    foreach (var item in items)
                    {
                        KEventProduct info = realm.All<KEventProduct>()
                            .Where(w => w.EventProductId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KEventMaterial)))
                {
                    // Material rows are matched by EventMaterialId.
                    items = obj.EventMaterialArray.Select(s => s.EventMaterialId).ToList();
                    foreach (var item in items)
                    {
                        KEventMaterial info = realm.All<KEventMaterial>()
                            .Where(w => w.EventMaterialId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KEventSample)))
                {
                    // Sample rows are matched by EventSampleId.
                    items = obj.EventSampleArray.Select(s => s.EventSampleId).ToList();
                    foreach (var item in items)
                    {
                        KEventSample info = realm.All<KEventSample>()
                            .Where(w => w.EventSampleId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KEventNote)))
                {
                    // Note rows are matched by EventNoteId.
                    items = obj.EventNoteArray.Select(s => s.EventNoteId).ToList();
                    foreach (var item in items)
                    {
                        KEventNote info = realm.All<KEventNote>()
                            .Where(w => w.EventNoteId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KEventImages)))
                {
                    // Image rows are matched by EventImagesId, with the plural in both the array
                    // and the key.
                    items = obj.EventImagesArray.Select(s => s.EventImagesId).ToList();
                    foreach (var item in items)
                    {
                        KEventImages info = realm.All<KEventImages>()
                            .Where(w => w.EventImagesId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KEventLog)))
                {
                    // Log rows are matched by EventLogId.
                    items = obj.EventLogArray.Select(s => s.EventLogId).ToList();
                    foreach (var item in items)
                    {
                        KEventLog info = realm.All<KEventLog>()
                            .Where(w => w.EventLogId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KShipmentsMaterial)))
                {
                    // ShipmentsMaterialArray feeds KShipmentsMaterial, matched on
                    // ShipmentMaterialId. The key name is singular even though the type name is
                    // plural.
                    items = obj.ShipmentsMaterialArray.Select(s => s.ShipmentMaterialId).ToList();
                    foreach (var item in items)
                    {
                        KShipmentsMaterial info = realm.All<KShipmentsMaterial>()
                            .Where(w => w.ShipmentMaterialId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KShipmentMaterialDetails)))
                {
                    // Detail rows for shipment materials are matched by ShipmentMaterialDetailId.
                    // This is a separate table from KShipmentDetails further down.
                    items = obj.ShipmentMaterialDetailsArray.Select(s => s.ShipmentMaterialDetailId).ToList();
                    foreach (var item in items)
                    {
                        KShipmentMaterialDetails info = realm.All<KShipmentMaterialDetails>()
                            .Where(w => w.ShipmentMaterialDetailId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KCustomerTerritory)))
                {
                    // Territory assignments are matched by CustomerTerritoryId.
                    items = obj.CustomerTerritoryArray.Select(s => s.CustomerTerritoryId).ToList();
                    foreach (var item in items)
                    {
                        KCustomerTerritory info = realm.All<KCustomerTerritory>()
                            .Where(w => w.CustomerTerritoryId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KAddress)))
                {
                    // Addresses are matched by AddressId.
                    items = obj.AddressArray.Select(s => s.AddressId).ToList();
                    foreach (var item in items)
                    {
                        KAddress info = realm.All<KAddress>()
                            .Where(w => w.AddressId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KEmployee)))
                {
                    // EmployeeId is numeric, and it is turned into a string here only so it fits
                    // the shared list. For example, EmployeeId 42 becomes "42".
                    items = obj.EmployeeArray.Select(s => s.EmployeeId.ToString()).ToList();
                    foreach (var item in items)
                    {
                        // ToInt turns the string back into a local value, so the Where compares
                        // the integer EmployeeId with a plain captured variable. For "42" the
                        // query looks for EmployeeId 42.
                        int iTemp = item.ToInt();
                        // The query is the same as in the string-keyed branches, so no match gives
                        // null and duplicate stored ids throw.
                        KEmployee info = realm.All<KEmployee>()
                        .Where(w => w.EmployeeId == iTemp)
                        .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KCustomer)))
                {
                    // Customers are matched by CustomerId.
                    items = obj.CustomerArray.Select(s => s.CustomerId).ToList();
                    foreach (var item in items)
                    {
                        KCustomer info = realm.All<KCustomer>()
                            .Where(w => w.CustomerId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KDoctor)))
                {
                    // Doctors are matched by CustomerId, the same key used for customers,
                    // pharmacies, institutions, non-prescribers and distributors. Each branch
                    // searches only its own table, so marking doctors leaves a KCustomer row with
                    // the same id unchanged.
                    items = obj.DoctorArray.Select(s => s.CustomerId).ToList();
                    foreach (var item in items)
                    {
                        KDoctor info = realm.All<KDoctor>()
                            .Where(w => w.CustomerId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KCustomerCallPlan)))
                {
                    // Call plans are matched by CustomerCallPlanId.
                    items = obj.CustomerCallPlanArray.Select(s => s.CustomerCallPlanId).ToList();
                    foreach (var item in items)
                    {
                        KCustomerCallPlan info = realm.All<KCustomerCallPlan>()
                            .Where(w => w.CustomerCallPlanId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KCustomerSchedule)))
                {
                    // Schedules are matched by CustomerScheduleId.
                    items = obj.CustomerScheduleArray.Select(s => s.CustomerScheduleId).ToList();
                    foreach (var item in items)
                    {
                        KCustomerSchedule info = realm.All<KCustomerSchedule>()
                            .Where(w => w.CustomerScheduleId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KCustomerRelation)))
                {
                    // Customer relations are matched by CustomerRelationId.
                    items = obj.CustomerRelationArray.Select(s => s.CustomerRelationId).ToList();
                    foreach (var item in items)
                    {
                        KCustomerRelation info = realm.All<KCustomerRelation>()
                            .Where(w => w.CustomerRelationId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KCustomerPoliticalMap)))
                {
                }
                else if (type.GetType().Equals(typeof(KPhone)))
                {
                    // Phones are matched by PhoneId.
                    items = obj.PhoneArray.Select(s => s.PhoneId).ToList();
                    foreach (var item in items)
                    {
                        KPhone info = realm.All<KPhone>()
                            .Where(w => w.PhoneId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KCustomerParameterValue)))
                {
                    // Parameter values are matched by CustomerParameterValueId.
                    items = obj.CustomerParameterValueArray.Select(s => s.CustomerParameterValueId).ToList();
                    foreach (var item in items)
                    {
                        KCustomerParameterValue info = realm.All<KCustomerParameterValue>()
                            .Where(w => w.CustomerParameterValueId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KPharmacy)))
                {
                    // Pharmacies are matched by CustomerId in the KPharmacy table only.
                    items = obj.PharmacyArray.Select(s => s.CustomerId).ToList();
                    foreach (var item in items)
                    {
                        KPharmacy info = realm.All<KPharmacy>()
                            .Where(w => w.CustomerId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KInstitution)))
                {
                    // Institutions are matched by CustomerId in the KInstitution table only.
                    items = obj.InstitutionArray.Select(s => s.CustomerId).ToList();
                    foreach (var item in items)
                    {
                        KInstitution info = realm.All<KInstitution>()
                            .Where(w => w.CustomerId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KNoPrescriber)))
                {
                    // Non-prescribers are matched by CustomerId in the KNoPrescriber table only.
                    items = obj.NoPrescriberArray.Select(s => s.CustomerId).ToList();
                    foreach (var item in items)
                    {
                        KNoPrescriber info = realm.All<KNoPrescriber>()
                            .Where(w => w.CustomerId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KValidationEvent)))
                {
                    // Validation events are matched by ValidationEventId.
                    items = obj.ValidationEventArray.Select(s => s.ValidationEventId).ToList();
                    foreach (var item in items)
                    {
                        KValidationEvent info = realm.All<KValidationEvent>()
                            .Where(w => w.ValidationEventId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KExtraActivity)))
                {
                    // Extra activities are matched by ExtraActivityId.
                    items = obj.ExtraActivityArray.Select(s => s.ExtraActivityId).ToList();
                    foreach (var item in items)
                    {
                        KExtraActivity info = realm.All<KExtraActivity>()
                            .Where(w => w.ExtraActivityId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KShipments)))
                {
                    // Shipments are matched by ShipmentId.
                    items = obj.ShipmentsArray.Select(s => s.ShipmentId).ToList();
                    foreach (var item in items)
                    {
                        KShipments info = realm.All<KShipments>()
                            .Where(w => w.ShipmentId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KShipmentDetails)))
                {
                    // Shipment details are matched by ShipmentDetailId.
                    items = obj.ShipmentDetailsArray.Select(s => s.ShipmentDetailId).ToList();
                    foreach (var item in items)
                    {
                        KShipmentDetails info = realm.All<KShipmentDetails>()
                            .Where(w => w.ShipmentDetailId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }
                else if (type.GetType().Equals(typeof(KMessage)))
                {
                    // MessageId is numeric and takes the same round trip as employees. For
                    // example, 7 becomes "7" here and 7 again before the query.
                    items = obj.MessageArray.Select(s => s.MessageId.ToString()).ToList();
                    foreach (var item in items)
                    {
                        // The parsed value goes into a local so the Where compares the integer
                        // MessageId with a captured variable.
                        int iTemp = item.ToInt();
                        KMessage info = realm.All<KMessage>()
                                .Where(w => w.MessageId == iTemp)
                                .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                } 
                else if (type.GetType().Equals(typeof(KDistributor)))
                {
                    // Distributors are matched by CustomerId in the KDistributor table only.
                    items = obj.DistributorArray.Select(s => s.CustomerId).ToList();
                    foreach (var item in items)
                    {
                        KDistributor info = realm.All<KDistributor>()
                            .Where(w => w.CustomerId == item)
                            .SingleOrDefault();
                        if (info != null)
                        {
                            info.Uploaded = uploaded;
                            realm.Add(info, true);
                        }
                    }
                }

                // Commit runs on every call that reaches this point, even when no branch matched
                // or no id was found. All flag changes from the batch are therefore saved together
                // in one commit.
                trans.Commit();
            }
        }
    }
}
