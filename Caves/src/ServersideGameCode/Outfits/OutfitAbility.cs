namespace ServersideGameCode.Outfits
{
    /// <summary>
    /// The names are the database's ability "Name" values and the ability sprite names.
    /// </summary>
    public enum OutfitAbility
    {
        Health,
        Regeneration,
        Medkit,
        LavaRegen,
        DoubleJump,
        Magnet,
        LavaRevive,
        GoldenHealth
    }
}
