// Stand-in for Google Analytics V4 (the analytics service): an event is logged, not sent.
using UnityEngine;

public class GoogleAnalyticsV4
{
    public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics: " + eventCategory + " " + eventAction + " " + eventLabel + " " + value);
    }
}
