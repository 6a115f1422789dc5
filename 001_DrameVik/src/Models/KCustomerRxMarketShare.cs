/*
 * Defines a Realm-persisted record of one product's figures within a market for a Period, with
 * update and deletion timestamps. Its string primary key lets each CustomerRxMarketShareId
 * identify at most one stored object.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    [Preserve(AllMembers = true)]
    public class KCustomerRxMarketShare : RealmObject
    {
        // Attributes

        [PrimaryKey, Preserve]
        public string CustomerRxMarketShareId { get; set; }

        [Preserve]
        public string ExternalId2 { get; set; }

        [Preserve]
        public string Period { get; set; }

        [Preserve]
        public string MarketDescription { get; set; }

        [Preserve]
        public string ProductDescription { get; set; }

        /// <summary>
        /// A null value means no figure is stored, which Realm keeps distinct from 0.0.
        /// </summary>
        [Preserve]
        public double? Ms { get; set; }

        [Preserve]
        public double? Growth { get; set; }

        [Preserve]
        public int? MarRxByProduct { get; set; }

        [Preserve]
        public double? Evolution { get; set; }

        [Preserve]
        public DateTimeOffset? LastUpdated { get; set; }

        [Preserve]
        public DateTimeOffset? Deleted { get; set; }
    }
}
