/*
 * Realm record keyed by Type, so each Type holds at most one Content with its Timestamp.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KSessionEntity : RealmObject
    {
        [PrimaryKey]
        public string Type { get; set; }

        public string Content { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }
}
