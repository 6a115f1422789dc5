/*
 * Defines a Realm-stored schedule record for a customer: territory, customer and address ids, the
 * preferred week, day and time window as strings, and nullable update, deletion and upload fields.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KCustomerSchedule : RealmObject
    {


        /// <summary>
        /// Realm keeps this key unique, so adding another schedule with the same id fails unless it
        /// is written as an update.
        /// </summary>
        [PrimaryKey]
        public string CustomerScheduleId { get; set; }


        public int TerritoryId { get; set; }


        public string CustomerId { get; set; }

        public string AddressId { get; set; }

        public string ScheduleOwner { get; set; }

        public string ScheduleType { get; set; }

        public string BestWeek { get; set; }

        public string BestDay { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public String RowChanges { get; set; }

        public bool? Uploaded { get; set; }


    }

}
