/*
 * Realm record keyed by NotificationId holding a message, a type, a status, an EntityIds string
 * and non-nullable created, updated and WillBeNotified times.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KNotification : RealmObject
    {
        [PrimaryKey]
        public string NotificationId { get; set; }

        public DateTimeOffset CreatedDate { get; set; }
        public string EntityIds { get; set; }
        public DateTimeOffset LastUpdated { get; set; }
        public string Message { get; set; }
        public string Status { get; set; }
        public string Type { get; set; }
        public DateTimeOffset WillBeNotified { get; set; }
    }
}
