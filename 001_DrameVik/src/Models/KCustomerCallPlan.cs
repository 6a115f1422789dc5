/*
 * A call-plan entry for a customer stored in Realm, keyed by its own id and linked to a customer
 * by the CustomerId string.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KCustomerCallPlan : RealmObject
    {
        /// <summary>
        /// Acts as the Realm primary key, so each id can hold only one entry.
        /// </summary>
        [PrimaryKey]
        public string CustomerCallPlanId { get; set; }

        public string CallHour { get; set; }
        public DateTimeOffset? ClientLastUpdated { get; set; }
        public string CustomerId { get; set; }
        public DateTimeOffset? Deleted { get; set; }
        public string EventContact { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        /// <summary>
        /// PlanDay is a nullable number, while CallWeek and CallDay are free strings that nothing
        /// here checks against it.
        /// </summary>
        public int? PlanDay { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// TerritoryId and VirtualCall are not nullable and default to 0 and false.
        /// </summary>
        public int TerritoryId { get; set; }
        public bool? Uploaded { get; set; }
        public bool VirtualCall { get; set; }
        public string CallWeek { get; set; }
        public string CallDay { get; set; }
    }
}
