// Stand-in for the game server's tournament: board rows and replays of accepted runs, and the end of a tournament (cups, prizes, leagues).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using ServersideGameCode;
using ServersideGameCode.Cups;
using ServersideGameCode.Settings;

namespace Backend
{
    /// <summary>
    /// A tournament's boards are the tables "Table" + suffix (LeaderboardUtils) of LeagueSettings,
    /// one row a player keyed by user id, mirrored into the older tables
    /// LeaderboardCurrent/Previous + league letter that the game's Leaderboard.cs still reads.
    /// </summary>
    internal sealed class Boards
    {
        public const string Settings = "Settings";
        public const string TournamentKey = "TournamentSettings";
        public const string Replays = "Replays";
        public const string PreviousLeaderboards = "PreviousLeaderboards";
        public const string HallOfFame = "HallOfFame";

        static readonly string[] LeagueLetters = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N",
                                                   "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

        readonly Server server;

        public Boards(Server server)
        {
            this.server = server;
        }

        JObject Tournament
        {
            get { return server.Db.Get(Settings, TournamentKey); }
        }

        /// <summary>
        /// The frame lines of a replay as FlxReplay saves it, one line a frame.
        /// </summary>
        public static IEnumerable<string> Frames(string replay)
        {
            return replay.Split('\n').Where(line => line.Trim().Length > 0);
        }

        /// <summary>
        /// Keeps the run when it is the player's best of this tournament: the replay under a new
        /// key in Replays and the row (Score, UserName, UserSkin, UserLevel, ReplayGuid) on the
        /// player's board.
        /// </summary>
        public void Record(string userId, PlayerObject player, int score, int skin, int x, int y, byte[] replay, byte[] boosts, int doubleJumps)
        {
            string table = LeaderboardUtils.GetLeaderboardTable(player.Obj.Value<string>(PlayerKeys.TableCurrent));
            JObject best = server.Db.Get(table, userId);
            if (best != null && best.Value<int>("Score") >= score)
                return;
            string guid = Guid.NewGuid().ToString("N");
            server.Db.Put(Replays, guid, new JObject
            {
                ["ReplayStartX"] = x, ["ReplayStartY"] = y, ["ReplayData"] = DbJson.Bytes(replay),
                ["Boosts"] = DbJson.Bytes(boosts), ["DoubleJumps"] = doubleJumps
            });
            var row = new JObject
            {
                ["Score"] = score, ["UserName"] = player.Obj[PlayerKeys.UserName], ["UserSkin"] = skin,
                ["UserLevel"] = player.Int(PlayerKeys.Level), ["ReplayGuid"] = guid
            };
            server.Db.Put(table, userId, row);
            server.Db.Put(OldTable(Tournament.Value<int>("TournamentId"), player.Int(PlayerKeys.CaveCurrent)), userId, (JObject)row.DeepClone());
        }

        static string OldTable(int tournamentId, int cave)
        {
            return LeaderboardManager.GetCurrentLeaderboard(tournamentId) + LeagueLetters[cave - 1];
        }

        /// <summary>
        /// At start-up a seed tournament whose end has passed runs on from now.
        /// </summary>
        public void StartSeedTournament()
        {
            if (server.Tournament.CurrentTournamentEndDateFormatServer <= DateTime.UtcNow)
                SetDates(Tournament);
        }

        void SetDates(JObject tournament)
        {
            tournament["CurrentTournamentStartDateFormatServer"] = DbJson.Date(DateTime.UtcNow);
            tournament["CurrentTournamentEndDateFormatServer"] = DbJson.Date(DateTime.UtcNow.AddMinutes(tournament.Value<int>("NextTournamentDurationMinutes")));
        }

        public void EndTournamentIfDue()
        {
            lock (server.Db)
            {
                if (server.Tournament.CurrentTournamentEndDateFormatServer <= DateTime.UtcNow)
                    EndTournament();
            }
        }

