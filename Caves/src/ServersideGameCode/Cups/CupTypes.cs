namespace ServersideGameCode.Cups
{
    /// <summary>
    /// The place band of a table. Gold, Silver, Bronze and Rest are also the indices of a league's
    /// prizes; GoldDouble is only shown by the medal view and pays as Gold.
    /// </summary>
    public enum Cup
    {
        Gold = 0,
        Silver = 1,
        Bronze = 2,
        Rest = 3,
        GoldDouble = 4
    }

    /// <summary>
    /// Cumulative last places of each cup for one small player count.
    /// </summary>
    public struct LowPlayerDistribution
    {
        public int Gold, Silver, Bronze;
    }

    public struct PrizeValue
    {
        public int Diamonds, Coins;
    }

    /// <summary>
    /// Prizes of one league, indexed by Cup.
    /// </summary>
    public struct LeagueInfo
    {
        public PrizeValue[] Prizes;
    }
}
