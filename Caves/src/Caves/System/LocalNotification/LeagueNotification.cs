/*
 * Schedules a tournament reminder to fire when the remaining tournament time drops to the "from"
 * bound. The constructor and setters take both bounds in hours and store them in seconds. Add
 * schedules only while the player is in the leaderboards and no id is stored under the key. With
 * checkTop on, the message key gets a suffix depending on whether the player's position earns a
 * cup.
 */
using Caves.ApplicationManager;
using Caves.System.Time;

namespace Caves.System.LocalNotification
{
    internal class LeagueNotification : BaseNotification
    {
        public const string PrefsKey = "LeagueNotification";

        private int _tournamentEndsFromSeconds;
        private int _tournamentEndsToSeconds;
        private bool _checkTop;

        public LeagueNotification(string notificationKey, bool sound, bool vibrate, int tournamentEndsFromHours, int tournamentEndsToHours, bool checkTop) : base(notificationKey, sound, vibrate)
        {
            SetTournamentEndsFrom(tournamentEndsFromHours);
            SetTournamentEndsTo(tournamentEndsToHours);
            _checkTop = checkTop;
        }

        public void SetTournamentEndsFrom(int tournamentEndsFromHours)
        {
            // Hours become seconds, so 2 becomes 7200.
            _tournamentEndsFromSeconds = tournamentEndsFromHours * 60 * 60;
        }

        public void SetTournamentEndsTo(int tournamentEndsToHours)
        {
            _tournamentEndsToSeconds = tournamentEndsToHours * 60 * 60;
        }

        public override void Add()
        {
            if (!AM.I.SaveManager.ReadBool(PrefsKey, true))
            {
                return;
            }

            // A stored id blocks rescheduling, which keeps at most one reminder pending per key
            // until Cancel deletes the key.
            if (AM.I.LeaderboardManager.InLeaderboards && !UnityEngine.PlayerPrefs.HasKey(_notificationKey))
            {
                var secondsLeft = ServerTime.I.SecondsLeft;

                // Scheduling happens only while the remaining time is below the "to" bound and
                // more than a minute above the "from" bound. For example, with from = 1 h (3600),
                // to = 24 h (86400) and 10000 s left, the delay is 6400, so the reminder fires
                // when 3600 s remain.
                if (_tournamentEndsToSeconds > secondsLeft && secondsLeft > _tournamentEndsFromSeconds + 60)
                {
                    var delay = secondsLeft - _tournamentEndsFromSeconds;
                    var notificationKey = _notificationKey;

                    if (_checkTop)
                    {
                        // PlayerPosition minus 1 is passed as the zero-based place. Any cup other
                        // than Rest selects the _STILLINTOP text, and Rest selects _GETINTOP.
                        if (AM.I.GameSettings.CupMath.GetPlace(AM.I.LeaderboardManager.PlayerPosition - 1, AM.I.LeaderboardManager.LeaderboardCount) != ServersideGameCode.Cups.Cup.Rest)
                        {
                            notificationKey += "_STILLINTOP";
                        }
                        else
                        {
                            notificationKey += "_GETINTOP";
                        }
                    }

                    // The suffixed key is looked up in localization, so every suffix needs its own
                    // entry.
                    ScheduleNotification(Localization.Get(notificationKey), delay);
                }
            }
        }
    }
}
