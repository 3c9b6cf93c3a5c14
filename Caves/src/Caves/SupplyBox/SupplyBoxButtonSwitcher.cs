/*
 * Shows the supply box panel that matches the current state. Each frame, Update reads the supply
 * box data, which also advances its countdown. When boxes are left, it shows the available panel
 * for Pro or non-Pro users and hides the unavailable one. Otherwise it shows the unavailable panel
 * with a countdown. OnShow runs separately and applies the level gates for the Pro button and for
 * the whole object.
 */
using Caves.UI;
using UnityEngine;

namespace Caves.SupplyBox
{
    public class SupplyBoxButtonSwitcher : MonoBehaviour, IOnShowListener
    {
        [SerializeField]
        private GameObject _proButton;

        [SerializeField]
        private GameObject _boxAvailableNotPro;

        [SerializeField]
        private GameObject _boxAvailablePro;

        [SerializeField]
        private GameObject _boxNotAvailable;

        [SerializeField]
        private UILabel _timerLabel;

        public void Update()
        {
            SupplyBoxSystem.SupplyBoxData data = User.I.SupplyBoxSystem.SupplyBox;

            if (data.SupplyBoxes > 0)
            {
                // Both slots may point to the same object. Toggling it to Pro and then to !Pro
                // would leave it hidden for non-Pro users, so a shared object is simply shown.
                if (_boxAvailableNotPro == _boxAvailablePro)
                {
                    _boxAvailablePro.SetActive(true);
                }
                else
                {
                    _boxAvailablePro.SetActive(User.I.Pro);
                    _boxAvailableNotPro.SetActive(!User.I.Pro);
                }

                _boxNotAvailable.SetActive(false);
            }
            else
            {
                _boxAvailablePro.SetActive(false);
                _boxAvailableNotPro.SetActive(false);
                _boxNotAvailable.SetActive(true);
                // NextSupplyBoxIn holds the remaining seconds, which formatHour turns into the
                // label text.
                _timerLabel.text = FlxU.formatHour(data.NextSupplyBoxIn);
            }
        }

        public void OnShow()
        {
            if (_proButton != null)
            {
                // The null check lets screens without a Pro button use this component. When
                // present, the button is shown only to non-Pro users at or above ProButtonLevel.
                _proButton.SetActive(!User.I.Pro && User.I.Level >= ApplicationManager.AM.I.GameSettings.FeatureSettings.ProButtonLevel);
            }

            // The whole switcher stays hidden below the supply box unlock level.
            gameObject.SetActive(User.I.Level >= ApplicationManager.AM.I.GameSettings.SupplyBoxSettings.UserLevel);
        }
    }
}
