/*
 * Fills one ability row of an outfit with its localized name, its icon and its value at the
 * current level. While the ability is locked, a lock icon replaces the value.
 */
using System;
using Caves.Outfit;
using UnityEngine;

namespace Caves.UI.Parts
{
    [Serializable]
    public class OutfitAbilityUI
    {
        [SerializeField]
        private UILabel _name;
        [SerializeField]
        private UILabel _value;
        [SerializeField]
        private GameObject _lock;
        [SerializeField]
        private UISprite _sprite;

        public void SetView(int outfit, int ability)
        {
            var state = Outfits.I.GetAbilityState(outfit, ability);
            var definition = Outfits.I.GetAbilityDefinition(outfit, ability);
            
            _name.text = Localization.Get(definition.OutfitAbility.GetLocalizationKey());
            // The ability's level is used as an index into PriceValues, so PriceValues needs an
            // entry for every reachable level.
            _value.text = definition.PriceValues[(int)state.Level].Value.ToString();
            _sprite.spriteName = definition.OutfitAbility.ToString();

            NGUITools.SetActive(_value.gameObject, state.Unlocked);
            NGUITools.SetActive(_lock, !state.Unlocked);
        }
    }
}
