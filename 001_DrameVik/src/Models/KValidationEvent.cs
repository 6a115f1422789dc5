/*
 * Defines a validation event record that Realm persists, with text, nullable number and date
 * properties and no logic of its own, so callers fill and read the properties directly.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KValidationEvent : RealmObject
    {
        /// <summary>
        /// Realm keys stored events by this value, so two events cannot share an id; adding one
        /// with an existing id fails unless the write asks for an update.
        /// </summary>
        [PrimaryKey]
        public string ValidationEventId { get; set; }

        public string Type { get; set; }

        public string EntityTable { get; set; }

        public string SqlApply { get; set; }
        public string SqlDeny { get; set; }
        public string FieldTable { get; set; }

        public string CustomerId { get; set; }

        public int? CreatorTerritoryId { get; set; }

        public int? CreatorEmployeeId { get; set; }

        public int? EntityId { get; set; }

        public string OldValue { get; set; }

        public string NewValue { get; set; }

        public DateTimeOffset CreatedDate { get; set; }

        public DateTimeOffset? AppliedDate { get; set; }

        public int? ApplierTerritoryId { get; set; }

        public int? ApplierEmployeeId { get; set; }

        public string ValidationStatus { get; set; }

        public string ValidationCode { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// Every new event starts with this flag false until code sets it.
        /// </summary>
        public bool ShouldSync { get; set; } = false;

        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public string RowChanges { get; set; }
        /// <summary>
        /// This starts as null rather than false, so it holds three states: unset, true and false.
        /// </summary>
        public bool? Uploaded { get; set; } = null;

        public string ValidationApplyType { get; set; }
        public string RawOldValue { get; set; }
        public string RawNewValue { get; set; }

        public int? TimeZoneHour { get; set; }
        public DateTimeOffset? UtcCreatedDate { get; set; }
        public DateTimeOffset? UtcAppliedDate { get; set; }
        public bool? posibleDuplicate { get; set; }
        public string previewValidationStatus { get; set; }
        /// <summary>
        /// Realm needs a public parameterless constructor to create instances when reading stored
        /// events.
        /// </summary>
        public KValidationEvent()
        { }
    }
}
