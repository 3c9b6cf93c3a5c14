/*
 * Serializable replay record: x and y values, skin, player name, replay string and boost flags.
 */
using System;

namespace Caves.Data
{
    /// <summary>
    /// result by particular replay
    /// </summary>
    [Serializable]
    public class PlayerReplayData
    {
        public int x;
        public int y;
        public int skin;
        public string name;
        public string replay;
        public bool[] boosts;
    }
}
