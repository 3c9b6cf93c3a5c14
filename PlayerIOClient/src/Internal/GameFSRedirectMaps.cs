using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// The GameFS redirect map of each game, as the sign-in output gives it.
    /// </summary>
    internal static class GameFSRedirectMaps
    {
        static readonly Dictionary<string, string> maps = new Dictionary<string, string>();

        /// <summary>
        /// The latest sign-in's map replaces the game's earlier one.
        /// </summary>
        public static void SetMap(string gameId, string map)
        {
            lock (maps)
            {
                maps[gameId] = map;
            }
        }
    }
}
