// Stand-in for DOTween's TweenSettingsExtensions: chained settings of a tween (delay, ease, loops, OnStart) and the building of a Sequence.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t.active)
            {
                t.delay = delay;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t.active)
            {
                t.easeType = ease;
                t.easeCurve = null;
            }
            return t;
        }

        /// <summary>The curve is evaluated over each loop (time 0..1).</summary>
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            if (t.active)
            {
                t.easeType = Ease.INTERNAL_Custom;
                t.easeCurve = animCurve;
            }
            return t;
        }

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t.active)
            {
                t.loops = loops == 0 ? 1 : loops;
            }
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t.active)
            {
                t.loops = loops == 0 ? 1 : loops;
                t.loopType = loopType;
            }
            return t;
        }

        /// <summary>Runs when the tween first plays after its delay (and again after a Restart or a new Sequence loop).</summary>
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t.active)
            {
                t.onStart = action;
            }
            return t;
        }

        /// <summary>Adds the tween at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.LoopDuration, t);
            return s;
        }

        /// <summary>Adds the tween at the time, overlapping what is there.</summary>
        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Add(atPosition, t);
            return s;
        }

        /// <summary>Adds an empty stretch at the end of the sequence.</summary>
        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AddInterval(interval);
            return s;
        }
    }
}
