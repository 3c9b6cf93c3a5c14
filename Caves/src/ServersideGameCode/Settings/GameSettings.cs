/*
 * Root game configuration built from one database object: it reads scalar values, parses comma
 * lists, and hands nested objects and arrays to each section's own settings class, exposing them
 * all as read-only properties. Every section is parsed inside this constructor, so any exception
 * from a section's parser escapes the constructor and no settings object is produced.
 */
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;
using ServersideGameCode.Cups;

namespace ServersideGameCode.Settings
{
    public class GameSettings
    {
        public GameSettings(DatabaseObject dbo)
        {
            FpsAllowed = dbo.GetInt("FPSAllowed");
            MaxLoadLeaderboards = dbo.GetInt("MaxLoadLeaderboards");
            MaxLoadBots = dbo.GetInt("MaxLoadBots");
            CoinsPerDiamond = dbo.GetInt("CoinsPerDiamond");
		    RewardRegister = dbo.GetInt("RewardRegister");
		    RewardRegisterDiamonds = dbo.GetInt("RewardRegisterDiamonds");
            // Each value of the InAppRewards object is cast to int and stored under its own key.
            InAppRewards = dbo.GetObject("InAppRewards").ToDictionary(kv => kv.Key, kv => (int)kv.Value);
            // A comma list such as "10,20,40" becomes [10, 20, 40]; an empty entry or a non-number
            // makes int.Parse throw FormatException.
            ReviveCosts = dbo.GetString("ReviveCosts").Split(',').Select(int.Parse).ToArray();
            LeagueSettings = new LeagueSettings(dbo.GetArray("LeagueSettings"));
            // Several database keys differ from their property names: "FeaturesSettings",
            // "HatPrices" and "BoostsSettings".
            FeatureSettings = new FeatureSettings(dbo.GetObject("FeaturesSettings"));
            MissionSettings = new MissionSettings(dbo.GetObject("MissionSettings"));
            EnergySettings = new Energy.EnergySettings(dbo.GetObject("EnergySettings"));
            SupplyBoxSettings = new SupplyBox.SupplyBoxSettings(dbo.GetObject("SupplyBoxSettings"));
            PowerupSettings = new PowerupSettings(dbo.GetObject("PowerupSettings"));
            HatSettings = new HatSettings(dbo.GetObject("HatPrices"));
            HealthSettings = new HealthSettings(dbo.GetObject("HealthSettings"));
            OutfitSettings = new OutfitSettings(dbo.GetArray("OutfitSettings"));
            BoostSettings = new BoostSettings(dbo.GetArray("BoostsSettings"));
            LevelUpSettings = new LevelUpSettings(dbo.GetObject("LevelUpSettings"));
            ScoreSettings = new ScoreSettings(dbo.GetObject("ScoreSettings"));
            // CupMath is given the whole root object rather than a nested section.
            CupMath = new CupMath(dbo);
            // Unlike the other reads here, these two supply defaults: league 1 and no forced
            // promotion when the keys are absent.
            DebugDefaultLeague = dbo.GetInt("DEBUG_DefaultLeague", 1);
            DebugAlwaysPromote = dbo.GetBool("DEBUG_AlwaysPromote", false);
        }

        public int FpsAllowed { get; private set; }

        public int MaxLoadLeaderboards { get; private set; }

        public int MaxLoadBots { get; private set; }

        public int CoinsPerDiamond { get; private set; }

		public int RewardRegister { get; private set; }

		public int RewardRegisterDiamonds { get; private set; }

		public Dictionary<string, int> InAppRewards { get; private set; }

        public int[] ReviveCosts { get; private set; }

        public LeagueSettings LeagueSettings { get; private set; }

        public FeatureSettings FeatureSettings { get; private set; }

        public MissionSettings MissionSettings { get; private set; }

        public Energy.EnergySettings EnergySettings { get; private set; }

        public SupplyBox.SupplyBoxSettings SupplyBoxSettings { get; private set; }

        public PowerupSettings PowerupSettings { get; private set; }

        public HatSettings HatSettings { get; private set; }

        public HealthSettings HealthSettings { get; private set; }

        public OutfitSettings OutfitSettings { get; private set; }
        
        public BoostSettings BoostSettings { get; private set; }

        public LevelUpSettings LevelUpSettings { get; private set; }

        public ScoreSettings ScoreSettings { get; private set; }

        public CupMath CupMath { get; private set; }

        public int DebugDefaultLeague { get; private set; }

        public bool DebugAlwaysPromote { get; private set; }
    }
}
