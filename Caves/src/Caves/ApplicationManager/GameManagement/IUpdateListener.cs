namespace Caves.ApplicationManager.GameManagement
{
    /// <summary>
    /// A registered controller that GameManager updates every frame, after the game.
    /// </summary>
    public interface IUpdateListener
    {
        void Update();
    }
}
