// Stand-in for Unity's crash reporting (UnityEngine.CrashLog): sends nothing; records each Init it was asked for.
using System.Collections.Generic;

namespace UnityEngine.CrashLog
{
    /// <summary>
    /// Driver: <c>CrashReporting.StandInInitCalls</c> holds each Init's project id and version, in order.
    /// </summary>
    public static class CrashReporting
    {
        public static readonly List<KeyValuePair<string, string>> StandInInitCalls = new List<KeyValuePair<string, string>>();

        public static void Init(string projectId, string version)
        {
            StandInInitCalls.Add(new KeyValuePair<string, string>(projectId, version));
        }
    }
}
