using UnityEngine;

namespace Caves.BuildUtils
{
    /// <summary>
    /// Facts about the build, kept in the Resources asset "BuildInfo" that the build writes.
    /// </summary>
    public class BuildInfo : ScriptableObject
    {
        public string Version;

        public string BuildDate;

        public string Commit;

        public static BuildInfo Load()
        {
            return Resources.Load<BuildInfo>("BuildInfo");
        }

        public override string ToString()
        {
            return "Version: " + Version + " Build date: " + BuildDate + " Commit: " + Commit;
        }
    }
}
