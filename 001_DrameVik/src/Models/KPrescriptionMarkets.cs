/*
 * Defines a Realm-persisted market entry that pairs a description with a market key.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KPrescriptionMarkets : RealmObject
    {
        /// <summary>
        /// Realm requires this primary key to be unique across stored markets.
        /// </summary>
        [PrimaryKey]
        public int MarketId { get; set; }
        public String Description { get; set; }
        public String MarketKey { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public DateTimeOffset? ClientLastUpdated { get; set; }
        public DateTimeOffset? Deleted { get; set; }
        public String RowChanges { get; set; }
    }
}
