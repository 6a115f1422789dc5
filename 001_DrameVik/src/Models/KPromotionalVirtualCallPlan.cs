/*
 * Realm record keyed by PromotionalVirtualCallPlanId that places a ProductId at a Sequence for a
 * customer type, a specialty and an optional CycleId, with a type, notes and a URL.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KPromotionalVirtualCallPlan : RealmObject
    {
        [PrimaryKey]
        public string PromotionalVirtualCallPlanId { get; set; }

        public string CustomerType { get; set; }
        public int? CycleId { get; set; }
        public string Notes { get; set; }
        public int ProductId { get; set; }
        public string PromotionSpecialty { get; set; }
        public int Sequence { get; set; }
        public string Type { get; set; }
        public string Url { get; set; }
    }
}
