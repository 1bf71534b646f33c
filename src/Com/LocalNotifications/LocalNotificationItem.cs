/*
 * Holds one reminder's texts, sound, badge and delay in hours. RegisterNotification turns it into
 * an iOS LocalNotification whose fire time is moved into the hour window held by
 * LocalNotificationManager.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Com.LocalNotifications
{
	public class LocalNotificationItem
	{
		public string AlertAction;
		public string AlertBody;
		public double OnPassageOfTime;
		public string SoundName;
		public int BadgeNumber;
		
		public LocalNotificationItem(string alertAction, string alertBody, double onPassageOfTime, string soundName, int badgeNumber)
		{
			AlertAction = alertAction;
			AlertBody = alertBody;
			OnPassageOfTime = onPassageOfTime;
			SoundName = soundName;
			BadgeNumber = badgeNumber;
		}

		/// <summary>
		/// The engine's notifications serve the phone OS; on Android LocalNotificationsController
		/// schedules the reminders.
		/// </summary>
		public void RegisterNotification()
		{
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;

			var notification = new LocalNotification();
			notification.fireDate = FixNotificationTime();
			notification.alertAction = AlertAction;
			notification.alertBody = AlertBody;
			notification.soundName = SoundName;
			notification.applicationIconBadgeNumber = BadgeNumber;
			NotificationServices.ScheduleLocalNotification(notification);
		}

		private DateTime FixNotificationTime()
		{
			var time = DateTime.Now.AddHours(OnPassageOfTime);
			// Both bounds are statics that LocalNotificationManager.Awake fills. Before
			// MinHourTime the time moves to MinHourTime:00 the same day, after MaxHourTime to
			// MinHourTime:00 the next day; with 9 and 21, 23:30 becomes 09:00 next day, 03:00
			// becomes 09:00, and 21:45 is kept.
			if (time.Hour < LocalNotificationManager.MinHourTime)
			{
				return new DateTime(time.Year, time.Month, time.Day, LocalNotificationManager.MinHourTime, 0, 0);
			}
			
			if (time.Hour > LocalNotificationManager.MaxHourTime)
			{
				return new DateTime(time.Year, time.Month, time.Day, LocalNotificationManager.MinHourTime, 0, 0).AddDays(1);
			}		
		
			return time;
		}
	}
}
