/*
 * Holds one Realm-stored row of per-territory counts and coverage values, with descriptions, a
 * customer type and an update time, and no methods or key.
 */
using System;
using Realms;
namespace DrameVik.Models
{
    [Realms.Preserve(AllMembers = true)]  
    public class KStatiscticEventInfo : RealmObject
    {
        [Realms.Preserve]
        public int TerritoryId { get; set; }

        [Realms.Preserve]
        public string TerritoryDescription { get; set; }

        [Realms.Preserve]
        public string CycleDescription { get; set; }

        [Realms.Preserve]
        public int? Objective { get; set; }

        [Realms.Preserve]
        public int? EventCount { get; set; }

        [Realms.Preserve]
        public int? EventNoCount { get; set; }

        [Realms.Preserve]
        public int? EventSystem { get; set; }

        [Realms.Preserve]
        public int? EventCustom { get; set; }

        /// <summary>
        /// Coverage values are nullable doubles, so null can be told apart from zero.
        /// </summary>
        [Realms.Preserve]
        public double? Coverage { get; set; }

        [Realms.Preserve]
        public double? CoverageCustom { get; set; }

        [Realms.Preserve]
        public double? CoverageSystem { get; set; }

        [Realms.Preserve]
        public DateTimeOffset? LastUpdated { get; set; }

        [Realms.Preserve]
        public string CustomerType { get; set; }
    }
}
