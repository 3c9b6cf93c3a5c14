/*
 * Wraps one local notification tied to the tournament end time. Add schedules it only when the
 * player has a leaderboard position, none is already pending, and the remaining time lies inside
 * the configured window. The notification id is stored in PlayerPrefs under the localization key,
 * which both marks it as pending and lets Cancel remove it later.
 */
using System;
using System.Linq;
using Caves.src;
using Caves.System.Time;
using UnityEngine;

namespace Caves.System.LocalNotification
{
    class SimpleNotification
    {
        private string _notificationKey;
        private int _tournamentEndsFromSeconds;
        private int _tournamentEndsToSeconds;
        private string _localizationKey;
        private bool _checkTop;
        private bool _sound;
        private bool _vibrate;


        public SimpleNotification(int tournamentEndsFromHours, int tournamentEndsToHours, string localizationKey, bool checkTop, bool sound, bool vibrate)
        {
            SetTournamentEndsFrom(tournamentEndsFromHours);
            SetTournamentEndsTo(tournamentEndsToHours);

            _notificationKey = _localizationKey = localizationKey;

            _checkTop = checkTop;
            _sound = sound;
            _vibrate = vibrate;
        }

        public void SetTournamentEndsFrom(int tournamentEndsFromHours)
        {
            // int holds up to about 596,523 hours here; 100000 hours gives 360,000,000 seconds,
            // within range.
            _tournamentEndsFromSeconds = tournamentEndsFromHours*60*60;
        }

        public void SetTournamentEndsTo(int tournamentEndsToHours)
        {
            _tournamentEndsToSeconds = tournamentEndsToHours*60*60;
        }

        public void Add()
        {
            // -1 means the player has no leaderboard position, so nothing is scheduled.
            if (Leaderboard.PlayerPosition != -1)
            {
                if (!PlayerPrefs.HasKey(_notificationKey))
                {
                    int seconds = ServerTime.I.SecondsLeft;

                    // Needs more than a minute beyond the lower bound. Example: from 2 h (7200 s)
                    // with 10000 seconds left gives d = 2800, the time until 7200 seconds remain.
                    if (_tournamentEndsToSeconds > seconds && seconds > _tournamentEndsFromSeconds + 60)
                    {
                        int d = (seconds - _tournamentEndsFromSeconds);
                        int id = UnityEngine.Random.Range(int.MinValue, int.MaxValue);

                        var key = _localizationKey;
                        if (_checkTop)
                        {
                            // Picks the message variant by whether the player's cup place is
                            // anything other than Rest.
                            if (ServersideGameCode.Cups.CupMath.I.GetPlace(Leaderboard.PlayerPosition, Registry.I.allLeaderbards.Count) != ServersideGameCode.Cups.Cup.Rest)
                            {
                                key += "_STILLINTOP";
                            }
                            else
                            {
                                key += "_GETINTOP";
                            }
                        }

                        global::LocalNotification.SendNotification(id, d, "Caves Online", Localization.Get(key), Color.gray, _sound, _vibrate, false, string.Empty, global::LocalNotification.NotificationExecuteMode.Inexact);
                        PlayerPrefs.SetInt(_notificationKey, id);
                        PlayerPrefs.Save();
                    }
                }
            }
        }

        public void Cancel()
        {
            if (PlayerPrefs.HasKey(_notificationKey))
            {
                int id = PlayerPrefs.GetInt(_notificationKey);
                global::LocalNotification.CancelNotification(id);
                PlayerPrefs.DeleteKey(_notificationKey);
                PlayerPrefs.Save();
            }
        }
    }
}
