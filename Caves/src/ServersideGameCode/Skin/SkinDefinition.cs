/*
 * Builds one SkinDefinition per entry of a PlayerIO DatabaseObject, in enumeration order, reading
 * each entry's nested object for price and RequiredLevel; a non-object entry makes the cast throw.
 */
using System.Linq;
using PlayerIOClient;

namespace ServersideGameCode.Skin
{
    public class SkinDefinition
    {
        public int RequiredLevel;
        public Price Price;

        public static SkinDefinition[] ConvertDbToDefinitions(DatabaseObject obj)
        {
            return obj.Select(kv => new SkinDefinition{Price=Price.GetPrice((DatabaseObject) kv.Value), RequiredLevel = ((DatabaseObject) kv.Value).GetInt("RequiredLevel")}).ToArray();
        }
    }
}
