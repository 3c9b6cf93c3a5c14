/*
 * Holds the last leaderboard loaded from PlayerIO BigDB and the player's best local score for the
 * current tournament, persisted as JSON in PlayerPrefs. The local record is usable only after
 * InitWithDataReady, which needs TournamentSettings. The server list is filled by
 * UpdateLeaderboards and replaced whole on each load. Queries match the current player to rows by
 * name, and Leaderboards swaps the player's row for their live profile while keeping the server's
 * score and replay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PlayerIOClient;
using Caves.Data;
using ServersideGameCode;
using UnityEngine;
using Caves.System;
using Caves.Utils;
using Caves.src;

namespace Caves.ApplicationManager.Leaderboards
{
    public class LeaderboardManager : IManager
    {
        private const string LocalStorageKey = "LocalStorageKey";

        /// <summary>
        /// Empty until the first successful UpdateLeaderboards; GetTheoreticalPosition treats it as
        /// ordered highest score first.
        /// </summary>
        private List<PlayerLeaderboardData> _leaderboards = new List<PlayerLeaderboardData>();
        
        private LocalResultStorage _localResultStorage;

        public LeaderboardManager()
        {
        }

        public void Init()
        {
        }

        public void InitWithDataReady()
        {
            //load score
            try
            {
                // With no saved key the null default comes back and nothing is parsed.
                string jsonLocalResultStorage = PlayerPrefs.GetString(LocalStorageKey, null);
                
                if (jsonLocalResultStorage != null)
                {
                    _localResultStorage = JsonConvert.DeserializeObject<LocalResultStorage>(jsonLocalResultStorage);
                }
            }
            catch (Exception exception)
            {
                // A corrupt saved value is only logged; the storage stays null and is replaced
                // with a fresh one below.
                Debug.LogException(exception);
            }

            // A record from another tournament is discarded, so the best score restarts each
            // tournament; a fresh storage holds tournament -1 and score 0.
            if (_localResultStorage == null || _localResultStorage.TournamentId != AM.I.TournamentSettings.TournamentId)
            {
                _localResultStorage = new LocalResultStorage();
            }
        }

        public void Uninit()
        {
        }

        public void TryToUpdateLocalRecord(int score)
        {
            // Only a strictly higher score is kept: with 1200 saved, 1200 changes nothing and 1300
            // replaces it.
            if (_localResultStorage.LocalScore < score)
            {
                _localResultStorage = new LocalResultStorage(AM.I.TournamentSettings.TournamentId, score);

                try
                {
                    string jsonLocalResultStorage = JsonConvert.SerializeObject(_localResultStorage);
                    PlayerPrefs.SetString(LocalStorageKey, jsonLocalResultStorage);
                    PlayerPrefs.Save();
                }
                catch (Exception exception)
                {
                    // If saving fails, the new record still stands in memory for this session.
                    Debug.LogWarning(exception);
                }
            }
        }

        #region Public Functions

        public IEnumerable<PlayerLeaderboardData> Leaderboards
        {
            get
            {
                foreach (var ldb in _leaderboards)
                {
                    // Rows are matched by name, so any row carrying the player's name is rewritten
                    // this way.
                    if (ldb.name == User.I.name)
                    {
                        yield return new PlayerLeaderboardData {
                            name = User.I.name,
                            level = User.I.Level,
                            skin = User.I.skin,
                            replayGuid = ldb.replayGuid,
                            score = ldb.score
                        };
                    }
                    else
                    {
                        yield return ldb;    
                    }
                }
            }
        }
        
        public IEnumerable<PlayerLeaderboardData> ServerLeaderboards
        {
            get { return _leaderboards; }
        }

        public PlayerLeaderboardData LocalRecord
        {
            get
            {
                var playerLeaderboardData = new PlayerLeaderboardData();
                playerLeaderboardData.name = User.I.name;
                playerLeaderboardData.level = User.I.Level;
                playerLeaderboardData.score = _localResultStorage.LocalScore;
                playerLeaderboardData.skin = User.I.skin;

                return playerLeaderboardData;
            }
        }

        public int LeaderboardCount
        {
            get { return _leaderboards.Count; }
        }

        public int PlayerPosition
        {
            // Adds 1 to turn the zero-based index into a rank, so first place is 1.
            get { return Leaderboards.FindIndex(l => l.name == User.I.name) + 1; }
        }

        public int PlayerScore
        {
            get
            {
                // First throws when the player's name is absent; InLeaderboards tells whether the
                // call is possible.
                return Leaderboards.First(l => l.name == User.I.name).score;
            } 
        }
       
        public bool InLeaderboards
        {
            get { return _leaderboards.Any(l => l.name == User.I.name); }
        }

        public bool HasLocalRecord
        {
            get { return _localResultStorage.LocalScore > 0; }
        }

        public void UpdateLeaderboards(Action onFinishedCallback)
        {
            PlayerIOClient.Client client = Registry.I.client;

            // Loads at most MaxLoadLeaderboards rows from the table chosen by the user's current
            // table, through the Score index; on error only StandardMessagesHandler.HandleError
            // runs and onFinishedCallback is not called.
            client.BigDB.LoadRange(LeaderboardUtils.GetLeaderboardTable(User.I.TableCurrent), "Score", null, null, null,
                AM.I.GameSettings.MaxLoadLeaderboards, delegate(DatabaseObject[] list)
            {
                HandleLeaderboardsCurrent(list);
                onFinishedCallback();
            }, StandardMessagesHandler.HandleError);
        }

        private void HandleLeaderboardsCurrent(IList<DatabaseObject> list)
        {
            // A new list replaces the old one, so a list obtained earlier through
            // ServerLeaderboards keeps the old rows.
            _leaderboards = new List<PlayerLeaderboardData>();
            LeaderboardDataConverter leaderboardDataConverter = new LeaderboardDataConverter();
            for (int index = 0; index < list.Count; ++index)
            {
                DatabaseObject dbo = list[index];
                PlayerLeaderboardData pld = leaderboardDataConverter.ConvertOneObject(dbo);
                _leaderboards.Add(pld);
            }

            Debug.Log("PLAYER IO: LeaderboardsCurrent were successfuly loaded. Total players: " + _leaderboards.Count);
        }

        public int GetTheoreticalPosition(int totalScore)
        {
            // Returns the index of the first entry with a strictly lower score, so ties rank after
            // existing entries: with scores 500, 300, 300, 100, a total of 300 gives 3, 600 gives
            // 0 and 50 gives 4.
            for (int i = 0; i < _leaderboards.Count; ++i)
            {
                PlayerLeaderboardData entry = _leaderboards[i];

                if (totalScore > entry.score)
                    return i;
            }

            return _leaderboards.Count;
        }

        public PlayerLeaderboardData GetPlayerByReplayGuid(string botObjectGuid)
        {
            // Returns null when no row has that replay guid.
            return _leaderboards.FirstOrDefault(ldb => ldb.replayGuid == botObjectGuid);
        }

        #endregion
    }

    /// <summary>
    /// Best local score tagged with the tournament it was made in; LeaderboardManager stores it in
    /// PlayerPrefs as JSON.
    /// </summary>
    public class LocalResultStorage
    {
        public LocalResultStorage()
        {
            TournamentId = -1;
            LocalScore = 0;
        }

        public LocalResultStorage(int tournamentId, int localScore)
        {
            TournamentId = tournamentId;
            LocalScore = localScore;
        }

        /// <summary>
        /// JsonProperty lets Json.NET fill these private setters when reading the saved JSON.
        /// </summary>
        [JsonProperty]
        public int TournamentId { get; private set; }

        [JsonProperty]
        public int LocalScore { get; private set; }
    }
}
