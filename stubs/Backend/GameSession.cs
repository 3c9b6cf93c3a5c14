// Stand-in for the game server's room logic: one joined player's requests, answered from the player object and the settings through ServersideGameCode.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PlayerIOClient;
using ServersideGameCode;
using ServersideGameCode.Boosts;
using ServersideGameCode.Energy;
using ServersideGameCode.Outfits;
using ServersideGameCode.Settings;

namespace Backend
{
    /// <summary>
    /// Request names the game's code sends are its own; those its FSM graphs would send (the graphs
    /// are engine assets that did not come with the code) are named here after the response the
    /// game parses. A buy that uses coins takes a bool "convert": when coins are short, true pays
    /// the rest in gems at the settings' CoinsPerDiamond (the gems-to-coins exchange). A buy the
    /// player cannot pay is answered ResponseNeedCoins or ResponseNeedDiamonds with the shortfall;
    /// one the rules refuse (not owned, level too low, maxed) ResponseServerError with the reason.
    /// Every request is printed on one line with what it was answered.
    /// </summary>
    internal sealed class GameSession
    {
        /// <summary>
        /// How far above the server's recount a reported score may be (frame timing, combo window).
        /// </summary>
        const float ScoreErrorPercent = 0.1f;

        readonly Server server;
        readonly Action<Message> send;
        readonly Dictionary<string, Action<Message>> handlers;
        readonly List<string> answers = new List<string>();

        public readonly string UserId;
        PlayerObject player;

        // the run in progress, from RequestEnter
        int accountedScore, accountedCoins, revives;

        public GameSession(Server server, string userId, Action<Message> send)
        {
            this.server = server;
            this.send = send;
            UserId = userId;
            handlers = new Dictionary<string, Action<Message>>
            {
                { "RequestEnter", Enter },
                { "RequestExit", m => accountedScore = accountedCoins = revives = 0 },
                { "RequestCheckConnection", m => Reply("ResponseCheckConnectionSuccess") },
                { "RequestRecordCheck", RecordCheck },
                { "RequestSkinChange", SkinChange },
                { "RequestOutfitChange", OutfitChange },
                { "RequestResetLatestWin", m => player.Set(PlayerKeys.LatestWin, User.LatestWinNone) },
                { "RequestMissionInc", MissionInc },
                { "RequestMissionActivate", MissionActivate },
                { "RequestMissionUnlock", MissionUnlock },
                { "RequestResetMissions", ResetMissions },
                { "RequestVerifyPurchase", m => Reply("ResponseVerifyPurchaseFailed") },
                { "RequestRevive", Revive },
                { "RequestPowerupUpgrade", PowerupUpgrade },
                { "RequestHatBuy", HatBuy },
                { "RequestOutfitBuy", OutfitBuy },
                { "RequestOutfitAbilityUnlock", OutfitAbilityUnlock },
                { "RequestOutfitAbilityUpgrade", OutfitAbilityUpgrade },
                { "RequestBoostFree", BoostFree },
                { "RequestBoostBuy", BoostBuy },
                { "RequestBoostAd", BoostAd },
                { "RequestEnergySystem", m => ReplyEnergy() },
                { "RequestEnergyRestore", EnergyRestore },
                { "RequestSupplyBoxSystem", m => ReplySupplyBoxes() },
                { "RequestSupplyBoxOpen", SupplyBoxOpen },
            };
        }

        GameSettings Settings
        {
            get { return server.GameSettings; }
        }

        /// <summary>
        /// The first message after the join result: maintenance (TournamentSettings), a ban (the
        /// user's Banned flag), ResponseRegisterSuccess on the first join after registering (the
        /// game then saves the login and signs in again), else ResponseLoginSuccess.
        /// </summary>
        public void Joined(bool registered)
        {
            server.Boards.EndTournamentIfDue();
            lock (server.Db)
            {
                player = new PlayerObject(server.Db.Get(Db.PlayerObjects, UserId));
                player.SetDate(PlayerKeys.LoginDate, DateTime.UtcNow);
                if (server.Tournament.Maintenance)
                    Reply("ResponseMaintenance");
                else if (server.Accounts.IsBanned(UserId))
                    Reply("ResponseBan");
                else
                    Reply(registered ? "ResponseRegisterSuccess" : "ResponseLoginSuccess");
                server.Log("room " + UserId + " joined -> " + string.Join(" ", answers));
                answers.Clear();
            }
        }

