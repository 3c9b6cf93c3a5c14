using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// States of the arrow keys by name ("UP", "DOWN", "LEFT", "RIGHT"): 1 just pressed, 2 held,
/// -1 just released, 0 up. FlxG.keys reads the engine's keys and the touch buttons once a frame;
/// a ghost's keyboard is set from its replay instead.
/// </summary>
public class FlxKeyboard{
    private static readonly string[] Names = { "UP", "DOWN", "LEFT", "RIGHT" };
    private static readonly KeyCode[] Keys = { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow };
    /// <summary>
    /// The engine's key codes of the same keys; the touch buttons and the replay use them.
    /// </summary>
    private static readonly int[] Codes = { 273, 274, 276, 275 };

    private readonly int[] _current = new int[Names.Length];
    private readonly bool[] _touched = new bool[Names.Length];

    public bool pressed(string Key){
        int index = System.Array.IndexOf(Names, Key);
        return index >= 0 && _current[index] > 0;
    }

    public bool justReleased(string Key){
        int index = System.Array.IndexOf(Names, Key);
        return index >= 0 && _current[index] == -1;
    }

    /// <summary>
    /// A key is down while the engine reports it or its touch button is held.
    /// </summary>
    internal void update(){
        for(int i = 0; i < Names.Length; i++){
            bool down = Input.GetKey(Keys[i]) || _touched[i];
            if(down)
                _current[i] = _current[i] > 0 ? 2 : 1;
            else
                _current[i] = _current[i] > 0 ? -1 : 0;
        }
    }

    /// <summary>
    /// Holds or lets go of the key with this engine key code (273 up, 274 down, 275 right, 276
    /// left); other codes are ignored. Read at the next update.
    /// </summary>
    internal void touch(int Code, bool Down){
        int index = System.Array.IndexOf(Codes, Code);
        if(index >= 0)
            _touched[index] = Down;
    }

    /// <summary>
    /// The keys not up, as "code:state," pairs. Example: right held and up just pressed give
    /// "273:1,275:2,".
    /// </summary>
    internal string record(){
        StringBuilder keys = new StringBuilder();
        for(int i = 0; i < Names.Length; i++){
            if(_current[i] != 0)
                keys.Append(Codes[i]).Append(':').Append(_current[i]).Append(',');
        }
        return keys.ToString();
    }

    /// <summary>
    /// Sets every key from a record() string; keys not named are up.
    /// </summary>
    internal void playback(string Keys){
        for(int i = 0; i < Names.Length; i++)
            _current[i] = 0;
        foreach(string pair in Keys.Split(',')){
            int colon = pair.IndexOf(':');
            if(colon < 0)
                continue;
            int index = System.Array.IndexOf(Codes, int.Parse(pair.Substring(0, colon)));
            if(index >= 0)
                _current[index] = int.Parse(pair.Substring(colon + 1));
        }
    }
}
