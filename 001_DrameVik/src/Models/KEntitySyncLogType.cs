/*
 * Realm record keyed by its Type string, with a description and a non-nullable LastUpdated.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KEntitySyncLogType : RealmObject
    {
        [PrimaryKey]
        public string Type { get; set; }

        public string Description { get; set; }
        public DateTimeOffset LastUpdated { get; set; }
    }
}
