/*
 * Realm record of an activity keyed by ExtraActivityId, carrying employee and territory ids, type,
 * subtype, title, note and status. It also holds a set of dates, each paired with a nullable Utc
 * counterpart, and sync markers.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KExtraActivity : RealmObject
    {
        [PrimaryKey]
        public string ExtraActivityId { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }
        /// <summary>
        /// CreatedDate, StartDate and EndDate are non-nullable and hold default(DateTimeOffset)
        /// when unset; nothing here checks that EndDate follows StartDate.
        /// </summary>
        public DateTimeOffset CreatedDate { get; set; }
        public int EmployeeId { get; set; }
        public DateTimeOffset EndDate { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// ShouldSync starts false on new objects.
        /// </summary>
        public bool ShouldSync { get; set; }
        public DateTimeOffset StartDate { get; set; }
        public string Status { get; set; }
        public DateTimeOffset? StatusChangeDate { get; set; }
        public string Subtype { get; set; }
        public int TerritoryId { get; set; }
        public int? TimeZoneHour { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
        public bool? Uploaded { get; set; }
        public DateTimeOffset? UtcCreatedDate { get; set; }
        public DateTimeOffset? UtcEndDate { get; set; }
        public DateTimeOffset? UtcStartDate { get; set; }
        public DateTimeOffset? UtcStatusChangeDate { get; set; }
        public DateTimeOffset? UtcValidatedDate { get; set; }
        public DateTimeOffset? ValidatedDate { get; set; }
        public DateTimeOffset? Deleted { get; set; }
    }
}
