// Stand-in for the Area730 Android notifications plug-in: a builder of notifications and a
// scheduler that keeps each scheduled notification readable (no device here).
using System.Collections.Generic;

namespace Area730.Notifications
{
    public class Notification
    {
        public int id;
        public string title, body, ticker, color;
        public int defaults;
        public bool alertOnlyOnce, repeating, autoCancel;
        public long delay, interval;
    }

    public class NotificationBuilder
    {
        readonly Notification n;
        public NotificationBuilder(int id, string title, string body) { n = new Notification { id = id, title = title, body = body }; }
        public NotificationBuilder setTicker(string ticker) { n.ticker = ticker; return this; }
        public NotificationBuilder setDefaults(int defaults) { n.defaults = defaults; return this; }
        public NotificationBuilder setAlertOnlyOnce(bool value) { n.alertOnlyOnce = value; return this; }
        public NotificationBuilder setDelay(long delay) { n.delay = delay; return this; }
        public NotificationBuilder setRepeating(bool value) { n.repeating = value; return this; }
        public NotificationBuilder setAutoCancel(bool value) { n.autoCancel = value; return this; }
        public NotificationBuilder setColor(string color) { n.color = color; return this; }
        public NotificationBuilder setInterval(long interval) { n.interval = interval; return this; }
        public Notification build() { return n; }
    }

    public static class AndroidNotifications
    {
        public static readonly List<Notification> scheduled = new List<Notification>();
        public static void scheduleNotification(Notification notification)
        {
            scheduled.RemoveAll(n => n.id == notification.id);
            scheduled.Add(notification);
        }
    }
}
