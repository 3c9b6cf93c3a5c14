using Caves.Outfit;
using Caves.src;
using ServersideGameCode;

/// <summary>
/// Moves one sprite from the arrow keys: FlxG.keys for the player, a loaded replay for a ghost.
/// Left and right accelerate up to the set speed, letting go decelerates, gravity pulls all the
/// time. The jump button jumps from the set surface: a jump needs the sprite on it, or off it
/// for less than the fall time, and the repeat delay passed since the last jump. The player
/// also has the outfit's double jumps (release the button in the air, press again: the jump
/// follows 0.1 s later) and writes the jump missions and the replay flags.
/// </summary>
public class FlxControlHandler{
    /// <summary>
    /// Keys add acceleration; any other movement type sets the top speed at once.
    /// </summary>
    public const int MOVEMENT_ACCELERATES = 1;
    /// <summary>
    /// Letting go slows the sprite by the set deceleration; any other stopping type stops it at once.
    /// </summary>
    public const int STOPPING_DECELERATES = 1;

    /// <summary>
    /// The double jump comes this long after the press.
    /// </summary>
    private const double EXTRA_AIR_TIME = 0.1;

    private enum AirState{
        FirstJumpReady,            //!< on the surface, or just off it
        FirstJump,
        SecondJumpReady,
        SecondJumpActivated,       //!< pressed; the double jump waits for EXTRA_AIR_TIME
        SecondJump
    }

    public FlxSprite entity;

    private readonly int _movement;
    private readonly int _stopping;
    private readonly bool _updateFacing;

    private bool _up;
    private bool _down;
    private bool _left;
    private bool _right;

    private string _jumpKey = string.Empty;
    private string _altJumpKey = string.Empty;
    private int _jumpHeight;
    private uint _jumpSurface;
    private double _jumpRepeatDelay;   //!< seconds
    private double _jumpFromFall;      //!< seconds

    private double _accelerationX;
    private double _accelerationY;
    private double _maxSpeedX;
    private double _maxSpeedY;
    private int _gravityX;
    private int _gravityY;

    private bool _isPlayer;
    private FlxSound _soundJump;
    private FlxSound _soundRun;
    private FlxSound _soundLand;
    private bool _runPlaying;

    private FlxReplay _replay;
    private FlxKeyboard _botKeys;
    private bool _hasPendingFrame;
    private FrameRecordRegexes.MiniFrameRecord _pendingFrame;

    private double _time;              //!< seconds this handler has run
    private double _nextJumpTime;
    private double _extraSurfaceTime;
    private double _extraAirTime;
    private AirState _airState;
    private bool _isLanded = true;

    public FlxControlHandler(FlxSprite Sprite, int MovementType, int StoppingType, bool UpdateFacing = false){
        entity        = Sprite;
        _movement     = MovementType;
        _stopping     = StoppingType;
        _updateFacing = UpdateFacing;
    }

    public void setCursorControl(bool AllowUp = true, bool AllowDown = true, bool AllowLeft = true, bool AllowRight = true){
        _up    = AllowUp;
        _down  = AllowDown;
        _left  = AllowLeft;
        _right = AllowRight;
    }

    /// <summary>
    /// Height is the jump's upward speed. RepeatDelay and JumpFromFall are in milliseconds. Key
    /// or AltKey jumps.
    /// </summary>
    public void setJumpButton(string Key, int Height, uint Surface, int RepeatDelay = 250, int JumpFromFall = 0, string AltKey = ""){
        _jumpKey         = Key;
        _jumpHeight      = Height;
        _jumpSurface     = Surface;
        _jumpRepeatDelay = RepeatDelay / 1000.0;
        _jumpFromFall    = JumpFromFall / 1000.0;
        _altJumpKey      = AltKey;
    }

