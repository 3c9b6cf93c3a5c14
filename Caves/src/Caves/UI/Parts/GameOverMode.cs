namespace Caves.UI.Parts
{
    /// <summary>
    /// Button set of the game-over screen: Full shows the revive.
    /// </summary>
    public enum GameOverMode
    {
        Full
    }
}
