using System;

/// <summary>
/// Counts down with FlxG.elapsed, ticked by FlxTimer.manager, a plug-in FlxGame updates before
/// the state. The callback runs at the end of each loop; Loops 0 repeats until stopped.
/// </summary>
public class FlxTimer{
    /// <summary>
    /// Replaced by each new FlxGame; cleared when the state changes, so a timer never outlives
    /// its state.
    /// </summary>
    public static FlxTimerManager manager = new FlxTimerManager();

    public double time;            //!< seconds per loop
    public int loops;
    public bool finished;

    private Action<FlxTimer> _callback;
    private double _timeCounter;
    private int _loopsCounter;

    /// <summary>
    /// Seconds until the current loop ends.
    /// </summary>
    public double timeLeft{
        get { return time - _timeCounter; }
    }

    /// <summary>
    /// Starts, or restarts, from 0.
    /// </summary>
    public FlxTimer start(double Time = 1, int Loops = 1, Action<FlxTimer> Callback = null){
        manager.add(this);
        finished      = false;
        time          = Time;
        loops         = Loops;
        _callback     = Callback;
        _timeCounter  = 0;
        _loopsCounter = 0;
        return this;
    }

    /// <summary>
    /// Finishes without calling the callback.
    /// </summary>
    public void stop(){
        finished = true;
        manager.remove(this);
    }

    public void destroy(){
        stop();
        _callback = null;
    }

    /// <summary>
    /// A long frame can end several loops; finished is set before the last callback runs, so the
    /// callback may start the timer again.
    /// </summary>
    internal void update(){
        _timeCounter += FlxG.elapsed;
        while(_timeCounter >= time && !finished){
            _timeCounter -= time;
            _loopsCounter++;
            if(loops > 0 && _loopsCounter >= loops)
                stop();
            if(_callback != null)
                _callback(this);
        }
    }
}
