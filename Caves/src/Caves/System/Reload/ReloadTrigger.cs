/*
 * Watches for conditions that need a restart and loads a reload scene. This happens when the
 * tournament timer runs out after game data has loaded, or when the app resumes with a dropped
 * connection or after a pause longer than the configured limit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Caves.src;
using Caves.System.Time;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Caves.System.Reload
{
    [ExcludeFromCodeCoverage]
    public class ReloadTrigger : MonoBehaviour
    {
        public enum ReloadReason
        {
            TournamentFinished = 0,
            ConnectionLost = 1,
        }


        [SerializeField]
        private bool _debugReload;
        [SerializeField]
        private int _maxSleepSeconds;
        private bool _dataLoaded;
        private DateTime _pauseTime;

        public void Start()
        {
            // The timer check in Update stays off until this event fires.
            Load.I.onGameDataLoaded += () => _dataLoaded = true;
        }

        public void Update()
        {
            // Testing switch; while it is enabled, a reload is requested every frame.
            if(_debugReload)
            {
                Reload(ReloadReason.TournamentFinished);
            }
            if (_dataLoaded && ServerTime.I.SecondsLeft <= 0)
            {
                Reload(ReloadReason.TournamentFinished);
            }
        }

        public void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                _pauseTime = DateTime.Now;
            }
            else if (Registry.I.connection != null)
            {
                if (!Registry.I.connection.Connected)
                {
                    Reload(ReloadReason.ConnectionLost);
                    return;
                }

                // If no pause was recorded, _pauseTime holds the default DateTime, the elapsed
                // time is huge, and this reload fires.
                if ((DateTime.Now - _pauseTime).TotalSeconds >= _maxSleepSeconds)
                {
                    Registry.I.connection.Disconnect();
                    Reload(ReloadReason.ConnectionLost);
                }
            }
        }

        public void Reload(ReloadReason reason)
        {
            // Loads build index 1 for a finished tournament and 2 for a lost connection.
            SceneManager.LoadScene(reason == ReloadReason.TournamentFinished ? 1 : 2);
        }
    }
}
