using System;

namespace Caves.ApplicationManager.Provider.Interfaces
{
    /// <summary>
    /// Raises EventApplicationPause with true when the application goes to the background and
    /// false when it returns.
    /// </summary>
    public interface IApplicationPauseProvider
    {
        event Action<bool> EventApplicationPause;
    }
}
