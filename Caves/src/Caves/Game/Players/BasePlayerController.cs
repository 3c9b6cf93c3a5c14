/*
 * Holds the movement, jump and powerup-timer logic shared by player controllers, with input
 * supplied by subclasses through IsPressed, IsJustPressed and IsJustReleased. A subclass assigns
 * _view and calls PostInit, then each frame runs Update for the timers, followed by RunJump and
 * UpdateSpeeds. RunJump walks an air-state machine with a short grace period after leaving the
 * ground and a delayed double jump. UpdateMovementMode, fed with the camera x from outside,
 * switches the horizontal speed cap with hysteresis between stopping, normal running and catching
 * up.
 */
using System;
using Caves.ApplicationManager;
using Caves.ApplicationManager.GameManagement;
using Caves.Game.Base;
using Caves.src;

namespace Caves.Game.Players
{

	public abstract class BasePlayerController<TView>: 
        BaseController<TView>, 
        IUpdateListener,
	    IPlayerController
        where TView: BasePlayerView
    {
	    private const string UpKey = "UP";
	    private const string DownKey = "DOWN";
	    private const double JumpFromFallTime = 0.05;
	    private const double ExtraAirTime = 0.1;
	    private const int JumpHeightNormal = 200;
	    private const int JumpHeightPowerup = 30;
	    private const int SpeedAccelerationNormal = 1000;
	    private const int SpeedDecelerationNormal = 1000;
	    private const int SpeedMaxNormal = 69;
	    private const int SpeedMaxCatchingUp = 110;
	    private const int SpeedGravity = 400;
	    private const int SpeedGravityDomkrat = 8000;
	    private uint _jumpSurface;
	    private AirState _airState;
	    private double _extraAirTime;
	    private double _extraSurfaceTime;
	    private readonly bool _sprintBoost;
	    private MovementMode _movementMode;
	    private readonly int _doubleJumpsPossible;
	    private int _doubleJumpsMade;
	    private bool _isLanded = true;

	    public abstract void MakeDead();
	    public abstract void MakeRevive();
	    public abstract bool IsPressed(string key);
	    public abstract bool IsJustPressed(string key);
	    public abstract bool IsJustReleased(string key);

	    protected BasePlayerController(bool sprintBoost, string name, int doubleJumps)
	    {
	        Name = name;
	        _sprintBoost = sprintBoost;
	        _doubleJumpsPossible = doubleJumps;

	        // One countdown per configured powerup, indexed by powerup type; zero means inactive.
	        ArrPowerupTimer = new double[AM.I.GameSettings.PowerupSettings.Powerups.Length];
	    }

	    protected void PostInit()
	    {
	        _jumpSurface = FlxObject.FLOOR;

	        _view.drag.x = SpeedDecelerationNormal;

	        // Icons are added in type order, so the view's icon list can be indexed by powerup
	        // type.
	        for (int i = 0; i < AM.I.GameSettings.PowerupSettings.Powerups.Length; i++)
	            View.AddPowerup(Powerup.I.info[i].Img);
	    }

	    public string Name { get; private set; }
	    public double[] ArrPowerupTimer;

	    protected bool IsTouchingSurface
	    {
	        get { return _view.isTouching(_jumpSurface); }
	    }

	    protected bool IsDomkratGravity
	    {
	        get { return _airState == AirState.Domkrat; }
	    }

	    protected bool IsDoubleJumpPossible
	    {
	        get { return _doubleJumpsMade < _doubleJumpsPossible; }
	    }

	    public int DoubleJumpsLeft
	    {
	        get { return _doubleJumpsPossible - _doubleJumpsMade; }
	    }

	    public virtual void Update()
	    {
	        // At game over the powerup timers freeze.
	        if (Registry.I.isGameover)
	            return;

	        for (int i = 0; i < AM.I.GameSettings.PowerupSettings.Powerups.Length; i++)
	        {
	            // Timers above one second count down and start the icon flicker when they cross
	            // one; the continue skips the end check that frame. Example: 1.02 minus 0.05 gives
	            // 0.97 and flickers, and later frames bring it to zero or below, where PowerupEnd
	            // runs.
	            if (ArrPowerupTimer[i] > 1)
	            {
	                ArrPowerupTimer[i] -= FlxG.elapsed;
	                if (!(ArrPowerupTimer[i] > 1))
	                    _view.Flicker(i);
	                continue;
	            }

	            if (ArrPowerupTimer[i] > 0)
	            {
	                ArrPowerupTimer[i] -= FlxG.elapsed;
	                if (ArrPowerupTimer[i] <= 0)
	                    PowerupEnd(i);
	            }
	        }
	    }

	    protected void UpdateSpeeds()
	    {
	        switch (_movementMode)
	        {
	        // StopAtStart and Stop set the same values; they differ only in how UpdateMovementMode
	        // treats them.
	        case MovementMode.StopAtStart:
	            _view.acceleration.x = 0;
	            _view.acceleration.y = !IsDomkratGravity ? SpeedGravity : SpeedGravityDomkrat;
	            _view.maxVelocity.x = 0;
	            // The jump height doubles as the cap on downward speed.
	            _view.maxVelocity.y = CalculateJumpHeight();
	            break;

	        case MovementMode.Stop:
	            _view.acceleration.x = 0;
	            _view.acceleration.y = !IsDomkratGravity ? SpeedGravity : SpeedGravityDomkrat;
	            _view.maxVelocity.x = 0;
	            _view.maxVelocity.y = CalculateJumpHeight();
	            break;

	        case MovementMode.Normal:
	            _view.acceleration.x = SpeedAccelerationNormal;
	            _view.acceleration.y = !IsDomkratGravity ? SpeedGravity : SpeedGravityDomkrat;
	            _view.maxVelocity.x = SpeedMaxNormal;
	            _view.maxVelocity.y = CalculateJumpHeight();
	            break;

	        case MovementMode.CatchingUp:
	            _view.acceleration.x = SpeedAccelerationNormal;
	            _view.acceleration.y = !IsDomkratGravity ? SpeedGravity : SpeedGravityDomkrat;
	            _view.maxVelocity.x = SpeedMaxCatchingUp;
	            _view.maxVelocity.y = CalculateJumpHeight();
	            break;

	        default:
	            throw new ArgumentOutOfRangeException();
	        }

	        // Speeds are clamped right away, so a lower cap takes effect this frame, such as 110
	        // falling to 69 when leaving CatchingUp. Only positive values are capped.
	        if (_view.velocity.x > _view.maxVelocity.x)
	            _view.velocity.x = _view.maxVelocity.x;

	        if (_view.velocity.y > _view.maxVelocity.y)
	            _view.velocity.y = _view.maxVelocity.y;

	        if (IsDomkratGravity) _view.ShowTrail(TrailReason.Domkrat);
	        else _view.HideTrail(TrailReason.Domkrat);

	        _view.Update();
	    }

	    protected void RunJump()
	    {
	        // Landing state is updated first so the Domkrat check below sees the current value.
	        if (IsTouchingSurface)
	        {
	            if (!_isLanded) MakeLand();
	        }
	        else
	        {
	            MakeUnland();
	        }

	        if (IsTouchingSurface)
	        {
	            // Grace period: after walking off a ledge, the first jump stays available for
	            // JumpFromFallTime, 0.05 s of game time.
	            _extraSurfaceTime = PlayState.Instance.GameTimer + JumpFromFallTime;
	            _airState = AirState.FirstJumpReady;
	        }
	        else if (_airState == AirState.FirstJumpReady && PlayState.Instance.GameTimer > _extraSurfaceTime)
	        {
	            // After the grace period the jump becomes a double jump if any remain; otherwise
	            // the first jump is treated as used.
	            _airState = IsDoubleJumpPossible ? AirState.SecondJumpReady : AirState.FirstJump;
	        }
	        else if (_airState == AirState.SecondJumpActivated && PlayState.Instance.GameTimer > _extraAirTime)
	        {
	            MakeDoubleJump();
	            _airState = AirState.SecondJump;
	        }

	        // UP must be released after the first jump before a double jump can be armed.
	        if (_airState == AirState.FirstJump && IsJustReleased(UpKey) && IsDoubleJumpPossible)
	        {
	            _airState = AirState.SecondJumpReady;
	        }

	        // Uses the held state, so keeping UP down jumps again as soon as the ground is
	        // touched.
	        if (IsPressed(UpKey))
	        {
	            if (_airState == AirState.FirstJumpReady)
	            {
	                MakeJump();
	                _airState = AirState.FirstJump;
	            }
	            else if (_airState == AirState.SecondJumpReady)
	            {
	                // The double jump is delayed: pressing arms it, and MakeDoubleJump fires on
	                // the first frame more than 0.1 s later.
	                _extraAirTime = PlayState.Instance.GameTimer + ExtraAirTime;
	                _airState = AirState.SecondJumpActivated;
	            }
	        }

	        // Only possible in the air and once per airtime, since touching a surface resets the
	        // state to FirstJumpReady.
	        if (!_isLanded && _airState != AirState.Domkrat && IsJustPressed(DownKey))
	        {
	            MakeDomkrat();
	            _airState = AirState.Domkrat;
	        }
	    }

	    protected float CalculateJumpHeight()
	    {
	        int jumpHeight = JumpHeightNormal;

	        // Example: 200 normally, 230 with the sprint boost or a running speed powerup.
	        if (_sprintBoost || ArrPowerupTimer[Powerup.TYPE_SPEED] > 0)
	            jumpHeight += JumpHeightPowerup;

	        return jumpHeight;
	    }

	    protected virtual void MakeJump()
	    {
	        _view.velocity.y = -CalculateJumpHeight();
	    }

	    protected virtual void MakeDoubleJump()
	    {
	        // Nothing in this class resets the count, so DoubleJumpsLeft only shrinks.
	        ++_doubleJumpsMade;
	        _view.velocity.y = -181.81817787737896;
	    }

	    protected virtual void MakeLand()
	    {
	        _isLanded = true;
	    }

	    protected virtual void MakeUnland()
	    {
	        _isLanded = false;
	    }

	    protected virtual void MakeDomkrat()
	    {
	        
	    }

	    public void StartRun()
	    {
	        _movementMode = MovementMode.Stop;
	    }

	    /// <summary>
	    /// Uses distance = cameraX - view x. Stop switches to Normal beyond IdealDistance. Normal
	    /// switches to Stop below StopDistance, or to CatchingUp beyond CatchingUpDistance.
	    /// CatchingUp returns to Normal below IdealDistance. With the defaults 80, 140 and 150, a
	    /// distance of 145 leaves Normal or CatchingUp as they are. At most one switch happens per
	    /// call.
	    /// </summary>
	    public void UpdateMovementMode(double cameraX)
	    {
	        // StopAtStart is left only through StartRun.
	        if (_movementMode == MovementMode.StopAtStart)
	            return;

	        double distance = cameraX - _view.x;

	        if (_movementMode == MovementMode.Stop && distance > IdealDistance)
	        {
	            _movementMode = MovementMode.Normal;
	            return;
	        }

	        if (_movementMode == MovementMode.CatchingUp && distance < IdealDistance)
	        {
	            _movementMode = MovementMode.Normal;
	            return;
	        }

	        if (_movementMode == MovementMode.Normal)
	        {
	            if (distance < StopDistance)
	            {
	                _movementMode = MovementMode.Stop;
	                return;
	            }

	            if (distance > CatchingUpDistance)
	            {
	                _movementMode = MovementMode.CatchingUp;
	                return;
	            }
	        }
	    }

	    public double CatchingUpDistance = 150;
	    public double IdealDistance = 140;
	    public double StopDistance = 80;

	    public virtual void PowerupStart(int type, double specifiedDuration = 0)
	    {
	        // Zero selects the configured duration; any other value is used as given.
	        if (specifiedDuration == 0)
	        {
	            // The configured duration is scaled by the percent for the powerup's current
	            // state: duration 10 and 150 give 15 s.
	            ArrPowerupTimer[type] = (AM.I.GameSettings.PowerupSettings.Duration * AM.I.GameSettings.PowerupSettings.Powerups[type].Actions[Powerup.I.state[type]]) /100.0;
	        }
	        else
	        {
	            ArrPowerupTimer[type] = specifiedDuration;
	        }

	        _view.SetPowerup(type, true);
	    
	        if (type == Powerup.TYPE_SPEED)
	        {
	            _view.ShowTrail(TrailReason.Powerup);
	        }
	        else if (type == Powerup.TYPE_SHIELD)
	        {
	            _view.ShowShield();
	        }
	    }

	    public virtual void PowerupEnd(int type)
	    {
	        _view.SetPowerup(type, false);

	        if (type == Powerup.TYPE_SPEED)
	        {
	            _view.HideTrail(TrailReason.Powerup);
	        }
	        else if (type == Powerup.TYPE_SHIELD)
	        {
	            _view.HideShield();
	        }
	    }
    }
}
