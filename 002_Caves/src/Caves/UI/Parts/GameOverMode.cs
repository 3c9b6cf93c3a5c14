namespace Caves.UI.Parts
{
    /// <summary>
    /// Button set of the game-over screen: the tutorial and low levels get no revive.
    /// </summary>
    public enum GameOverMode
    {
        Tutorial,
        LowLevel,
        Full
    }
}
