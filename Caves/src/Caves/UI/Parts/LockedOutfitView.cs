/*
 * Detail panel for an outfit the player does not own yet. It shows the outfit's description and,
 * for each of its abilities, an icon and the first-level value followed by "+".
 */
using System;
using Caves.Outfit;
using ServersideGameCode.Outfits;
using UnityEngine;

namespace Caves.UI.Parts
{
    [Serializable]
    public class LockedOutfitView
    {
        [SerializeField]
        private GameObject _view;
        [SerializeField]
        private UILabel _desc;
        [SerializeField]
        private UISprite[] _powerSprites;
        [SerializeField]
        private UILabel[] _powerLabels;

        public void Show(int outfit)
        {
            OutfitDefinition definition = Outfits.I.Definition[outfit];
            NGUITools.SetActive(_view, true);
            _desc.text = Localization.Get(definition.Key + "_DESC");

            // _powerSprites and _powerLabels need at least as many entries as the outfit has
            // abilities; any extra entries are left unchanged.
            for (int i = 0; i < definition.Abilities.Length; i++)
            {
                OutfitAbilityDefinition abilityDefinition = definition.Abilities[i];
                _powerSprites[i].spriteName = abilityDefinition.OutfitAbility.ToString();
                _powerLabels[i].text = Outfits.I.GetValue(abilityDefinition.PriceValues[0].Value, abilityDefinition.OutfitAbility) + "+";
            }
        }

        public void Hide()
        {
            NGUITools.SetActive(_view, false);
        }
    }
}