        public void Handle(Message m)
        {
            lock (server.Db)
            {
                string result;
                try
                {
                    Action<Message> handler;
                    if (handlers.TryGetValue(m.Type, out handler))
                        handler(m);
                    else
                        Reply("ResponseServerError", "Unknown request " + m.Type);
                    result = answers.Count == 0 ? "(no answer)" : string.Join(" ", answers);
                }
                catch (Exception e)
                {
                    result = "failed: " + e.Message;
                    Reply("ResponseServerError", e.Message);
                }
                server.Log("room " + UserId + " " + Describe(m.Type, Enumerable.Range(0, (int)m.Count).Select(i => m[(uint)i])) + " -> " + result);
                answers.Clear();
            }
        }

        void Reply(string type, params object[] args)
        {
            answers.Add(Describe(type, args));
            send(Message.Create(type, args));
        }

        static string Describe(string type, IEnumerable<object> args)
        {
            return type + "(" + string.Join(",", args.Select(a => a is byte[] ? ((byte[])a).Length + " bytes" : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))) + ")";
        }

        #region Paying

        bool PayDiamonds(int price)
        {
            int diamonds = player.Int(PlayerKeys.Diamonds);
            if (diamonds < price)
            {
                Reply("ResponseNeedDiamonds", price - diamonds);
                return false;
            }
            player.Add(PlayerKeys.Diamonds, -price);
            return true;
        }

        /// <summary>
        /// coins and gems are what was taken; the game's spendCoinsAndDiamonds reads them so.
        /// </summary>
        bool PayCoins(int price, bool convert, out int coins, out int gems)
        {
            coins = Math.Min(price, player.Int(PlayerKeys.Coins));
            gems = 0;
            if (coins < price)
            {
                if (!convert)
                {
                    Reply("ResponseNeedCoins", price - coins);
                    return false;
                }
                gems = GameConstants.GetDiamondPrice(price - coins, Settings.CoinsPerDiamond);
                if (!PayDiamonds(gems))
                    return false;
            }
            player.Add(PlayerKeys.Coins, -coins);
            return true;
        }

        bool Refuse(string reason)
        {
            Reply("ResponseServerError", reason);
            return false;
        }

        #endregion

        #region Runs

        /// <summary>
        /// A run starts: it costs one energy unless energy is unlimited for the player, and with
        /// none left it is refused. A started run spends the activated boosts, as the game does
        /// when it sends RequestEnter.
        /// </summary>
        void Enter(Message m)
        {
            accountedScore = accountedCoins = revives = 0;
            int energy = RestoreEnergy();
            EnergyStatus status = Settings.EnergySettings.GetEnergyStatus(player.Int(PlayerKeys.Level), energy, player.Obj.Value<bool>(PlayerKeys.Pro));
            if (status == EnergyStatus.Zero)
            {
                Refuse("No energy left");
                return;
            }
            BoostState[] boosts = player.Boosts;
            boosts.ExtractActivatedAndFlush();
            player.Boosts = boosts;
            if (status == EnergyStatus.Exist)
            {
                if (energy == Settings.EnergySettings.Total)
                    player.SetDate(PlayerKeys.EnergyTime, DateTime.UtcNow);
                player.Set(PlayerKeys.Energy, energy - 1);
                ReplyEnergy();
            }
        }

