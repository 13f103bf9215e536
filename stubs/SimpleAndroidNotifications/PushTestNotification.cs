// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications): the component that schedules a test notification.
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public class PushTestNotification : MonoBehaviour
    {
        public void PushNotification()
        {
            NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(5), "Test", "Notifications work", new Color(0, 0.6f, 1), NotificationIcon.Bell);
        }
    }
}
