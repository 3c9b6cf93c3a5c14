/*
 * Holds one shared, lazily created Registry that many parts of the game read and write: server
 * connection objects, server settings, reward and price tables, per-run counters and flags,
 * leaderboard and replay lists, and a RequestRecord of run events. Player reads
 * scoreSettingsObject, the x borders and isShowingReplay, and writes requestRecord. PowerupInfo
 * reads powerupPrices.
 */
using UnityEngine;
using System.Collections.Generic;
using Caves.Data;
using PlayerIOClient;
using ServersideGameCode;

namespace Caves {
	using Boost;
	using Outfit;
	using LevelUp;
	using UI;
    using NodeCanvas.Framework;

	namespace src {
		public class Registry {

            public const string version = "1.0";

            public const float gameWidth = 340;
            public const float gameHeight = 180;

            private static Registry _instance;

            public static Registry I
            {
                get { return _instance ?? (_instance = new Registry()); }
                set { _instance = value; }
            }

            public Client client;
			public DatabaseObject playerObject;
            public Connection connection;
            public DatabaseObject scoreSettingsObject;

            /// <summary>
            /// Режим сценария первой игры для обучения
            /// </summary>
            public bool isTutorial = false;
            
			public bool isProcessing = false;

            #region Рекламные по настройкам
            public int adReward;
            #endregion


            #region Rewards
            public Dictionary<string, int> missionRewards = new Dictionary<string, int>();

            /// <summary>
            /// Keyed by PowerupInfo.desc, such as "UPGRADE_MAGNET". Each array is indexed by
            /// upgrade level. A missing key makes PowerupInfo.price throw KeyNotFoundException.
            /// </summary>
            public Dictionary<string, int[]> powerupPrices = new Dictionary<string, int[]>();
            public Dictionary<string, int> inAppRewards = new Dictionary<string, int>();

            public int[] reviveCosts = { };
            #endregion


            #region Параметры игрового сервера
            public int settingsServerVersion;
            public int settingsTournamentId;
            public int settingsMaxLoadLeaderboards;
            public int settingsMaxLoadBots;
            public int settingsMapSeedCurrent;
            public bool settingsMaintenance;
            public int settingsRewardRegister;
            public int settingsFPSAllowed;
            public int settingsCaveCapacity;
            public int settingsCavesTotal;
            public int settingsCoinsPerDiamond;
            public int settingsStartTournamentEndNotificationAtHour;
            #endregion


            public int counterDoubleJump;

            /// <summary>
            /// Player.update keeps a living player's x between xBorderLeft + 15 and xBorderRight -
            /// 5.
            /// </summary>
            public int xBorderLeft;
            public int xBorderRight;

            public Player player;
			public FlxReplay record;

            public int playerScoreCurrent = -1;

			public bool isGameover;
			/// <summary>
			/// Player checks this flag when it is built, dies or revives, to choose bot
			/// transparency and name-label alpha.
			/// </summary>
			public bool isShowingReplay;

			public int accountedScore;
            public int accountedCoins;

            public int missionJumps;
            public bool missionAvoidedGoingBack;
            public int missionFlowers;

            public List<PlayerReplayData> allReplays = new List<PlayerReplayData>();
            public List<PlayerLeaderboardData> allLeaderbards = new List<PlayerLeaderboardData>();
            public List<PlayerLeaderboardData> prevLeaderbards = new List<PlayerLeaderboardData>();
            public List<HallOfFameData> hallOfFame2 = new List<HallOfFameData>();

            /// <summary>
            /// One shared record. Player sets its power-up, death and revive fields, but only for
            /// the local player type.
            /// </summary>
            public RequestRecord requestRecord = new RequestRecord();
		}
	}
}
