/// <summary>
/// What a PlayState is built for: Welcome signs in or registers, Menu runs ghosts behind the menu,
/// Play is the recorded run and ReplayCurrent watches the ghosts.
/// </summary>
public enum PSMode
{
    Welcome,
    Menu,
    Play,
    ReplayCurrent
}
