/*
 * Badge that compares the player's level with the level recorded on the last click, which is
 * stored in PlayerPrefs under the subclass's PrefsKey. A level change or a newly recorded level
 * only sets a flag, and the badge is recomputed the next time the object is enabled.
 */
using UnityEngine;

namespace Caves.UI.Badges
{
    public abstract class BaseLevelBadge : BaseBadge
    {
        private bool _flagUpdate;

        protected abstract string PrefsKey { get; }

        /// <summary>
        /// -1 means not yet read; the first get loads the stored value, or 1 if none is stored.
        /// </summary>
        private int _lastLevelEnterCached = -1;

        protected override void Start()
        {
            base.Start();
            User.I.OnLevelChanged += OnLevelChanged;
        }

        public void OnDestroy()
        {
            User.I.OnLevelChanged -= OnLevelChanged;
        }

        private void OnLevelChanged()
        {
            _flagUpdate = true;
        }

        public void OnClick()
        {
            LastLevelEnter = User.I.Level;
        }

        public void OnEnable()
        {
            if (_flagUpdate)
            {
                UpdateBadge();
                _flagUpdate = false;
            }
        }

        public int LastLevelEnter
        {
            get
            {
                if (_lastLevelEnterCached == -1)
                {
                    _lastLevelEnterCached = PlayerPrefs.GetInt(PrefsKey, 1);
                }
                return _lastLevelEnterCached;
            }
            set
            {
                // Writing and saving only on change avoids a PlayerPrefs.Save on repeated clicks
                // at the same level.
                if (_lastLevelEnterCached != value)
                {
                    _lastLevelEnterCached = value;
                    PlayerPrefs.SetInt(PrefsKey, value);
                    PlayerPrefs.Save();
                    _flagUpdate = true;
                }
            }
        }
    }
}
