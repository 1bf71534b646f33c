/*
 * Schedules Android local notifications: at Start, and again from EnablePush, it cancels every
 * pending local notification and schedules six new ones at 2 hours and 1, 7, 14, 21 and 28 days
 * from now, each with a randomly chosen localized phrase and moved out of the night hours. On
 * other platforms only the debug message step runs.
 */
using UnityEngine;
using System;
using System.Linq;
using SmartLocalization;

namespace Assets.Scripts.Com.Services.Notifications
{
	public class LocalNotificationsController : AbstractNotificationsController<LocalNotificationsController>
	{
        #region Constants
        const string IsPushAvailibalePrefs = "IS_PUSH_AVAILABLE";
        #endregion

        #region Private Variables
        private bool _isTokenRecieved = false;

        private SerializedPrefsBool _isPushAvailibale = new SerializedPrefsBool(IsPushAvailibalePrefs, false);
        #endregion

		#region Unity Methods
		void Start()
		{
            RegisterForNotification();
		}
		#endregion

        #region Override Methods
        protected override void RegisterForNotification()
        {
            DebugMessage("RegisterForNotification");
            RegisterNotifacations();
        }
        #endregion

        #region Private Methods
        private void RegisterNotifacations()
        {
            DebugMessage("RegisterNotifacations");

            // clear old
            SA_Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();

            // Schedule new
            RegisterNotification(DateTime.Now.AddHours(2), GetNotificationDefaultText());
            RegisterNotification(DateTime.Now.AddDays(1), GetNotificationDefaultText());
            RegisterNotification(DateTime.Now.AddDays(7), GetNotificationDefaultText());
            RegisterNotification(DateTime.Now.AddDays(14), GetNotificationDefaultText());
            RegisterNotification(DateTime.Now.AddDays(21), GetNotificationDefaultText());
            RegisterNotification(DateTime.Now.AddDays(28), GetNotificationDefaultText());
        }

		public void EnablePush()
		{
            // The flag is stored before re-registering, and re-registering cancels the earlier
            // batch first, so calling this again doesn't stack duplicates.
            _isPushAvailibale.Value = true;
            RegisterForNotification();
		}

        private string GetNotificationDefaultText()
        {
            var notifications = new[] 
            { 
                "LocalNotification.Phrase1", 
                "LocalNotification.Phrase2",
                "LocalNotification.Phrase3" 
            };

            // Evaluated per call, so the six notifications may each get a different phrase.
            var rnd = notifications.ToList().GetRandomItem();
            return LanguageManager.Instance.GetTextValue(rnd);
        }

        private void RegisterNotification(DateTime fireDate, string text)
        {
            DebugMessage(string.Format("Register for local notifacation\ntime = {0}\ntext = {1}", fireDate.ToString(), text));
            if (Application.platform == RuntimePlatform.Android)
            {
                // Seconds from now to the adjusted fire time, clamped at 0 so a time already past
                // is never passed as negative.
                int timeInSeconds = Mathf.Clamp((int)(GetNotificationFireDate(fireDate) - DateTime.Now).TotalSeconds, 0, Int32.MaxValue);
                DebugMessage("timeInSeconds = " + timeInSeconds);
                SA_Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification("TinyRepair", text, timeInSeconds);
            }
        }

        private DateTime GetNotificationFireDate(DateTime fireDate)
        {
            // Times before 09:00 move to 09:00 the same day, e.g. 07:15 becomes 09:00.
            if (fireDate.Hour < 9)
            {
                fireDate = new DateTime(fireDate.Year, fireDate.Month, fireDate.Day, 9, 0, 0);
            }
            // Times at or after 20:00 move to 09:00 the next day, e.g. 22:30 becomes 09:00
            // tomorrow; hours 9 through 19 stay unchanged.
            if (fireDate.Hour >= 20)
            {
                fireDate = fireDate.AddDays(1);
                fireDate = new DateTime(fireDate.Year, fireDate.Month, fireDate.Day, 9, 0, 0);
            }
            return fireDate;
        }

        private void DebugMessage(string message)
        {
        }
        #endregion
    }
}
