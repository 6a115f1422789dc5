/*
 * Stores a promotional plan entry as a Realm object, linking a cycle, product, sequence and
 * customer type with an optional quantity, visit count and timestamps.
 */
using Realms;
using System;

namespace DrameVik.Models
{
    public class KPromotionalPlanDefinition : RealmObject
    {
        /// <summary>
        /// Realm keeps this id unique, so adding a second object with the same value fails unless
        /// it is added as an update.
        /// </summary>
        [PrimaryKey]
        public int PromotionalPlanDefinitionId { get; set; }

        public int CycleId { get; set; }

        public string PromotionSpecialty { get; set; }

        public int ProductId { get; set; }

        public string ProductType { get; set; }

        public int Sequence { get; set; }

        public int? Quantity { get; set; }

        public string CustomerType { get; set; }

        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public int? NumVisit { get; set; }

    }
}
