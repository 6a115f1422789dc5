/*
 * Collects the local Realm rows of one entity type that need sending to the server and packs them
 * into a SyncArray. The caller chooses the entity type by passing an instance of it. The method
 * compares that object's exact runtime type against each model type in turn. The one matching
 * block reads rows changed between the last sync and the end of today, or deleted since the last
 * sync. Unless force is set, it drops rows already flagged as uploaded, then stores the survivors
 * and their count on the plan beside the sync window and territory.
 */
using DrameVik.Models;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    {



        #region Sending Objects

        /// <summary>
        /// Builds the push plan for one entity type. Each branch tests type.GetType() for exact
        /// equality with a model type, so the argument must be an instance of that class itself. A
        /// Type object such as typeof(KEvent), or an instance of a subclass, matches no branch and
        /// yields a plan holding only the copied sync fields. A null type throws on GetType(). The
        /// model types are distinct, so at most one branch fills its array. The force flag keeps
        /// rows whose Uploaded flag is already true.
        /// </summary>
        public SyncArray GetSelectedObjectsToPush(DateTimeOffset lastSync, string since, int TerritoryID, System.Object type, bool force = false)
        {
            // The territory and both forms of the last sync time are copied onto the plan as
            // given; none of the queries below filter rows by territory.
            SyncArray plan = new SyncArray();
            plan.Territory = TerritoryID;
            plan.Since = since;
            plan.SinceDateTime = lastSync;
            // Upper bound of the update window is today's local date at 23:59:59, converted to a
            // DateTimeOffset with the local offset. A row stamped later, say tomorrow at 08:00 by
            // a skewed clock, is left out unless its Deleted time qualifies. The bound has no
            // fractional seconds, so a row updated today at 23:59:59.5 also falls outside it.
            DateTimeOffset endDate = DateTime.Now.Date.Add(new TimeSpan(23, 59, 59));

            // Event rows. This block sets the pattern most later blocks repeat: a windowed query,
            // an optional uploaded filter, then the plan is filled only when rows remain.
            if (type.GetType().Equals(typeof(KEvent)))
            {
                // A row qualifies when LastUpdated lies in [lastSync, endDate], or when Deleted is
                // set and at or after lastSync. The deleted test has no upper bound. With lastSync
                // three days ago, a row edited yesterday and a row deleted an hour ago both
                // qualify; a row last edited a week ago and never deleted does not. ToList runs
                // the Realm query once and materializes the matches.
                List<KEvent> eventeArray = realm.All<KEvent>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate ) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                // Without force, the second filter runs in memory on that list. A null Uploaded
                // counts the same as false, so only rows explicitly marked true are dropped.
                if (!force)
                {
                    eventeArray = eventeArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                // When nothing survives, EventeArray and Length are left as SyncArray initialises
                // them rather than set to an empty array and zero.
                if (eventeArray.Count > 0)
                {
                    plan.EventeArray = eventeArray.ToArray();
                    // Length is the count for the one array filled in this call. For example, with
                    // 7 qualifying rows of which 2 are marked uploaded, the array holds 5 and
                    // Length is 5, or 7 each with force.
                    plan.Length = eventeArray.Count();
                }
            }
            // Event inventory rows use the same bounded window, uploaded filter and
            // fill-only-when-non-empty rule as events.
            if (type.GetType().Equals(typeof(KEventInventory)))
            {
                // Inventory rows are sent whatever their inventory, so a row at zero stock is
                // included when it was updated or deleted in the date window.
                List<KEventInventory> eventInventoryArray = realm.All<KEventInventory>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    eventInventoryArray = eventInventoryArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                // Filled only when at least one inventory row survives the filter; otherwise
                // EventInventoryArray stays as initialised.
                if (eventInventoryArray.Count > 0)
                {
                    plan.EventInventoryArray = eventInventoryArray.ToArray();
                    plan.Length = eventInventoryArray.Count();
                }
            }
            // Event product rows: same window and uploaded filter; the survivors go to
            // EventProductArray.
            if (type.GetType().Equals(typeof(KEventProduct)))
            {
                List<KEventProduct> eventProductArray = realm.All<KEventProduct>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    eventProductArray = eventProductArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (eventProductArray.Count > 0)
                {
                    plan.EventProductArray = eventProductArray.ToArray();
                    plan.Length = eventProductArray.Count();
                }
            }
            // Event material rows follow the same rules, and Length again reflects only this
            // type's count.
            if (type.GetType().Equals(typeof(KEventMaterial)))
            {
                List<KEventMaterial> eventMaterialArray = realm.All<KEventMaterial>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    eventMaterialArray = eventMaterialArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (eventMaterialArray.Count > 0)
                {
                    plan.EventMaterialArray = eventMaterialArray.ToArray();
                    plan.Length = eventMaterialArray.Count();
                }
            }
            // Event sample rows are selected and filtered exactly as event rows.
            if (type.GetType().Equals(typeof(KEventSample)))
            {
                List<KEventSample> eventSampleArray = realm.All<KEventSample>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    eventSampleArray = eventSampleArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (eventSampleArray.Count > 0)
                {
                    plan.EventSampleArray = eventSampleArray.ToArray();
                    plan.Length = eventSampleArray.Count();
                }
            }
            // Event note rows. Several later blocks reuse the local name eventNoteArray for other
            // types, but each block declares its own variable, so nothing carries over between
            // them.
            if (type.GetType().Equals(typeof(KEventNote)))
            {
                List<KEventNote> eventNoteArray = realm.All<KEventNote>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    eventNoteArray = eventNoteArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (eventNoteArray.Count > 0)
                {
                    plan.EventNoteArray = eventNoteArray.ToArray();
                    plan.Length = eventNoteArray.Count();
                }
            }
            // Image rows differ from most others: the update test has no endDate bound, so an
            // image whose LastUpdated falls after today, for example tomorrow at 08:00, still
            // qualifies.
            if (type.GetType().Equals(typeof(KEventImages)))
            {
                List<KEventImages> eventImagesArray = realm.All<KEventImages>().Where(x => x.LastUpdated >= lastSync || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    // The uploaded filter still applies here, so without force only images not yet
                    // marked uploaded are sent.
                    eventImagesArray = eventImagesArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (eventImagesArray.Count > 0)
                {
                    plan.EventImagesArray = eventImagesArray.ToArray();
                    plan.Length = eventImagesArray.Count();
                }
            }
            // Event log rows use the bounded window and the uploaded filter like events.
            if (type.GetType().Equals(typeof(KEventLog)))
            {
                List<KEventLog> eventLogArray = realm.All<KEventLog>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    eventLogArray = eventLogArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (eventLogArray.Count > 0)
                {
                    plan.EventLogArray = eventLogArray.ToArray();
                    plan.Length = eventLogArray.Count();
                }
            }
            // Shipment material rows, same window and filter; results go to
            // ShipmentsMaterialArray.
            if (type.GetType().Equals(typeof(KShipmentsMaterial)))
            {
                List<KShipmentsMaterial> shipmentsMaterialArray = realm.All<KShipmentsMaterial>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    shipmentsMaterialArray = shipmentsMaterialArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (shipmentsMaterialArray.Count > 0)
                {
                    plan.ShipmentsMaterialArray = shipmentsMaterialArray.ToArray();
                    plan.Length = shipmentsMaterialArray.Count();
                }
            }
            // Shipment material detail rows, kept in a separate array from the shipment material
            // rows above.
            if (type.GetType().Equals(typeof(KShipmentMaterialDetails)))
            {
                List<KShipmentMaterialDetails> shipmentMaterialDetailsArray = realm.All<KShipmentMaterialDetails>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    shipmentMaterialDetailsArray = shipmentMaterialDetailsArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (shipmentMaterialDetailsArray.Count > 0)
                {
                    plan.ShipmentMaterialDetailsArray = shipmentMaterialDetailsArray.ToArray();
                    plan.Length = shipmentMaterialDetailsArray.Count();
                }
            }
            // Customer-territory rows are chosen only by their timestamps and Uploaded flag; the
            // TerritoryID argument is not applied to them either.
            if (type.GetType().Equals(typeof(KCustomerTerritory)))
            {
                List<KCustomerTerritory> customerTerritoryArray = realm.All<KCustomerTerritory>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    customerTerritoryArray = customerTerritoryArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (customerTerritoryArray.Count > 0)
                {
                    plan.CustomerTerritoryArray = customerTerritoryArray.ToArray();
                    plan.Length = customerTerritoryArray.Count();
                }
            }
            // Address rows: same bounded window and uploaded filter.
            if (type.GetType().Equals(typeof(KAddress)))
            {
                List<KAddress> addressArray = realm.All<KAddress>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    addressArray = addressArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (addressArray.Count > 0)
                {
                    plan.AddressArray = addressArray.ToArray();
                    plan.Length = addressArray.Count();
                }
            }
            // Employee rows: same bounded window and uploaded filter.
            if (type.GetType().Equals(typeof(KEmployee)))
            {
                List<KEmployee> employeeArray = realm.All<KEmployee>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    employeeArray = employeeArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (employeeArray.Count > 0)
                {
                    plan.EmployeeArray = employeeArray.ToArray();
                    plan.Length = employeeArray.Count();
                }
            }
            // Customer rows: same rules; deleted customers are picked up through the Deleted test
            // even when LastUpdated is older than lastSync.
            if (type.GetType().Equals(typeof(KCustomer)))
            {
                List<KCustomer> customerArray = realm.All<KCustomer>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    customerArray = customerArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (customerArray.Count > 0)
                {
                    plan.CustomerArray = customerArray.ToArray();
                    plan.Length = customerArray.Count();
                }
            }
            // Doctor rows: same bounded window and uploaded filter.
            if (type.GetType().Equals(typeof(KDoctor)))
            {
                List<KDoctor> doctorArray = realm.All<KDoctor>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    doctorArray = doctorArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (doctorArray.Count > 0)
                {
                    plan.DoctorArray = doctorArray.ToArray();
                    plan.Length = doctorArray.Count();
                }
            }
            // Event plan rows have no uploaded filter. The force flag has no effect here, and rows
            // already marked uploaded are sent again whenever they fall in the window.
            if (type.GetType().Equals(typeof(KEventPlan)))
            {
                List<KEventPlan> eventPlanArray = realm.All<KEventPlan>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (eventPlanArray.Count > 0)
                {
                    plan.EventPlanArray = eventPlanArray.ToArray();
                    plan.Length = eventPlanArray.Count();
                }
            }
            // Customer call plan rows, unlike event plans, do go through the uploaded filter.
            if (type.GetType().Equals(typeof(KCustomerCallPlan)))
            {
                List<KCustomerCallPlan> customerCallPlanArray = realm.All<KCustomerCallPlan>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    customerCallPlanArray = customerCallPlanArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (customerCallPlanArray.Count > 0)
                {
                    plan.CustomerCallPlanArray = customerCallPlanArray.ToArray();
                    plan.Length = customerCallPlanArray.Count();
                }
            }
            // Customer schedule rows: same bounded window and uploaded filter.
            if (type.GetType().Equals(typeof(KCustomerSchedule)))
            {
                List<KCustomerSchedule> customerScheduleArray = realm.All<KCustomerSchedule>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    customerScheduleArray = customerScheduleArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (customerScheduleArray.Count > 0)
                {
                    plan.CustomerScheduleArray = customerScheduleArray.ToArray();
                    plan.Length = customerScheduleArray.Count();
                }
            }
            // Customer relation rows: same bounded window and uploaded filter.
            if (type.GetType().Equals(typeof(KCustomerRelation)))
            {
                List<KCustomerRelation> customerRelationArray = realm.All<KCustomerRelation>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    customerRelationArray = customerRelationArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (customerRelationArray.Count > 0)
                {
                    plan.CustomerRelationArray = customerRelationArray.ToArray();
                    plan.Length = customerRelationArray.Count();
                }
            }
            // Political map rows, like event plans, are not filtered on Uploaded, so every row in
            // the window is sent whatever force is.
            if (type.GetType().Equals(typeof(KCustomerPoliticalMap)))
            {
                List<KCustomerPoliticalMap> customerPoliticalMapArray = realm.All<KCustomerPoliticalMap>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (customerPoliticalMapArray.Count > 0)
                {
                    plan.CustomerPoliticalMapArray = customerPoliticalMapArray.ToArray();
                    plan.Length = customerPoliticalMapArray.Count();
                }
            }
            // Phone rows: same bounded window and uploaded filter.
            if (type.GetType().Equals(typeof(KPhone)))
            {
                List<KPhone> phoneArray = realm.All<KPhone>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    phoneArray = phoneArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (phoneArray.Count > 0)
                {
                    plan.PhoneArray = phoneArray.ToArray();
                    plan.Length = phoneArray.Count();
                }
            }
            // Customer parameter value rows: same bounded window and uploaded filter.
            if (type.GetType().Equals(typeof(KCustomerParameterValue)))
            {
                List<KCustomerParameterValue> customerParameterValueArray = realm.All<KCustomerParameterValue>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    customerParameterValueArray = customerParameterValueArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (customerParameterValueArray.Count > 0)
                {
                    plan.CustomerParameterValueArray = customerParameterValueArray.ToArray();
                    plan.Length = customerParameterValueArray.Count();
                }
            }
            // Pharmacy rows: same bounded window and uploaded filter.
            if (type.GetType().Equals(typeof(KPharmacy)))
            {
                List<KPharmacy> pharmacyArray = realm.All<KPharmacy>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    pharmacyArray = pharmacyArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (pharmacyArray.Count > 0)
                {
                    plan.PharmacyArray = pharmacyArray.ToArray();
                    plan.Length = pharmacyArray.Count();
                }
            }
            // Institution rows: same bounded window and uploaded filter.
            if (type.GetType().Equals(typeof(KInstitution)))
            {
                List<KInstitution> institutionArray = realm.All<KInstitution>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    institutionArray = institutionArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (institutionArray.Count > 0)
                {
                    plan.InstitutionArray = institutionArray.ToArray();
                    plan.Length = institutionArray.Count();
                }
            }

            // KNoPrescriber rows: same bounded window and uploaded filter; results go to
            // NoPrescriberArray.
            if (type.GetType().Equals(typeof(KNoPrescriber)))
            {
                List<KNoPrescriber> noprescriberArray = realm.All<KNoPrescriber>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    noprescriberArray = noprescriberArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (noprescriberArray.Count > 0)
                {
                    plan.NoPrescriberArray = noprescriberArray.ToArray();
                    plan.Length = noprescriberArray.Count();
                }
            }
            // Validation event rows reuse the local name eventNoteArray, but the result is stored
            // in ValidationEventArray.
            if (type.GetType().Equals(typeof(KValidationEvent)))
            {
                List<KValidationEvent> eventNoteArray = realm.All<KValidationEvent>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    eventNoteArray = eventNoteArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (eventNoteArray.Count > 0)
                {
                    plan.ValidationEventArray = eventNoteArray.ToArray();
                    plan.Length = eventNoteArray.Count();
                }
            }
            // Extra activity rows, again held in a variable named eventNoteArray and stored in
            // ExtraActivityArray.
            if (type.GetType().Equals(typeof(KExtraActivity)))
            {
                List<KExtraActivity> eventNoteArray = realm.All<KExtraActivity>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    eventNoteArray = eventNoteArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (eventNoteArray.Count > 0)
                {
                    plan.ExtraActivityArray = eventNoteArray.ToArray();
                    plan.Length = eventNoteArray.Count();
                }
            }

            // Shipment header rows, stored in ShipmentsArray; their detail rows are a separate
            // type with their own block below.
            if (type.GetType().Equals(typeof(KShipments)))
            {
                List<KShipments> eventNoteArray = realm.All<KShipments>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    eventNoteArray = eventNoteArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (eventNoteArray.Count > 0)
                {
                    plan.ShipmentsArray = eventNoteArray.ToArray();
                    plan.Length = eventNoteArray.Count();
                }
            }

            // Shipment detail rows: same bounded window and uploaded filter, stored in
            // ShipmentDetailsArray.
            if (type.GetType().Equals(typeof(KShipmentDetails)))
            {
                List<KShipmentDetails> eventNoteArray = realm.All<KShipmentDetails>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    eventNoteArray = eventNoteArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (eventNoteArray.Count > 0)
                {
                    plan.ShipmentDetailsArray = eventNoteArray.ToArray();
                    plan.Length = eventNoteArray.Count();
                }
            }

            // Message rows: same bounded window and uploaded filter, stored in MessageArray.
            if (type.GetType().Equals(typeof(KMessage)))
            {
                List<KMessage> eventNoteArray = realm.All<KMessage>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    eventNoteArray = eventNoteArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (eventNoteArray.Count > 0)
                {
                    plan.MessageArray = eventNoteArray.ToArray();
                    plan.Length = eventNoteArray.Count();
                }
            }
            // Distributor rows: same bounded window and uploaded filter, stored in
            // DistributorArray.
            if (type.GetType().Equals(typeof(KDistributor)))
            {
                List<KDistributor> eventNoteArray = realm.All<KDistributor>().Where(x => (x.LastUpdated >= lastSync && x.LastUpdated <= endDate) || (x.Deleted != null && x.Deleted >= lastSync)).ToList();
                if (!force)
                {
                    eventNoteArray = eventNoteArray.Where(s => (!s.Uploaded.HasValue || s.Uploaded.Value == false)).ToList();
                }
                if (eventNoteArray.Count > 0)
                {
                    plan.DistributorArray = eventNoteArray.ToArray();
                    plan.Length = eventNoteArray.Count();
                }
            }
            // When no branch matched, or the matching query came back empty, the plan carries only
            // Territory, Since and SinceDateTime as set by this method.
            return plan;
        }

        #endregion
    }
}
