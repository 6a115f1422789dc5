/*
 * Realm record of a cycle keyed by the int CycleId, with an optional date range, day count and
 * SalesForceId.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KCycle : RealmObject
    {
        [PrimaryKey]
        public int CycleId { get; set; }

        public string Description { get; set; }
        public int? EffectiveDays { get; set; }
        public DateTimeOffset? EndDate { get; set; }
        public string Name { get; set; }
        public int? SalesForceId { get; set; }
        public DateTimeOffset? StartDate { get; set; }
    }
}
