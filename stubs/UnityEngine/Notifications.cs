// Stand-in for the engine (Unity 4 API, headless): the engine's own (iOS) local notifications,
// kept in a list.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum LocalNotificationType
    {
        None = 0,
        Badge = 1,
        Sound = 2,
        Alert = 4
    }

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
        public bool hasAction { get; set; }
    }

    public static class NotificationServices
    {
        private static readonly List<LocalNotification> _scheduled = new List<LocalNotification>();
        private static readonly List<LocalNotification> _received = new List<LocalNotification>();

        // Host's part: the types last registered.
        public static LocalNotificationType RegisteredTypes { get; private set; }

        internal static void Clear()
        {
            _scheduled.Clear();
            _received.Clear();
            RegisteredTypes = LocalNotificationType.None;
        }

        public static LocalNotification[] scheduledLocalNotifications
        {
            get { return _scheduled.ToArray(); }
        }

        public static LocalNotification[] localNotifications
        {
            get { return _received.ToArray(); }
        }

        public static int localNotificationCount
        {
            get { return _received.Count; }
        }

        public static void RegisterForLocalNotificationTypes(LocalNotificationType notificationTypes)
        {
            RegisteredTypes = notificationTypes;
        }

        public static void ScheduleLocalNotification(LocalNotification notification)
        {
            _scheduled.Add(notification);
        }

        public static void CancelLocalNotification(LocalNotification notification)
        {
            _scheduled.Remove(notification);
        }

        public static void CancelAllLocalNotifications()
        {
            _scheduled.Clear();
        }

        public static void ClearLocalNotifications()
        {
            _received.Clear();
        }
    }
}
