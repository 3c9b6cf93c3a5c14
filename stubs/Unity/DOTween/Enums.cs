// Stand-in for DOTween's Ease and LoopType enums and its callback/getter/setter delegates (the values the game names).
namespace DG.Tweening
{
    /// <summary>Ease curves the game names, with DOTween's numbering.</summary>
    public enum Ease
    {
        Linear = 1,
        InQuad = 5,
        OutQuad = 6,
        InCubic = 8,
        OutExpo = 18,
        OutBack = 27,
        /// <summary>Set by SetEase(AnimationCurve): the curve is evaluated instead of a formula.</summary>
        INTERNAL_Custom = 37
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public delegate void TweenCallback();
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
