/*
 * Holds the settings for one local notification. An id and a delay are needed, and every other
 * field is optional.
 */
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public class NotificationParams
    {
        // REQUIRED
        /// <summary>
        /// Notification ID int
        /// </summary>
        public int Id;

        /// <summary>
        /// Delay notification
        /// </summary>
        public TimeSpan Delay;

        // OPTIONAL
        /// <summary>
        /// The Title
        /// </summary>
        public string Title;

        public string Message;
        public string Ticker;

        /// <summary>
        /// Sound, vibration and light start switched on, so a caller has to set them to false to
        /// turn them off.
        /// </summary>
        public bool Sound = true;
        public bool Vibrate = true;
        public bool Light = true;

        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
    }
}
