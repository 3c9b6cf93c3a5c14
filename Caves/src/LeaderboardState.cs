/// <summary>
/// Which board Leaderboard.addList builds: the short one of the main menu, the one after a run,
/// the full current one or the previous tournament's.
/// </summary>
public enum LeaderboardState
{
    MainMenu,
    GameOver,
    Current,
    Previous
}
