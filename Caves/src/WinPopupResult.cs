/*
 * The tournament result popup. On show, it picks the prize row that matches the user's latest
 * medal from the league info of the previous cave. It shows the medal sprite and any positive
 * diamond and coin rewards, and sends analytics for the reward and for a league change. Clicking
 * OK clears the win locally and sends a reset request to the server.
 */
using Caves;
using Caves.src;
using Caves.System;
using DG.Tweening;
using ServersideGameCode.Cups;
using ServersideGameCode.ServerMessages.ServerResults;
using UnityEngine;

public class WinPopupResult : WinNGUIElement
{
    [SerializeField]
    private UISprite _medal;

    [SerializeField]
    private GameObject _diamond;

    [SerializeField]
    private UILabel _diamondValue;

    [SerializeField]
    private GameObject _coin;

    [SerializeField]
    private UILabel _coinValue;

    [SerializeField]
    private UIButton _okButton;

    public override void Awake()
    {
        base.Awake();
        _okButton.onClick.Add(new EventDelegate(OnOkClicked));
    }

    /// <summary>
    /// A null medal name hides the medal. A diamond or coin amount of zero or less hides its icon
    /// and sends no collect analytics.
    /// </summary>
    private void SetView(string medalSpriteName, int diamonds, int coins)
    {
        if (null != medalSpriteName)
        {
            NGUITools.SetActive(_medal.gameObject, true);
            _medal.spriteName = medalSpriteName;
        }
        else
        {
            NGUITools.SetActive(_medal.gameObject, false);
        }

        if (diamonds > 0)
        {
            NGUITools.SetActive(_diamond.gameObject, true);
            _diamondValue.text = diamonds.ToString();
            // Sent on every call with a positive amount, so showing the popup again reports the
            // gems again.
            Analitika.track2("Collect gems", GemsAdd.TournamentWin.ToString(), User.I.Level.ToString(), diamonds);
        }
        else
        {
            NGUITools.SetActive(_diamond.gameObject, false);
        }

        if (coins > 0)
        {
            NGUITools.SetActive(_coin.gameObject, true);
            _coinValue.text = coins.ToString();
            Analitika.track2("Collect coins", CoinsAdd.TournamentWin.ToString(), User.I.Level.ToString(), coins);
        }
        else
        {
            NGUITools.SetActive(_coin.gameObject, false);
        }
    }

    public override void OnShow()
    {
        base.OnShow();

        // League info is looked up at cavePrevious minus one, so cave 3 reads index 2. Prizes is
        // read at index 0 for gold, 1 for silver, 2 for bronze and 3 for any other value, so it
        // needs at least four entries.
        var prizes = CupMath.I.GetLeagueInfo(User.I.cavePrevious - 1).Prizes;
        if (User.I.latestWin == "gold")
        {
            var wonDiamonds = prizes[0].Diamonds;
            var wonCoins = prizes[0].Coins;
            Analitika.track2("League reward", "Golden", "Number " + User.I.cupsTotal);

            SetView("MedalGold", wonDiamonds, wonCoins);
        }
        else if (User.I.latestWin == "silver")
        {
            var wonDiamonds = prizes[1].Diamonds;
            var wonCoins = prizes[1].Coins;
            Analitika.track2("League reward", "Silver", "Number " + User.I.cupsTotal);

            SetView("MedalSilver", wonDiamonds, wonCoins);
        }
        else if (User.I.latestWin == "bronze")
        {
            var wonDiamonds = prizes[2].Diamonds;
            var wonCoins = prizes[2].Coins;
            Analitika.track2("League reward", "Bronze", "Number " + User.I.cupsTotal);

            SetView("MedalBronze", wonDiamonds, wonCoins);
        }
        else
        {
            var wonDiamonds = prizes[3].Diamonds;
            var wonCoins = prizes[3].Coins;
            Analitika.track2("League reward", "Else");

            SetView(null, wonDiamonds, wonCoins);
        }

        // A league change is tracked whenever the previous and current caves differ.
        if (User.I.cavePrevious != User.I.caveCurrent)
        {
            Analitika.trackLeagueUp();
        }

        Sounds.I.play(Sounds.I.SndCongrats);
    }

    /// <summary>
    /// The win is cleared locally first, then the reset is sent to the server, and no reply is
    /// awaited here.
    /// </summary>
    private void OnOkClicked()
    {
        User.I.latestWin = "none";
        Registry.I.connection.Send("RequestResetLatestWin");
    }
}
