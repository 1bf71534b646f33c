/*
 * Keeps one persistent instance that copies the inspector's hour bounds to statics. After each
 * level load it cancels every scheduled and delivered local notification, then schedules the
 * reminder set again, so the reminders count from the latest load.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Com.LocalNotifications
{
	public class LocalNotificationManager : MonoBehaviour
	{
		private static LocalNotificationManager _instance;

		[SerializeField]
		private int _minHourTime;
		[SerializeField]
		private int _maxHourTime;

		public static int MinHourTime;
		public static int MaxHourTime;

		private void Awake()
		{
			// A second copy arriving with a later scene destroys itself, so the first instance's
			// bounds stay in force.
			if (_instance != null && _instance != this)
			{
				Destroy(gameObject);
				return;	
			}
			_instance = this;
			DontDestroyOnLoad(gameObject);

			MinHourTime = _minHourTime;
			MaxHourTime = _maxHourTime;
		}

		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}

		public static void RefreshLocalNotification()
		{
			CancelAllNotification();
			LocalNotificationDictionary.RegisterNotifications();
		}
		
		public static void CancelAllNotification()
		{
			NotificationServices.CancelAllLocalNotifications();
			NotificationServices.ClearLocalNotifications();
		}
		
		private void OnLevelWasLoaded(int levelId)
		{
			RefreshLocalNotification();
		}

		void ReceivedAtLaunchEvent(IDictionary notification)
		{
			Debug.Log("Received At Launch Event");
		}

		void ReceivedEvent(IDictionary notification)
		{
			Debug.Log("Received Event");
		}
	}
}
