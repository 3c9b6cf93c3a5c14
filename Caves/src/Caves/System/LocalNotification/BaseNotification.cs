/*
 * Base class for local notifications. Each subclass decides in Add whether and when to schedule,
 * then calls ScheduleNotification. That method sends the notification under a random id and stores
 * the id in PlayerPrefs under the notification key. Cancel reads the id back, cancels that
 * notification and deletes the key.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace Caves.System.LocalNotification
{
    internal abstract class BaseNotification : INotification
    {
        protected string _notificationKey;
        protected bool _sound;
        protected bool _vibrate;

        public abstract void Add();

        protected BaseNotification(string notificationKey, bool sound, bool vibrate)
        {
            _notificationKey = notificationKey;
            _sound = sound;
            _vibrate = vibrate;
        }

        public void Cancel()
        {
            if (PlayerPrefs.HasKey(_notificationKey))
            {
                var id = PlayerPrefs.GetInt(_notificationKey);
                // CancelNotification acts only on the id saved by the latest ScheduleNotification
                // call for this key.
                global::LocalNotification.CancelNotification(id);

                PlayerPrefs.DeleteKey(_notificationKey);
                PlayerPrefs.Save();
            }
        }

        protected void ScheduleNotification(string message, long delay)
        {
            // Random.Range with int bounds excludes the maximum, so int.MaxValue is never picked.
            int id = Random.Range(int.MinValue, int.MaxValue);

            // The title is always the localized GAME_NAME, and the message and delay come from the
            // subclass.
            global::LocalNotification.SendNotification(id, delay, Localization.Get("GAME_NAME"), message, Color.gray, _sound, _vibrate, true, "notify_icon_big", global::LocalNotification.NotificationExecuteMode.Inexact);
            // Saving the id overwrites any earlier id under the same key.
            PlayerPrefs.SetInt(_notificationKey, id);
            PlayerPrefs.Save();
        }
    }
}
