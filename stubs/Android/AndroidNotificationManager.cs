// Stands in for the Android plug-in's local notifications: nothing is posted to a device; the
// scheduled notifications are kept in a list the host can read.
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
    public class Notification
    {
        public int Id;
        public string Title;
        public string Message;
        public int Seconds;
    }

    private int _lastId;

    /// <summary>
    /// Host's part: the notifications scheduled and not cancelled.
    /// </summary>
    public readonly List<Notification> Scheduled = new List<Notification>();

    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        _lastId++;
        Scheduled.Add(new Notification { Id = _lastId, Title = title, Message = message, Seconds = seconds });
        Debug.Log("AndroidNotificationManager: notification " + _lastId + " in " + seconds + " s: " + title + " / " + message);
        return _lastId;
    }

    public void CancelAllLocalNotifications()
    {
        Scheduled.Clear();
        Debug.Log("AndroidNotificationManager: all notifications cancelled");
    }
}
