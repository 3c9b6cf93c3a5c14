/// <summary>
/// Shared sound player. stateSound is the global on/off switch, persisted under "StateSound".
/// </summary>
public class Sounds{
    static Sounds _instance;

    bool isRunPlaying;

    public FlxSound SndAmbient     = new FlxSound (SoundProvider.Instance().SndAmbient, true, 0.8f);
    public FlxSound SndMouseClick  = new FlxSound (SoundProvider.Instance().SndMouseClick, false, 0.9f);
    public FlxSound SndStart       = new FlxSound (SoundProvider.Instance().SndStart, false, 0.6f);
    public FlxSound SndStartCount  = new FlxSound (SoundProvider.Instance().SndStartCount, false, 0.6f);
    public FlxSound SndStartStones = new FlxSound (SoundProvider.Instance().SndStartStones, false, 0.6f);
    public FlxSound SndSuccess     = new FlxSound (SoundProvider.Instance().SndSuccess, false, 1);
    public FlxSound SndCongrats    = new FlxSound (SoundProvider.Instance().SndCongrats, false, 0.6f);
    public FlxSound SndGameover    = new FlxSound (SoundProvider.Instance().SndGameover, false, 0.6f);
    public FlxSound SndPowerup     = new FlxSound (SoundProvider.Instance().SndPowerup, false, 1);
    public FlxSound SndCoins       = new FlxSound (SoundProvider.Instance().SndCoins, false, 0.6f);
    public FlxSound SndJump        = new FlxSound (SoundProvider.Instance().SndJump, false, 1);
    public FlxSound SndLanding     = new FlxSound (SoundProvider.Instance().SndLanding, false, 0.7f);
    public FlxSound SndRun         = new FlxSound (SoundProvider.Instance().SndRun, true, 0.8f);

    public bool stateSound = true;

    /// <summary>
    /// init runs once, on lazy creation, so the saved setting is loaded before the first play. An
    /// instance assigned through the setter skips init.
    /// </summary>
    public static Sounds I{
        get {
            if(_instance != null)
                return _instance;

            _instance = new Sounds ();
            _instance.init ();
            return _instance;
        }
        set { _instance = value; }
    }

    void init(){
        stateSound = Save.I.readBool ("StateSound", stateSound);
    }

    /// <summary>
    /// Does nothing while sound is off.
    /// </summary>
    public void play(FlxSound soundClass){
        if(stateSound)
            soundClass.play (false);
    }

    public void playButtonClick(){
        play (SndMouseClick);
    }

    public void playAmbient(){
        if(stateSound)
            SndAmbient.play (false);
    }

    /// <summary>
    /// Turns sound off and saves the setting. Only SndAmbient is stopped here.
    /// </summary>
    public void pauseSound(){
        stateSound = false;
        SndAmbient.stop ();
        Save.I.writeBool ("StateSound", stateSound);
    }

    /// <summary>
    /// Restarts ambient unconditionally and saves the setting.
    /// </summary>
    public void unpauseSound(){
        stateSound = true;
        SndAmbient.play (false);
        Save.I.writeBool ("StateSound", stateSound);
    }

    /// <summary>
    /// isRunPlaying keeps repeated calls from restarting the looping run sound. stopRun clears it
    /// even while sound is off.
    /// </summary>
    public void playRun(){
        if(stateSound && !isRunPlaying){
            SndRun.play (false);
            isRunPlaying = true;
        }
    }

    public void stopRun(){
        if(isRunPlaying){
            SndRun.stop ();
            isRunPlaying = false;
        }
    }
}
