using System;
using Realms;

/// <summary>
/// This class maps the KEventSample table.  It represent a sample that was collected at a event
/// 
/// </summary>
namespace DrameVik.Models
{
    public class KEventSample : RealmObject
    {
        /// <summary>
        /// Realm rejects a second object with the same key unless it is added in update mode. The
        /// key cannot be changed once the object is managed.
        /// </summary>
        [PrimaryKey]
        public string EventSampleId { get; set; }

        public string EventId { get; set; }

        public int ProductId { get; set; }
        public int? LotNumberId { get; set; }

        public int RealQuantity { get; set; }

        public string Comments { get; set; }

        // data about when the record was last updated
        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public string RowChanges { get; set; }

        public bool? Uploaded { get; set; }
    }
}
