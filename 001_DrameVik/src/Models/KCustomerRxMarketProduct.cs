/*
 * Defines a Realm-persisted record that holds, for one Period and MarketDescription, four paired
 * nullable integer counts for market and product, along with update and deletion timestamps.
 * Objects are stored and looked up through a Realm by the string primary key.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    [Preserve(AllMembers = true)]
    public class KCustomerRxMarketProduct : RealmObject
    {

        // Attributes

        [PrimaryKey, Preserve]
        public string CustomerRxMarketProductId { get; set; }

        [Preserve]
        public string ExternalId2 { get; set; }

        [Preserve]
        public string Period { get; set; }

        [Preserve]
        public string MarketDescription { get; set; }

        /// <summary>
        /// Each MarketTrimN pairs with the ProductTrimN of the same suffix. A null value means
        /// nothing is stored, which Realm keeps distinct from zero.
        /// </summary>
        [Preserve]
        public int? MarketTrim1 { get; set; }

        [Preserve]
        public int? ProductTrim1 { get; set; }

        [Preserve]
        public int? MarketTrim2 { get; set; }

        [Preserve]
        public int? ProductTrim2 { get; set; }

        [Preserve]
        public int? MarketTrim3 { get; set; }

        [Preserve]
        public int? ProductTrim3 { get; set; }

        [Preserve]
        public int? MarketTrim4 { get; set; }

        [Preserve]
        public int? ProductTrim4 { get; set; }

        [Preserve]
        public DateTimeOffset? LastUpdated { get; set; }

        [Preserve]
        public DateTimeOffset? Deleted { get; set; }

    }

}
