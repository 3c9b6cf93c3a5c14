/// <summary>
/// A Player is either the local runner, driven by input, or a ghost replaying a record.
/// </summary>
public enum PlayerType
{
    Player,
    Bot
}