        /// <summary>
        /// Each board becomes the previous board "T_{tournament}_{suffix}" (its "List" best
        /// first); every player's current league and table become the previous ones; each player
        /// on a board gets the cup of the place (CupMath), its prize of the league, the cup count
        /// and LatestWin, and gold with enough players moves up a league into its first table. The
        /// boards empty and the next tournament starts on a new map.
        /// </summary>
        public void EndTournament()
        {
            GameSettings settings = server.GameSettings;
            JObject tournament = Tournament;
            int id = tournament.Value<int>("TournamentId");
            foreach (string key in server.Db.Keys(Db.PlayerObjects))
            {
                var player = new PlayerObject(server.Db.Get(Db.PlayerObjects, key));
                player.Set(PlayerKeys.CavePrevious, player.Int(PlayerKeys.CaveCurrent));
                player.Set(PlayerKeys.TablePrevious, player.Obj[PlayerKeys.TableCurrent]);
                player.Set(PlayerKeys.LatestWin, "none");
            }
            foreach (string suffix in settings.LeagueSettings.GetAllTables())
            {
                string table = LeaderboardUtils.GetLeaderboardTable(suffix);
                var rows = server.Db.Keys(table).Select(k => new { Key = k, Row = server.Db.Get(table, k) })
                                 .OrderByDescending(r => r.Row.Value<int>("Score")).ToList();
                server.Db.Put(PreviousLeaderboards, LeaderboardUtils.GetPreviousLeaderboardObjectId(id, suffix),
                              new JObject { ["List"] = new JArray(rows.Select(r => r.Row.DeepClone())) });
                for (int place = 0; place < rows.Count; place++)
                {
                    JObject obj = server.Db.Get(Db.PlayerObjects, rows[place].Key);
                    if (obj != null)
                        Award(new PlayerObject(obj), rows[place].Key, settings.CupMath.GetPlace(place, rows.Count), rows.Count, settings);
                }
                server.Db.Clear(table);
            }
            for (int cave = 1; cave <= settings.LeagueSettings.Leagues.Count; cave++)
                server.Db.Clear(OldTable(id + 1, cave));
            tournament["TournamentId"] = id + 1;
            tournament["MapSeedCurrent"] = server.Random.Next();
            SetDates(tournament);
            server.Log("tournament " + id + " ended; " + (id + 1) + " started");
        }

        void Award(PlayerObject player, string userId, Cup cup, int players, GameSettings settings)
        {
            int cave = player.Int(PlayerKeys.CaveCurrent);
            PrizeValue prize = settings.CupMath.GetLeagueInfo(cave - 1).Prizes[settings.CupMath.CupToReward(cup)];
            player.Add(PlayerKeys.Diamonds, prize.Diamonds);
            player.Add(PlayerKeys.Coins, prize.Coins);
            string[] cupKeys = { PlayerKeys.CupsGold, PlayerKeys.CupsSilver, PlayerKeys.CupsBronze };
            string[] wins = { "gold", "silver", "bronze" };
            if (cup != Cup.Rest)
            {
                player.Add(cupKeys[settings.CupMath.CupToReward(cup)], 1);
                player.Set(PlayerKeys.LatestWin, wins[settings.CupMath.CupToReward(cup)]);
            }
            if (cup == Cup.Gold && (settings.CupMath.NeedPlayersToPromote(players) == 0 || settings.DebugAlwaysPromote))
            {
                cave = settings.LeagueSettings.NextCave(cave);
                player.Set(PlayerKeys.CaveCurrent, cave);
                player.Set(PlayerKeys.TableCurrent, settings.LeagueSettings.Leagues[cave - 1].Tables[0]);
            }
            int gold = player.Int(PlayerKeys.CupsGold), silver = player.Int(PlayerKeys.CupsSilver), bronze = player.Int(PlayerKeys.CupsBronze);
            server.Db.Put(HallOfFame, userId, new JObject
            {
                ["UserName"] = player.Obj[PlayerKeys.UserName], ["UserLevel"] = player.Int(PlayerKeys.Level), ["CaveCurrent"] = cave,
                ["UserSkin"] = player.Int(PlayerKeys.Skin), ["UserCupsGold2"] = gold, ["UserCupsSilver2"] = silver,
                ["UserCupsBronze2"] = bronze, ["CupsScore"] = gold * 9 + silver * 3 + bronze
            });
        }
    }
}
