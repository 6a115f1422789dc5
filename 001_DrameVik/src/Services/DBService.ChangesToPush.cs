/*
 * Collects every locally stored record of each synced Realm model type that has changed since a
 * given moment, so the changes can be pushed to the server. GetObjectToPush queries each model
 * type in turn with the same timestamp filter and packs the results into one SyncArray, grouped by
 * type, along with the territory and the sync point used. The method reads from the shared realm
 * field of the DBService partial class and writes nothing back, so the order of the per-type
 * queries does not affect the result.
 */
using System;
using System.Linq;
using DrameVik.Models;
using Realms;

namespace DrameVik.Services
{
    public partial class DBService : BaseService
    {
        /// <summary>
        /// Builds the push payload for one territory, given lastSync as the cutoff instant and
        /// since as its string form. Only lastSync drives the filtering; since, lastSync and
        /// TerritoryID are copied into the payload unchanged, so the receiver can tell which window
        /// and territory the batch covers.
        /// </summary>
        public SyncArray GetObjectToPush(DateTimeOffset lastSync, string since,int TerritoryID, bool force = false)
        {
            // A fresh SyncArray is made on each call, so payloads from earlier calls are never
            // merged into this one.
            SyncArray array = new SyncArray();
            array.Territory = TerritoryID;
            array.Since = since;
            array.SinceDateTime = lastSync;

            // A record qualifies if either its update stamp or its deletion stamp is at or after
            // lastSync, so deletions travel through the same arrays as edits. Both comparisons are
            // inclusive: with lastSync at 10:00, a record last updated at exactly 10:00 is sent
            // again, and one updated at 09:59 but deleted at 10:05 is also sent. ToList runs the
            // Realm query at this point, and the list holds the realm's own managed objects.
            var Events = realm.All<KEvent>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            // An empty result leaves the property unassigned, so a type with no changes keeps
            // whatever default SyncArray gives it rather than getting an empty array.
            if (Events.Count > 0)
                array.EventeArray = Events.ToArray();

            // From here on, each block repeats the same filter, count check and assignment for a
            // different model type. Adding a new synced type means adding a block like this one
            // and a matching array property on SyncArray.
            var CustomerTerritory = realm.All<KCustomerTerritory>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (CustomerTerritory.Count > 0)
                array.CustomerTerritoryArray = CustomerTerritory.ToArray();

            // Addresses, employees, customers and doctors are checked separately, so each list
            // only contains rows whose own stamps changed. An edit to a customer does not pull in
            // its address unless the address itself was stamped.
            var Address = realm.All<KAddress>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (Address.Count > 0)
                array.AddressArray = Address.ToArray();

            var Employee = realm.All<KEmployee>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (Employee.Count > 0)
                array.EmployeeArray = Employee.ToArray();

            var Customer = realm.All<KCustomer>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (Customer.Count > 0)
                array.CustomerArray = Customer.ToArray();

            var Doctor = realm.All<KDoctor>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (Doctor.Count > 0)
                array.DoctorArray = Doctor.ToArray();

            var EventPlan = realm.All<KEventPlan>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (EventPlan.Count > 0)
                array.EventPlanArray = EventPlan.ToArray();

            // Event child records such as products, materials, samples and notes are selected by
            // their own timestamps, so a changed child can be pushed without its parent event if
            // the parent was not stamped.
            var EventProduct = realm.All<KEventProduct>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (EventProduct.Count > 0)
                array.EventProductArray = EventProduct.ToArray();

            var EventMaterial = realm.All<KEventMaterial>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (EventMaterial.Count > 0)
                array.EventMaterialArray = EventMaterial.ToArray();

            var EventSamples = realm.All<KEventSample>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (EventSamples.Count > 0)
                array.EventSampleArray = EventSamples.ToArray();

            var EventNotes = realm.All<KEventNote>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (EventNotes.Count > 0)
                array.EventNoteArray = EventNotes.ToArray();

            var CustomerCallPlan = realm.All<KCustomerCallPlan>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (CustomerCallPlan.Count > 0)
                array.CustomerCallPlanArray = CustomerCallPlan.ToArray();

            var CustomerSchedule = realm.All<KCustomerSchedule>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (CustomerSchedule.Count > 0)
                array.CustomerScheduleArray = CustomerSchedule.ToArray();

            var CustomerRelation = realm.All<KCustomerRelation>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (CustomerRelation.Count > 0)
                array.CustomerRelationArray = CustomerRelation.ToArray();

            var CustomerPoliticalMap = realm.All<KCustomerPoliticalMap>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (CustomerPoliticalMap.Count > 0)
                array.CustomerPoliticalMapArray = CustomerPoliticalMap.ToArray();

            var Phone = realm.All<KPhone>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (Phone.Count > 0)
                array.PhoneArray = Phone.ToArray();

            var CustomerParameterValue = realm.All<KCustomerParameterValue>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (CustomerParameterValue.Count > 0)
                array.CustomerParameterValueArray = CustomerParameterValue.ToArray();

            var Pharmacy = realm.All<KPharmacy>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (Pharmacy.Count > 0)
                array.PharmacyArray = Pharmacy.ToArray();

            var Institution = realm.All<KInstitution>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (Institution.Count > 0)
                array.InstitutionArray = Institution.ToArray();

            var NoPrescriber = realm.All<KNoPrescriber>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (NoPrescriber.Count > 0)
                array.NoPrescriberArray = NoPrescriber.ToArray();

            var ValidationEvent = realm.All<KValidationEvent>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (ValidationEvent.Count > 0)
                array.ValidationEventArray = ValidationEvent.ToArray();

            var ExtraActivity = realm.All<KExtraActivity>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (ExtraActivity.Count > 0)
                array.ExtraActivityArray = ExtraActivity.ToArray();

            // Shipment headers and shipment details are filtered independently, so either can
            // appear in a payload without the other.
            var Shipments = realm.All<KShipments>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (Shipments.Count > 0)
                array.ShipmentsArray = Shipments.ToArray();

            var ShipmentDetails = realm.All<KShipmentDetails>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (ShipmentDetails.Count > 0)
                array.ShipmentDetailsArray = ShipmentDetails.ToArray();

            var Messages = realm.All<KMessage>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (Messages.Count > 0)
                array.MessageArray = Messages.ToArray();

            var EventImages = realm.All<KEventImages>().Where(x => ((x.LastUpdated >= lastSync) || (x.Deleted >= lastSync))).ToList();
            if (EventImages.Count > 0)
                array.EventImagesArray = EventImages.ToArray();

            // This filter lacks the extra outer parentheses used above, but it has the same
            // meaning: the update test or the deletion test.
            var Distributor = realm.All<KDistributor>().Where(x => (x.LastUpdated >= lastSync) || (x.Deleted >= lastSync)).ToList();
            if (Distributor.Count > 0)
                array.DistributorArray = Distributor.ToArray();

            var PromoHelperLog = realm.All<KPromoHelperLog>().Where(x => (x.LastUpdated >= lastSync) || (x.Deleted >= lastSync)).ToList();
            if (PromoHelperLog.Count > 0)
                array.PromoHelperLogArray = PromoHelperLog.ToArray();

            var ShipmentsMaterial = realm.All<KShipmentsMaterial>().Where(x => (x.LastUpdated >= lastSync) || (x.Deleted >= lastSync)).ToList();
            if (ShipmentsMaterial.Count > 0)
                array.ShipmentsMaterialArray = ShipmentsMaterial.ToArray();

            var ShipmentMaterialDetails = realm.All<KShipmentMaterialDetails>().Where(x => (x.LastUpdated >= lastSync) || (x.Deleted >= lastSync)).ToList();
            if (ShipmentMaterialDetails.Count > 0)
                array.ShipmentMaterialDetailsArray = ShipmentMaterialDetails.ToArray();

            // Event log entries go through the same inclusive timestamp test, so a log row stamped
            // exactly at lastSync is included again on the next push.
            var EventLog = realm.All<KEventLog>().Where(x => (x.LastUpdated >= lastSync) || (x.Deleted >= lastSync)).ToList();
            if (EventLog.Count > 0)
                array.EventLogArray = EventLog.ToArray();

            // The payload is returned without being saved or marked as sent. Calling the method
            // again with the same lastSync selects the same records again.
            return array;
        }
    }
}
