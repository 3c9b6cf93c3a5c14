/// <summary>
/// Only the overlap callback type lives here: FlxG.overlap pairs the objects by brute force, so no
/// tree is built.
/// </summary>
public class FlxQuadTree{
    /// <summary>
    /// Called once for each overlapping pair, with the object from the first argument of
    /// FlxG.overlap first.
    /// </summary>
    public delegate void NotifyDelegate(FlxObject Object1, FlxObject Object2);
}
