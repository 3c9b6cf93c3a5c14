namespace Caves.System
{
    /// <summary>
    /// Where gained coins came from; the name is sent to analytics.
    /// </summary>
    public enum CoinsAdd
    {
        Registration,
        Run,
        Missions,
        ConvertedFromGems,
        InApp,
        TournamentWin
    }
}
