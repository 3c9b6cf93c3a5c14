namespace ServersideGameCode.Boosts
{
    /// <summary>
    /// Index of a boost in the boost states, definitions and activated flags.
    /// </summary>
    public enum BoostAbility
    {
        Sprint = 0,
        CoinScore = 2
    }
}
