/*
 * Keeps a disk cache of replay data for leaderboard players, stored as JSON in the persistent data
 * folder and tied to one tournament id. Init loads that cache, or falls back to an empty storage
 * if the file is missing or unreadable. UpdateReplays sorts each player's replay guid into already
 * cached or to be fetched, then starts a ReplayRequest only for the missing ones.
 * HandleReplaysLoaded then replaces the cache with the union of both, saves it and calls the
 * caller's callback. _request marks a fetch in flight, and Init must run before UpdateReplays or
 * Replays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Caves.Data;
using Newtonsoft.Json;
using UnityEngine;

namespace Caves.ApplicationManager.Replays
{
    public class ReplayManager : IManager
    {
        /// <summary>
        /// Null until Init runs; replaced by a fresh instance whenever the tournament id changes.
        /// </summary>
        private ReplayStorage _storage;
        /// <summary>
        /// Non-null only while a fetch started by UpdateReplays is pending; HandleReplaysLoaded is
        /// the only place that clears it.
        /// </summary>
        private ReplayRequest _request;
        private string _dataPath;

        public void Init()
        {
            // The path names a single file called ReplayStorage, not a folder.
            _dataPath = Path.Combine(Application.persistentDataPath, "ReplayStorage");

            // Read and parse errors are only logged, which leaves _storage null so the fallback
            // below replaces it.
            try
            {
                if (File.Exists(_dataPath))
                {
                    string json = File.ReadAllText(_dataPath);
                    _storage = JsonConvert.DeserializeObject<ReplayStorage>(json);
                }
            }
            catch (Exception)
            {
                Debug.LogWarning("Can't deserialize ReplayStorage. Reverting to default storage");
            }

            // Also covers a file whose JSON content deserializes to null.
            if (_storage == null)
                _storage = new ReplayStorage();
        }

        public void Uninit()
        {
        }

        public void UpdateReplays(List<PlayerLeaderboardData> players, Action onFinishedCallback)
        {
            // At most one fetch runs at a time.
            if (_request != null)
                throw new InvalidOperationException("Trying to create new request while previous not finished");

            // A cache built for another tournament is discarded; a default storage carries id -1.
            if (AM.I.TournamentSettings.TournamentId != _storage.TournamentId)
            {
                Debug.Log("ReplayManager: Replay storage is outdated. Creating new");
                _storage = new ReplayStorage(AM.I.TournamentSettings.TournamentId);
            }

            List<string> requestGuids = new List<string>();
            List<ReplayData> cachedReplayData = new List<ReplayData>();

            foreach (var player in players)
            {
                // Players without a replay guid are skipped entirely and neither fetched nor kept
                // in the cache.
                string guid = player.replayGuid;
                if (guid == null)
                    continue;

                // Linear search of the cache for each player; a hit reuses the stored data and
                // avoids a database load.
                ReplayData data = _storage.Replays.Find(r => r.Guid == guid);
                if (data == null)
                    requestGuids.Add(guid);
                else
                    cachedReplayData.Add(data);
            }

            // When every guid is cached, no request is made and the callback runs before
            // UpdateReplays returns.
            if (requestGuids.Count == 0)
            {
                HandleReplaysLoaded(cachedReplayData, new List<ReplayData>(), onFinishedCallback);
            }
            else
            {
                // The lambda captures the cached list and the caller's callback, so both reach
                // HandleReplaysLoaded when the download finishes.
                _request = new ReplayRequest(requestGuids, replays => HandleReplaysLoaded(cachedReplayData, replays, onFinishedCallback));
                _request.MakeRequest();
            }
        }

        private void HandleReplaysLoaded(List<ReplayData> cachedReplays, List<ReplayData> downloadedReplays, Action onFinishedCallback)
        {
            // The cache is rebuilt from the current player list only, so replays of players no
            // longer listed are dropped. For example, cache {A, B} and players {B, C} give B from
            // the cache plus C downloaded, leaving {B, C}.
            _storage.Replays.Clear();
            _storage.Replays.AddRange(cachedReplays);
            _storage.Replays.AddRange(downloadedReplays);
            // Cleared before the save and the callback, so the callback itself may start a new
            // UpdateReplays.
            _request = null;

            // A failed write is only logged; the in-memory storage still holds the new list.
            try
            {
                string json = JsonConvert.SerializeObject(_storage);
                File.WriteAllText(_dataPath, json);
            }
            catch (Exception)
            {
                Debug.LogWarning("Can't save deserialize ReplayStorage. Ignoring to save");
            }

            Debug.Log("ReplayManager: Cached replays = " + cachedReplays.Count);
            Debug.Log("ReplayManager: Downloaded replays = " + downloadedReplays.Count);
            Debug.Log("ReplayManager: Total replays = " + _storage.Replays.Count);

            onFinishedCallback();
        }

        /// <summary>
        /// Exposes the live list, which the next HandleReplaysLoaded clears and refills.
        /// </summary>
        public IEnumerable<ReplayData> Replays
        {
            get { return _storage.Replays; }
        }
    }
}
