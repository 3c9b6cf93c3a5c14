/*
 * Two fixed leaderboard names swap roles by tournament parity: an even id makes LeaderboardCurrent
 * the current board, and an odd id makes it the previous one.
 */
namespace ServersideGameCode
{
    public static class LeaderboardManager
    {
        public static string GetCurrentLeaderboard(int tournamentId)
        {
            return (tournamentId % 2 == 0) ? "LeaderboardCurrent" : "LeaderboardPrevious";
        }

        public static string GetPreviousLeaderboard(int tournamentId)
        {
            return (tournamentId % 2 == 1) ? "LeaderboardCurrent" : "LeaderboardPrevious";
        }
    }
}
