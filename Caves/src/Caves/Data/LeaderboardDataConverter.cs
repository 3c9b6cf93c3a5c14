/*
 * Maps one leaderboard record to PlayerLeaderboardData. Level defaults to 1 and replayGuid to null
 * when absent; ReplayManager skips players whose guid is null.
 */
using PlayerIOClient;

namespace Caves.Data
{
    public class LeaderboardDataConverter : DataConverterBase<PlayerLeaderboardData>
    {
        public override PlayerLeaderboardData ConvertOneObject(DatabaseObject dobject)
        {
            return new PlayerLeaderboardData
            {
                score = dobject.GetInt("Score"),
                name = dobject.GetString("UserName"),
                skin = dobject.GetInt("UserSkin"),
                level = dobject.GetInt("UserLevel", 1),
                replayGuid = dobject.GetString("ReplayGuid", null)
            };
        }
    }
}
