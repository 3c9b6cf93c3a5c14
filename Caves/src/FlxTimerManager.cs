using System.Collections.Generic;

/// <summary>
/// The plug-in that ticks every started FlxTimer once a frame.
/// </summary>
public class FlxTimerManager : FlxBasic{
    private readonly List<FlxTimer> _timers = new List<FlxTimer>();

    /// <summary>
    /// Timers started or stopped by a callback take effect from the next frame.
    /// </summary>
    public override void update(){
        foreach(FlxTimer timer in _timers.ToArray()){
            if(!timer.finished)
                timer.update();
        }
    }

    public override void destroy(){
        clear();
    }

    internal void add(FlxTimer Timer){
        if(!_timers.Contains(Timer))
            _timers.Add(Timer);
    }

    internal void remove(FlxTimer Timer){
        _timers.Remove(Timer);
    }

    internal void clear(){
        _timers.Clear();
    }
}
