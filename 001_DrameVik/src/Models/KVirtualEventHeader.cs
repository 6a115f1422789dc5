/*
 * Realm record keyed by EventId, so there is one per event. It holds an int CurrentStatus, a
 * non-nullable LaunchDate, and optional relaunch, completion and update dates.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KVirtualEventHeader : RealmObject
    {
        [PrimaryKey]
        public string EventId { get; set; }

        public DateTimeOffset? CompleteDate { get; set; }
        public int CurrentStatus { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public DateTimeOffset LaunchDate { get; set; }
        public DateTimeOffset? ReLaunchDate { get; set; }
        public bool Uploaded { get; set; }
    }
}
