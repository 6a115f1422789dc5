/*
 * Plain class mirroring KNotification without its created and updated dates; WillBeNotified here
 * is a DateTime, not a DateTimeOffset.
 */
using System;

namespace DrameVik.Models
{
    public class NotificationModel
    {
        public string NotificationId { get; set; }
        public string EntityIds { get; set; }
        public string Message { get; set; }
        public string Status { get; set; }
        public string Type { get; set; }
        public DateTime WillBeNotified { get; set; }
    }
}
