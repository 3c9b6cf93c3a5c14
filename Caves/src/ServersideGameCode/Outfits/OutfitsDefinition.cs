/*
 * Parses outfit definitions from a PlayerIO DatabaseArray into nested records. Each outfit object
 * supplies a key, a required level, an unlock price and a list of ability objects. Each ability
 * supplies an enum name, its own unlock price, and comma-separated Prices and Values strings that
 * are split into per-level PriceValue pairs. ConvertDbToDefinitions does all the reading and
 * parsing, and the constructors only copy or pair up the parsed data.
 */
using System.Collections.Generic;
using PlayerIOClient;
using System.Linq;

namespace ServersideGameCode.Outfits
{
    public struct PriceValue
    {
        public int Price;
        public int Value;

        public PriceValue(int price, int value)
        {
            Price = price;
            Value = value;
        }
    }

    public class OutfitAbilityDefinition
    {
        /// <summary>
        /// Levels 0 to 15. The Prices and Values strings need at least 16 entries.
        /// </summary>
        private const int Levels = 16;
        public OutfitAbility OutfitAbility;
        public int UnlockPrice;
        /// <summary>
        /// Indexed by level, so PriceValues[level] holds that level's upgrade price and value.
        /// </summary>
        public PriceValue[] PriceValues;

        public OutfitAbilityDefinition(OutfitAbility outfitAbility, int unlockPrice, int[] prices, int[] values)
        {
            OutfitAbility = outfitAbility;
            UnlockPrice = unlockPrice;
            PriceValues = new PriceValue[Levels];
            for (int i = 0; i < Levels; i++)
            {
                // Pairs prices[i] with values[i] by position, and any entries past the sixteenth
                // are ignored.
                PriceValues[i] = new PriceValue(prices[i], values[i]);
            }
        }
    }

    public class OutfitDefinition
    {
        public string Key;
        public int RequiredLevel;
        public int UnlockPrice;
        public OutfitAbilityDefinition[] Abilities;

        public OutfitDefinition(string key, int requiredLevel, int unlockPrice, OutfitAbilityDefinition[] abilities)
        {
            Key = key;
            RequiredLevel = requiredLevel;
            UnlockPrice = unlockPrice;
            Abilities = abilities;
        }

        public static OutfitDefinition[] ConvertDbToDefinitions(DatabaseArray outfitsArray)
        {
            List<OutfitDefinition> list = new List<OutfitDefinition>();
            foreach (DatabaseObject obj in outfitsArray)
            {
                string key = obj.GetString("Key");
                int requiredLevel = obj.GetInt("RequiredLevel");
                int unlockPrice = obj.GetInt("UnlockPrice");
                List<OutfitAbilityDefinition> abilities = new List<OutfitAbilityDefinition>();
                DatabaseArray abilitiesArray = obj.GetArray("Abilities");
                foreach (DatabaseObject abilityObj in abilitiesArray)
                {
                    // Name must match an OutfitAbility member exactly, or parsing throws.
                    OutfitAbility outfitAbility = (OutfitAbility)System.Enum.Parse(typeof(OutfitAbility), abilityObj.GetString("Name"));
                    int abilityUnlockPrice = abilityObj.GetInt("UnlockPrice");
                    // Each comma-separated piece goes through int.Parse, so "5,10,20" gives {5,
                    // 10, 20}, while a blank piece, such as one left by a trailing comma, throws
                    // FormatException.
                    int[] prices = abilityObj.GetString("Prices").Split(',').Select(i => int.Parse(i)).ToArray();
                    int[] values = abilityObj.GetString("Values").Split(',').Select(i => int.Parse(i)).ToArray();
                    abilities.Add(new OutfitAbilityDefinition(outfitAbility, abilityUnlockPrice, prices, values));
                }
                // Abilities keep the database order, and an empty Abilities array gives an empty
                // array rather than null.
                list.Add(new OutfitDefinition(key, requiredLevel, unlockPrice, abilities.ToArray()));
            }
            return list.ToArray();
        }
    }
}
