// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications): keeps and prints the scheduled notifications.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        private static readonly List<string> _scheduled = new List<string>();

        public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon icon)
        {
            string notification = "notification in " + (int)delay.TotalSeconds + " s: " + title + " - " + message;
            _scheduled.Add(notification);
            Console.WriteLine(notification);
        }

        public static void CancelAll()
        {
            _scheduled.Clear();
            Console.WriteLine("notifications: all cancelled");
        }
    }
}
