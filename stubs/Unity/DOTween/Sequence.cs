// Stand-in for DOTween's Sequence: a timeline of nested tweens and intervals that plays as one tween.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private struct Item
        {
            public float Start;
            public Tween Tween;
        }

        private readonly List<Item> _items = new List<Item>();
        private float _duration;
        private int _currentLoop;

        internal Sequence()
            : base(Ease.Linear)
        {
        }

        internal override float LoopDuration
        {
            get { return _duration; }
        }

        /// <summary>Takes the tween out of the updater and places it at the time; a dead or already nested tween is ignored.</summary>
        internal void Add(float start, Tween tween)
        {
            if (!active || tween == null || !tween.active || tween.isSequenced)
            {
                return;
            }
            DOTween.Remove(tween);
            tween.isSequenced = true;
            _items.Add(new Item { Start = start, Tween = tween });
            if (start + tween.NestedSpan > _duration)
            {
                _duration = start + tween.NestedSpan;
            }
        }

        internal void AddInterval(float interval)
        {
            if (active)
            {
                _duration += interval;
            }
        }

        internal override void Apply(float easedFraction, int loop)
        {
            if (loop != _currentLoop)
            {
                // A new loop plays the nested tweens again from their start.
                RewindItems();
                _currentLoop = loop;
            }
            float position = easedFraction * _duration;
            // At the end every nested tween is at its end too (no rounding of start + span).
            bool atEnd = easedFraction >= 1f;
            foreach (var item in _items)
            {
                float local = atEnd ? item.Tween.NestedSpan : position - item.Start;
                if (local < 0f && !item.Tween.started)
                {
                    continue;
                }
                if (item.Tween.completed && local >= item.Tween.NestedSpan)
                {
                    continue;
                }
                item.Tween.Goto(local < 0f ? 0f : local);
            }
        }

        internal override void Rewind()
        {
            RewindItems();
            _currentLoop = 0;
            elapsed = 0f;
            started = false;
            completed = false;
        }

        internal void KillItems()
        {
            foreach (var item in _items)
            {
                item.Tween.active = false;
            }
        }

        private void RewindItems()
        {
            // Backwards, so where two tweens share a value the earliest one's start wins.
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                _items[i].Tween.Rewind();
            }
        }
    }
}
