using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PlayerIOClient;
using Caves.ApplicationManager;
using Caves.Boost;
using Caves.Data;
using Caves.LevelUp;
using Caves.Outfit;
using Caves.src;
using Caves.System;
using Caves.System.Time;
using ServersideGameCode.Boosts;
using ServersideGameCode.LevelUp;
using ServersideGameCode.Outfits;
using ServersideGameCode.Skin;

/// <summary>
/// Fills the game's models after sign-in: readPlayerData takes the player object into User and the
/// model states, loadData loads the settings, then the current board, the ghosts' replays, the
/// previous board and the hall of fame, one after the other, and ends with onGameDataLoaded.
/// </summary>
public class Load
{
    public const string TABLE_SETTINGS = "Settings";
    public const string KEY_GAME_SETTINGS = "GameSettings";
    public const string KEY_TOURNAMENT_SETTINGS = "TournamentSettings";

    /// <summary>
    /// Holds one object per finished tournament and table, keyed "T_{tournament}_{table}", whose
    /// "List" is that table's final board.
    /// </summary>
    public const string TABLE_PREVIOUS_LEADERBOARDS = "PreviousLeaderboards";

    public const string TABLE_HALL_OF_FAME = "HallOfFame";
    public const string INDEX_HALL_OF_FAME = "Cups";

    private static Load _instance;

    /// <summary>
    /// Created on first use; a reload sets it to null so the next session starts fresh.
    /// </summary>
    public static Load I
    {
        get { return _instance ?? (_instance = new Load()); }
        set { _instance = value; }
    }

    /// <summary>
    /// Raised once everything is loaded, after the FSM has been told.
    /// </summary>
    public event Action onGameDataLoaded;

    public static PlayerLeaderboardData convertDbToLeaderboardData(DatabaseObject dbo)
    {
        return new LeaderboardDataConverter().ConvertOneObject(dbo);
    }

    /// <summary>
    /// Reads Registry.playerObject. The hat, mission and power-up states are int arrays stored as
    /// bytes, the outfit and boost states in their serializers' formats.
    /// </summary>
    public void readPlayerData()
    {
        DatabaseObject obj = Registry.I.playerObject;

        User.I.name = obj.GetString("UserName");
        User.I.setCoins(obj.GetInt("UserCoins"));
        User.I.setDiamonds(obj.GetInt("UserDiamonds"));
        User.I.Level = obj.GetInt("UserLevel");
        User.I.Score = obj.GetInt("UserScore");
        User.I.skin = obj.GetInt("UserSkin");
        User.I.Outfit = obj.GetInt("UserOutfit");
        User.I.cupsGold2 = obj.GetInt("UserCupsGold2");
        User.I.cupsSilver2 = obj.GetInt("UserCupsSilver2");
        User.I.cupsBronze2 = obj.GetInt("UserCupsBronze2");
        User.I.latestWin = obj.GetString("LatestWin");
        User.I.caveCurrent = obj.GetInt("CaveCurrent");
        User.I.cavePrevious = obj.GetInt("CavePrevious");
        User.I.TableCurrent = obj.GetString("TableCurrent");
        User.I.TablePrevious = obj.GetString("TablePrevious");
        User.I.Pro = obj.GetBool("Pro");

        Skin.I.state = ServersideGameCode.Util.GetIntArrayFromByteArray(obj.GetBytes("SkinState"));
        Mission.I.state = ServersideGameCode.Util.GetIntArrayFromByteArray(obj.GetBytes("MissionState"));
        Powerup.I.state = ServersideGameCode.Util.GetIntArrayFromByteArray(obj.GetBytes("PowerupState"));
        Outfits.I.State = OutfitStateSerializer.Deserialize(obj.GetBytes("OutfitState"));
        Boosts.I.State = BoostStateSerializer.Deserialize(obj.GetBytes("BoostState"));

        ServerTime.I.loginDate = obj.GetDateTime("LoginDate");

        // The server tells the energy and supply box counts by message, when asked and after each
        // change; the handlers stay for the life of the connection.
        Registry.I.connection.addMessageHandler("ResponseEnergySystem", User.I.EnergySystem.ResponseEnergySystem);
        Registry.I.connection.addMessageHandler("ResponseSupplyBoxSystem", User.I.SupplyBoxSystem.ResponseSupplyBoxSystem);
        Registry.I.connection.Send("RequestEnergySystem");
        Registry.I.connection.Send("RequestSupplyBoxSystem");
    }

    /// <summary>
    /// Any load error goes to StandardMessagesHandler.HandleError and stops the chain.
    /// </summary>
    public void loadData()
    {
        Registry.I.client.BigDB.LoadKeys(TABLE_SETTINGS, new[] { KEY_GAME_SETTINGS, KEY_TOURNAMENT_SETTINGS },
            delegate(DatabaseObject[] settings)
            {
                readSettings(settings[0], settings[1]);
                loadLeaderboards();
            }, StandardMessagesHandler.HandleError);
    }

