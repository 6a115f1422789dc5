/*
 * Declares local notifications: an Initialize call, scheduling at a DateTime that returns an int,
 * receiving with a data string, and a NotificationReceived event.
 */
using System;

namespace DrameVik.Services
{
    public interface INotificationManager
    {
        event EventHandler NotificationReceived;
        void Initialize();
        int ScheduleNotification(string title, string message, DateTime when, string data);
        void ReceiveNotification(string title, string message, string data);
    }
}
