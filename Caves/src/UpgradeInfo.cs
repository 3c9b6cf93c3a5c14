/*
 * Widget holder for a power-up upgrade entry. SetButton shows the buy button only when Enabled,
 * writing the price on it and setting its click sender to OnPowerupBuyRequested with id num.
 */
using UnityEngine;

public class UpgradeInfo : WinNGUIElement
{
    public enum ButtonType
    {
        Enabled, 
        Disabled 
    }

    public UI2DSprite Icon;
    public UILabel Desc;
    public UIButton Buy;
    public GameObject Progress;

    public void SetButton(ButtonType bType, int num = -1, int price = -1)
    {
        NGUITools.SetActive(Buy.gameObject, bType == ButtonType.Enabled);
        if (bType == ButtonType.Enabled)
        {
            Buy.GetComponentInChildren<UILabel>().text = string.Empty+price;
            FSMClickSenderInteger localBuy = Buy.GetComponentInChildren<FSMClickSenderInteger>();
            localBuy.Event = "OnPowerupBuyRequested";
            localBuy.Id = num;
        }
    }
}