    /// <summary>
    /// Accelerations and decelerations in px/s², speeds in px/s. The speed caps and, when
    /// stopping decelerates, the decelerations go to the sprite at once.
    /// </summary>
    public void setMovementSpeed(uint AccelerationX, uint AccelerationY, uint SpeedMaxX, uint SpeedMaxY, uint DecelerationX = 0, uint DecelerationY = 0){
        _accelerationX = AccelerationX;
        _accelerationY = AccelerationY;
        _maxSpeedX     = SpeedMaxX;
        _maxSpeedY     = SpeedMaxY;
        entity.maxVelocity.x = SpeedMaxX;
        entity.maxVelocity.y = SpeedMaxY;
        if(_stopping == STOPPING_DECELERATES){
            entity.drag.x = DecelerationX;
            entity.drag.y = DecelerationY;
        }
    }

    public void setGravity(int ForceX, int ForceY){
        _gravityX = ForceX;
        _gravityY = ForceY;
        entity.acceleration.x = ForceX;
        entity.acceleration.y = ForceY;
    }

    /// <summary>
    /// This handler moves the local player: it may double jump, and its jumps, landings and
    /// going back count for missions and the replay.
    /// </summary>
    public void setPlayer(){
        _isPlayer = true;
    }

    public void setSounds(FlxSound Jump, FlxSound Run, FlxSound Land){
        _soundJump = Jump;
        _soundRun  = Run;
        _soundLand = Land;
    }

    /// <summary>
    /// This handler plays a ghost from a saved run: keys, position fixes, deaths, revives,
    /// power-ups and double jumps come from the replay.
    /// </summary>
    public void setBot(string Replay){
        _replay = new FlxReplay();
        _replay.load(Replay);
        _botKeys = new FlxKeyboard();
    }

    private FlxKeyboard keys{
        get { return _replay != null ? _botKeys : FlxG.keys; }
    }

    /// <summary>
    /// Nothing moves while the game-over screen is up. A dead ghost keeps reading its replay, so
    /// it sees its revive.
    /// </summary>
    public void update(){
        if(Registry.I.isGameover){
            stopRun();
            return;
        }
        _time += FlxG.elapsed;

        if(_replay != null)
            playBotFrame();

        if(!entity.active){
            stopRun();
            return;
        }

        move();
        jump();
        runSound();
    }

    /// <summary>
    /// The keys and the double jump of a recorded frame were used before that frame's move, the
    /// other fields were written after it; so the keys apply now and the rest at the start of the
    /// next frame.
    /// </summary>
    private void playBotFrame(){
        Player player = entity as Player;
        if(_hasPendingFrame){
            // x and y are 0 when the frame has no position.
            if(_pendingFrame.x != 0 || _pendingFrame.y != 0){
                entity.x = _pendingFrame.x;
                entity.y = _pendingFrame.y;
            }
            if(player != null){
                if(_pendingFrame.deathFlag == 1)
                    player.makeDead();
                else if(_pendingFrame.deathFlag == 2)
                    player.makeRevive();
                if(_pendingFrame.powerupType >= 0)
                    player.powerupStart(_pendingFrame.powerupType, _pendingFrame.powerupDuration);
            }
        }

        FrameRecordRegexes.MiniFrameRecord frame = _replay.playNextFrame();
        _botKeys.playback(frame.keyData);
        if(frame.doublejump != 0 && player != null)
            player.makeBotDoubleJump();
        _pendingFrame = frame;
        _hasPendingFrame = true;
    }

    private void move(){
        entity.acceleration.x = _gravityX;
        entity.acceleration.y = _gravityY;

        if(_left && keys.pressed("LEFT")){
            push(-1, 0);
            if(_updateFacing)
                entity.facing = FlxObject.LEFT;
            if(_isPlayer)
                Registry.I.missionAvoidedGoingBack = false;
        }else if(_right && keys.pressed("RIGHT")){
            push(1, 0);
            if(_updateFacing)
                entity.facing = FlxObject.RIGHT;
        }else if(_stopping != STOPPING_DECELERATES){
            entity.velocity.x = 0;
        }

        if(_up && keys.pressed("UP")){
            push(0, -1);
        }else if(_down && keys.pressed("DOWN")){
            push(0, 1);
        }else if(_stopping != STOPPING_DECELERATES && (_up || _down)){
            entity.velocity.y = 0;
        }
    }

