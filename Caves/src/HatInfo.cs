/*
 * Widget holder for one hat card. Its methods switch between the locked and unlocked views and
 * show one of four buy or equip buttons. Buttons get an event name and the hat id on their
 * FSMClickSenderInteger, while the equipped state marks the card pad as selected instead.
 */
using UnityEngine;

public class HatInfo : WinNGUIElement
{
    public enum ButtonType
    {
        BuyViaCoins,
        BuyViaDiamonds,
        Equip,
        Equipped
    }

    public UILabel HatName;
    public UI2DSprite Hero;

    public UIButton BuyViaCoins;
    public UIButton BuyViaDiamonds;

    public UIButton Equip;
    public UISprite Equipped;

    [SerializeField]
	private UISprite _padSprite;

    [SerializeField]
	private GameObject _lockedView;
    [SerializeField]
	private GameObject _unlockedView;

    [SerializeField]
	private UILabel _lockLevel;

    /// <summary>
    /// level is used only when locked, where it fills the XXX placeholder of the required-level
    /// text.
    /// </summary>
    public void SetLocked(bool locked, int level = -1)
    {
        NGUITools.SetActive(_lockedView, locked);
        NGUITools.SetActive(_unlockedView, !locked);
        if (locked)
        {
            _lockLevel.text = Localization.Get("LEVEL_REQUIRED").Replace("XXX", level.ToString());
        }
    }

    /// <summary>
    /// Exactly one of the four buttons ends up active. num is the id placed on the click sender,
    /// and price is the number shown on a buy button.
    /// </summary>
    public void SetButton(ButtonType type, int num = -1, int price = -1)
    {
        NGUITools.SetActive(BuyViaCoins.gameObject, type == ButtonType.BuyViaCoins);
        NGUITools.SetActive(BuyViaDiamonds.gameObject, type == ButtonType.BuyViaDiamonds);
        NGUITools.SetActive(Equip.gameObject, type == ButtonType.Equip);
        NGUITools.SetActive(Equipped.gameObject, type == ButtonType.Equipped);

        if (type == ButtonType.BuyViaCoins)
        {
            BuyViaCoins.GetComponentInChildren<UILabel>().text = price.ToString();
            FSMClickSenderInteger localBuy = BuyViaCoins.GetComponentInChildren<FSMClickSenderInteger>();
            localBuy.Event = "OnHatBuyRequested";
            localBuy.Id = num;
        }

        // Both buy buttons send the same OnHatBuyRequested event; they differ only in which button
        // is shown and the price it displays.
        if (type == ButtonType.BuyViaDiamonds)
        {
            BuyViaDiamonds.GetComponentInChildren<UILabel>().text = price.ToString();
            FSMClickSenderInteger localBuy = BuyViaDiamonds.GetComponentInChildren<FSMClickSenderInteger>();
            localBuy.Event = "OnHatBuyRequested";
            localBuy.Id = num;
        }

        if (type == ButtonType.Equip)
        {
            FSMClickSenderInteger localEquip = Equip.GetComponentInChildren<FSMClickSenderInteger>();
            localEquip.Event = "OnHatEquipRequested";
            localEquip.Id = num;
        }

        if (type == ButtonType.Equipped)
        {
            _padSprite.spriteName = "FieldSelected";
        }
    }
}
