// Stand-in for DOTween's ease evaluation: turns a tween's elapsed fraction into an eased fraction.
using System;
using UnityEngine;

namespace DG.Tweening.Core.Easing
{
    internal static class EaseManager
    {
        private const float BackOvershoot = 1.70158f;

        /// <summary>Eased fraction for the fraction t (0..1) of one loop.</summary>
        internal static float Evaluate(Ease ease, AnimationCurve curve, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuad:
                    return t * t;
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutExpo:
                    return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((BackOvershoot + 1f) * t + BackOvershoot) + 1f;
                case Ease.INTERNAL_Custom:
                    return curve != null ? curve.Evaluate(t) : t;
                default:
                    return t;
            }
        }
    }
}
