/*
 * Checks that GameSettings reads a settings object built from inline JSON: comma-, space- and
 * semicolon-separated lists, nested objects and arrays, and keys missing from the JSON. Other
 * tests show LeagueSettings refusing a table listed twice in one league, and compare the older
 * definition converters with GameSettings over the same object.
 */
using System;
using System.Linq;
using PlayerIOClient;
using ServersideGameCode.Boosts;
using ServersideGameCode.Outfits;
using ServersideGameCode.Settings;
using ServersideGameCode.Skin;
using Xunit;

namespace Caves.Tests.Serverside
{
    public class SettingsTests
    {
        /// <summary>
        /// Sixteen levels, 0 to 150 in steps of 10, serve as both the prices and the values of
        /// every ability, so level 15's value is 150.
        /// </summary>
        private const string Levels16 = "\"0,10,20,30,40,50,60,70,80,90,100,110,120,130,140,150\"";

        /// <summary>
        /// Abilities differ only in name; each has an unlock price of 7.
        /// </summary>
        private static string Ability(string name)
        {
            return "{\"Name\": \"" + name + "\", \"UnlockPrice\": 7, \"Prices\": " + Levels16 + ", \"Values\": " + Levels16 + "}";
        }

        /// <summary>
        /// Holds one small entry for each section the tests read. A key left out here, such as a
        /// boost's Value or a hat's Diamonds, is expected to read as 0.
        /// </summary>
        private static DatabaseObject Settings()
        {
            return TestDb.Object(@"{
                ""FPSAllowed"": 60, ""MaxLoadLeaderboards"": 50, ""MaxLoadBots"": 3, ""CoinsPerDiamond"": 10,
                ""RewardRegister"": 100, ""RewardRegisterDiamonds"": 5,
                ""InAppRewards"": {""Product1"": 1000, ""ProductDiamonds1"": 50},
                ""ReviveCosts"": ""1,2,4"",
                ""LeagueSettings"": [{""TableCapacity"": 30, ""Tables"": ""A1,A2""}, {""TableCapacity"": 20, ""Tables"": ""B1""}],
                ""FeaturesSettings"": {""BoostsLevel"": 4, ""ProButtonLevel"": 5, ""ReviveLevel"": 2, ""ProOfferAdNotAvailableCount"": 3},
                ""MissionSettings"": {""Missions"": ""run,Run,500,10 coins,Coins,50,20"", ""ResetCost"": 10},
                ""EnergySettings"": {""Total"": 5, ""RestoreTime"": 300, ""RestorePrice"": 2, ""UserLevel"": 3},
                ""SupplyBoxSettings"": {""UserLevel"": 3, ""BoxesInRow"": 4, ""RestoreTime"": 600, ""Boxes"": [{""Weight"": 1.0, ""Prizes"": ""Gems:5""}]},
                ""PowerupSettings"": {""Powerups"": ""magnet;100,200;5,8 shield;150,300;4,6"", ""Duration"": 10},
                ""HatPrices"": {""Hat1"": {""Coins"": 500, ""RequiredLevel"": 1}, ""Hat2"": {""Diamonds"": 20, ""RequiredLevel"": 6}},
                ""HealthSettings"": {""StartDamage"": 1.5, ""StartDamageMax"": 4.0, ""StartDamageInCup"": ""1.5,2.5"", ""DamageIncreasePerMap"": 0.5},
                ""OutfitSettings"": [{""Key"": ""Cape"", ""RequiredLevel"": 2, ""UnlockPrice"": 30, ""Abilities"": ["
                    + Ability("Health") + "," + Ability("Regeneration") + "," + Ability("DoubleJump") + "," + Ability("GoldenHealth") + @"]}],
                ""BoostsSettings"": [{""Key"": ""Sprint"", ""Price"": 5}, {""Key"": ""Shield"", ""Price"": 0}, {""Key"": ""CoinScore"", ""Price"": 8, ""Value"": 15}],
                ""LevelUpSettings"": {""Exp"": ""100,300,-1"", ""Bonus"": ""0,5,10"", ""Reward"": ""0,3,6""},
                ""ScoreSettings"": {""ScorePerSecond"": 100.0, ""ScorePerCoin"": 10.0, ""ScoreComboWindow"": 1.0, ""MaxCombo"": 5},
                ""TotalPrizesFirst"": 10, ""TotalPrizesSecond"": 20, ""TotalPrizesThird"": 30,
                ""CupsSettings"": {""LowPlayersDistribution"": [""1,1,1""], ""LeaguePrizes"": [""1,2,3,4,5,6,7,8""]}
            }");
        }

        [Fact]
        public void GameSettings_ParsesTheEncodedListsAndFallsBackToDefaults()
        {
            var s = new GameSettings(Settings());

            Assert.Equal(new[] { 1, 2, 4 }, s.ReviveCosts);
            // B1 is in the second league, so its index is 1, and a table in no league gives -1.
            // With two leagues, NextCave(2) is expected to stay at 2.
            Assert.Equal(1, s.LeagueSettings.GetLeagueIndexForTable("B1"));
            Assert.Equal(-1, s.LeagueSettings.GetLeagueIndexForTable("C1"));
            Assert.Equal(2, s.LeagueSettings.NextCave(2));
            // The mission string holds two space-separated missions. The last field of the second
            // one, 20, is expected as its reward.
            Assert.Equal(20, s.MissionSettings.Missions[1].Reward);
            // Each space-separated powerup is expected to read as name;prices;values, so shield's
            // prices are 150 and 300.
            Assert.Equal(new[] { 150, 300 }, s.PowerupSettings.Powerups[1].Prices);
            // A hat priced only in coins reads 0 diamonds, and a hat priced only in diamonds reads
            // 0 coins.
            Assert.Equal(new[] { 500, 0, 0, 20 }, new[] { s.HatSettings.Hats[0].PriceSettings.Coins, s.HatSettings.Hats[0].PriceSettings.Diamonds,
                s.HatSettings.Hats[1].PriceSettings.Coins, s.HatSettings.Hats[1].PriceSettings.Diamonds });
            Assert.Equal(new[] { 1.5f, 2.5f }, s.HealthSettings.StartDamageInCup);
            Assert.Equal(OutfitAbility.GoldenHealth, s.OutfitSettings.Outfits[0].Abilities[3].OutfitAbility);
            Assert.Equal(150, s.OutfitSettings.Outfits[0].Abilities[3].PriceValues[15].Value);
            // Sprint and Shield have no Value, so they are expected to read 0.
            Assert.Equal(new[] { 0, 0, 15 }, s.BoostSettings.Boosts.Select(b => b.Value));
            Assert.Equal(6, s.LevelUpSettings.Levels[2].Reward);
            // Neither debug key is in the JSON, so these asserts check the defaults GameSettings
            // falls back to.
            Assert.Equal(1, s.DebugDefaultLeague);
            Assert.False(s.DebugAlwaysPromote);
        }

        [Fact]
        public void LeagueSettings_RefusesATableTwiceInOneLeague()
        {
            // A1 appears twice in a single league's table list.
            var leagues = TestDb.Object(@"{""L"": [{""TableCapacity"": 30, ""Tables"": ""A1,A1""}]}").GetArray("L");
            Assert.Throws<ArgumentException>(() => new LeagueSettings(leagues));
        }

        [Fact]
        public void OldDefinitionConverters_ReadTheSameDataAsTheSettings()
        {
            // Both readers get the same DatabaseObject, so any difference between them comes from
            // parsing.
            DatabaseObject db = Settings();
            var s = new GameSettings(db);

            var levels = ServersideGameCode.LevelUp.LevelUpDefinition.ConvertDbToDefinitions(db.GetObject("LevelUpSettings"));
            Assert.Equal(s.LevelUpSettings.Levels.Select(l => (l.Exp, l.Bonus, l.Reward)), levels.Select(l => (l.Exp, l.Bonus, l.Reward)));

            OutfitDefinition[] outfits = OutfitDefinition.ConvertDbToDefinitions(db.GetArray("OutfitSettings"));
            Assert.Equal(s.OutfitSettings.Outfits[0].Abilities.Select(a => a.OutfitAbility), outfits[0].Abilities.Select(a => a.OutfitAbility));
            Assert.Equal((2, 30), (outfits[0].RequiredLevel, outfits[0].UnlockPrice));

            BoostDefinition[] boosts = BoostDefinition.ConvertDbToDefinitions(db.GetArray("BoostsSettings"));
            Assert.Equal(s.BoostSettings.Boosts.Select(b => (b.Key, b.Price, b.Value)), boosts.Select(b => (b.Key, b.Price, b.Value)));

            SkinDefinition[] hats = SkinDefinition.ConvertDbToDefinitions(db.GetObject("HatPrices"));
            // Hat1 costs 500 coins from level 1, and Hat2 costs 20 diamonds from level 6.
            Assert.Equal(new[] { (500, 0, 1), (0, 20, 6) }, hats.Select(h => (h.Price.Coins, h.Price.Diamonds, h.RequiredLevel)));
        }
    }
}
