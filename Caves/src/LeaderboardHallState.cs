/// <summary>
/// Which hall of fame Leaderboard.addListHall builds.
/// </summary>
public enum LeaderboardHallState
{
    Hall2
}
