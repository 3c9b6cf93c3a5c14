/*
 * When shown, copies the user's total gold, silver and bronze cup counts into three labels.
 */
using UnityEngine;

namespace Caves.UI.Parts
{
    public class MedalsInfo : MonoBehaviour, IOnShowListener
    {
        [SerializeField]
        private UILabel _goldenMedals;
        [SerializeField]
        private UILabel _silverMedals;
        [SerializeField]
        private UILabel _bronzeMedals;

        public void OnShow()
        {
            _goldenMedals.text = User.I.cupsGoldTotal.ToString();
            _silverMedals.text = User.I.cupsSilverTotal.ToString();
            _bronzeMedals.text = User.I.cupsBronzeTotal.ToString();
        }
    }
}
