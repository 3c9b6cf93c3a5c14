/*
 * Shows one ability of an outfit together with its upgrade state. A locked ability gets a
 * description and a diamond unlock button. An unlocked one gets its current value (plus the next
 * value below level 15), a coin upgrade button and a 15-step progress row. SetButton chooses which
 * widgets are visible and sets up the active button's click sender with an event name and the
 * ability index.
 */
using Caves.Outfit;
using ServersideGameCode.Outfits;
using UnityEngine;

namespace Caves.UI.Parts
{
    public class OutfitUpgradeInfo : WinNGUIElement
    {
        public enum ButtonType
        {
            Unlock,
            Upgrade,
            Disabled
        }

        [SerializeField]
        private UILabel _nameWithIcon;
        [SerializeField]
        private UISprite _icon;
        [SerializeField]
        private UILabel _result;
        [SerializeField]
        private UILabel _desc;
        [SerializeField]
        private UIButton _buyViaCoins;
        [SerializeField]
        private UIButton _buyViaDiamonds;
        [SerializeField]
        private GameObject _progress;

        public void Init(int outfit, int ability)
        {
            var state = Caves.Outfit.Outfits.I.GetAbilityState(outfit, ability);
            var definition = Caves.Outfit.Outfits.I.GetAbilityDefinition(outfit, ability);
            
            _nameWithIcon.text = Localization.Get(definition.OutfitAbility.GetLocalizationKey());
            _icon.spriteName = definition.OutfitAbility.ToString();

            if(state.Unlocked)
            {
                // Level 15 is treated as the cap: only the current value is shown, and no buy
                // button is offered.
                if(state.Level == 15)
                {
                    _result.text = "[c]" + Caves.Outfit.Outfits.I.GetValue(definition.PriceValues[(int)state.Level].Value, definition.OutfitAbility) + "[/c]";
                    SetButton(ButtonType.Disabled);
                }
                else
                {
                    // Shows "current->next". At level 4, for example, it reads PriceValues[4] and
                    // PriceValues[5], and the upgrade price is PriceValues[5].Price.
                    _result.text = "[c]" + Caves.Outfit.Outfits.I.GetValue(definition.PriceValues[(int)state.Level].Value, definition.OutfitAbility) + "[/c]"+"->" 
                        + Caves.Outfit.Outfits.I.GetValue(definition.PriceValues[(int)state.Level + 1].Value, definition.OutfitAbility);
                    SetButton(ButtonType.Upgrade, ability, definition.PriceValues[(int)state.Level + 1].Price);
                }

                // Child i-1 of the progress row has its children shown when Level >= i. At level
                // 3, for example, children 0, 1 and 2 are filled and the other twelve are emptied.
                for(int i = 1; i < 16; i++)
                {
                    NGUITools.SetActiveChildren(_progress.transform.GetChild(i - 1).gameObject, state.Level >= i);
                }
            }
            else
            {
                _desc.text = Localization.Get(definition.OutfitAbility.GetLocalizationKey() + "_DESC");
                SetButton(ButtonType.Unlock, ability, definition.UnlockPrice);
            }
        }

        /// <summary>
        /// Arguments come in the order (num, price), the reverse of OutfitInfoUI.SetButton; num is
        /// the ability index placed on the click sender.
        /// </summary>
        private void SetButton(ButtonType bType, int num = -1, int price = -1)
        {
            NGUITools.SetActive(_buyViaDiamonds.gameObject, bType == ButtonType.Unlock);
            NGUITools.SetActive(_desc.gameObject, bType == ButtonType.Unlock);
            NGUITools.SetActive(_buyViaCoins.gameObject, bType == ButtonType.Upgrade);
            // Progress and result are shown for both Upgrade and Disabled, so a maxed ability
            // still shows its value and a full bar.
            NGUITools.SetActive(_progress, bType == ButtonType.Upgrade || bType == ButtonType.Disabled);
            NGUITools.SetActive(_result.gameObject, bType == ButtonType.Upgrade || bType == ButtonType.Disabled);

            if(bType == ButtonType.Unlock)
            {
                _buyViaDiamonds.GetComponentInChildren<UILabel>().text = price.ToString();
                FSMClickSenderInteger localBuy = _buyViaDiamonds.GetComponentInChildren<FSMClickSenderInteger>();
                localBuy.Event = "OnOutfitAbilityUnlockRequested";
                localBuy.Id = num;
            }

            if (bType == ButtonType.Upgrade)
            {
                _buyViaCoins.GetComponentInChildren<UILabel>().text = price.ToString();
                FSMClickSenderInteger localBuy = _buyViaCoins.GetComponentInChildren<FSMClickSenderInteger>();
                localBuy.Event = "OnOutfitAbilityUpgradeRequested";
                localBuy.Id = num;
            }
        }
    }
}
