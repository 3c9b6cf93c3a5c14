// Stand-in for the LocalNotification plug-in: shows nothing; keeps the notifications scheduled and not cancelled, and the ids cancelled.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Driver: <c>LocalNotification.StandInScheduled</c> holds the scheduled notifications (a new one with the same
/// id replaces the old; CancelNotification removes it); <c>LocalNotification.StandInCancelled</c> the ids
/// cancelled, in order.
/// </summary>
public static class LocalNotification
{
    public enum NotificationExecuteMode
    {
        Inexact
    }

    public sealed class Notification
    {
        public readonly int Id;
        /// <summary>Seconds from scheduling to showing.</summary>
        public readonly long Delay;
        public readonly string Title;
        public readonly string Message;
        public readonly Color BgColor;
        public readonly bool Sound;
        public readonly bool Vibrate;
        public readonly bool Lights;
        public readonly string BigIcon;
        public readonly NotificationExecuteMode ExecuteMode;

        public Notification(int id, long delay, string title, string message, Color bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
        {
            Id = id;
            Delay = delay;
            Title = title;
            Message = message;
            BgColor = bgColor;
            Sound = sound;
            Vibrate = vibrate;
            Lights = lights;
            BigIcon = bigIcon;
            ExecuteMode = executeMode;
        }
    }

    public static readonly List<Notification> StandInScheduled = new List<Notification>();
    public static readonly List<int> StandInCancelled = new List<int>();

    public static void SendNotification(int id, long delay, string title, string message, Color bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
    {
        StandInScheduled.RemoveAll(n => n.Id == id);
        StandInScheduled.Add(new Notification(id, delay, title, message, bgColor, sound, vibrate, lights, bigIcon, executeMode));
    }

    public static void CancelNotification(int id)
    {
        StandInScheduled.RemoveAll(n => n.Id == id);
        StandInCancelled.Add(id);
    }
}
