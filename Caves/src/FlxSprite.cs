using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object drawn from a SpriteContainer, one tile per frame, with named animations. Drawing is
/// the engine's: draw hands the current tile, position, flip, scale, rotation and colour to the
/// SpriteRenderer on unityGO.
/// </summary>
public class FlxSprite : FlxObject{
    public double alpha;           //!< 0 transparent .. 1 opaque
    public uint color;             //!< 0xRRGGBB tint, white by default
    public FlxPoint scale;
    public FlxPoint offset;        //!< where the hitbox sits inside the frame
    public uint facing;            //!< LEFT shows the mirrored frame if the graphic was loaded with Reverse
    public bool finished;          //!< the current animation has reached its last frame

    private class Anim{
        public string name;
        public int[] frames;
        public double delay;       //!< seconds per frame; 0 shows the first frame only
        public bool looped;
    }

    private SpriteContainer _graphic;
    private bool _flipped;
    private readonly Dictionary<string, Anim> _animations = new Dictionary<string, Anim>();
    private Anim _curAnim;
    private int _curFrame;         //!< position in the current animation's frame list
    private int _curIndex;         //!< tile shown
    private double _frameTimer;
    private readonly SpriteRenderer _renderer;

    public FlxSprite(double X = 0, double Y = 0, SpriteContainer SimpleGraphic = null) : base(X, Y){
        alpha    = 1;
        color    = 0xFFFFFF;
        scale    = new FlxPoint(1, 1);
        offset   = new FlxPoint();
        facing   = RIGHT;
        finished = false;

        _renderer = unityGO.AddComponent<SpriteRenderer>();

        if(SimpleGraphic != null)
            loadGraphic(SimpleGraphic);
    }

    /// <summary>
    /// Each tile of the container is one frame. Width and Height give the frame size, 0 takes the
    /// first tile's size; the hitbox starts at the frame size. Reverse lets facing LEFT mirror
    /// the frames. The tiles come cut already, so Animated and Unique change nothing here.
    /// </summary>
    public FlxSprite loadGraphic(SpriteContainer Graphic, bool Animated = false, bool Reverse = false, int Width = 0, int Height = 0, bool Unique = false){
        _graphic = Graphic;
        _flipped = Reverse;
        if(Width == 0)
            Width = (int)Graphic.Default.rect.width;
        if(Height == 0)
            Height = (int)Graphic.Default.rect.height;
        width       = Width;
        height      = Height;
        _curAnim    = null;
        _curIndex   = 0;
        return this;
    }

    /// <summary>
    /// Frames are tile indexes. FrameRate is in frames per second; 0 holds the first frame.
    /// </summary>
    public void addAnimation(string Name, int[] Frames, int FrameRate = 0, bool Looped = true){
        _animations[Name] = new Anim{
            name   = Name,
            frames = Frames,
            delay  = FrameRate > 0 ? 1.0 / FrameRate : 0,
            looped = Looped
        };
    }

    /// <summary>
    /// Starts an animation from its first frame. Playing the one already running does nothing,
    /// unless Force is set or it was a finished one-shot animation.
    /// </summary>
    public void play(string AnimName, bool Force = false){
        if(!Force && _curAnim != null && AnimName == _curAnim.name && (_curAnim.looped || !finished))
            return;
        Anim anim;
        if(!_animations.TryGetValue(AnimName, out anim))
            return;
        _curAnim    = anim;
        _curFrame   = 0;
        _frameTimer = 0;
        _curIndex   = anim.frames[0];
        finished    = anim.delay <= 0;
    }

    /// <summary>
    /// The tile shown. Setting it stops the current animation.
    /// </summary>
    public int frame{
        get { return _curIndex; }
        set {
            _curAnim  = null;
            _curIndex = value;
        }
    }

    public override void postUpdate(){
        base.postUpdate();
        updateAnimation();
    }

    /// <summary>
    /// Advances the animation by FlxG.elapsed, possibly several frames at once; a looped one
    /// wraps to its first frame, a one-shot one stays on its last.
    /// </summary>
    private void updateAnimation(){
        if(_curAnim == null || _curAnim.delay <= 0 || (!_curAnim.looped && finished))
            return;
        _frameTimer += FlxG.elapsed;
        while(_frameTimer > _curAnim.delay){
            _frameTimer -= _curAnim.delay;
            if(_curFrame == _curAnim.frames.Length - 1){
                if(_curAnim.looped)
                    _curFrame = 0;
                finished = true;
            }else{
                _curFrame++;
            }
            _curIndex = _curAnim.frames[_curFrame];
        }
    }

    public override void draw(){
        if(flickerHidden()){
            setViewActive(false);
            return;
        }
        setViewActive(true);

        // Art missing a tile keeps the last one shown.
        if(_graphic != null && _graphic.tiles != null && _curIndex < _graphic.tiles.Length)
            _renderer.sprite = _graphic.tiles[_curIndex];
        _renderer.flipX = _flipped && facing == LEFT;
        _renderer.color = FH.convertColorInt((int)color, alpha);
        _renderer.sortingOrder = RenderOrder.Next();

        // Flixel's y grows downwards, the engine's upwards.
        Transform t = unityGO.transform;
        t.position = new Vector3((float)(x - offset.x), (float)-(y - offset.y), t.position.z);
        t.localScale = new Vector3((float)scale.x, (float)scale.y, 1);
        t.localEulerAngles = new Vector3(0, 0, (float)-angle);
    }
}
