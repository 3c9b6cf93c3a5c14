/*
 * Builds outfit definitions from a database array, each with key, required level, unlock price and
 * an ordered list of abilities parsed from a nested array.
 */
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;
using ServersideGameCode.Outfits;

namespace ServersideGameCode.Settings
{
    public class OutfitSettings
    {
        public OutfitSettings(DatabaseArray dba)
        {
            List<OutfitDefinition> outfits = new List<OutfitDefinition>();
            foreach (DatabaseObject obj in dba)
            {
                string key = obj.GetString("Key");
                int requiredLevel = obj.GetInt("RequiredLevel");
                int unlockPrice = obj.GetInt("UnlockPrice");

                List<OutfitAbilityDefinition> abilities = new List<OutfitAbilityDefinition>();
                DatabaseArray dbaAbilities = obj.GetArray("Abilities");
                // Ability order follows the array, and OutfitHelper reads abilities by position,
                // so reordering entries changes which abilities it checks.
                foreach (DatabaseObject dbo in dbaAbilities)
                {
                    // Enum.Parse throws ArgumentException when Name matches no OutfitAbility
                    // member.
                    OutfitAbility name = (OutfitAbility)System.Enum.Parse(typeof(OutfitAbility), dbo.GetString("Name"));
                    int ulockPrice = dbo.GetInt("UnlockPrice");
                    // Prices and Values are comma lists like "10,20" giving [10, 20]; how they
                    // pair up is left to OutfitAbilityDefinition.
                    int[] prices = dbo.GetString("Prices").Split(',').Select(int.Parse).ToArray();
                    int[] values = dbo.GetString("Values").Split(',').Select(int.Parse).ToArray();
                    abilities.Add(new OutfitAbilityDefinition(name, ulockPrice, prices, values));
                }

                outfits.Add(new OutfitDefinition(key, requiredLevel, unlockPrice, abilities.ToArray()));
            }
            Outfits = outfits.ToArray();
        }

        public OutfitDefinition[] Outfits { get; private set; }
    }
}
