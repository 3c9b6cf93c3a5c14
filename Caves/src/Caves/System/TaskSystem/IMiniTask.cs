namespace Caves.System.TaskSystem
{
    /// <summary>
    /// A small task that is started once and polled until it reports completion.
    /// </summary>
    public interface IMiniTask
    {
        void Start();

        bool IsCompleted { get; }
    }
}
