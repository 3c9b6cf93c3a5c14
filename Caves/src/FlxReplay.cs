using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Caves.src;
using ServersideGameCode;

/// <summary>
/// A run as text, one line per recordFrame call, in the format FrameRecordRegexes reads:
/// the frame number, then only the fields that apply, in this order:
/// k keys ("code:state," pairs, see FlxKeyboard), x and y position, d1 death or d2 revive,
/// p power-up type and t its duration, c one digit per coin (1) and crown (3) taken,
/// s timestamp, h speed-hack sum (once per run), j1 double jump.
/// Example: "812k275:2,x301y208p2t7.5c13s". load and playNextFrame play a run back for a ghost.
/// </summary>
public class FlxReplay{
    public int frameCount;
    public bool finished;

    private StringBuilder _record;
    private bool _speedhackRecorded;

    private List<FrameRecordRegexes.MiniFrameRecord> _frames;
    private int _marker;

    /// <summary>
    /// Starts an empty recording.
    /// </summary>
    public void create(int Seed){
        frameCount         = 0;
        finished           = false;
        _record            = new StringBuilder();
        _speedhackRecorded = false;
    }

    /// <summary>
    /// Writes this frame from FlxG.keys, Registry.requestRecord and, when Coordinates is set, the
    /// position of Registry.player, then clears the frame's flags. Speedhack stays set for the
    /// run, so its sum is written only the first time.
    /// </summary>
    public void recordFrame(){
        RequestRecord request = Registry.I.requestRecord;
        StringBuilder line = new StringBuilder();
        line.Append(frameCount++);

        string keys = FlxG.keys.record();
        if(keys.Length > 0)
            line.Append('k').Append(keys);
        if(request.Coordinates)
            line.Append('x').Append((int)Registry.I.player.x).Append('y').Append((int)Registry.I.player.y);
        // A death and a revive in one frame (lava revive) leave the runner alive: the revive wins.
        if(request.DeathRevive)
            line.Append("d2");
        else if(request.Death)
            line.Append("d1");
        if(request.Poweruptaken)
            line.Append('p').Append(request.PowerupType)
                .Append('t').Append(request.PowerupDuration.ToString("R", CultureInfo.InvariantCulture).ToLowerInvariant());
        if(request.Coin > 0 || request.Crown > 0)
            line.Append('c').Append('1', request.Coin).Append('3', request.Crown);
        if(request.Timestamp)
            line.Append('s');
        if(request.Speedhack && !_speedhackRecorded){
            line.Append('h').Append(request.SpeedhackValue);
            _speedhackRecorded = true;
        }
        if(request.DoubleJump)
            line.Append("j1");
        _record.Append(line).Append('\n');

        request.Coordinates  = false;
        request.Death        = false;
        request.DeathRevive  = false;
        request.Poweruptaken = false;
        request.Coin         = 0;
        request.Crown        = 0;
        request.Timestamp    = false;
        request.DoubleJump   = false;
    }

    /// <summary>
    /// The recording so far, one line per frame, each ending in '\n'.
    /// </summary>
    public string save(){
        return _record.ToString();
    }

    /// <summary>
    /// Reads a saved run for playback; null or empty gives a run that is finished at once.
    /// </summary>
    public void load(string FileContents){
        FrameRecordRegexes parser = new FrameRecordRegexes();
        _frames = new List<FrameRecordRegexes.MiniFrameRecord>();
        foreach(string line in (FileContents ?? string.Empty).Split('\n')){
            if(line.Trim().Length > 0)
                _frames.Add(parser.ExtractData(line));
        }
        _marker    = 0;
        frameCount = 0;
        finished   = _frames.Count == 0;
    }

    /// <summary>
    /// The next frame of a loaded run. A frame number missing from the run, and any frame after
    /// its end, comes back empty: no keys, no flags.
    /// </summary>
    public FrameRecordRegexes.MiniFrameRecord playNextFrame(){
        FrameRecordRegexes.MiniFrameRecord frame = new FrameRecordRegexes.MiniFrameRecord{
            frame       = frameCount,
            keyData     = string.Empty,
            powerupType = -1,
            coinFlag    = new int[0]
        };
        if(!finished && _frames[_marker].frame <= frameCount){
            frame = _frames[_marker++];
            finished = _marker >= _frames.Count;
        }
        frameCount++;
        return frame;
    }
}
