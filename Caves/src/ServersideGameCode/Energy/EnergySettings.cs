/*
 * Energy configuration read from a database object, plus a rule that classifies a player's energy
 * state.
 */
using PlayerIOClient;

namespace ServersideGameCode.Energy
{
    public class EnergySettings
    {
        public EnergySettings(DatabaseObject obj)
        {
            Total = obj.GetInt("Total");
            RestoreTime = obj.GetInt("RestoreTime");
            RestorePrice = obj.GetInt("RestorePrice");
            UserLevel = obj.GetInt("UserLevel");
        }

        public int Total { get; private set; }
        public int RestoreTime { get; private set; }
        public int RestorePrice { get; private set; }
        public int UserLevel { get; private set; }

        public EnergyStatus GetEnergyStatus(int level, int energy, bool isPro)
        {
            // Players below the configured level, or pro players, get Unlimited whatever their
            // energy; with UserLevel 5, level 3 gives Unlimited, while level 5 gives Zero with
            // energy 0, Exist with energy 2, and Zero with negative energy.
            if (level < UserLevel || isPro)
            {
                return EnergyStatus.Unlimited;
            }

            if (energy > 0)
            {
                return EnergyStatus.Exist;
            }

            return EnergyStatus.Zero;
        }
    }
}
