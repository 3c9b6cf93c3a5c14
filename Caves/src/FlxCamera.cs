using System;
using UnityEngine;
using Caves.CameraUtils;

/// <summary>
/// The view: scroll is the game position of the screen's top-left corner. While following a
/// target the target is kept at the centre. Flash, fade and shake run here and call their
/// callbacks when their time is up; draw moves the engine's main camera and feeds its
/// CameraFade overlay.
/// </summary>
public class FlxCamera{
    public int width;
    public int height;
    public FlxPoint scroll;
    public FlxObject target;

    private uint _flashColor;
    private double _flashDuration;
    private Action _flashComplete;
    private double _flashAlpha;

    private uint _fadeColor;
    private double _fadeDuration;
    private Action _fadeComplete;
    private double _fadeAlpha;

    private double _shakeIntensity;
    private double _shakeDuration;
    private Action _shakeComplete;
    private readonly FlxPoint _shakeOffset = new FlxPoint();
    private static readonly System.Random _random = new System.Random();

    public FlxCamera(int Width, int Height){
        width  = Width;
        height = Height;
        scroll = new FlxPoint();
    }

    public void follow(FlxObject Target){
        target = Target;
    }

    /// <summary>
    /// Fills the screen with Color, fading out over Duration seconds. A running flash is kept
    /// unless Force is set.
    /// </summary>
    public void flash(uint Color, double Duration, Action OnComplete, bool Force){
        if(!Force && _flashAlpha > 0)
            return;
        _flashColor    = Color;
        _flashDuration = Duration > 0 ? Duration : 0.000001;
        _flashComplete = OnComplete;
        _flashAlpha    = 1;
    }

    /// <summary>
    /// Covers the screen with Color over Duration seconds; it stays covered until the next state.
    /// A fade that is running or done is kept unless Force is set.
    /// </summary>
    public void fade(uint Color, double Duration, Action OnComplete, bool Force){
        if(!Force && _fadeAlpha > 0)
            return;
        _fadeColor    = Color;
        _fadeDuration = Duration > 0 ? Duration : 0.000001;
        _fadeComplete = OnComplete;
        _fadeAlpha    = double.Epsilon;
    }

    /// <summary>
    /// Jolts the view by up to Intensity of its size each frame for Duration seconds. A running
    /// shake is kept unless Force is set.
    /// </summary>
    public void shake(double Intensity, double Duration, Action OnComplete, bool Force){
        if(!Force && _shakeDuration > 0)
            return;
        _shakeIntensity = Intensity;
        _shakeDuration  = Duration;
        _shakeComplete  = OnComplete;
    }

    public void update(){
        if(target != null){
            scroll.x = target.x + target.width / 2 - width / 2.0;
            scroll.y = target.y + target.height / 2 - height / 2.0;
        }

        if(_flashAlpha > 0){
            _flashAlpha -= FlxG.elapsed / _flashDuration;
            if(_flashAlpha <= 0){
                _flashAlpha = 0;
                if(_flashComplete != null)
                    _flashComplete();
            }
        }

        if(_fadeAlpha > 0 && _fadeAlpha < 1){
            _fadeAlpha += FlxG.elapsed / _fadeDuration;
            if(_fadeAlpha >= 1){
                _fadeAlpha = 1;
                if(_fadeComplete != null)
                    _fadeComplete();
            }
        }

        if(_shakeDuration > 0){
            _shakeDuration -= FlxG.elapsed;
            if(_shakeDuration <= 0){
                _shakeOffset.x = 0;
                _shakeOffset.y = 0;
                if(_shakeComplete != null)
                    _shakeComplete();
            }else{
                _shakeOffset.x = (_random.NextDouble() * 2 - 1) * _shakeIntensity * width;
                _shakeOffset.y = (_random.NextDouble() * 2 - 1) * _shakeIntensity * height;
            }
        }
    }

    /// <summary>
    /// Centres the main camera on the view (engine y grows upwards) and sets its overlay to the
    /// stronger of flash and fade.
    /// </summary>
    public void draw(){
        Camera main = Camera.main;
        if(main == null)
            return;
        Vector3 position = main.transform.position;
        main.transform.position = new Vector3((float)(scroll.x + width / 2.0 + _shakeOffset.x),
                                              (float)-(scroll.y + height / 2.0 + _shakeOffset.y), position.z);
        CameraFade overlay = main.GetComponent<CameraFade>();
        if(overlay != null){
            bool fading = _fadeAlpha >= _flashAlpha;
            overlay.alpha = fading ? _fadeAlpha : _flashAlpha;
            overlay.color = FH.convertColorInt((int)(fading ? _fadeColor : _flashColor));
        }
    }
}
