/*
 * Holds four reminders with the same title, body and sound, due 1, 8, 24 and 72 hours ahead with
 * badges 1 to 4.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

namespace Assets.Scripts.Com.LocalNotifications
{
	public class LocalNotificationDictionary
	{
		static List<LocalNotificationItem> _notifications = new List<LocalNotificationItem>
			{
				new LocalNotificationItem
					(
						"Фиксики Мастера", 
						"У нас поломка!", 
						1, 
						"localNotification.caf",
						1),
				new LocalNotificationItem
					(
						"Фиксики Мастера", 
						"У нас поломка!", 
						8, 
						"localNotification.caf",
						2),
				new LocalNotificationItem
					(
						"Фиксики Мастера", 
						"У нас поломка!", 
						24, 
						"localNotification.caf",
						3),
				new LocalNotificationItem
					(
						"Фиксики Мастера", 
						"У нас поломка!", 
						72, 
						"localNotification.caf",
						4)
			};
		/// <summary>
		/// Schedules all four in list order; each item applies its own platform check and
		/// quiet-hour shift.
		/// </summary>
		public static void RegisterNotifications()
		{
			_notifications.ForEach(a => a.RegisterNotification());
		}
	}
}
