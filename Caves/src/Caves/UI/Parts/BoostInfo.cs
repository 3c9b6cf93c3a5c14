/*
 * Fills one boost row from the Boosts.I definition and state at a given index: its name, its icon,
 * and exactly one of four buttons. Init picks the button. SetButton shows it and points its
 * FSMClickSenderInteger at a global event that carries the boost index, so the receiver knows
 * which boost was clicked.
 */
using Caves.Boost;
using ServersideGameCode.Boosts;
using UnityEngine;

namespace Caves.UI.Parts
{
    public class BoostInfo : WinNGUIElement
    {
        [SerializeField]
        private UILabel _name;
        [SerializeField]
        private GameObject _iconRoot;
        [SerializeField]
        private GameObject _buyViaDiamonds;
        [SerializeField]
        private GameObject _buyViaAd;
        [SerializeField]
        private GameObject _free;
        [SerializeField]
        private GameObject _equipped;
        [SerializeField]
        private UISprite _padSprite;

        public void Init(int boostIndex)
        {
            BoostDefinition definition = Boosts.I.Definition[boostIndex];
            BoostState state = Boosts.I.State[boostIndex];

            _name.text = Localization.Get(definition.Key);
            definition.AddBoostIcon(_iconRoot);
            // Checks run in priority order. An activated boost shows Equipped even if it is free
            // or priced, and a free one shows Free whatever its price. Only after that does price
            // 0 mean an ad and any other price mean diamonds.
            ButtonType buttonType;
            if (state.Activated)
            {
                buttonType = ButtonType.Equipped;
            }
            else if (state.FreeAvailable)
            {
                buttonType = ButtonType.Free;
            }
            else if (definition.Price == 0)
            {
                buttonType = ButtonType.BuyViaAd;
            }
            else
            {
                buttonType = ButtonType.BuyViaDiamonds;
            }
            SetButton(buttonType, boostIndex, definition.Price);
        }

        /// <summary>
        /// num and price default to -1, and each is read only by the branches that use it.
        /// </summary>
        private void SetButton(ButtonType type, int num = -1, int price = -1)
        {
            // Each object is toggled by comparison with type, so exactly one of the four is active
            // after the call.
            NGUITools.SetActive(_buyViaDiamonds.gameObject, type == ButtonType.BuyViaDiamonds);
            NGUITools.SetActive(_buyViaAd.gameObject, type == ButtonType.BuyViaAd);
            NGUITools.SetActive(_free.gameObject, type == ButtonType.Free);
            NGUITools.SetActive(_equipped.gameObject, type == ButtonType.Equipped);
            if (type == ButtonType.BuyViaDiamonds)
            {
                // The price is written to the first UILabel found under the diamonds button.
                _buyViaDiamonds.GetComponentInChildren<UILabel>().text = price.ToString();

                var fsmSender = _buyViaDiamonds.GetComponentInChildren<FSMClickSenderInteger>();
                fsmSender.Event = "OnBoostBuyRequested";
                fsmSender.Id = num;
            }
            if (type == ButtonType.BuyViaAd)
            {
                var fsmSender = _buyViaAd.GetComponentInChildren<FSMClickSenderInteger>();
                fsmSender.Event = "OnBoostAdRequested";
                fsmSender.Id = num;
            }
            if (type == ButtonType.Free)
            {
                var fsmSender = _free.GetComponentInChildren<FSMClickSenderInteger>();
                fsmSender.Event = "OnBoostFreeRequested";
                fsmSender.Id = num;
            }
            if (type == ButtonType.Equipped)
            {
                // Equipped sets no click event; it only switches the pad sprite.
                _padSprite.spriteName = "FieldSelected";
            }
        }

        private enum ButtonType
        {
            BuyViaDiamonds,
            BuyViaAd,
            Free,
            Equipped
        }
    }
}
