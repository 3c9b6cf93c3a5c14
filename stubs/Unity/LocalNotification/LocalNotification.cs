// Stand-in for the LocalNotification plug-in: shows nothing; prints each notification it schedules or cancels and keeps the scheduled ones.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public enum NotificationExecuteMode
    {
        Inexact
    }

    /// <summary>The notifications scheduled and not cancelled, by id: the line printed for each (delay, title, message).</summary>
    public static readonly Dictionary<int, string> StandInScheduled = new Dictionary<int, string>();

    public static void SendNotification(int id, long delay, string title, string message, Color bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
    {
        StandInScheduled[id] = "in " + delay + " s: " + title + ": " + message;
        Debug.Log("notification scheduled " + StandInScheduled[id]);
    }

    public static void CancelNotification(int id)
    {
        string line;
        if (StandInScheduled.TryGetValue(id, out line))
        {
            Debug.Log("notification cancelled " + line);
        }
        StandInScheduled.Remove(id);
    }
}
