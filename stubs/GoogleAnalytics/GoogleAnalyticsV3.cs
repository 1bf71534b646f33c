// Stands in for Google Analytics for Unity v3: a plain stand-in of a service that is not rebuilt.
// Nothing is sent; each hit is logged and kept in Hits.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    private static GoogleAnalyticsV3 _instance;

    /// <summary>
    /// Host's part: the hits in the order they were made.
    /// </summary>
    public readonly List<string> Hits = new List<string>();

    /// <summary>
    /// The tracker in the scene, or a new one.
    /// </summary>
    public static GoogleAnalyticsV3 getInstance()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<GoogleAnalyticsV3>();
            if (_instance == null)
            {
                _instance = new GameObject("GoogleAnalyticsV3").AddComponent<GoogleAnalyticsV3>();
            }
        }
        return _instance;
    }

    public void StartSession()
    {
        Hit("session start");
    }

    public void LogScreen(string screen)
    {
        Hit("screen " + screen);
    }

    public void LogEvent(EventHitBuilder builder)
    {
        Hit("event " + builder.GetEventCategory() + " / " + builder.GetEventAction() + " / "
            + builder.GetEventLabel() + " / " + builder.GetEventValue());
    }

    private void Hit(string hit)
    {
        Hits.Add(hit);
        Debug.Log("GoogleAnalyticsV3: " + hit);
    }
}