    /// <summary>
    /// The settings objects are parsed by GameSettings and TournamentSettings; Registry and the old
    /// model singletons get their values from them.
    /// </summary>
    private void readSettings(DatabaseObject gameSettingsObject, DatabaseObject tournamentSettingsObject)
    {
        AM.I.InitGameSettings(gameSettingsObject);
        AM.I.InitTournamentSettings(tournamentSettingsObject);
        var gameSettings = AM.I.GameSettings;
        var tournamentSettings = AM.I.TournamentSettings;

        Registry.I.settingsServerVersion = gameSettingsObject.GetInt("ServerVersion");
        Registry.I.settingsTournamentId = tournamentSettings.TournamentId;
        Registry.I.settingsMaxLoadLeaderboards = gameSettings.MaxLoadLeaderboards;
        Registry.I.settingsMaxLoadBots = gameSettings.MaxLoadBots;
        Registry.I.settingsMapSeedCurrent = tournamentSettings.MapSeedCurrent;
        Registry.I.settingsMaintenance = tournamentSettings.Maintenance;
        Registry.I.settingsCoinsPerDiamond = gameSettings.CoinsPerDiamond;

        Registry.I.missionRewards = gameSettings.MissionSettings.Missions.ToDictionary(m => m.Key, m => m.Reward);
        Registry.I.powerupPrices = gameSettings.PowerupSettings.Powerups.ToDictionary(p => p.Key, p => p.Prices);
        Registry.I.inAppRewards = gameSettings.InAppRewards;
        Registry.I.reviveCosts = gameSettings.ReviveCosts;
        Registry.I.scoreSettingsObject = gameSettingsObject.GetObject("ScoreSettings");

        Skin.I.Definition = SkinDefinition.ConvertDbToDefinitions(gameSettingsObject.GetObject("HatPrices"));
        Outfits.I.Definition = OutfitDefinition.ConvertDbToDefinitions(gameSettingsObject.GetArray("OutfitSettings"));
        Boosts.I.Definition = BoostDefinition.ConvertDbToDefinitions(gameSettingsObject.GetArray("BoostsSettings"));
        LevelUps.I.Definition = LevelUpDefinition.ConvertDbToDefinitions(gameSettingsObject.GetObject("LevelUpSettings"));
        ServersideGameCode.Cups.CupMath.I = gameSettings.CupMath;
        Caves.Logic.HealthSettings.I = new Caves.Logic.HealthSettings(gameSettingsObject.GetObject("HealthSettings"));

        ServerTime.I.EndDate = tournamentSettings.CurrentTournamentEndDateFormatServer;

        // A second sign-in in the same session (after registering) must not add the pause
        // handlers again.
        if (!AM.I.AllDataLoaded)
        {
            AM.I.NotifyAllDataLoaded();
        }
    }

    private void loadLeaderboards()
    {
        AM.I.LeaderboardManager.UpdateLeaderboards(delegate
        {
            Registry.I.allLeaderbards = AM.I.LeaderboardManager.ServerLeaderboards.ToList();
            Registry.I.playerScoreCurrent = -1;
            foreach (PlayerLeaderboardData data in Registry.I.allLeaderbards)
            {
                // The user's best score of this tournament is the one on the server.
                if (data.name == User.I.name)
                {
                    Registry.I.playerScoreCurrent = data.score;
                }
            }
            loadReplays();
        });
    }

    /// <summary>
    /// Ghosts are the replays of the board's players, kept in board order.
    /// </summary>
    private void loadReplays()
    {
        AM.I.ReplayManager.UpdateReplays(Registry.I.allLeaderbards, delegate
        {
            List<PlayerReplayData> replays = new List<PlayerReplayData>();
            foreach (PlayerLeaderboardData player in Registry.I.allLeaderbards)
            {
                ReplayData replay = AM.I.ReplayManager.Replays.FirstOrDefault(r => r.Guid == player.replayGuid);
                if (player.replayGuid == null || replay == null)
                {
                    continue;
                }
                replays.Add(new PlayerReplayData
                {
                    x = replay.X,
                    y = replay.Y,
                    skin = player.skin,
                    name = player.name,
                    replay = ServersideGameCode.Util.GetStringFromByteArray(replay.Replay),
                    boosts = replay.Boosts
                });
            }
            Registry.I.allReplays = replays;
            loadPreviousLeaderboards();
        });
    }

    private void loadPreviousLeaderboards()
    {
        new PreviousLeaderboardCachedRequest<PlayerLeaderboardData>(TABLE_PREVIOUS_LEADERBOARDS, User.I.TablePrevious,
            Registry.I.settingsMaxLoadLeaderboards, new PreviousLeaderboardDataConverter(),
            delegate(PlayerLeaderboardData[] list)
            {
                Registry.I.prevLeaderbards = list.ToList();
                loadHallOfFame();
            }, StandardMessagesHandler.HandleError).StartRequest();
    }

    private void loadHallOfFame()
    {
        new CachedRequest<HallOfFameData>(TABLE_HALL_OF_FAME, INDEX_HALL_OF_FAME, Registry.I.settingsMaxLoadLeaderboards,
            new HallOfFameDataConverter().ConvertOneObject,
            delegate(HallOfFameData[] list)
            {
                Registry.I.hallOfFame2 = list.ToList();
                finish();
            }, StandardMessagesHandler.HandleError).StartRequest();
    }

    private void finish()
    {
        Debug.Log("PLAYER IO: game data loaded");
        StandardMessagesHandler.onGameDataLoaded();
        if (onGameDataLoaded != null)
        {
            onGameDataLoaded();
        }
    }
}
