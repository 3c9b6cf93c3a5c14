/*
 * Schedules a reminder for the moment a non-Pro user's energy becomes full. It does nothing when
 * the setting is off, energy settings are missing, no restore is running, or the delay is under 5.
 */
using Caves.ApplicationManager;
using ServersideGameCode.Energy;

namespace Caves.System.LocalNotification
{
    internal class EnergyNotification : BaseNotification
    {
        public const string PrefsKey = "EnergyNotification";

        public EnergyNotification(string notificationKey, bool sound, bool vibrate) : base(notificationKey, sound, vibrate) { }

        public override void Add()
        {
            // This is a per-user toggle that defaults to on.
            if (!AM.I.SaveManager.ReadBool(PrefsKey, true))
            {
                return;
            }
            EnergySettings energySettings = AM.I.GameSettings.EnergySettings;
            if (energySettings == null)
            {
                return;
            }

            if (User.I.Pro)
            {
                return;
            }

            var energy = User.I.EnergySystem.Energy;

            // A value of -1 means no energy is being restored.
            if (energy.NextEnergyIn == -1)
            {
                return;
            }

            // The delay is the time left on the current unit plus a full restore time for each
            // unit still missing after it. For example, Total 5, Energy 2, NextEnergyIn 30 and
            // RestoreTime 600 give 30 + (5 - 3) * 600 = 1230.
            var delay = energy.NextEnergyIn + ((energySettings.Total - (energy.Energy + 1)) * energySettings.RestoreTime);

            // Delays under 5 are skipped.
            if(delay < 5)
            {
                return;
            }

            ScheduleNotification(Localization.Get(_notificationKey), (int)delay);
        }
    }
}
