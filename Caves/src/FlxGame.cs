using System;
using UnityEngine;

/// <summary>
/// Runs the states. The host calls OnEnterFrame once per engine frame: a requested state switch
/// or reset happens first, then keys, plug-ins (timers, controls), the state's update, the camera,
/// and the draw pass.
/// </summary>
public class FlxGame{
    internal FlxState requestedState;
    internal bool requestedReset;

    private readonly Type _iState;
    private FlxState _state;

    /// <summary>
    /// The initial state is made here; its create runs at the start of the first frame.
    /// </summary>
    public FlxGame(uint GameSizeX, uint GameSizeY, Type InitialState, int FrameRate){
        FlxG.init(this, (int)GameSizeX, (int)GameSizeY);
        Application.targetFrameRate = FrameRate;
        _iState = InitialState;
        requestedState = (FlxState)Activator.CreateInstance(InitialState);
    }

    public void OnEnterFrame(){
        step();
        draw();
    }

    /// <summary>
    /// Touch buttons hold the arrow keys by their engine key codes: 273 up, 275 right, 276 left.
    /// </summary>
    public void handleTouchButtonPressDown(int id){
        FlxG.keys.touch(id, true);
    }

    public void handleTouchButtonPressUp(int id){
        FlxG.keys.touch(id, false);
    }

    private void step(){
        if(requestedReset){
            requestedReset = false;
            requestedState = (FlxState)Activator.CreateInstance(_iState);
        }
        if(requestedState != null)
            switchState();

        FlxG.elapsed = Time.deltaTime;
        FlxG.keys.update();
        FlxG.updatePlugins();
        _state.update();
        FlxG.camera.update();
    }

    /// <summary>
    /// Timers of the old state are dropped and the camera starts afresh before the new state's
    /// create.
    /// </summary>
    private void switchState(){
        FlxTimer.manager.clear();
        FlxG.resetCamera();
        if(_state != null)
            _state.destroy();
        _state = requestedState;
        requestedState = null;
        _state.create();
    }

    private void draw(){
        _state.draw();
        FlxG.drawPlugins();
        FlxG.camera.draw();
    }
}
