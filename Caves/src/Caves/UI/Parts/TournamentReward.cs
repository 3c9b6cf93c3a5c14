/*
 * Shows a tournament reward row: diamond and coin amounts when they are positive, and a promotion
 * marker when promotion is true.
 */
using UnityEngine;

namespace Caves.UI.Parts
{
	public class TournamentReward : MonoBehaviour
	{
        [SerializeField]
        private GameObject _diamonds;
        [SerializeField]
        private UILabel _diamondsValue;

        [SerializeField]
        private GameObject _coins;
        [SerializeField]
        private UILabel _coinsValue;
        [SerializeField]
        private GameObject _promotion;

	    public void Init(int diamonds, int coins, bool promotion)
	    {
            // A zero or negative amount hides both the icon and its label. Init never activates
            // them again, so a hidden entry stays hidden on later calls.
            if (diamonds > 0)
            {
                _diamondsValue.text = diamonds.ToString();
            }
            else
            {
                NGUITools.SetActive(_diamonds, false);
                NGUITools.SetActive(_diamondsValue.gameObject, false);
            }

	        if (coins > 0)
	        {
                _coinsValue.text = coins.ToString();
	        }
            else
            {
                NGUITools.SetActive(_coins, false);
                NGUITools.SetActive(_coinsValue.gameObject, false);
            }

            NGUITools.SetActive(_promotion, promotion);
	    }
    }
}
