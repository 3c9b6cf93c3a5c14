namespace Caves.ApplicationManager
{
    /// <summary>
    /// A manager owned by AppManager: built first, then initialised in order and uninitialised in
    /// reverse.
    /// </summary>
    public interface IManager
    {
        void Init();

        void Uninit();
    }
}
