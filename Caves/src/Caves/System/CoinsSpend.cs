namespace Caves.System
{
    /// <summary>
    /// What coins were spent on; the name is sent to analytics.
    /// </summary>
    public enum CoinsSpend
    {
        UpgradePowerup,
        Hat,
        UpgradeOutfit
    }
}
