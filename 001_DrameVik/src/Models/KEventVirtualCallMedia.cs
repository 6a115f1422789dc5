/*
 * Declares a Realm-stored record for an event, with a string Type and nullable timestamps and
 * upload flag.
 */
using Realms;
using System;

namespace DrameVik.Models
{
    public class KEventVirtualCallMedia : RealmObject
    {
        /// <summary>
        /// Key must be unique within this Realm class.
        /// </summary>
        [PrimaryKey]
        public string EventVirtualCallMediaId { get; set; }

        public string EventId { get; set; }

        public string Type { get; set; }

        public DateTimeOffset? Posted { get; set; }

        public DateTimeOffset? LastUpdated { get; set; }

        public DateTimeOffset? Deleted { get; set; }

        public string Row { get; set; }

        public bool? Uploaded { get; set; }
    }
}
