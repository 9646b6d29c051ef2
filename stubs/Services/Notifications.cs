// Stand-in for the Simple Android Notifications asset (NotificationManager, NotificationIcon). Plain, headless:
// scheduling adds to Pending, which the host and tests read; CancelAll empties it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Message }

    public static class NotificationManager
    {
        public record Scheduled(int Id, TimeSpan Delay, string Title, string Message, NotificationIcon Icon, bool AppIcon);

        public static readonly List<Scheduled> Pending = new List<Scheduled>();
        static int lastId;

        static int Schedule(TimeSpan delay, string title, string message, NotificationIcon icon, bool appIcon)
        {
            var n = new Scheduled(++lastId, delay, title, message, icon, appIcon);
            Pending.Add(n);
            Debug.Log($"[Notifications] scheduled #{n.Id} in {delay}: {title} - {message}");
            return n.Id;
        }

        public static int Send(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
            => Schedule(delay, title, message, smallIcon, false);

        // Like Send, with the app's icon as the large icon.
        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
            => Schedule(delay, title, message, smallIcon, true);

        public static void CancelAll()
        {
            Debug.Log($"[Notifications] cancelled {Pending.Count} pending");
            Pending.Clear();
        }
    }
}
