/// <summary>
/// Phase of a PlayState: the countdown before the gates open, the run itself and the end.
/// </summary>
public enum PSState
{
    Start,
    Play,
    Finish
}
