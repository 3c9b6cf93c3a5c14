// Stand-in for DOTween's DOTween class: creates tweens and sequences and moves every live tween each engine frame through a hidden updater object.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>Ease of a new Tweener (a Sequence starts Linear).</summary>
        public static Ease defaultEaseType = Ease.OutQuad;

        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _updater;

        /// <summary>Tweens the float from startValue to endValue through the setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Add(new Tweener(duration, null, f => setter(startValue + (endValue - startValue) * f)));
        }

        /// <summary>Tweens the colour from the getter's value when the tween starts to endValue.</summary>
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            Color start = default(Color);
            return Add(new Tweener(duration, () => start = getter(), f => setter(new Color(
                start.r + (endValue.r - start.r) * f,
                start.g + (endValue.g - start.g) * f,
                start.b + (endValue.b - start.b) * f,
                start.a + (endValue.a - start.a) * f))));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        /// <summary>Kills every tween without calling anything; destroy also removes the hidden updater.</summary>
        public static void Clear(bool destroy = false)
        {
            foreach (var tween in _tweens)
            {
                tween.active = false;
                var sequence = tween as Sequence;
                if (sequence != null)
                {
                    sequence.KillItems();
                }
            }
            _tweens.Clear();
            if (destroy && _updater != null)
            {
                Object.Destroy(_updater.gameObject);
                _updater = null;
            }
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (_updater == null)
            {
                // No updater (first use, or the world was reset or Clear(true) ran): tweens of the
                // old one are gone with it.
                _tweens.Clear();
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                _updater = go.AddComponent<DOTweenComponent>();
            }
            _tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            _tweens.Remove(tween);
        }

        internal static void Kill(Tween tween)
        {
            tween.active = false;
            var sequence = tween as Sequence;
            if (sequence != null)
            {
                sequence.KillItems();
            }
            _tweens.Remove(tween);
        }

        internal static int KillTarget(object target, bool complete)
        {
            int killed = 0;
            foreach (var tween in _tweens.ToArray())
            {
                if (tween.active && tween.target == target)
                {
                    tween.Kill(complete);
                    killed++;
                }
            }
            return killed;
        }

        /// <summary>One frame of every live tween; tweens made during it start next frame.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (!tween.active)
                {
                    continue;
                }
                var targetObject = tween.target as Object;
                if (targetObject is not null && targetObject == null)
                {
                    // The animated object was destroyed.
                    Kill(tween);
                    continue;
                }
                if (tween.Goto(tween.elapsed + deltaTime))
                {
                    Kill(tween);
                }
            }
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>The hidden object whose Update moves all tweens with the engine's frame time.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
