/*
 * Sets the popup's message to the localized purchase-success text, with the XXX marker replaced by
 * the reward stored for the given product id.
 */
using Caves;
using Caves.src;
using ServersideGameCode;

namespace Caves.UI.Popups
{
    public class WinPopupSuccessPurchase : WinPopupNoButtons
    {
        public void SetSuccessPurchase(string product)
        {
            PopupText.text = Localization.Get("POPUP_BUY_SUCCESS_DESC").Replace("XXX", Registry.I.inAppRewards[product].ToString());
        }
    }
}
