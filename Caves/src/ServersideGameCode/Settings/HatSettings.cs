/*
 * Builds one hat entry per field of a database object, each with a required level and a price in
 * either coins or diamonds.
 */
using System.Linq;
using PlayerIOClient;
using ServersideGameCode.Skin;

namespace ServersideGameCode.Settings
{
    public class HatInfo
    {
        public HatInfo(DatabaseObject dbo)
        {
            PriceSettings = PriceSettings.GetPrice(dbo);
            RequiredLevel = dbo.GetInt("RequiredLevel");
        }

        public int RequiredLevel { get; private set; }

        public PriceSettings PriceSettings { get; private set; }
    }

    public class HatSettings
    {
        public HatSettings(DatabaseObject dbo)
        {
            // Field names are discarded; hats keep the object's enumeration order, and each value
            // must be a database object for the cast to succeed.
            Hats = dbo.Select(kv => new HatInfo((DatabaseObject)kv.Value)).ToArray();
        }

        public HatInfo[] Hats { get; private set; }
    }
}
