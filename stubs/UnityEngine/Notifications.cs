// Stand-in for the engine (Unity 4 API, headless): the engine's own (iOS) local notifications,
// kept in a list.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class LocalNotification
    {
        public LocalNotification()
        {
            soundName = string.Empty;
            fireDate = DateTime.Now;
        }

        public DateTime fireDate { get; set; }
        public string alertBody { get; set; }
        public string alertAction { get; set; }
        public string soundName { get; set; }
        public int applicationIconBadgeNumber { get; set; }
    }

    public static class NotificationServices
    {
        private static readonly List<LocalNotification> _scheduled = new List<LocalNotification>();

        internal static void Clear()
        {
            _scheduled.Clear();
        }

        public static LocalNotification[] scheduledLocalNotifications
        {
            get { return _scheduled.ToArray(); }
        }

        public static void ScheduleLocalNotification(LocalNotification notification)
        {
            _scheduled.Add(notification);
        }

        public static void CancelAllLocalNotifications()
        {
            _scheduled.Clear();
        }

        /// <summary>
        /// Does nothing here because delivered notifications are never kept; on iOS the engine's
        /// version discards notifications already received.
        /// </summary>
        public static void ClearLocalNotifications()
        {
        }
    }
}
