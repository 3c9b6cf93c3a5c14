using System.Collections.Generic;

/// <summary>
/// The plug-in that runs every control handler once a frame, before the state's update, so the
/// speeds they set move their sprites in that same frame.
/// </summary>
public class FlxControl : FlxBasic{
    /// <summary>
    /// Handlers by runner number: 0 the player, 1 and up the ghosts.
    /// </summary>
    public static Dictionary<int, FlxControlHandler> members = new Dictionary<int, FlxControlHandler>();

    /// <summary>
    /// Makes the handler for Source and keeps it under Player, replacing any handler there.
    /// Collisions are resolved by the state's FlxG.collide, so EnableCollisions adds nothing.
    /// </summary>
    public static FlxControlHandler create(FlxSprite Source, int MovementType, int StoppingType, int Player = 1, bool UpdateFacing = false, bool EnableCollisions = false){
        FlxControlHandler handler = new FlxControlHandler(Source, MovementType, StoppingType, UpdateFacing);
        members[Player] = handler;
        return handler;
    }

    public override void update(){
        foreach(FlxControlHandler handler in new List<FlxControlHandler>(members.Values))
            handler.update();
    }

    /// <summary>
    /// A new game drops the handlers of the old one.
    /// </summary>
    public override void destroy(){
        members.Clear();
    }
}
