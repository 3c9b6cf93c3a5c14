/*
 * Schedules a reminder for when the next supply box arrives. It does nothing when the setting is
 * off, supply box settings are missing, no countdown is running, or less than 5 seconds remain.
 */
using Caves.ApplicationManager;
using ServersideGameCode.SupplyBox;

namespace Caves.System.LocalNotification
{
    internal class SupplyBoxNotification : BaseNotification
    {
        public const string PrefsKey = "SupplyBoxNotification";

        public SupplyBoxNotification(string notificationKey, bool sound, bool vibrate) : base (notificationKey, sound, vibrate) { }

        public override void Add()
        {
            if (!AM.I.SaveManager.ReadBool(PrefsKey, true))
            {
                return;
            }

            SupplyBoxSettings supplyBoxSettings = AM.I.GameSettings.SupplyBoxSettings;
            if (supplyBoxSettings == null)
            {
                return;
            }

            // Reading SupplyBox advances the countdown. If the countdown expires during this read,
            // it refills and returns -1, which the next check skips.
            var data = User.I.SupplyBoxSystem.SupplyBox;

            if (data.NextSupplyBoxIn == -1)
            {
                return;
            }

            var delay = data.NextSupplyBoxIn;

            if(delay < 5)
            {
                return;
            }

            // Casting to int drops the fractional seconds.
            ScheduleNotification(Localization.Get(_notificationKey), (int) delay);
        }
    }
}