        /// <summary>
        /// Arguments: double gameTimer, int coins, int totalScore, byte[] activated boosts, byte[]
        /// deflated replay, int xStart, int yStart, int skin, int mapSeed, int fps, int board
        /// position. The replay is recounted with ScoreChecker; an accepted run adds its coins and
        /// experience (as the game's game-over window counts them) and, when it is the player's
        /// best of the tournament, its board row and replay. The game expects no answer.
        /// </summary>
        void RecordCheck(Message m)
        {
            int coins = m.GetInt(1), totalScore = m.GetInt(2);
            byte[] boosts = (byte[])m[3], replay = (byte[])m[4];
            int level = player.Int(PlayerKeys.Level);

            bool[] activated = BoolArraySerializer.Deserialize(boosts);
            int coinScore = (int)BoostAbility.CoinScore;
            float coinBonus = activated.Length > coinScore && activated[coinScore] ? Settings.BoostSettings.Boosts[coinScore].Value / 100f : 0;
            var checker = new ScoreChecker(server.ScoreSettingsObject, Settings.LevelUpSettings.Levels[level].Bonus / 100f, coinBonus, ScoreErrorPercent);
            var regexes = new FrameRecordRegexes();
            int doubleJumps = 0;
            foreach (string frame in Boards.Frames(Util.GetStringFromByteArray(replay)))
            {
                var record = regexes.ExtractData(frame);
                checker.Check(record);
                doubleJumps += record.doublejump;
            }
            if (totalScore > checker.CounterScore)
            {
                Reply("ResponseServerError", "Score " + totalScore + " is above the recount's " + checker.CounterScore);
                return;
            }
            if (m.GetInt(8) != server.Tournament.MapSeedCurrent)
            {
                Reply("ResponseServerError", "The run was not on this tournament's map");
                return;
            }

            player.Add(PlayerKeys.Coins, coins - accountedCoins);
            AddExperience(totalScore - accountedScore, level);
            accountedScore = totalScore;
            accountedCoins = coins;
            server.Boards.Record(UserId, player, totalScore, m.GetInt(7), m.GetInt(5), m.GetInt(6), replay, boosts, doubleJumps);
        }

        /// <summary>
        /// At most one level a run; leftover experience is dropped and the new level's gem reward
        /// given, as WinGameOver does.
        /// </summary>
        void AddExperience(int newScore, int level)
        {
            var levels = Settings.LevelUpSettings.Levels;
            int exp = levels[level].Exp;
            if (exp > 0 && newScore >= exp - player.Int(PlayerKeys.Score))
            {
                player.Set(PlayerKeys.Level, level + 1);
                player.Set(PlayerKeys.Score, 0);
                player.Add(PlayerKeys.Diamonds, levels[level + 1].Reward);
            }
            else
            {
                player.Add(PlayerKeys.Score, newScore);
            }
        }

        /// <summary>
        /// Revives of one run cost ReviveCosts in turn, the last one repeating.
        /// </summary>
        void Revive(Message m)
        {
            int[] costs = Settings.ReviveCosts;
            int cost = costs[Math.Min(revives, costs.Length - 1)];
            if (!PayDiamonds(cost))
                return;
            revives++;
            Reply("ResponseReviveSuccess", cost);
        }

        #endregion

        #region Looks

        void SkinChange(Message m)
        {
            int hat = m.GetInt(0);
            if (player.Ints(PlayerKeys.SkinState)[hat] == Skin.StateAvailable)
                player.Set(PlayerKeys.Skin, hat);
            else
                Refuse("Hat " + hat + " is not owned");
        }

        void OutfitChange(Message m)
        {
            int outfit = m.GetInt(0);
            if (player.Outfits[outfit].Unlocked)
                player.Set(PlayerKeys.Outfit, outfit);
            else
                Refuse("Outfit " + outfit + " is locked");
        }

        /// <summary>
        /// (int hat, bool convert): priced in coins when HatPrices has Coins, else in gems.
        /// </summary>
        void HatBuy(Message m)
        {
            int hat = m.GetInt(0);
            HatInfo info = Settings.HatSettings.Hats[hat];
            int[] hats = player.Ints(PlayerKeys.SkinState);
            int coins = 0, gems = info.PriceSettings.Diamonds;
            if (hats[hat] == Skin.StateAvailable)
                Refuse("Hat " + hat + " is owned already");
            else if (player.Int(PlayerKeys.Level) < info.RequiredLevel)
                Refuse("Hat " + hat + " needs level " + info.RequiredLevel);
            else if (info.PriceSettings.Coins > 0 ? PayCoins(info.PriceSettings.Coins, m.GetBoolean(1), out coins, out gems) : PayDiamonds(gems))
            {
                hats[hat] = Skin.StateAvailable;
                player.SetInts(PlayerKeys.SkinState, hats);
                player.Set(PlayerKeys.Skin, hat);
                Reply("ResponseSkinBuySuccess", hat, coins, gems);
            }
        }

