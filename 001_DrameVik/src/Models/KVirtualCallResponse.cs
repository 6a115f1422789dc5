/*
 * Realm record keyed by EventId, so each event has at most one stored Content.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KVirtualCallResponse : RealmObject
    {
        [PrimaryKey]
        public string EventId { get; set; }

        public string Content { get; set; }
        public DateTimeOffset? Timestamp { get; set; }
    }
}
