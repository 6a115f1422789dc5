/*
 * Realm record keyed by PromotionalCensusId with a customer type and a non-nullable EndDate.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KPromotionalCensus : RealmObject
    {
        [PrimaryKey]
        public string PromotionalCensusId { get; set; }

        public string CustomerType { get; set; }
        public DateTimeOffset EndDate { get; set; }
    }
}
