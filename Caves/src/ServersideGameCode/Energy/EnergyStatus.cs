/*
 * Energy states: unlimited, some present, or none left.
 */
namespace ServersideGameCode.Energy
{
    public enum EnergyStatus
    {
        Unlimited,
        Exist,
        Zero
    }
}
