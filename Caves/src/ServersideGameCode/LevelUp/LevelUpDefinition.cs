/*
 * Builds per-level definitions from three parallel comma-separated lists stored on a database
 * object.
 */
using PlayerIOClient;
using System.Linq;

namespace ServersideGameCode.LevelUp
{
    public class LevelUpDefinition
    {
        public int Exp, Bonus, Reward;

        public static LevelUpDefinition[] ConvertDbToDefinitions(DatabaseObject levelUpObject)
        {
            int[] exp = levelUpObject.GetString("Exp").Split(',').Select(i => int.Parse(i)).ToArray();
            int[] bonus = levelUpObject.GetString("Bonus").Split(',').Select(i => int.Parse(i)).ToArray();
            int[] reward = levelUpObject.GetString("Reward").Split(',').Select(i => int.Parse(i)).ToArray();

            // The level count comes from Exp alone. Bonus and Reward need at least as many entries
            // or the indexing throws, extra entries are ignored, and any non-integer entry makes
            // int.Parse throw.
            int levels = exp.Length;
            LevelUpDefinition[] levelUpDefinitions = new LevelUpDefinition[levels];
            for(int i=0; i < levels; i++)
            {
                levelUpDefinitions[i] = new LevelUpDefinition
                {
                    Exp = exp[i],
                    Bonus = bonus[i],
                    Reward = reward[i]
                };
            }

            return levelUpDefinitions;
        }
    }
}
