/*
 * Schedules a fixed set of local notifications while the app is paused and cancels them all when
 * it resumes. Pause events are ignored until InitWithDataReady subscribes, so nothing is scheduled
 * before the app's data is loaded.
 */
using System.Collections.Generic;
using Caves.ApplicationManager.Provider.Interfaces;
using Caves.System.LocalNotification;
using Caves.Utils;

namespace Caves.ApplicationManager.Notification
{
    public class NotificationManager : IManager
    {
        private List<INotification> _notifications;
        private IApplicationPauseProvider _pauseProvider;

        public NotificationManager(IApplicationPauseProvider pauseProvider)
        {
            _pauseProvider = pauseProvider;
        }

        public void Init()
        {
            _notifications = new List<INotification>();

            // The "ends soon" reminder is armed from 2 hours before the end, with sound, and worded
            // by top place; the "ended" notice fires at the end, silent.
            _notifications.Add(new LeagueNotification("NOTIFICATION_TOURNAMENT_ENDSOON",
                true, true, 2, 100000, true));
            _notifications.Add(new LeagueNotification("NOTIFICATION_TOURNAMENT_END",
                false, false, 0, 100000, false));
            _notifications.Add(new EnergyNotification("NOTIFICATION_ENERGY",
                true, true));
            _notifications.Add(new SupplyBoxNotification("NOTIFICATION_SUPPLYBOX",
                true, true));
        }

        public void InitWithDataReady()
        {
            _pauseProvider.EventApplicationPause += HandleApplicationPause;   
        }

        public void Uninit()
        {
            _notifications.Clear();
            // Removing a handler that was never added is harmless, so Uninit also works if data
            // never finished loading.
            _pauseProvider.EventApplicationPause -= HandleApplicationPause;   
        }

        private void HandleApplicationPause(bool paused)
        {
            // Every notification is added on pause and every one is cancelled on resume, so none
            // stays scheduled while the app is in use.
            if (paused)
            {
                foreach (var notification in _notifications)
                {
                    notification.Add();
                }
            }
            else
            {
                foreach (var notification in _notifications)
                {
                    notification.Cancel();
                }
            }
        }
    }
}
