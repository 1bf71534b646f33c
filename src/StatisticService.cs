/*
 * Starts an analytics session when the persistent singleton starts, and starts a new one when the
 * app resumes after a pause of more than thirty seconds, measured with the local clock.
 */
using UnityEngine;

public class StatisticService : Assets.Scripts.Com.SingletonMonoBehaviour<StatisticService>
{
    [SerializeField]
    private GoogleAnalyticsV3 componentAnalitycs;
    private System.DateTime timeOfPauseStarted;

	private void Start ()
    {
        componentAnalitycs.StartSession();
	}

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            timeOfPauseStarted = System.DateTime.Now;
        }
        else if ((System.DateTime.Now - timeOfPauseStarted).TotalSeconds > 30)
        {
            componentAnalitycs.StartSession();
        }
    }
}
