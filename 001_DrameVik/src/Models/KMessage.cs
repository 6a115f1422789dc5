/*
 * Realm record of a message keyed by the int MessageId. It holds subject, content, priority, type,
 * status, send and read dates, an optional receiving user id and sync markers.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KMessage : RealmObject
    {
        [PrimaryKey]
        public int MessageId { get; set; }

        public DateTimeOffset? ClientLastUpdated { get; set; }
        public string Content { get; set; }
        public DateTimeOffset? LastUpdated { get; set; }
        public string Priority { get; set; }
        /// <summary>
        /// ReadDate is nullable, so a record with no read date stored holds null.
        /// </summary>
        public DateTimeOffset? ReadDate { get; set; }
        public int? ReceiveSystemUserId { get; set; }
        public DateTimeOffset? SendDate { get; set; }
        public string Status { get; set; }
        public string Subject { get; set; }
        public string Type { get; set; }
        public bool? Uploaded { get; set; }
        public DateTimeOffset? Deleted { get; set; }
    }
}