        /// <summary>
        /// (int outfit): unlocked for its UnlockPrice in gems and put on.
        /// </summary>
        void OutfitBuy(Message m)
        {
            int outfit = m.GetInt(0);
            OutfitDefinition def = Settings.OutfitSettings.Outfits[outfit];
            OutfitState[] states = player.Outfits;
            if (states[outfit].Unlocked)
                Refuse("Outfit " + outfit + " is unlocked already");
            else if (player.Int(PlayerKeys.Level) < def.RequiredLevel)
                Refuse("Outfit " + outfit + " needs level " + def.RequiredLevel);
            else if (PayDiamonds(def.UnlockPrice))
            {
                states[outfit].Unlocked = true;
                player.Outfits = states;
                player.Set(PlayerKeys.Outfit, outfit);
                Reply("ResponseOutfitBuySuccess", outfit);
            }
        }

        /// <summary>
        /// (int outfit, int ability): unlocked for the ability's UnlockPrice in gems.
        /// </summary>
        void OutfitAbilityUnlock(Message m)
        {
            int outfit = m.GetInt(0), ability = m.GetInt(1);
            OutfitState[] states = player.Outfits;
            if (states[outfit].Abilities[ability].Unlocked)
                Refuse("Ability " + ability + " of outfit " + outfit + " is unlocked already");
            else if (PayDiamonds(Settings.OutfitSettings.Outfits[outfit].Abilities[ability].UnlockPrice))
            {
                states[outfit].Abilities[ability].Unlocked = true;
                player.Outfits = states;
                Reply("ResponseOutfitAbilityUnlockSuccess", outfit, ability);
            }
        }

        /// <summary>
        /// (int outfit, int ability, bool convert): the next level's price in coins.
        /// </summary>
        void OutfitAbilityUpgrade(Message m)
        {
            int outfit = m.GetInt(0), ability = m.GetInt(1);
            OutfitState[] states = player.Outfits;
            AbilityState state = states[outfit].Abilities[ability];
            PriceValue[] levels = Settings.OutfitSettings.Outfits[outfit].Abilities[ability].PriceValues;
            int coins, gems;
            if (!state.Unlocked)
                Refuse("Ability " + ability + " of outfit " + outfit + " is locked");
            else if (state.Level + 1 >= levels.Length)
                Refuse("Ability " + ability + " of outfit " + outfit + " is at its last level");
            else if (PayCoins(levels[state.Level + 1].Price, m.GetBoolean(2), out coins, out gems))
            {
                state.Level++;
                player.Outfits = states;
                Reply("ResponseOutfitAbilityUpgradeSuccess", outfit, ability, coins, gems);
            }
        }

        /// <summary>
        /// (int powerup, bool convert): the next level's price of PowerupSettings in coins.
        /// </summary>
        void PowerupUpgrade(Message m)
        {
            int type = m.GetInt(0);
            int[] levels = player.Ints(PlayerKeys.PowerupState);
            int[] prices = Settings.PowerupSettings.Powerups[type].Prices;
            int coins, gems;
            if (levels[type] + 1 >= prices.Length)
                Refuse("Power-up " + type + " is at its last level");
            else if (PayCoins(prices[levels[type] + 1], m.GetBoolean(1), out coins, out gems))
            {
                levels[type]++;
                player.SetInts(PlayerKeys.PowerupState, levels);
                Reply("ResponseUpgradeSuccess", type, coins, gems);
            }
        }

        #endregion

        #region Boosts

        /// <summary>
        /// (int boost): its free use activates it.
        /// </summary>
        void BoostFree(Message m)
        {
            int boost = m.GetInt(0);
            BoostState[] states = player.Boosts;
            if (!states[boost].FreeAvailable)
                Refuse("Boost " + boost + " has no free use");
            else
            {
                states[boost].Activated = true;
                states[boost].FreeAvailable = false;
                player.Boosts = states;
                Reply("ResponseFreeBoostActivated", boost);
            }
        }

        /// <summary>
        /// (int boost): bought for its Price in gems; boosts priced 0 are had by watching an ad.
        /// </summary>
        void BoostBuy(Message m)
        {
            int boost = m.GetInt(0);
            int price = Settings.BoostSettings.Boosts[boost].Price;
            BoostState[] states = player.Boosts;
            if (price == 0)
                Refuse("Boost " + boost + " is had by watching an ad");
            else if (PayDiamonds(price))
            {
                states[boost].Activated = true;
                player.Boosts = states;
                Reply("ResponseBoostBuySuccess", boost);
            }
        }

