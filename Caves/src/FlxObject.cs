using UnityEngine;

/// <summary>
/// An object with a position, size and motion. The group calls preUpdate, update and postUpdate;
/// postUpdate moves it by velocity, acceleration and drag and clears touching, which FlxG.collide
/// sets again after the state's update. Its engine side is unityGO, a GameObject made here.
/// </summary>
public class FlxObject : FlxBasic{
    public const uint NONE    = 0;
    public const uint LEFT    = 0x0001;
    public const uint RIGHT   = 0x0010;
    public const uint UP      = 0x0100;
    public const uint DOWN    = 0x1000;
    public const uint FLOOR   = DOWN;

    /// <summary>
    /// Separation accepts an overlap up to both objects' moves this frame plus this many pixels;
    /// a deeper one is treated as no collision on that axis.
    /// </summary>
    private const double OVERLAP_BIAS = 4;

    public double x;
    public double y;
    public double width;
    public double height;
    public double angle;           //!< degrees, clockwise on screen

    public FlxPoint velocity;
    public FlxPoint acceleration;
    public FlxPoint drag;          //!< slows the velocity only while acceleration on that axis is 0
    public FlxPoint maxVelocity;   //!< 10000 means no limit
    public FlxPoint last;          //!< position at the start of this frame's update

    /// <summary>
    /// Immovable objects push others out but are never moved by a collision themselves.
    /// </summary>
    public bool immovable;

    /// <summary>
    /// Sides found touching by the last FlxG.collide, as LEFT/RIGHT/UP/DOWN bits; FLOOR means
    /// standing on something.
    /// </summary>
    public uint touching;

    public GameObject unityGO;

    // Game flags kept on every object: a dead runner or enemy, a taken pick-up.
    public bool isDead;
    public bool isTaken;

    private double _flickerTimer;
    private bool _flicker;

    public FlxObject(double X = 0, double Y = 0, double Width = 0, double Height = 0) : base(){
        x            = X;
        y            = Y;
        width        = Width;
        height       = Height;
        angle        = 0;
        last         = new FlxPoint(x, y);
        velocity     = new FlxPoint();
        acceleration = new FlxPoint();
        drag         = new FlxPoint();
        maxVelocity  = new FlxPoint(10000, 10000);
        immovable    = false;
        touching     = NONE;

        unityGO = new GameObject(GetType().Name);
    }

    public override void destroy(){
        Object.Destroy(unityGO);
        base.destroy();
    }

    public override void preUpdate(){
        last.x = x;
        last.y = y;
    }

    public override void postUpdate(){
        updateMotion();

        touching = NONE;

        // A negative duration flickers until flicker(0) is called.
        if(_flickerTimer > 0){
            _flickerTimer -= FlxG.elapsed;
            if(_flickerTimer <= 0){
                _flickerTimer = 0;
                _flicker = false;
            }
        }
    }

    public override void draw(){
        setViewActive(true);
        unityGO.transform.position = new Vector3((float)x, (float)-y, unityGO.transform.position.z);
    }

    /// <summary>
    /// Besides clearing alive and exists, hides the GameObject at once; the next draw after
    /// revive shows it again.
    /// </summary>
    public override void kill(){
        base.kill();
        setViewActive(false);
    }

    public bool isTouching(uint Direction){
        return (touching & Direction) > NONE;
    }

    /// <summary>
    /// Hides the object every other drawn frame for Duration seconds.
    /// </summary>
    public void flicker(double Duration = 1){
        _flickerTimer = Duration;
        if(_flickerTimer == 0)
            _flicker = false;
    }

    /// <summary>
    /// Called by draw: true on the frames a flickering object is hidden.
    /// </summary>
    protected bool flickerHidden(){
        if(_flickerTimer == 0)
            return false;
        _flicker = !_flicker;
        return _flicker;
    }

    internal void setViewActive(bool Value){
        if(unityGO.activeSelf != Value)
            unityGO.SetActive(Value);
    }

    /// <summary>
    /// Half the velocity change is applied before the move and half after, so a constant
    /// acceleration moves the object exactly. Example: from rest with acceleration 400 over 0.1 s
    /// the object moves 2 px and ends at speed 40.
    /// </summary>
    private void updateMotion(){
        double velocityDelta = (computeVelocity(velocity.x, acceleration.x, drag.x, maxVelocity.x) - velocity.x) / 2;
        velocity.x += velocityDelta;
        double delta = velocity.x * FlxG.elapsed;
        velocity.x += velocityDelta;
        x += delta;

        velocityDelta = (computeVelocity(velocity.y, acceleration.y, drag.y, maxVelocity.y) - velocity.y) / 2;
        velocity.y += velocityDelta;
        delta = velocity.y * FlxG.elapsed;
        velocity.y += velocityDelta;
        y += delta;
    }

    /// <summary>
    /// Acceleration wins over drag; drag brings the speed to 0 without crossing it; the result is
    /// then clamped to ±Max.
    /// </summary>
    private static double computeVelocity(double Velocity, double Acceleration, double Drag, double Max){
        if(Acceleration != 0){
            Velocity += Acceleration * FlxG.elapsed;
        }else if(Drag != 0){
            double d = Drag * FlxG.elapsed;
            if(Velocity - d > 0)
                Velocity -= d;
            else if(Velocity + d < 0)
                Velocity += d;
            else
                Velocity = 0;
        }
        if(Velocity != 0 && Max != 10000){
            if(Velocity > Max)
                Velocity = Max;
            else if(Velocity < -Max)
                Velocity = -Max;
        }
        return Velocity;
    }

