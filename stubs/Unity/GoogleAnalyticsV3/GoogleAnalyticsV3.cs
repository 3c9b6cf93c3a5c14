// Stand-in for Google Analytics V3's component: GoogleAnalyticsV3.instance is set in Awake; it sends and keeps nothing.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public static GoogleAnalyticsV3 instance;

    private void Awake()
    {
        instance = this;
    }

    public void LogEvent(EventHitBuilder builder)
    {
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
    }

    public void LogScreen(string title)
    {
    }
}
