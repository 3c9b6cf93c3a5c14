/*
 * Drives the game-over buttons' visibility and attention tweens. Start builds the revive pulse
 * once, and Init relies on that sequence existing. Each Init shows the restart button from level
 * 10 and the revive button only in Full mode. In Full mode it also restarts the revive pulse and
 * starts an endless back-button pulse, after resetting any earlier tween.
 */
using DG.Tweening;
using UnityEngine;

namespace Caves.UI.Parts
{
    public class GameOverButtons : MonoBehaviour
    {
        [SerializeField]
        private GameObject _backButton;

        [SerializeField]
        private ReviveButton _reviveButton;

        [SerializeField]
        private GameObject _restartButton;

        private Sequence _reviveSequence;

        public void Start()
        {
            // The revive sequence repeats forever: a 3.5 s pause, then a 1 s punch scale of 0.15.
            _reviveSequence = DOTween.Sequence();
            _reviveSequence.AppendInterval(3.5f);
            _reviveSequence.Append(_reviveButton.transform.DOPunchScale(new Vector3(0.15f, 0.15f, 0.15f), 1, 1, 0.2f));
            _reviveSequence.SetLoops(-1, LoopType.Restart);
        }

        public void Init(GameOverMode mode)
        {
            NGUITools.SetActive(_restartButton.gameObject, User.I.Level >= 10);
            NGUITools.SetActive(_reviveButton.gameObject, mode == GameOverMode.Full);

            if (mode == GameOverMode.Full)
            {
                _reviveSequence.Restart(true);
            }

            // Killing the tweens and resetting the scale keeps repeated Init calls from stacking
            // loops. It also stops a punch that was interrupted mid-way from leaving the button at
            // a changed scale.
            _backButton.transform.DOKill(false);
            _backButton.transform.localScale = Vector3.one;
            if (mode == GameOverMode.Full)
            {
                _backButton.transform.DOPunchScale(new Vector3(0.25f, 0.25f, 0.25f), 2, 1, 0.2f).SetLoops(-1, LoopType.Restart);
            }
        }

        public void SetFresh()
        {
            _reviveButton.SetFresh();
        }

        public void SetAdFailed()
        {
            _reviveButton.SetAdFailed();
        }
    }
}
