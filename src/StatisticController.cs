/*
 * Static analytics helper: events and screens are always written to the Unity log and then sent
 * through GoogleAnalyticsV3 on iPhone or AndroidGoogleAnalytics on Android, while other platforms
 * get the log only; transactions are only logged. CheckFirstStart starts Android tracking and
 * sends a one-time FirstStart event guarded by a PlayerPrefs flag.
 */
using UnityEngine;

public static class StatisticController
{
	#region Const
	private static string FirstStartPrefs = "STATISTIC_FIRST_START";
	#endregion

	#region Private Methods
	/// <summary>
	/// Fetches the instance through getInstance on every access.
	/// </summary>
	private static GoogleAnalyticsV3 _googleAnalytics {
		get { return GoogleAnalyticsV3.getInstance(); }
	}
	#endregion

	#region Public Methods
	public static void LogEvent(string eventCatagory, string eventAction = "", string eventLabel = "", long eventValue = 0)
	{
		Debug.Log (string.Format (
			"Log statistic event\neventCatagory = {0}\neventAction = {1}\neventLabel = {2}\neventValue = {3}", 
            eventCatagory, eventAction, eventLabel, eventValue));

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _googleAnalytics.LogEvent(new EventHitBuilder()
                .SetEventCategory(eventCatagory)
                .SetEventAction(eventAction)
                .SetEventLabel(eventLabel)
                .SetEventValue(eventValue));
        }
        else if (Application.platform == RuntimePlatform.Android)
		{
			SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent(eventCatagory, eventAction, eventLabel, eventValue);
		}
	}

    public static void LogTransaction(string transactionId, int price, string currencyCode)
    {
		Debug.Log ("Log transaction " + transactionId + "\nprice = " + price + "\ncurrencyCode = " + currencyCode);
    }

	public static void LogScreen(string screen)
	{
		Debug.Log ("Log screen " + screen);

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _googleAnalytics.LogScreen(screen);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            SA_Singleton<AndroidGoogleAnalytics>.Instance.SendView(screen);
        }
	}

	public static void CheckFirstStart()
	{
        // Tracking starts before the first-start check, so on Android the event is sent after
        // StartTracking.
        if (Application.platform == RuntimePlatform.Android)
		{
		    SA_Singleton<AndroidGoogleAnalytics>.Instance.StartTracking();
		}
        
        // A missing or 0 flag means first run: the event is sent and 1 is stored, so later runs
        // skip it.
        if (PlayerPrefs.GetInt(FirstStartPrefs, defaultValue: 0) == 0)
        {
            LogEvent("FirstStart", "Start");
            PlayerPrefs.SetInt(FirstStartPrefs, 1);
        }
	}
	#endregion
}
