/*
 * A popup shown when the player lacks coins. It shows the diamond price of the missing amount, and
 * on a button click it raises a global graph event telling whether the user has at least that many
 * diamonds. It does not spend diamonds itself, since that is left to whatever handles the events.
 */
using Caves;
using Caves.src;
using DG.Tweening;
using NodeCanvas.Framework;
using ServersideGameCode;
using ServersideGameCode.ServerMessages.RequestsWithResponses;
using UnityEngine;

public class WinPopupNeedCoins : WinPopupNeedCurrency
{
    [SerializeField]
    private UIButton _button;

    [SerializeField]
    private UILabel _diamonds;

    public override void Awake()
    {
        base.Awake();
        _button.onClick.Add(new EventDelegate(OnTryConvert));
    }

    public override void SetCurrencyCount(int currencyCount)
    {
        base.SetCurrencyCount(currencyCount);
        // The price uses the count just stored by the base call, so base.SetCurrencyCount must run
        // first.
        _diamonds.text = GameConstants.GetDiamondPrice(_currencyCount, Registry.I.settingsCoinsPerDiamond).ToString();
    }

    private void OnTryConvert()
    {

        // The price is recomputed from the same inputs as the label, so the check matches the
        // amount shown.
        if (User.I.diamonds >= GameConstants.GetDiamondPrice(_currencyCount, Registry.I.settingsCoinsPerDiamond))
        {
            Graph.SendGlobalEvent("OnConvertDiamondsSuccess");
        }
        else
        {
            Graph.SendGlobalEvent("OnConvertDiamondsFail");
        }
    }
}
