using Caves.ApplicationManager;
using Caves.Boost;
using Caves.SupplyBox;
using ServersideGameCode.SupplyBox;
using UnityEngine;

namespace Caves.UI.Popups
{
    /// <summary>
    /// Shows an opened supply box and what it gave: its title and sprite, the prize and, for a
    /// boost, the boost's icon.
    /// </summary>
    public class WinPopupSupplyBoxReward : WinNGUIElement
    {
        [SerializeField] private UILabel _title;
        [SerializeField] private UISprite _box;
        [SerializeField] private UILabel _prize;
        [SerializeField] private GameObject _boostIcon;

        public void Init(SupplyBoxResult result)
        {
            _title.text = SupplyBoxUtils.GetName(result.Box);
            _box.spriteName = SupplyBoxUtils.GetSprite(result.Box);

            // For the Boost prize the box holds the boost index, for the others the amount.
            int amount = AM.I.GameSettings.SupplyBoxSettings.Boxes[result.Box].GetPrize(result.Prize);

            NGUITools.DestroyChildrenMod(_boostIcon.transform);
            if (result.Prize == Prize.Boost)
            {
                Boosts.I.Definition[amount].AddBoostIcon(_boostIcon);
                _prize.text = Localization.Get("BOX_PRIZE_BOOST");
            }
            else
            {
                _prize.text = Localization.Get("BOX_PRIZE_" + result.Prize.ToUpperInvariant()).Replace("###", amount.ToString());
            }
        }
    }
}
