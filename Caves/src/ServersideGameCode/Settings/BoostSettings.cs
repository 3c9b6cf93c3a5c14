/*
 * Turns each database entry into a boost definition of key, price and value, stored in the same
 * order as the source array.
 */
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;
using ServersideGameCode.Boosts;

namespace ServersideGameCode.Settings
{
    public class BoostSettings
    {
        public BoostDefinition[] Boosts;

        public BoostSettings(DatabaseArray dba)
        {
            List<BoostDefinition> definitions = new List<BoostDefinition>();
            foreach (DatabaseObject obj in dba)
            {
                string key = obj.GetString("Key");
                int price = obj.GetInt("Price");
                // A missing Value field gives 0, while Key and Price are read without defaults.
                int value = obj.GetInt("Value", 0);
                definitions.Add(new BoostDefinition(key, price, value));
            }
            Boosts = definitions.ToArray();
        }
    }
}
