/*
 * Groups everything stored for one customer: the base record, its territory, one optional record
 * per kind of customer, child lists such as addresses, phones, call plans and schedules, and the
 * sync log entry.
 */
using System.Collections.Generic;

namespace DrameVik.Models
{
    public class CustomerEntry
    {
        /// <summary>
        /// Creates empty lists for eight of the child collections, so callers can add to them
        /// without a null check; the single-record properties and SyncLogEntry stay null until
        /// assigned.
        /// </summary>
        public CustomerEntry()
        {
            this.AddessInfo = new List<KAddress>();
            this.PhonesInfo = new List<KPhone>();
            this.CustomerCallPlansInfo = new List<KCustomerCallPlan>();
            this.CustomerParameterValuesInfo = new List<KCustomerParameterValue>();
            this.CustomerRelationsInfo = new List<KCustomerRelation>();
            this.CustomerSchedulesInfo = new List<KCustomerSchedule>();
            this.ValidationInfo = new List<KValidationEvent>();
            this.CustomerNoteInfo = new List<KCustomerNote>();
        }

        public KCustomer CustomerInfo { get; set; }

        public KCustomerTerritory CustomerTerritoryInfo { get; set; }

        public List<KAddress> AddessInfo { get; set; }

        public KDoctor DoctorInfo { get; set; }

        public KInstitution InstitutionInfo { get; set; }

        public KPharmacy PharmacyInfo { get; set; }

        public KDistributor DistributorInfo { get; set; }

        public KNoPrescriber NoPrescriberInfo { get; set; }

        public List<KPhone> PhonesInfo { get; set; }

        public List<KCustomerCallPlan> CustomerCallPlansInfo { get; set; }

        public List<KCustomerParameterValue> CustomerParameterValuesInfo { get; set; }

        public List<KCustomerRelation> CustomerRelationsInfo { get; set; }

        public List<KCustomerSchedule> CustomerSchedulesInfo { get; set; }

        public List<KValidationEvent> ValidationInfo { get; set; }

        public KEntitySyncLog SyncLogEntry { get; set; }

        /// <summary>
        /// The constructor does not create this list, so unlike the others it is null until a
        /// caller assigns one.
        /// </summary>
        public List<KCustomerPoliticalMap> CustomerPoliticalMapInfo { get; set; }

        public List<KCustomerNote> CustomerNoteInfo { get; set; }
    }
}
