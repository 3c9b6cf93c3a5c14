/*
 * Initializes Unity crash reporting when its object awakes, appending ' Editor' or ' Debug' to the
 * configured version so those builds are reported apart from release builds; the editor check wins
 * over the debug check.
 */
using UnityEngine;
using UnityEngine.CrashLog;

namespace Caves.System
{
    public class CrashReporterInitializer : MonoBehaviour
    {
        [SerializeField]
        private string _version = "1.0";

        public void Awake()
        {
            string buildSuffix = string.Empty;
            if (Application.isEditor)
            {
                buildSuffix = " Editor";
            }
            else if (Debug.isDebugBuild)
            {
                buildSuffix = " Debug";
            }

            CrashReporting.Init(
                    "YOUR_CRASH_REPORTING_PROJECT_ID",
                    _version + buildSuffix);
        }
    }
}
