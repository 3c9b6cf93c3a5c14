// Stand-in for Unity's crash reporting (UnityEngine.CrashLog): sends and keeps nothing.
namespace UnityEngine.CrashLog
{
    public static class CrashReporting
    {
        public static void Init(string projectId, string version)
        {
        }
    }
}