    /// <summary>
    /// Pushes two overlapping objects apart, first in x, then in y, and sets their touching
    /// flags. Returns true if they were separated on either axis.
    /// </summary>
    internal static bool separate(FlxObject Object1, FlxObject Object2){
        bool separatedX = separateX(Object1, Object2);
        bool separatedY = separateY(Object1, Object2);
        return separatedX || separatedY;
    }

    /// <summary>
    /// Only the object moving into the other is stopped: the sides are decided by which moved
    /// further right this frame. The test uses last frame's y, so landing on a floor is no wall hit.
    /// </summary>
    private static bool separateX(FlxObject Object1, FlxObject Object2){
        if(Object1.immovable && Object2.immovable)
            return false;

        double overlap = 0;
        double obj1delta = Object1.x - Object1.last.x;
        double obj2delta = Object2.x - Object2.last.x;
        if(obj1delta != obj2delta){
            double obj1deltaAbs = System.Math.Abs(obj1delta);
            double obj2deltaAbs = System.Math.Abs(obj2delta);
            double obj1x = Object1.x - ((obj1delta > 0) ? obj1delta : 0);
            double obj2x = Object2.x - ((obj2delta > 0) ? obj2delta : 0);
            double obj1w = Object1.width + obj1deltaAbs;
            double obj2w = Object2.width + obj2deltaAbs;
            if(obj1x + obj1w > obj2x && obj1x < obj2x + obj2w &&
               Object1.last.y + Object1.height > Object2.last.y && Object1.last.y < Object2.last.y + Object2.height){
                double maxOverlap = obj1deltaAbs + obj2deltaAbs + OVERLAP_BIAS;
                if(obj1delta > obj2delta){
                    overlap = Object1.x + Object1.width - Object2.x;
                    if(overlap > maxOverlap){
                        overlap = 0;
                    }else{
                        Object1.touching |= RIGHT;
                        Object2.touching |= LEFT;
                    }
                }else{
                    overlap = Object1.x - Object2.width - Object2.x;
                    if(-overlap > maxOverlap){
                        overlap = 0;
                    }else{
                        Object1.touching |= LEFT;
                        Object2.touching |= RIGHT;
                    }
                }
            }
        }

        if(overlap == 0)
            return false;

        double obj1v = Object1.velocity.x;
        double obj2v = Object2.velocity.x;
        if(!Object1.immovable && !Object2.immovable){
            // Both move back by half; both leave with the mean speed.
            overlap *= 0.5;
            Object1.x -= overlap;
            Object2.x += overlap;
            Object1.velocity.x = (obj1v + obj2v) / 2;
            Object2.velocity.x = (obj1v + obj2v) / 2;
        }else if(!Object1.immovable){
            Object1.x -= overlap;
            Object1.velocity.x = obj2v;
        }else{
            Object2.x += overlap;
            Object2.velocity.x = obj1v;
        }
        return true;
    }

    /// <summary>
    /// Like separateX for y. An object falling onto another gets FLOOR; one standing on an
    /// immovable platform that moves in x is carried along with it.
    /// </summary>
    private static bool separateY(FlxObject Object1, FlxObject Object2){
        if(Object1.immovable && Object2.immovable)
            return false;

        double overlap = 0;
        double obj1delta = Object1.y - Object1.last.y;
        double obj2delta = Object2.y - Object2.last.y;
        if(obj1delta != obj2delta){
            double obj1deltaAbs = System.Math.Abs(obj1delta);
            double obj2deltaAbs = System.Math.Abs(obj2delta);
            double obj1y = Object1.y - ((obj1delta > 0) ? obj1delta : 0);
            double obj2y = Object2.y - ((obj2delta > 0) ? obj2delta : 0);
            double obj1h = Object1.height + obj1deltaAbs;
            double obj2h = Object2.height + obj2deltaAbs;
            if(Object1.x + Object1.width > Object2.x && Object1.x < Object2.x + Object2.width &&
               obj1y + obj1h > obj2y && obj1y < obj2y + obj2h){
                double maxOverlap = obj1deltaAbs + obj2deltaAbs + OVERLAP_BIAS;
                if(obj1delta > obj2delta){
                    overlap = Object1.y + Object1.height - Object2.y;
                    if(overlap > maxOverlap){
                        overlap = 0;
                    }else{
                        Object1.touching |= DOWN;
                        Object2.touching |= UP;
                    }
                }else{
                    overlap = Object1.y - Object2.height - Object2.y;
                    if(-overlap > maxOverlap){
                        overlap = 0;
                    }else{
                        Object1.touching |= UP;
                        Object2.touching |= DOWN;
                    }
                }
            }
        }

        if(overlap == 0)
            return false;

        double obj1v = Object1.velocity.y;
        double obj2v = Object2.velocity.y;
        if(!Object1.immovable && !Object2.immovable){
            overlap *= 0.5;
            Object1.y -= overlap;
            Object2.y += overlap;
            Object1.velocity.y = (obj1v + obj2v) / 2;
            Object2.velocity.y = (obj1v + obj2v) / 2;
        }else if(!Object1.immovable){
            Object1.y -= overlap;
            Object1.velocity.y = obj2v;
            if(Object2.active && obj1delta > obj2delta)
                Object1.x += Object2.x - Object2.last.x;
        }else{
            Object2.y += overlap;
            Object2.velocity.y = obj1v;
            if(Object1.active && obj2delta > obj1delta)
                Object2.x += Object1.x - Object1.last.x;
        }
        return true;
    }
}
