/*
 * In-game mission panel. Each show hides every label, hands the labels to
 * Mission.I.addListCurrentInGame outside the tutorial, and fades the widget out after a delay.
 */
using Caves.src;
using DG.Tweening;
using UnityEngine;
using Ease = DG.Tweening.Ease;

namespace Caves.UI
{
    [RequireComponent(typeof(UIWidget))]
    public class MissionsInGame : MonoBehaviour, IOnShowListener
    {
        public UILabel[] missionsInProgress; 

        private UIWidget _widget;
        private DG.Tweening.Tweener _tweener;

        [SerializeField]
        private float _timeToDisapper = 0.5f;
        [SerializeField]
        private float _delay = 8f;
        [SerializeField]
        private Ease _easing = Ease.Linear;

        public void Awake()
        {
            _widget = GetComponent<UIWidget>();
        }

        public void OnShow()
        {
            foreach (var mission in missionsInProgress)
            {
                NGUITools.SetActive(mission.gameObject, false);
            }
            // In the tutorial the labels stay hidden, and the widget's alpha and any running tween
            // are left untouched.
            if (Registry.I.isTutorial)
            {
                return;
            }
            Mission.I.addListCurrentInGame(missionsInProgress);
            // Killing the previous tween stops two fades from writing alpha at once when the panel
            // is shown again quickly.
            if (_tweener != null)
            {
                _tweener.Kill();
            }
            _widget.alpha = 1;
            // With the defaults the panel stays opaque for 8 seconds, then fades to 0 over 0.5
            // seconds.
            _tweener = DOTween.To(value => { _widget.alpha = value; }, 1, 0, _timeToDisapper).SetDelay(_delay).SetEase(_easing);
        }
    }
}