    private void push(int DirectionX, int DirectionY){
        if(_movement == MOVEMENT_ACCELERATES){
            entity.acceleration.x += DirectionX * _accelerationX;
            entity.acceleration.y += DirectionY * _accelerationY;
        }else{
            if(DirectionX != 0)
                entity.velocity.x = DirectionX * _maxSpeedX;
            if(DirectionY != 0)
                entity.velocity.y = DirectionY * _maxSpeedY;
        }
    }

    private bool jumpPressed(){
        return keys.pressed(_jumpKey) || (_altJumpKey.Length > 0 && keys.pressed(_altJumpKey));
    }

    private bool jumpJustReleased(){
        return keys.justReleased(_jumpKey) || (_altJumpKey.Length > 0 && keys.justReleased(_altJumpKey));
    }

    private bool doubleJumpPossible{
        get { return _isPlayer && Outfits.I.IsDoubleJumpPossible; }
    }

    private void jump(){
        if(_jumpKey.Length == 0)
            return;

        bool onSurface = entity.isTouching(_jumpSurface);
        if(onSurface){
            if(!_isLanded)
                makeLand();
        }else{
            _isLanded = false;
        }

        if(onSurface){
            // Every frame on the surface moves the fall window on and makes the first jump ready.
            _extraSurfaceTime = _time + _jumpFromFall;
            _airState = AirState.FirstJumpReady;
        }else if(_airState == AirState.FirstJumpReady && _time > _extraSurfaceTime){
            // Fallen off without jumping: the first jump is gone, a double jump may be left.
            _airState = doubleJumpPossible ? AirState.SecondJumpReady : AirState.FirstJump;
        }else if(_airState == AirState.SecondJumpActivated && _time > _extraAirTime){
            makeDoubleJump();
            _airState = AirState.SecondJump;
        }

        // The button must be let go in the air before it can double jump, so holding it does
        // not chain both jumps.
        if(_airState == AirState.FirstJump && jumpJustReleased() && doubleJumpPossible)
            _airState = AirState.SecondJumpReady;

        if(jumpPressed()){
            if(_airState == AirState.FirstJumpReady && _time > _nextJumpTime){
                makeJump();
                _airState = AirState.FirstJump;
            }else if(_airState == AirState.SecondJumpReady){
                _extraAirTime = _time + EXTRA_AIR_TIME;
                _airState = AirState.SecondJumpActivated;
            }
        }
    }

    private void makeJump(){
        entity.velocity.y = -_jumpHeight;
        _nextJumpTime = _time + _jumpRepeatDelay;
        playSound(_soundJump);

        if(_isPlayer){
            Registry.I.missionJumps++;
            Mission.I.check(Mission.MISSION_JUMPS_ONEGAME1, Registry.I.missionJumps);
            Mission.I.check(Mission.MISSION_JUMPS_ONEGAME2, Registry.I.missionJumps);
            Mission.I.check(Mission.MISSION_JUMPS_ONEGAME3, Registry.I.missionJumps);
            Registry.I.requestRecord.Coordinates = true;
        }
    }

    /// <summary>
    /// Player only. The speed is the one Player.makeBotDoubleJump gives a ghost, so the ghost
    /// repeats it.
    /// </summary>
    private void makeDoubleJump(){
        entity.velocity.y = -1 * _jumpHeight / 1.5f;
        playSound(_soundJump);

        Registry.I.counterDoubleJump++;
        Registry.I.requestRecord.Coordinates = true;
        Registry.I.requestRecord.DoubleJump = true;
    }

    private void makeLand(){
        _isLanded = true;
        playSound(_soundLand);

        if(_isPlayer)
            Registry.I.requestRecord.Coordinates = true;
    }

    private void playSound(FlxSound Sound){
        if(Sound != null)
            Sounds.I.play(Sound);
    }

    /// <summary>
    /// The run sound loops while the sprite is pushed along the surface.
    /// </summary>
    private void runSound(){
        if(_soundRun == null)
            return;
        if(entity.acceleration.x != _gravityX && entity.isTouching(_jumpSurface) && Sounds.I.stateSound){
            if(!_runPlaying){
                _soundRun.play(false);
                _runPlaying = true;
            }
        }else{
            stopRun();
        }
    }

    private void stopRun(){
        if(_runPlaying){
            _soundRun.stop();
            _runPlaying = false;
        }
    }
}
