namespace Caves.ApplicationManager.GameManagement
{
    /// <summary>
    /// Stage of the application; GameManager drops its controllers when the stage changes.
    /// </summary>
    public enum Lifecycle
    {
    }
}
