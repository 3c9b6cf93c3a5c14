/// <summary>
/// One screen of the game. FlxGame calls create once when the state becomes current, then update
/// and draw every frame, and destroy when another state replaces it.
/// </summary>
public class FlxState : FlxGroup{
    /// <summary>
    /// Called once, at the start of the first frame of this state; subclasses build their objects
    /// here.
    /// </summary>
    public virtual void create(){
    }
}
