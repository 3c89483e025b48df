// Stand-ins for the device notifications plugin, the analytics service and the in-app purchase
// service: plain, they keep and print what they are asked to do.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.SimpleAndroidNotifications
{
    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public string Ticker;
        public bool Sound;
        public bool Vibrate;
        public bool Light;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
    }

    public static class NotificationManager
    {
        /// <summary>Each scheduled notification, kept.</summary>
        public static readonly List<NotificationParams> Scheduled = new List<NotificationParams>();

        public static void SendCustom(NotificationParams notificationParams)
        {
            Scheduled.Add(notificationParams);
            Console.WriteLine("[Notification] at " + (DateTime.Now + notificationParams.Delay).ToString("yyyy-MM-dd HH:mm") + ": " + notificationParams.Title + " " + notificationParams.Message);
        }
    }
}

public class Analytics
{
    public static readonly Analytics instance = new Analytics();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel)
    {
        Console.WriteLine("[Analytics] " + eventCategory + " | " + eventAction + " | " + eventLabel);
    }
}

/// <summary>
/// A Buy button's purchase. Every purchase is answered unpaid; only a test's own call to SetPaid
/// makes the service answer paid, and then the purchase event runs.
/// </summary>
public class Billing : MonoBehaviour
{
    private static bool _paid;

    [SerializeField] private string _product = "noads";
    [SerializeField] private UnityEvent _onPurchased;

    public static void SetPaid(bool paid)
    {
        _paid = paid;
    }

    public void Buy()
    {
        Console.WriteLine("[Billing] buy " + _product + ": " + (_paid ? "paid" : "unpaid"));
        if (_paid)
        {
            _onPurchased.Invoke();
        }
    }
}
