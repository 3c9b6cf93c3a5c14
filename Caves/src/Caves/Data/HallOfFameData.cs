/*
 * Serializable hall of fame row: player name, skin, league, level, medal counts and score.
 */
using System;

namespace Caves.Data
{
    [Serializable]
    public class HallOfFameData
    {
        public string name;
        public int skin;
        public int league;
        public int level;

        public int gold;
        public int silver;
        public int bronze;
        public int score;
    }
}
