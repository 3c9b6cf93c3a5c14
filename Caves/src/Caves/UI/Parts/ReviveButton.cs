/*
 * Chooses one of four revive variants each time it is shown. The first revive of a game is free
 * for Pro users, or offered through an ad for non-Pro users while no ad has failed. Every other
 * case shows the gem price. SetAdFailed and Pro changes redraw the button by calling OnShow again.
 */
using Caves.Logic;
using UnityEngine;

namespace Caves.UI.Parts
{
    public class ReviveButton : MonoBehaviour, IOnShowListener, IOnHideListener
    {
        [SerializeField]
        private UILabel _reviveCostLabel;

        [SerializeField]
        private GameObject _reviveGems;

        [SerializeField]
        private GameObject _revivePro;

        [SerializeField]
        private GameObject _reviveAds;

        [SerializeField]
        private GameObject _reviveAdsAndPro;

        private bool _adFailed;

        public void OnShow()
        {
            // All variants are hidden first, so only the branch taken below becomes visible.
            NGUITools.SetActive(_reviveGems, false);
            NGUITools.SetActive(_revivePro, false);
            NGUITools.SetActive(_reviveAds, false);
            NGUITools.SetActive(_reviveAdsAndPro, false);

            // A revive is free only when none has been used in this game.
            var revives = PlayState.Instance.GameRevives;

            if (revives == 0)
            {
                //It is free
                if (User.I.Pro)
                {
                    //User is pro, free revive
                    NGUITools.SetActive(_revivePro, true);
                    return;
                }

                if (!_adFailed)
                {
                    //User is not pro, but he have chance no watch ad
                    if (User.I.Level >= ApplicationManager.AM.I.GameSettings.FeatureSettings.ProButtonLevel)
                    {
                        // From ProButtonLevel upward, the ad variant also offers Pro.
                        NGUITools.SetActive(_reviveAdsAndPro, true);

                        // If Pro is bought while this is shown, the redraw switches to the free
                        // Pro variant. OnHide removes this handler.
                        User.I.OnProChanged += HandleProChanged;
                    }
                    else
                    {
                        NGUITools.SetActive(_reviveAds, true);
                    }

                    return;
                }
            }

            //It is not free
            NGUITools.SetActive(_reviveGems, true);
            // This path is reached after a revive has been used, or for a non-Pro user whose ad
            // failed.
            _reviveCostLabel.text = BuyManager.ReviveCost().ToString();
        }

        public void SetFresh()
        {
            // Clears the ad failure for a new game-over without redrawing.
            _adFailed = false;
        }

        public void SetAdFailed()
        {
            _adFailed = true;
            // Redraws at once, so a non-Pro user falls through to the gem price.
            OnShow();
        }

        public void OnHide()
        {
            User.I.OnProChanged -= HandleProChanged;
        }

        private void HandleProChanged()
        {
            OnShow();
        }
    }
}
