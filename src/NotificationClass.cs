/*
 * On Start, builds a repeating Android notification with the game's title and text through the
 * Area730 builder and schedules it, passing an interval of 3600 * 10000 as given.
 */
using Area730.Notifications;
using UnityEngine;
public class NotificationClass : MonoBehaviour
{
    void Start()
    {
        Area730.Notifications.NotificationBuilder nb = new NotificationBuilder(1, "TheGreenSouls", "Brave warriors, save the world against green souls!");
        nb.setTicker("TheGreenSouls").setDefaults(1).
        setAlertOnlyOnce(false).setDelay(3600000).
        setRepeating(true).setAutoCancel(false).
        setColor("red").setInterval(3600 * 10000);
        AndroidNotifications.scheduleNotification(nb.build());
    }
}
