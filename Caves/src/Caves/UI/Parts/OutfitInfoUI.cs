/*
 * Fills one outfit card in a selection list from the shared outfit definitions and states. Init
 * puts the outfit into one of four states: equipped, owned, below the required level, or buyable
 * with diamonds. It then shows the matching button and either the locked or the unlocked detail
 * view. Buy and equip buttons are set up with an event name and an integer id on their
 * FSMClickSenderInteger component.
 */
using Caves.Outfit;
using ServersideGameCode.Outfits;
using UnityEngine;

namespace Caves.UI.Parts
{
    public class OutfitInfoUI : WinNGUIElement
    {
        /// <summary>
        /// Selects which single button SetButton leaves active.
        /// </summary>
        public enum ButtonType
        {
            BuyViaDiamonds,
            Equip,
            Equipped,
            Locked
        }

        [SerializeField]
        private UILabel _name;
        [SerializeField]
        private UISprite _padSprite;
        [SerializeField]
        private UISprite _picture;
        [SerializeField]
        private GameObject _buyViaDiamonds;
        [SerializeField]
        private GameObject _equip;
        [SerializeField]
        private GameObject _equipped;
        [SerializeField]
        private UILabel _levelLocked;

        [SerializeField]
        private LockedOutfitView _lockedView;
        [SerializeField]
        private UnlockedOutfitView _unlockedView;

        /// <summary>
        /// The checks run in priority order. The equipped outfit wins even though it is also
        /// unlocked, and the level requirement is checked only for outfits not yet unlocked.
        /// </summary>
        public void Init(int outfitIndex)
        {
            OutfitDefinition definition = Outfits.I.Definition[outfitIndex];
            OutfitState state = Outfits.I.State[outfitIndex];
            _name.text = Localization.Get(definition.Key);
            _picture.spriteName = definition.Key;

            if (outfitIndex == User.I.Outfit)
            {
                SetButton(ButtonType.Equipped);
                SetView(outfitIndex, false);
                // Only this branch sets the selected pad sprite.
                _padSprite.spriteName = "FieldSelected";
            }
            else if (state.Unlocked)
            {
                SetButton(ButtonType.Equip, -1, outfitIndex);
                SetView(outfitIndex, false);
            }
            else if (User.I.Level < definition.RequiredLevel)
            {
                // In the Locked state, num carries the required level rather than an outfit index.
                SetButton(ButtonType.Locked, -1, definition.RequiredLevel);
                SetView(outfitIndex, true);
            }
            else
            {
                SetButton(ButtonType.BuyViaDiamonds, definition.UnlockPrice, outfitIndex);
                SetView(outfitIndex, true);
            }
        }

        /// <summary>
        /// Activates exactly one of the four button objects. num is the outfit index for the buy
        /// and equip buttons and the required level for Locked; price is used only for the diamond
        /// button.
        /// </summary>
        private void SetButton(ButtonType type, int price = -1, int num = -1)
        {
            NGUITools.SetActive(_buyViaDiamonds, type == ButtonType.BuyViaDiamonds);
            NGUITools.SetActive(_equip, type == ButtonType.Equip);
            NGUITools.SetActive(_equipped, type == ButtonType.Equipped);
            NGUITools.SetActive(_levelLocked.gameObject, type == ButtonType.Locked);

            if (type == ButtonType.BuyViaDiamonds)
            {
                // The price label and the click sender are looked up among the button's children
                // on each call.
                _buyViaDiamonds.GetComponentInChildren<UILabel>().text = price.ToString();
                FSMClickSenderInteger localBuy = _buyViaDiamonds.GetComponentInChildren<FSMClickSenderInteger>();
                localBuy.Event = "OnOutfitBuyRequested";
                localBuy.Id = num;
            }

            if (type == ButtonType.Equip)
            {
                FSMClickSenderInteger localEquip = _equip.GetComponentInChildren<FSMClickSenderInteger>();
                localEquip.Event = "OnOutfitEquipRequested";
                localEquip.Id = num;
            }

            if (type == ButtonType.Locked)
            {
                _levelLocked.text = Localization.Get("LEVEL_REQUIRED").Replace("XXX", num.ToString());
            }
        }

        /// <summary>
        /// The locked and unlocked detail views exclude each other: showing one always hides the
        /// other.
        /// </summary>
        private void SetView(int outfit, bool locked)
        {
            if (locked)
            {
                _lockedView.Show(outfit);
                _unlockedView.Hide();
            }
            else
            {
                _lockedView.Hide();
                _unlockedView.Show(outfit);
            }
        }
    }
}
