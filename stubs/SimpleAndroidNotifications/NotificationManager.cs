// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications): prints the scheduled notifications.
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon icon)
        {
            // Only prints; the color and icon are ignored and nothing is posted.
            Console.WriteLine("notification in " + (int)delay.TotalSeconds + " s: " + title + " - " + message);
        }

        public static void CancelAll()
        {
            Console.WriteLine("notifications: all cancelled");
        }
    }
}
