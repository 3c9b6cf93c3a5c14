// Stand-in for the Vungle ads plug-in: no ad network; an advert is available only when a test sets StandInAdvertAvailable, and plays are recorded.
using System;
using System.Collections.Generic;

/// <summary>
/// Driver: <c>Vungle.StandInAdvertAvailable</c> (default false) makes isAdvertAvailable true, and then
/// playAdWithOptions raises onAdFinishedEvent at once with IsCompletedView = <c>Vungle.StandInViewCompleted</c>
/// (default true). <c>Vungle.StandInAdsPlayed</c> holds each play's options; <c>Vungle.StandInSoundEnabled</c>
/// the last setSoundEnabled value.
/// </summary>
public static class Vungle
{
    public static bool StandInAdvertAvailable;
    public static bool StandInViewCompleted = true;
    public static readonly List<Dictionary<string, object>> StandInAdsPlayed = new List<Dictionary<string, object>>();
    public static bool StandInSoundEnabled = true;

    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

    public static bool isAdvertAvailable()
    {
        return StandInAdvertAvailable;
    }

    public static void setSoundEnabled(bool isEnabled)
    {
        StandInSoundEnabled = isEnabled;
    }

    public static void playAdWithOptions(Dictionary<string, object> options)
    {
        StandInAdsPlayed.Add(options);
        if (!StandInAdvertAvailable)
        {
            return;
        }
        var handlers = onAdFinishedEvent;
        if (handlers != null)
        {
            handlers(new AdFinishedEventArgs(StandInViewCompleted));
        }
    }
}
