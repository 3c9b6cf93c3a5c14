/*
 * A lazily created singleton that holds the four power-up definitions and the upgrade level of
 * each in state. state[i] selects both the effect percentage, info[i].action[state[i]], and the
 * next price, info[i].price[state[i] + 1]. The class builds the upgrade UI rows, reports whether
 * any upgrade is affordable, and applies a successful server upgrade response. Player reads info
 * and state to time power-ups.
 */
using System;
using Caves.src;
using Caves.System;
using UnityEngine;

public class Powerup {

    public static Powerup I
    {
        get { return _instance ?? (_instance = new Powerup()); }
        set { _instance = value; }
    }
    private static Powerup _instance;

    /// <summary>
    /// These constants index state, info, Player.arrPowerupTimer and Player.powerImg. MAX sizes
    /// those arrays.
    /// </summary>
    public const int TYPE_MAGNET		= 0;
	public const int TYPE_DOUBLECOINS 	= 1;
	public const int TYPE_SPEED 		= 2;
	public const int TYPE_SHIELD		= 3;
    public const int MAX                = 4;
    public const int PARAMS_MAGNET_DISTANCE = 120;
    public const int PARAMS_MAGNET_SPEED = 150;

    /// <summary>
    /// The level for each type. Level 0 is the base level with 100% effect, and the top level is
    /// levelMax - 1, which is 15.
    /// </summary>
    public int[] state = new int[MAX];
    /// <summary>
    /// Each type has 16 percentages, one per level, so level n gives 100 + 20n percent.
    /// </summary>
    public PowerupInfo[] info = new PowerupInfo[]{
        new PowerupInfo(16, 0xFFFF5555, EmbedProvider.Instance().ImgPowerupMagnet, "UPGRADE_MAGNET", 4.0,
                new[] {100, 120, 140, 160, 180, 200, 220, 240, 260, 280, 300, 320, 340, 360, 380, 400}),
        new PowerupInfo(16, 0xFFCC99FF, EmbedProvider.Instance().ImgPowerupDouble, "UPGRADE_DOUBLE", 4.0,
                new[] {100, 120, 140, 160, 180, 200, 220, 240, 260, 280, 300, 320, 340, 360, 380, 400}),
        new PowerupInfo(16, 0xFFFFFF00, EmbedProvider.Instance().ImgPowerupSpeed, "UPGRADE_SPEED", 4.0,
                new[] {100, 120, 140, 160, 180, 200, 220, 240, 260, 280, 300, 320, 340, 360, 380, 400}),
        new PowerupInfo(16, 0xFF00FF00, EmbedProvider.Instance().ImgPowerupShield, "UPGRADE_SHIELD", 4.0,
                new[] {100, 120, 140, 160, 180, 200, 220, 240, 260, 280, 300, 320, 340, 360, 380, 400})
    };

    public Powerup() {

    }

    #region Methods

    public void addList(GameObject gameObject)
    {
        for (var i = 0; i < MAX; i++)
            addPowerupNew(gameObject, i);
    }

    public bool CanBeBoughtSomething()
    {
        for (int i = 0; i < MAX; i++)
        {
            // True when any type is below its top level and its next price is at most the user's
            // coins.
            if (state[i] < info[i].levelMax - 1 && info[i].price[state[i] + 1] <= User.I.coins) return true;
        }

        return false;
    }

    private void addPowerupNew(GameObject gameObject, int index)
    {
        var newChild = NGUITools.AddChild(gameObject, NewUIProvider.Instance().UpgradeInfo);
        var upgradeInfo = newChild.GetComponent<UpgradeInfo>();

        upgradeInfo.Icon.sprite2D = info[index].img.Default;

        // Appends the bonus over the base level; at state 2 the suffix reads "+40%".
        if (state[index] > 0)
            upgradeInfo.Desc.text = Localization.Get(info[index].desc) + "[c]+" + (info[index].action[state[index]] - 100) + "%";
        else
            upgradeInfo.Desc.text = Localization.Get(info[index].desc);

        // Progress pip j - 1 is shown when state ≥ j, giving 15 pips for levels 1..15.
        for (int j = 1; j < info[index].levelMax; j++)
            NGUITools.SetActiveChildren(upgradeInfo.Progress.transform.GetChild(j - 1).gameObject, state[index] >= j);

        if (state[index] < info[index].levelMax - 1)
            upgradeInfo.SetButton(UpgradeInfo.ButtonType.Enabled, index, info[index].price[state[index] + 1]);
        else
            upgradeInfo.SetButton(UpgradeInfo.ButtonType.Disabled, index, -1);
	}

    public void responseUpgradeSuccess(PlayerIOClient.Message m)
    {
        NodeCanvas.Framework.Graph.SendGlobalEvent("OnPowerupBuySuccess");

        // The message carries the upgraded type, then coins and diamonds, as three ints in that
        // order.
        int type = m.GetInt(0);
        int coins = m.GetInt(1);
        int diamonds = m.GetInt(2);

        // The price is read before state is raised, so it is the cost of the level just bought.
        int price = info[type].price[state[type] + 1];
		User.I.spendCoinsAndDiamonds(price, coins, diamonds, CoinsSpend.UpgradePowerup);

        Analitika.track2("Upgrade", info[type].desc, "Lvl " + (state[type] + 1), -price);

		AnimationUtils.I.hideProcessing();
		Sounds.I.play(Sounds.I.SndSuccess);
        AnimationUtils.I.showText("-" + price, AnimationUtils.LabelType.Shop, 0.8, 1.5, 0xF7F0A2);

		// Incremented last so that the price and analytics above see the level before the
		// purchase.
		state[type]++;
	}

    #endregion
}
