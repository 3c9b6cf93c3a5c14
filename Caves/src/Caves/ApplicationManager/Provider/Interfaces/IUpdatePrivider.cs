using System;

namespace Caves.ApplicationManager.Provider.Interfaces
{
    /// <summary>
    /// Raises EventUpdate once per engine frame.
    /// </summary>
    public interface IUpdatePrivider
    {
        event Action EventUpdate;
    }
}
