/*
 * Realm record keyed by EventProductId that links a ProductId to an EventId, with an optional
 * RealSequence and sync flags.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KEventProduct : RealmObject
    {
        [PrimaryKey]
        public string EventProductId { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }
        public string EventId { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public int ProductId { get; set; }
        public int? RealSequence { get; set; }
        /// <summary>
        /// ShouldSync is a non-nullable bool, so new objects start at false.
        /// </summary>
        public bool ShouldSync { get; set; }
        public bool? Uploaded { get; set; }
        public DateTimeOffset? Deleted { get; set; }
    }
}
