// Stand-in for the studio's analytics service: prints each event.
using UnityEngine;

public enum AnalyticsEvents
{
    Custom
}

public static class AnalyticsManager
{
    public static void LogEvent(AnalyticsEvents evt, string message)
    {
        Debug.Log("Analytics: " + evt + " " + message);
    }
}
