/*
 * Builds a per-level table of experience, bonus and reward from three parallel comma lists.
 */
using System;
using System.Linq;
using PlayerIOClient;

namespace ServersideGameCode.Settings
{
    public class LevelUpDefinition
    {
        public int Exp;

        public int Bonus;

        public int Reward;
    }

    public class LevelUpSettings
    {
        public LevelUpSettings(DatabaseObject dbo)
        {
            int[] exps = dbo.GetString("Exp").Split(',').Select(int.Parse).ToArray();
            int[] bonuses = dbo.GetString("Bonus").Split(',').Select(int.Parse).ToArray();
            int[] rewards = dbo.GetString("Reward").Split(',').Select(int.Parse).ToArray();
            // The Exp list sets the number of levels; with Exp "100,250", Bonus "5,10" and Reward
            // "1,2", Levels[1] holds 250, 10 and 2; a shorter Bonus or Reward list throws
            // IndexOutOfRangeException, and a longer one is cut.
            int levels = exps.Length;

            Levels = new LevelUpDefinition[levels];
            for (int i = 0; i < levels; i++)
            {
                Levels[i] = new LevelUpDefinition { Exp = exps[i], Bonus = bonuses[i], Reward = rewards[i] };
            }
        }

        public LevelUpDefinition[] Levels { get; private set; }
    }
}
