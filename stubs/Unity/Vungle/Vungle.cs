// Stand-in for the Vungle ads plug-in: no ad network; an advert is available only when a test sets StandInAdvertAvailable, and then playAdWithOptions raises onAdFinishedEvent at once, the ad watched to the end.
using System;
using System.Collections.Generic;

public static class Vungle
{
    public static bool StandInAdvertAvailable;

    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

    public static bool isAdvertAvailable()
    {
        return StandInAdvertAvailable;
    }

    public static void setSoundEnabled(bool isEnabled)
    {
    }

    public static void playAdWithOptions(Dictionary<string, object> options)
    {
        if (!StandInAdvertAvailable)
        {
            return;
        }
        var handlers = onAdFinishedEvent;
        if (handlers != null)
        {
            handlers(new AdFinishedEventArgs(true));
        }
    }
}
