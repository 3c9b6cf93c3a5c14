/*
 * Turns a PlayerIO DatabaseArray into plain boost records: each database object becomes one
 * BoostDefinition holding its Key, Price and Value, in the array's order.
 */
using System.Collections.Generic;
using PlayerIOClient;

namespace ServersideGameCode.Boosts
{
    public class BoostDefinition
    {
        public string Key;
        public int Price;
        public int Value;

        public BoostDefinition(string key, int price, int value)
        {
            Key = key;
            Price = price;
            Value = value;
        }

        /// <summary>
        /// Value is optional and defaults to 0; Key and Price are read directly.
        /// </summary>
        public static BoostDefinition[] ConvertDbToDefinitions(DatabaseArray boostsArray)
        {
            List<BoostDefinition> list = new List<BoostDefinition>();
            foreach (DatabaseObject obj in boostsArray)
            {
                string key = obj.GetString("Key");
                int price = obj.GetInt("Price");
                int value = obj.GetInt("Value", 0);
                list.Add(new BoostDefinition(key, price, value));
            }
            // An empty input array yields an empty array, not null.
            return list.ToArray();
        }
    }
}