        /// <summary>
        /// (int boost): after the game showed its ad; only boosts priced 0.
        /// </summary>
        void BoostAd(Message m)
        {
            int boost = m.GetInt(0);
            BoostState[] states = player.Boosts;
            if (Settings.BoostSettings.Boosts[boost].Price != 0)
                Refuse("Boost " + boost + " is bought with gems");
            else
            {
                states[boost].Activated = true;
                player.Boosts = states;
                Reply("ResponseBoostAdSuccess", boost);
            }
        }

        #endregion

        #region Missions

        /// <summary>
        /// A mission counts while active; a new one (not yet seen) counts from 0. At its
        /// MissionSettings Need it is completed, as the game completes counted missions only on
        /// the server's word.
        /// </summary>
        void MissionInc(Message m)
        {
            int mission = m.GetInt(0);
            int[] states = player.Ints(PlayerKeys.MissionState);
            if (states[mission] == Mission.StateNew)
                states[mission] = 0;
            if (states[mission] >= 0)
                states[mission]++;
            if (states[mission] >= Settings.MissionSettings.Missions[mission].Need)
                Complete(mission, states);
            else
                player.SetInts(PlayerKeys.MissionState, states);
        }

        /// <summary>
        /// An open mission is completed.
        /// </summary>
        void MissionActivate(Message m)
        {
            int mission = m.GetInt(0);
            int[] states = player.Ints(PlayerKeys.MissionState);
            if (states[mission] < 0 && states[mission] != Mission.StateNew)
            {
                Refuse("Mission " + mission + " is not open");
                return;
            }
            Complete(mission, states);
        }

        /// <summary>
        /// Marks the mission completed, pays its MissionSettings reward in coins and answers
        /// ResponseMissionActivateSuccess(int mission).
        /// </summary>
        void Complete(int mission, int[] states)
        {
            states[mission] = Mission.StateCompleted;
            player.SetInts(PlayerKeys.MissionState, states);
            player.Add(PlayerKeys.Coins, Settings.MissionSettings.Missions[mission].Reward);
            Reply("ResponseMissionActivateSuccess", mission);
        }

        /// <summary>
        /// Locked missions are opened in order until three are open, as the game's unlockAndSave.
        /// </summary>
        void MissionUnlock(Message m)
        {
            int[] states = player.Ints(PlayerKeys.MissionState);
            int open = 0;
            for (int i = 0; i < states.Length && open < 3; i++)
            {
                if (states[i] == Mission.StateLocked)
                    states[i] = Mission.StateNew;
                if (states[i] != Mission.StateCompleted)
                    open++;
            }
            player.SetInts(PlayerKeys.MissionState, states);
        }

        /// <summary>
        /// For ResetCost gems every mission locks again and the first three open.
        /// </summary>
        void ResetMissions(Message m)
        {
            if (!PayDiamonds(Settings.MissionSettings.ResetCost))
                return;
            int[] states = Enumerable.Repeat(Mission.StateLocked, player.Ints(PlayerKeys.MissionState).Length).ToArray();
            states[0] = states[1] = states[2] = 0;
            player.SetInts(PlayerKeys.MissionState, states);
            Reply("ResponseResetMissionsSuccess");
        }

        #endregion

        #region Energy and supply boxes

        /// <summary>
        /// One unit comes back every RestoreTime seconds up to Total; EnergyTime is when the unit
        /// being restored started. No Energy key means full.
        /// </summary>
        int RestoreEnergy()
        {
            EnergySettings energy = Settings.EnergySettings;
            int units = player.Obj[PlayerKeys.Energy] == null ? energy.Total : player.Int(PlayerKeys.Energy);
            DateTime since = player.Date(PlayerKeys.EnergyTime, DateTime.UtcNow);
            int restored = Math.Min(energy.Total - units, (int)((DateTime.UtcNow - since).TotalSeconds / energy.RestoreTime));
            player.Set(PlayerKeys.Energy, units + restored);
            player.SetDate(PlayerKeys.EnergyTime, since.AddSeconds(restored * energy.RestoreTime));
            return units + restored;
        }

