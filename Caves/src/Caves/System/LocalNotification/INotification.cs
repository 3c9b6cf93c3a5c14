namespace Caves.System.LocalNotification
{
    /// <summary>
    /// A local notification scheduled when the application pauses and cancelled when it resumes.
    /// </summary>
    public interface INotification
    {
        void Add();

        void Cancel();
    }
}
