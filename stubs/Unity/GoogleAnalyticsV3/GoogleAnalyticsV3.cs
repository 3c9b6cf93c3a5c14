// Stand-in for Google Analytics V3's component: sends nothing; records the events and screens it was asked to log.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Driver: add the component to a GameObject to make <c>GoogleAnalyticsV3.instance</c> (set in Awake);
/// <c>StandInEvents</c> and <c>StandInScreens</c> hold what it was asked to log, in order.
/// </summary>
public class GoogleAnalyticsV3 : MonoBehaviour
{
    public static GoogleAnalyticsV3 instance;

    public readonly List<EventHitBuilder> StandInEvents = new List<EventHitBuilder>();
    public readonly List<string> StandInScreens = new List<string>();

    private void Awake()
    {
        instance = this;
    }

    public void LogEvent(EventHitBuilder builder)
    {
        StandInEvents.Add(builder);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        LogEvent(new EventHitBuilder().SetEventCategory(eventCategory).SetEventAction(eventAction).SetEventLabel(eventLabel).SetEventValue(value));
    }

    public void LogScreen(string title)
    {
        StandInScreens.Add(title);
    }
}
