/*
 * Parses powerup definitions from one space-separated string, plus a duration shared by all of
 * them.
 */
using System;
using System.Linq;
using PlayerIOClient;

namespace ServersideGameCode.Settings
{
    public class PowerupInfo
    {
        public PowerupInfo(string encodedString)
        {
            try
            {
                // Each entry is "key;prices;actions", e.g. "shield;10,20;3,5" gives Key "shield",
                // Prices [10, 20] and Actions [3, 5]; a missing part or a non-number is rethrown
                // with the entry text.
                var parts = encodedString.Split(';');
                Key = parts[0];
                Prices = parts[1].Split(',').Select(int.Parse).ToArray();
                Actions = parts[2].Split(',').Select(int.Parse).ToArray();
            }
            catch (Exception e)
            {
                throw new Exception("Can't parse " + encodedString, e);
            }
        }

        public string Key { get; private set; }

        public int[] Prices { get; private set; }

        public int[] Actions { get; private set; }
    }

    public class PowerupSettings
    {
        public PowerupSettings(DatabaseObject dbo)
        {
            string encodedPowerups = dbo.GetString("Powerups");
            Powerups = encodedPowerups.Split(' ').Select(s => new PowerupInfo(s)).ToArray();
            // Duration is a single value, not one per powerup.
            Duration = dbo.GetInt("Duration");
        }

        public PowerupInfo[] Powerups { get; private set; }

        public int Duration { get; private set; }
    }
}
