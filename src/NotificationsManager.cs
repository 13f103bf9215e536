/*
 * Schedules local Android notifications when the app is paused or quits, and clears them on
 * launch. Each send first cancels everything pending, then schedules a fixed 15-minute reminder
 * plus one notification per message, in shuffled order, with each delay taken from hoursLst.
 */
using System;
using Assets.SimpleAndroidNotifications;
using System.Collections.Generic;
using UnityEngine;

public class NotificationsManager : MonoBehaviour {

    public List<string> messagesLst;
    public List<int> hoursLst;

    [SerializeField]
    private PushTestNotification pushTestNotification;

    private string _title;
    private string _emojiMessage= "Come back to unlock the next Unicorn 🦄 + 🦄 = ❓";
   
    // Use this for initialization
    void Start () {
        NotificationManager.CancelAll();

        _title = RescinsManager.Instance.productName;

        // Slot 0 of the inspector list is replaced with the emoji message before any shuffle, so
        // the list must have at least one entry.
        messagesLst[0] = _emojiMessage;
    }

    void SendAllNotifications()
    {
        NotificationManager.CancelAll();

        pushTestNotification.PushNotification();

        if (Settings.Instance.IsNotificationEnable())
        {
            Utilities.Shuffle(messagesLst);

            SendFirstNotif();

            // Only the messages are shuffled and they are paired with hours by index, so hoursLst
            // needs at least as many entries as messagesLst. An hours value of 3 becomes 10800
            // seconds.
            for (var i = 0; i < messagesLst.Count; i++)
            {
                SendNotif(messagesLst[i], hoursLst[i] * 3600);
            }
        }
    }

    void SendFirstNotif()
    {
        NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(60 * 15), "Your bank is full", "Come back to spend your coins!", new Color(0, 0.6f, 1),NotificationIcon.Heart);
    }

    void SendNotif(string message, int seconds)
    {
        NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(seconds),_title, message, new Color(0, 0.6f, 1), NotificationIcon.Heart);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            SendAllNotifications();
        }
    }

    void OnApplicationExit()
    {
        SendAllNotifications();
    }

    void OnApplicationQuit()
    {
        SendAllNotifications();
    }

}
