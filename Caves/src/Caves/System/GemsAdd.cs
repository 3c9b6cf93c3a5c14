namespace Caves.System
{
    /// <summary>
    /// Where gained gems came from; the name is sent to analytics.
    /// </summary>
    public enum GemsAdd
    {
        Registration,
        LevelUp,
        InApp,
        TournamentWin
    }
}
