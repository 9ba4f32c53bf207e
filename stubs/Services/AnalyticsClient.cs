// Stand-in for the analytics service (not rebuilt): it logs each screen hit and event it is given.
using UnityEngine;

public class AnalyticsClient
{
    static readonly AnalyticsClient instance = new AnalyticsClient();
    public static AnalyticsClient Instance { get { return instance; } }

    public void setScreenHit(string screen) { Debug.Log("Analytics screen: " + screen); }
    public void setEventLog(string category, string action, string label, long value)
    {
        Debug.Log("Analytics event: " + category + "/" + action + "/" + label + " " + value);
    }
}
