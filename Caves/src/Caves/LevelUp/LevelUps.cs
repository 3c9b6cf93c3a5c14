/*
 * Shared holder for the level-up definitions array, created on first access; the array stays null
 * until something assigns it.
 */
using ServersideGameCode.LevelUp;

namespace Caves.LevelUp
{
    public class LevelUps
    {
        private static LevelUps _instance;

        public LevelUpDefinition[] Definition;
        
        public static LevelUps I
        {
            get { return _instance ?? (_instance = new LevelUps()); }
            set { _instance = value; }
        }
    }
}