        /// <summary>
        /// ResponseEnergySystem(int energy, float seconds to the next unit, -1 when full).
        /// </summary>
        void ReplyEnergy()
        {
            int units = RestoreEnergy();
            double next = player.Date(PlayerKeys.EnergyTime, DateTime.UtcNow).AddSeconds(Settings.EnergySettings.RestoreTime).Subtract(DateTime.UtcNow).TotalSeconds;
            Reply("ResponseEnergySystem", units, units >= Settings.EnergySettings.Total ? -1f : (float)next);
        }

        /// <summary>
        /// Fills the energy for RestorePrice gems.
        /// </summary>
        void EnergyRestore(Message m)
        {
            if (!PayDiamonds(Settings.EnergySettings.RestorePrice))
                return;
            player.Set(PlayerKeys.Energy, Settings.EnergySettings.Total);
            ReplyEnergy();
        }

        /// <summary>
        /// All BoxesInRow come back RestoreTime seconds after the last was opened.
        /// </summary>
        int RestoreSupplyBoxes()
        {
            var boxes = Settings.SupplyBoxSettings;
            int left = player.Obj[PlayerKeys.SupplyBoxes] == null ? boxes.BoxesInRow : player.Int(PlayerKeys.SupplyBoxes);
            if (left == 0 && DateTime.UtcNow >= player.Date(PlayerKeys.SupplyBoxTime, DateTime.UtcNow).AddSeconds(boxes.RestoreTime))
                left = boxes.BoxesInRow;
            player.Set(PlayerKeys.SupplyBoxes, left);
            return left;
        }

        /// <summary>
        /// ResponseSupplyBoxSystem(int boxes, float seconds until they come back, -1 while any is left).
        /// </summary>
        void ReplySupplyBoxes()
        {
            int left = RestoreSupplyBoxes();
            double next = player.Date(PlayerKeys.SupplyBoxTime, DateTime.UtcNow).AddSeconds(Settings.SupplyBoxSettings.RestoreTime).Subtract(DateTime.UtcNow).TotalSeconds;
            Reply("ResponseSupplyBoxSystem", left, left > 0 ? -1f : (float)next);
        }

        /// <summary>
        /// Draws a box by weight and a prize from it (SupplyBoxSettings), and gives it: gems,
        /// coins, or a free use of the boost the prize names. Answered
        /// ResponseSupplyBoxOpened(int box, string prize) and the new box count.
        /// </summary>
        void SupplyBoxOpen(Message m)
        {
            var settings = Settings.SupplyBoxSettings;
            if (player.Int(PlayerKeys.Level) < settings.UserLevel)
            {
                Refuse("Supply boxes open at level " + settings.UserLevel);
                return;
            }
            int left = RestoreSupplyBoxes();
            if (left == 0)
            {
                Refuse("No supply box left");
                return;
            }
            int box = settings.GetRandomBoxIndex(server.Random);
            BoostState[] boosts = player.Boosts;
            string prize = settings.Boxes[box].GetRandomPrize(boosts, server.Random);
            int amount = settings.Boxes[box].GetPrize(prize);
            if (prize == ServersideGameCode.SupplyBox.Prize.Gems)
                player.Add(PlayerKeys.Diamonds, amount);
            else if (prize == ServersideGameCode.SupplyBox.Prize.Boost)
            {
                boosts[amount].FreeAvailable = true;
                player.Boosts = boosts;
            }
            else
                player.Add(PlayerKeys.Coins, amount);
            player.Set(PlayerKeys.SupplyBoxes, left - 1);
            if (left == 1)
                player.SetDate(PlayerKeys.SupplyBoxTime, DateTime.UtcNow);
            Reply("ResponseSupplyBoxOpened", box, prize);
            ReplySupplyBoxes();
        }

        #endregion

        /// <summary>
        /// State values of the game's hat and mission arrays (Skin.cs, Mission.cs).
        /// </summary>
        static class Skin
        {
            public const int StateAvailable = -1;
        }

        static class Mission
        {
            public const int StateCompleted = -1;
            public const int StateLocked = -2;
            public const int StateNew = -4;
        }

        static class User
        {
            public const string LatestWinNone = "none";
        }
    }
}
