using System.Collections.Generic;
using Caves.ApplicationManager.Provider.Interfaces;
using Caves.System.LocalNotification;
using Caves.Utils;

namespace Caves.ApplicationManager.Notification
{
    /// <summary>
    /// Schedules every notification when the app pauses and cancels them all when it resumes.
    /// </summary>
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

            // The "ends soon" notice uses a 2-minute delay and is removed on opening; the "ended"
            // notice has no delay and is kept.
            _notifications.Add(new LeagueNotification("NOTIFICATION_TOURNAMENT_ENDSOON",
                showInEditor:false, removeNotificationOnOpenApp:true, delayMinutes: 2));
            _notifications.Add(new LeagueNotification("NOTIFICATION_TOURNAMENT_END",
                showInEditor:false, removeNotificationOnOpenApp:false, delayMinutes: 0));
            _notifications.Add(new EnergyNotification("NOTIFICATION_ENERGY",
                showInEditor: false, removeNotificationOnOpenApp: false));
            _notifications.Add(new SupplyBoxNotification("NOTIFICATION_SUPPLYBOX",
                showInEditor: false, removeNotificationOnOpenApp: true));
        }

        /// <summary>
        /// Pause handling starts only here, so a pause before data is loaded schedules nothing.
        /// </summary>
        public void InitWithDataReady()
        {
            _pauseProvider.EventApplicationPause += HandleApplicationPause;   
        }

        public void Uninit()
        {
            _notifications.Clear();
            _pauseProvider.EventApplicationPause -= HandleApplicationPause;   
        }

        /// <summary>
        /// true means going to background: schedule everything. false means returning: cancel
        /// everything.
        /// </summary>
        private void HandleApplicationPause(bool paused)
        {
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
