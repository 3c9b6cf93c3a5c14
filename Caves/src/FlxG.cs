using System;
using System.Collections.Generic;

/// <summary>
/// Globals of the running FlxGame: screen size, frame time, camera, keys and plug-ins, plus the
/// collision and overlap checks. FlxGame's constructor resets them.
/// </summary>
public static class FlxG{
    public static int width;
    public static int height;

    /// <summary>
    /// Seconds since the last frame (the engine's Time.deltaTime), set at the start of each frame.
    /// </summary>
    public static double elapsed;

    public static FlxCamera camera;
    public static FlxKeyboard keys = new FlxKeyboard();

    /// <summary>
    /// Random per game.
    /// </summary>
    public static int globalSeed;

    private static FlxGame _game;
    private static readonly List<FlxBasic> _plugins = new List<FlxBasic>();

    /// <summary>
    /// Called by FlxGame's constructor: new camera, keys and timer manager; the old plug-ins are
    /// destroyed.
    /// </summary>
    internal static void init(FlxGame Game, int Width, int Height){
        _game      = Game;
        width      = Width;
        height     = Height;
        elapsed    = 0;
        camera     = new FlxCamera(Width, Height);
        keys       = new FlxKeyboard();
        globalSeed = new Random().Next();

        foreach(FlxBasic plugin in _plugins)
            plugin.destroy();
        _plugins.Clear();

        FlxTimer.manager = new FlxTimerManager();
        addPlugin(FlxTimer.manager);
    }

    /// <summary>
    /// The switch happens at the start of the next frame: the current state is destroyed, then
    /// State.create runs.
    /// </summary>
    public static void switchState(FlxState State){
        _game.requestedState = State;
    }

    /// <summary>
    /// At the start of the next frame, switches to a new instance of the game's initial state.
    /// </summary>
    public static void resetGame(){
        _game.requestedReset = true;
    }

    /// <summary>
    /// Called by FlxGame when the state changes: a fresh camera, so no effect, scroll or target
    /// carries over.
    /// </summary>
    internal static void resetCamera(){
        camera = new FlxCamera(width, height);
    }

    public static void flash(uint Color, double Duration = 1, Action OnComplete = null, bool Force = false){
        camera.flash(Color, Duration, OnComplete, Force);
    }

    public static void fade(uint Color, double Duration = 1, Action OnComplete = null, bool Force = false){
        camera.fade(Color, Duration, OnComplete, Force);
    }

    public static void shake(double Intensity = 0.05, double Duration = 0.5, Action OnComplete = null, bool Force = true){
        camera.shake(Intensity, Duration, OnComplete, Force);
    }

    /// <summary>
    /// The first plug-in of exactly this type, or null.
    /// </summary>
    public static FlxBasic getPlugin(Type ClassType){
        foreach(FlxBasic plugin in _plugins){
            if(plugin.GetType() == ClassType)
                return plugin;
        }
        return null;
    }

    /// <summary>
    /// Plug-ins are updated every frame before the state, and drawn after it.
    /// </summary>
    public static FlxBasic addPlugin(FlxBasic Plugin){
        if(!_plugins.Contains(Plugin))
            _plugins.Add(Plugin);
        return Plugin;
    }

    internal static void updatePlugins(){
        for(int i = 0; i < _plugins.Count; i++){
            if(_plugins[i].exists && _plugins[i].active)
                _plugins[i].update();
        }
    }

    internal static void drawPlugins(){
        for(int i = 0; i < _plugins.Count; i++){
            if(_plugins[i].exists && _plugins[i].visible)
                _plugins[i].draw();
        }
    }

    /// <summary>
    /// Separates every overlapping pair of objects, one from each side (groups are searched all
    /// the way down), and sets their touching flags. Returns true if any pair was separated.
    /// </summary>
    public static bool collide(FlxBasic ObjectOrGroup1, FlxBasic ObjectOrGroup2){
        return overlap(ObjectOrGroup1, ObjectOrGroup2, null, FlxObject.separate);
    }

    /// <summary>
    /// Calls NotifyCallback once for each overlapping pair of existing objects, one from each side.
    /// An object's area includes where it was at the start of the frame, so a fast object does not
    /// pass through. Returns true if any pair overlapped.
    /// </summary>
    public static bool overlap(FlxBasic ObjectOrGroup1, FlxBasic ObjectOrGroup2, FlxQuadTree.NotifyDelegate NotifyCallback){
        return overlap(ObjectOrGroup1, ObjectOrGroup2, NotifyCallback, null);
    }

    private static bool overlap(FlxBasic ObjectOrGroup1, FlxBasic ObjectOrGroup2, FlxQuadTree.NotifyDelegate NotifyCallback, Func<FlxObject, FlxObject, bool> ProcessCallback){
        List<FlxObject> list1 = new List<FlxObject>();
        List<FlxObject> list2 = new List<FlxObject>();
        collect(ObjectOrGroup1, list1, new HashSet<FlxObject>());
        collect(ObjectOrGroup2, list2, new HashSet<FlxObject>());

        bool result = false;
        foreach(FlxObject object1 in list1){
            foreach(FlxObject object2 in list2){
                // A callback may have killed either one.
                if(object1 == object2 || !object1.exists || !object2.exists)
                    continue;
                if(!hullsOverlap(object1, object2))
                    continue;
                if(ProcessCallback == null || ProcessCallback(object1, object2)){
                    result = true;
                    if(NotifyCallback != null)
                        NotifyCallback(object1, object2);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// An object met twice (in two nested groups) is listed once.
    /// </summary>
    private static void collect(FlxBasic Basic, List<FlxObject> List, HashSet<FlxObject> Seen){
        if(Basic == null || !Basic.exists)
            return;
        FlxGroup group = Basic as FlxGroup;
        if(group != null){
            foreach(FlxBasic member in group.members)
                collect(member, List, Seen);
            return;
        }
        FlxObject flxObject = Basic as FlxObject;
        if(flxObject != null && Seen.Add(flxObject))
            List.Add(flxObject);
    }

    /// <summary>
    /// The area each object swept this frame, from last to its position now. Edges that only
    /// touch do not overlap.
    /// </summary>
    private static bool hullsOverlap(FlxObject Object1, FlxObject Object2){
        double x1 = Math.Min(Object1.x, Object1.last.x);
        double y1 = Math.Min(Object1.y, Object1.last.y);
        double w1 = Object1.width + Math.Abs(Object1.x - Object1.last.x);
        double h1 = Object1.height + Math.Abs(Object1.y - Object1.last.y);
        double x2 = Math.Min(Object2.x, Object2.last.x);
        double y2 = Math.Min(Object2.y, Object2.last.y);
        double w2 = Object2.width + Math.Abs(Object2.x - Object2.last.x);
        double h2 = Object2.height + Math.Abs(Object2.y - Object2.last.y);
        return x1 + w1 > x2 && x1 < x2 + w2 && y1 + h1 > y2 && y1 < y2 + h2;
    }
}
