namespace Caves.System
{
    /// <summary>
    /// Platforms an object is meant for; PlatformSpecific keeps its object only on Android.
    /// </summary>
    [global::System.Flags]
    public enum Platform
    {
        Android = 1
    }
}
