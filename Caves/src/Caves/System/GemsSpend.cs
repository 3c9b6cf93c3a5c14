namespace Caves.System
{
    /// <summary>
    /// What gems were spent on; the name is sent to analytics.
    /// </summary>
    public enum GemsSpend
    {
        Revive,
        Hat,
        MissionsReset,
        GemsConvert,
        UnlockOutfit,
        UnlockOutfitAbility,
        Boost
    }
}
