// Stand-in for DOTween's TweenExtensions: control of a created tween (Kill, Complete, Restart, Duration).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>True when the call is to be ignored: a dead or sequenced tween, or a null one (logged, as the plug-in does).</summary>
        private static bool Ignored(Tween t)
        {
            if (t == null)
            {
                Debug.LogWarning("DOTween: this Tween is null");
                return true;
            }
            return !t.active || t.isSequenced;
        }

        /// <summary>
        /// Kills the tween (after sending it to its end when complete is true); a dead tween ignores later calls, and
        /// one inside a Sequence lives and dies with it.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (Ignored(t))
            {
                return;
            }
            if (complete)
            {
                t.Complete();
            }
            DOTween.Kill(t);
        }

        /// <summary>Sends the tween to its end (OnStart of what had not started runs) and kills it; no effect on infinite loops.</summary>
        public static void Complete(this Tween t)
        {
            if (Ignored(t) || t.loops < 0)
            {
                return;
            }
            t.Goto(t.delay + t.FullDuration);
            DOTween.Kill(t);
        }

        /// <summary>
        /// As Complete(); withCallbacks is about a Sequence's own inserted callbacks, which the game never adds,
        /// so both forms do the same.
        /// </summary>
        public static void Complete(this Tween t, bool withCallbacks)
        {
            t.Complete();
        }

        /// <summary>Rewinds to the start (values back, OnStart again) and plays; includeDelay false skips the delay.</summary>
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (Ignored(t))
            {
                return;
            }
            t.Rewind();
            if (!includeDelay)
            {
                t.elapsed = t.delay;
            }
        }

        /// <summary>Length without the delay; includeLoops counts all loops (infinity for infinite loops), else one.</summary>
        public static float Duration(this Tween t, bool includeLoops = true)
        {
            return includeLoops ? t.FullDuration : t.LoopDuration;
        }
    }
}
