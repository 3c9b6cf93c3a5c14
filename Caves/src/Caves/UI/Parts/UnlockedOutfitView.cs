/*
 * Detail panel for an outfit the player owns. It shows health and regeneration (abilities 0 and 1)
 * at their current levels and two power rows for abilities 2 and 3. Show remembers the outfit so
 * that an upgrade click can publish it through the static HackOutfitChosen before sending the
 * global OnOutfitUpgrade event.
 */
using System;
using Caves.Outfit;
using Caves.UI.Badges;
using NodeCanvas.Framework;
using UnityEngine;

namespace Caves.UI.Parts
{
    [Serializable]
    public class UnlockedOutfitView
    {
        /// <summary>
        /// Set just before OnOutfitUpgrade is sent, so listeners can read which outfit was chosen.
        /// </summary>
        public static int HackOutfitChosen;

        [SerializeField]
        private GameObject _view;
        [SerializeField]
        private UILabel _health;
        [SerializeField]
        private UILabel _regeneration;
        // ReSharper disable once InconsistentNaming
        [SerializeField]
        private OutfitAbilityUI _power1;
        // ReSharper disable once InconsistentNaming
        [SerializeField]
        private OutfitAbilityUI _power2;
        [SerializeField]
        private UIButton _upgradeButton;

        private int _outfit;

        public void Show(int outfit)
        {
            var definition = Outfits.I.Definition[outfit];
            _outfit = outfit;
            NGUITools.SetActive(_view, true);
            // Each value comes from PriceValues at the index of the ability's current level.
            _health.text = definition.Abilities[0].PriceValues[(int)Outfits.I.GetAbilityState(outfit, 0).Level].Value.ToString(); ;
            _regeneration.text = definition.Abilities[1].PriceValues[(int)Outfits.I.GetAbilityState(outfit, 1).Level].Value.ToString();
            _power1.SetView(outfit, 2);
            _power2.SetView(outfit, 3);
            // Gives the upgrade badge the same outfit that a click will report.
            _upgradeButton.GetComponent<OutfitUpgradeBadge>().Outfit = _outfit;
            // Added once however often the view is shown, so a click sends the event once.
            EventDelegate.Add(_upgradeButton.onClick, SetHackAndSendEvent);
        }

        public void Hide()
        {
            NGUITools.SetActive(_view, false);
        }

        private void SetHackAndSendEvent()
        {
            HackOutfitChosen = _outfit;
            Graph.SendGlobalEvent("OnOutfitUpgrade");
        }
    }
}
