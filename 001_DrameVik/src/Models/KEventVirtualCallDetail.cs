/*
 * Declares a Realm-stored record tying an event to a plan id, with nullable number, time and flag
 * fields.
 */
using Realms;
using System;

namespace DrameVik.Models
{
    public class KEventVirtualCallDetail : RealmObject
    {
        /// <summary>
        /// Realm allows one object per key value; re-adding an existing key fails unless updating.
        /// </summary>
        [PrimaryKey]
        public string EventVirtualCallDetailId { get; set; }

        public string PromotionalVirtualCallPlanId { get; set; }

        public string EventId { get; set; }

        public int? Duration { get; set; }

        public int? Page { get; set; }

        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public string Row { get; set; }

        public bool? Uploaded { get; set; }

        public int? Sequence { get; set; }
    }
}
