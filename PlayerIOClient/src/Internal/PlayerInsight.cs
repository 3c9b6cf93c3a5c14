using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// PlayerInsight segments as the sign-in calls send them.
    /// </summary>
    internal static class PlayerInsight
    {
        /// <summary>
        /// The segments as a list; null gives an empty list.
        /// </summary>
        public static List<string> GetSegments(string[] segments)
        {
            return segments == null ? new List<string>() : new List<string>(segments);
        }
    }
}
