// Stands in for the Android plug-in's analytics: a plain stand-in of a service that is not
// rebuilt; every call is only logged.
using UnityEngine;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public void StartTracking()
    {
        Debug.Log("AndroidGoogleAnalytics: start tracking");
    }

    public void SendView(string screen)
    {
        Debug.Log("AndroidGoogleAnalytics: view " + screen);
    }

    public void SendEvent(string category, string action, string label, long value)
    {
        Debug.Log("AndroidGoogleAnalytics: event " + category + " / " + action + " / " + label + " / " + value);
    }
}
