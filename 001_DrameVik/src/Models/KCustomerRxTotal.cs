/*
 * Realm record keyed by CustomerRxTotalId holding a market description and an optional
 * TotalMercado figure, with ExternalId2 as its only other reference.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KCustomerRxTotal : RealmObject
    {
        [PrimaryKey]
        public string CustomerRxTotalId { get; set; }

        public DateTimeOffset? Deleted { get; set; }
        public string ExternalId2 { get; set; }
        public string MarketDescription { get; set; }
        public double? TotalMercado { get; set; }
    }
}
