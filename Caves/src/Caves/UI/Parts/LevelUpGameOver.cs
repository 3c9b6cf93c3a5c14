/*
 * Builds and plays a DOTween sequence for the game-over progress panel. The panel fades in, then
 * shows either a max-level marker or a progress slider that counts up; on a level-up it then
 * morphs into a new-level panel with rewards. Init resets the widgets, queues the tweens and
 * returns how long they run after the start delay. OnDisable completes any running sequence, and
 * Awake must run before Init to cache the panel's own widget.
 */
using System;
using DG.Tweening;
using ServersideGameCode.LevelUp;
using ServersideGameCode.Outfits;
using UnityEngine;

namespace Caves.UI.Parts
{
    public class LevelUpGameOver : MonoBehaviour
    {
        [SerializeField]
        private float _counterTime = 0.5f;
        [SerializeField]
        private float _transformTime = 0.5f;
        [SerializeField]
        private Ease _easeFunc = Ease.InQuad;
        /// <summary>
        /// _fromSize and _toSize bound the back sprite's height, which UpdateWidgets blends between
        /// them.
        /// </summary>
        [SerializeField]
        private int _fromSize = 28;
        [SerializeField]
        private int _toSize = 82;

        [SerializeField]
        private UISprite _backSprite;

        [SerializeField]
        private GameObject _maxLevel;
        [SerializeField]
        private UIWidget _progressbarWidget;
        [SerializeField]
        private UISlider _slider;
        [SerializeField]
        private UILabel _expLabel;
        [SerializeField]
        private UIWidget _reachedNewLevelWidget;
        [SerializeField]
        private UILabel _newLevelLabel;
        [SerializeField]
        private UILabel _diamondsLabel;
        [SerializeField]
        private UILabel _bonusPercent;
        [SerializeField]
        private GameObject _newItem;
        [SerializeField]
        private UI2DSprite _hatSprite;
        [SerializeField]
        private UISprite _outfitSprite;


        private UIWidget _myWidget;
        /// <summary>
        /// Denominator for UpdateValue. Init sets it before the first slider update.
        /// </summary>
        private int _totalValue;
        private Sequence _animation;

        private void Awake()
        {
            _myWidget = GetComponent<UIWidget>();
        }

        /// <summary>
        /// Puts every widget back into its pre-animation state so each Init call starts from the
        /// same look.
        /// </summary>
        private void SetDefaultValues()
        {
            _myWidget.alpha = 0;
            _backSprite.height = _fromSize;
            _progressbarWidget.alpha = 1;
            _reachedNewLevelWidget.alpha = 0;
            NGUITools.SetActive(_maxLevel, false);
            NGUITools.SetActive(_backSprite.gameObject, false);
        }

        private void OnDisable()
        {
            if (_animation != null)
            {
                // Completing with callbacks jumps every tween to its end value, so a disabled
                // panel is left fully shown rather than mid-fade.
                _animation.Complete(true);
                _animation = null;
            }
        }

        public float Init(float delay, int currentValue, int totalValue, int deltaValue, int currentLevel, int newLevel = -1, LevelUpDefinition definition = null, SkinInfo skin = null, OutfitDefinition outfit = null)
        {
            SetDefaultValues();
            _animation = DOTween.Sequence();
            _animation.AppendInterval(delay);
            _animation.Append(DOTween.To(value =>
            {
                _myWidget.alpha = value;
            }, 0, 1, 0.4f));
            // A totalValue of -1 selects the max-level view: no slider and no counting.
            if (totalValue == -1)
            {
                NGUITools.SetActive(_maxLevel, true);
            }
            else
            {
                NGUITools.SetActive(_backSprite.gameObject, true);
                _expLabel.text = Localization.Get("LEVEL") + " " + currentLevel;

                // A newLevel of -1 means no level-up. Otherwise definition must be non-null,
                // because its Reward and Bonus are read.
                if (newLevel != -1)
                {
                    _newLevelLabel.text = Localization.Get("LEVELUP_TEXT").Replace("XXX", newLevel.ToString());
                    _diamondsLabel.text = definition.Reward.ToString();
                    _bonusPercent.text = definition.Bonus + "%";
                    NGUITools.SetActive(_newItem, skin != null || outfit != null);
                    NGUITools.SetActive(_hatSprite.gameObject, skin != null);
                    NGUITools.SetActive(_outfitSprite.gameObject, outfit != null);

                    if (skin != null)
                    {
                        _hatSprite.sprite2D = skin.imgHat.Default;
                    }

                    if (outfit != null)
                    {
                        _outfitSprite.spriteName = outfit.Key;
                    }
                }

                _totalValue = totalValue;
                // Places the slider at the starting fraction at once, before the counting tween
                // runs; for example, 50 of 200 gives 0.25.
                UpdateValue(currentValue);
                if (deltaValue != 0)
                {
                    _animation.Append(DOTween.To(UpdateValue, currentValue, currentValue + deltaValue, _counterTime).SetEase(_easeFunc));
                    // The level-up transition is queued only when the value also changes, and it
                    // runs after the counter finishes.
                    if (newLevel != -1)
                    {
                        _animation.Append(DOTween.To(UpdateWidgets, 0f, 1f, _transformTime).SetEase(_easeFunc).OnStart(() => Sounds.I.play(Sounds.I.SndCongrats)));
                    }
                }
            }
            
            // Duration includes the delay, so subtracting it gives the visible run time; for
            // example, 0.4 fade + 0.5 count + 0.5 transform = 1.4 s.
            return _animation.Duration(true) - delay;
        }

        private void UpdateValue(float value)
        {
            _slider.value = value / _totalValue;
        }

        private void UpdateWidgets(float percent)
        {
            _progressbarWidget.alpha = 1 - percent;
            _reachedNewLevelWidget.alpha = percent;
            // Linear blend of the two heights: with 28 and 82, a percent of 0.5 gives 28 + 54*0.5
            // = 55.
            _backSprite.height = (int)(_fromSize + (_toSize - _fromSize)*percent);
        }
    }
}
