/*
 * Realm record keyed by EventMultipleId that links an EventId to a RelationId under a
 * MultipleType, with a register time and sync timestamps; many records may share one EventId.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KEventMultiple : RealmObject
    {
        [PrimaryKey]
        public string EventMultipleId { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }
        public DateTimeOffset? Deleted { get; set; }
        public string EventId { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public string MultipleType { get; set; }
        public DateTimeOffset? RegisterDatetime { get; set; }
        public string RelationId { get; set; }
        public bool Uploaded { get; set; }
    }
}
