/*
 * Builds leaderboard table names and tournament object ids, e.g. suffix "A" gives "TableA", and
 * tournament 12 with that table gives "T_12_TableA".
 */
namespace ServersideGameCode
{
    public static class LeaderboardUtils
    {
        public static string GetLeaderboardTable(string tableSuffix)
        {
            return "Table" + tableSuffix;
        }

        public static string GetPreviousLeaderboardObjectId(int tournamentId, string table)
        {
            return "T_" + tournamentId + "_" + table;
        }
    }
}
