/*
 * Defines a Realm-persisted product alignment record linking a ProductId and a MainProduct value
 * to a SalesForceId, with an optional sequence, a customer type and change timestamps.
 */
using Realms;
using System;

namespace DrameVik.Models
{
    public class KProductAlignment : RealmObject
    {
        [PrimaryKey]
        [Preserve]
        public int ProductAlignmentId { get; set; }
        [Preserve]
        public int SalesForceId { get; set; }
        [Preserve]
        public int ProductId { get; set; }
        [Preserve]
        public int MainProduct { get; set; }
        /// <summary>
        /// Sequence is nullable, so records may have no position at all.
        /// </summary>
        [Preserve]
        public int? Sequence { get; set; }
        [Preserve]
        public string CustomerType { get; set; }
        [Preserve]
        public DateTimeOffset? LastUpdated { get; set; }
        [Preserve]
        public DateTimeOffset? ClientLastUpdated { get; set; }
        /// <summary>
        /// Deleted holds a nullable timestamp rather than a bool, so null is the only value meaning
        /// no deletion time was recorded.
        /// </summary>
        [Preserve]
        public DateTimeOffset? Deleted { get; set; }
        [Preserve]
        public string RowChanges { get; set; }
    }
}
