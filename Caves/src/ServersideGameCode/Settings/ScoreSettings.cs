/*
 * Score tuning read once from a database object: points per second and per coin, the combo time
 * window and the combo cap, each fixed after construction.
 */
using PlayerIOClient;

namespace ServersideGameCode.Settings
{
    public class ScoreSettings
    {
        public ScoreSettings(DatabaseObject dbo)
        {
            ScorePerSecond = dbo.GetFloat("ScorePerSecond");
            ScorePerCoin = dbo.GetFloat("ScorePerCoin");
            ScoreComboWindow = dbo.GetFloat("ScoreComboWindow");
            MaxCombo = dbo.GetInt("MaxCombo");
        }

        public float ScorePerSecond { get; private set; }

        public float ScorePerCoin { get; private set; }

        public float ScoreComboWindow { get; private set; }

        public int MaxCombo { get; private set; }
    }
}
