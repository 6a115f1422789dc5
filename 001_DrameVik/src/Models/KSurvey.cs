/*
 * Defines a Realm-persisted survey record holding targeting fields, date ranges and sync
 * timestamps, with every value except the key nullable or a reference type. Preserve on the class
 * and each member keeps the linker from stripping the properties Realm maps.
 */
using System;
using Realms;
namespace DrameVik.Models
{
    [Preserve(AllMembers = true)]
    public class KSurvey : RealmObject
    {
        /// <summary>
        /// Realm rejects a second object with the same SurveyId on a plain Add, and the key cannot
        /// be changed once the object is managed.
        /// </summary>
        [PrimaryKey]
        [Preserve]
        public string SurveyId { get; set; }

        [Preserve]
        public string FilterType { get; set; }

        [Preserve]
        public string Category { get; set; }

        [Preserve]
        public string CustomerType { get; set; }

        [Preserve]
        public string Audience { get; set; }

        [Preserve]
        public int? SalesForceId { get; set; }

        [Preserve]
        public string Specialty { get; set; }

        [Preserve]
        public int? CycleId { get; set; }

        [Preserve]
        public string Description { get; set; }

        [Preserve]
        public int? Sequence { get; set; }

        /// <summary>
        /// Realm stores DateTimeOffset values as UTC instants, so the original offset is not
        /// returned on read.
        /// </summary>
        [Preserve]
        public DateTimeOffset? StartDate { get; set; }

        [Preserve]
        public DateTimeOffset? LastUpdated { get; set; }

        [Preserve]
        public DateTimeOffset? EndDate { get; set; }

        [Preserve]
        public int? LimitEdition { get; set; }

        [Preserve]
        public DateTimeOffset? ClientLastUpdated { get; set; }

        /// <summary>
        /// Deleted is a nullable timestamp rather than a flag.
        /// </summary>
        [Preserve]
        public DateTimeOffset? Deleted { get; set; }

        [Preserve]
        public string RowChanges { get; set; }

        [Preserve]
        public int? TimeZoneHour { get; set; }

        [Preserve]
        public DateTimeOffset? UtcStartDate { get; set; }

        [Preserve]
        public DateTimeOffset? UtcEndDate { get; set; }
	}
}
