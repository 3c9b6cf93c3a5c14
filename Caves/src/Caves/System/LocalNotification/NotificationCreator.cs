/*
 * Schedules two tournament reminders each time the app is paused and cancels them when it resumes:
 * one with sound and vibration when about two hours remain, and a silent one at the end itself.
 */
using UnityEngine;

namespace Caves.System.LocalNotification
{
    public class NotificationCreator : MonoBehaviour
    {
        private SimpleNotification _middle;
        private SimpleNotification _finish;

        private void Awake()
        {
            _middle = new SimpleNotification(2, 100000, "NOTIFICATION_TOURNAMENT_ENDSOON", false, true, true);
            _finish = new SimpleNotification(0, 100000, "NOTIFICATION_TOURNAMENT_END", false, false, false);
        }

        public void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                _middle.Add();
                _finish.Add();
            }
            else
            {
                _middle.Cancel();
                _finish.Cancel();
            }
        }
    }
}
