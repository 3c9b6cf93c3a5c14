// Stand-in for DOTween's Tween: the timeline shared by a Tweener and a Sequence (delay, loops, ease, OnStart), moved by DOTween's updater.
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType;
        internal AnimationCurve easeCurve;
        internal TweenCallback onStart;
        /// <summary>What a shortcut (DOPunchScale...) animates; DOKill finds tweens by it.</summary>
        internal object target;

        /// <summary>False once killed: a dead tween ignores every call, as in DOTween.</summary>
        internal bool active = true;
        /// <summary>Owned by a Sequence, which moves it; the updater leaves it alone.</summary>
        internal bool isSequenced;
        /// <summary>Time since the (re)start, delay included.</summary>
        internal float elapsed;
        internal bool started;
        internal bool completed;

        internal Tween(Ease ease)
        {
            easeType = ease;
        }

        /// <summary>Length of one loop, delay excluded.</summary>
        internal abstract float LoopDuration { get; }

        /// <summary>All loops, delay excluded; infinite loops give infinity.</summary>
        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : LoopDuration * loops; }
        }

        /// <summary>Delay and all loops, as a Sequence lays the tween out (infinite loops count once there).</summary>
        internal float NestedSpan
        {
            get { return delay + LoopDuration * (loops < 0 ? 1 : loops); }
        }

        private float PlayDuration
        {
            get { return isSequenced ? NestedSpan - delay : FullDuration; }
        }

        /// <summary>Runs once when the tween first plays after its delay (captures start values).</summary>
        internal virtual void Startup()
        {
        }

        /// <summary>Shows the tween at the eased fraction of one loop (0 = start, 1 = end).</summary>
        internal abstract void Apply(float easedFraction, int loop);

        /// <summary>Forgets the start so it plays (and calls OnStart) again; puts values back to the start if it had played.</summary>
        internal virtual void Rewind()
        {
            if (started)
            {
                Apply(0f, 0);
            }
            elapsed = 0f;
            started = false;
            completed = false;
        }

        /// <summary>
        /// Moves to the time (delay included, capped at the end) and applies it; returns true when at the end.
        /// </summary>
        internal bool Goto(float time)
        {
            elapsed = time;
            if (time < delay)
            {
                if (started)
                {
                    Apply(0f, 0);
                }
                return false;
            }
            if (!started)
            {
                started = true;
                Startup();
                if (onStart != null)
                {
                    onStart();
                }
            }
            float t = time - delay;
            bool done = t >= PlayDuration;
            float d = LoopDuration;
            int loop;
            float position;
            if (done)
            {
                loop = loops < 0 ? 0 : loops - 1;
                position = d;
            }
            else if (d <= 0f)
            {
                loop = 0;
                position = d;
            }
            else
            {
                loop = (int)(t / d);
                position = t - loop * d;
            }
            float fraction = d <= 0f ? 1f : position / d;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                fraction = 1f - fraction;
            }
            Apply(EaseManager.Evaluate(easeType, easeCurve, fraction), loop);
            if (done)
            {
                completed = true;
            }
            return done;
        }
    }

    /// <summary>Animates one value (or a transform for shortcuts) from a start to an end.</summary>
    public class Tweener : Tween
    {
        private readonly float _duration;
        private readonly TweenCallback _startup;
        private readonly DG.Tweening.Core.DOSetter<float> _apply;

        /// <summary>apply receives the eased fraction; startup captures start values when the tween first plays.</summary>
        internal Tweener(float duration, TweenCallback startup, DG.Tweening.Core.DOSetter<float> apply)
            : base(DOTween.defaultEaseType)
        {
            _duration = duration;
            _startup = startup;
            _apply = apply;
        }

        internal override float LoopDuration
        {
            get { return _duration; }
        }

        internal override void Startup()
        {
            if (_startup != null)
            {
                _startup();
            }
        }

        internal override void Apply(float easedFraction, int loop)
        {
            _apply(easedFraction);
        }
    }
}
