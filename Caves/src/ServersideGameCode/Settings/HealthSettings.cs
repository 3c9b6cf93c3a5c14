/*
 * Damage configuration read from a database object: starting damage, its maximum, per-cup starting
 * damages and the increase per map.
 */
using System.Linq;
using PlayerIOClient;

namespace ServersideGameCode.Settings
{
    public class HealthSettings
    {
        public HealthSettings(DatabaseObject obj)
        {
            StartDamage = obj.GetFloat("StartDamage");
            StartDamageMax = obj.GetFloat("StartDamageMax");
            // A list like "1.5,2,3" gives [1.5, 2, 3]; float.Parse follows the current culture's
            // decimal separator.
            StartDamageInCup = obj.GetString("StartDamageInCup").Split(',').Select(float.Parse).ToArray();
            DamageIncreasePerMap = obj.GetFloat("DamageIncreasePerMap");
        }
        
        public float StartDamage { get; private set; }

        public float StartDamageMax { get; private set; }

        public float[] StartDamageInCup { get; private set; }

        public float DamageIncreasePerMap { get; private set; }
    }
}
