using System;

namespace DrameVik.Services
{
    /// <summary>
    /// Raised by INotificationManager.NotificationReceived with the notification's title, text and
    /// data string.
    /// </summary>
    public class NotificationEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Data { get; set; }
    }
}
