/*
 * Snapshot of the current tournament read from a database object: maintenance flag, tournament id,
 * map seed, next tournament length, and the current tournament's start and end times. Values are
 * set once in the constructor and cannot change afterwards, so a new instance is needed to see
 * updated data.
 */
using System;
using PlayerIOClient;

namespace ServersideGameCode.Settings
{
    public class TournamentSettings
    {
        public TournamentSettings(DatabaseObject dbo)
        {
            Maintenance = dbo.GetBool("Maintenance");
            TournamentId = dbo.GetInt("TournamentId");
            MapSeedCurrent = dbo.GetInt("MapSeedCurrent");
            NextTournamentDurationMinutes = dbo.GetInt("NextTournamentDurationMinutes");
            CurrentTournamentStartDateFormatServer = dbo.GetDateTime("CurrentTournamentStartDateFormatServer");
            CurrentTournamentEndDateFormatServer = dbo.GetDateTime("CurrentTournamentEndDateFormatServer");
        }

        public bool Maintenance { get; private set; }

        public int TournamentId { get; private set; }

        public int MapSeedCurrent { get; private set; }

        public int NextTournamentDurationMinutes { get; private set; }

        public DateTime CurrentTournamentStartDateFormatServer { get; private set; }

        public DateTime CurrentTournamentEndDateFormatServer { get; private set; }
    }
}
