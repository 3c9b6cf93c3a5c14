// Stand-in for DOTween's ShortcutExtensions: tweens made straight from a Transform (DOPunchScale) and DOKill by target.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Swings localScale by punch and back to where it was: vibrato outward swings, each return swing cut to
        /// elasticity (0..1), the whole shrinking to rest at the end.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            if (vibrato < 1)
            {
                vibrato = 1;
            }
            elasticity = elasticity < 0f ? 0f : elasticity > 1f ? 1f : elasticity;
            Vector3 start = Vector3.zero;
            int halfSwings = vibrato * 2;
            var tweener = new Tweener(duration, () => start = target.localScale, f =>
            {
                float swing = f * halfSwings;
                int index = (int)swing;
                if (index >= halfSwings)
                {
                    target.localScale = start;
                    return;
                }
                float amplitude = (index % 2 == 0 ? 1f : -elasticity) * (1f - (float)index / halfSwings);
                float offset = amplitude * (float)System.Math.Sin(System.Math.PI * (swing - index));
                target.localScale = start + punch * offset;
            });
            tweener.target = target;
            return DOTween.Add(tweener);
        }

        /// <summary>Kills the live tweens made on this target (sending them to their end first when complete); returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.KillTarget(target, complete);
        }
    }
}
