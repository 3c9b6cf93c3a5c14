/*
 * Serializable leaderboard row: score, player name, skin, level and replay GUID.
 */
using System;

namespace Caves.Data
{
    [Serializable]
    public class PlayerLeaderboardData
    {
        public int score;
        public string name;
        public int skin;
        public int level;
        public string replayGuid;
    }
}
