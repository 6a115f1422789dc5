/*
 * Realm record keyed by EventAccompaniedById that attaches one AccompaniedByValue to an EventId;
 * several records can share the same EventId.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KEventAccompaniedBy : RealmObject
    {
        [PrimaryKey]
        public string EventAccompaniedById { get; set; }

        public string AccompaniedByValue { get; set; }
        public DateTimeOffset? ClientLastUpdated { get; set; }
        public DateTimeOffset? Deleted { get; set; }
        public string EventId { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public bool Uploaded { get; set; }
    }
}
