/*
 * Singleton holding the local player's profile: currency, level, cups, skin, outfit and the energy
 * and supply box systems. Coins, diamonds, Level and Pro raise change events from their setters,
 * so every mutation made through the methods below notifies listeners. The currency methods also
 * report to Analitika, and skin and outfit changes are sent to the server over Registry's
 * connection.
 */
using System;
using Caves.src;
using Caves.System;

public class User{
    static User _instance;

    /// <summary>
    /// Twenty-six entries, A to Z, so index 0 maps to "A" and index 25 to "Z".
    /// </summary>
    public string[] caveLetter = new string[] {
        "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", 
        "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"
    };

    public string name = "OFFLINE";

    public int skin;

    public int cupsGold2;
    public int cupsSilver2;
    public int cupsBronze2;

    public const string LATEST_WIN_GOLD   = "gold";
    public const string LATEST_WIN_SILVER = "silver";
    public const string LATEST_WIN_BRONZE = "bronze";
    public const string LATEST_WIN_NONE   = "none";

    public string latestWin;

    public int caveCurrent, cavePrevious;

    public static User I{
        get { return _instance ?? (_instance = new User ()); }
        set { _instance = value; }
    }

    int _coins;
    /// <summary>
    /// The setter is private, so only this class changes coins. Each assignment, including += and
    /// -=, fires OnCoinsChanged once.
    /// </summary>
    public int coins{
        get { return _coins; }
        private set { _coins = value;
                      if(OnCoinsChanged != null) OnCoinsChanged ();
                    }
    }

    int _diamonds;
    /// <summary>
    /// Same pattern as coins: a private setter that fires OnDiamondsChanged after each store.
    /// </summary>
    public int diamonds{
        get { return _diamonds; }
        private set { _diamonds = value;
                      if(OnDiamondsChanged != null) OnDiamondsChanged ();
                    }
    }

    int _level;
    public int Level {
        get { return _level; }
        set{ _level = value; if(OnLevelChanged != null) OnLevelChanged (); }
    }


    public int Score{ get; set; }

    public int Outfit{ get; set; }

    public event Action OnCoinsChanged;
    public event Action OnDiamondsChanged;
    public event Action OnLevelChanged;

    public int V11Cups{ get; set; }

    bool _pro;
    public bool Pro{
        get { return _pro; }
        set { _pro = value; if(OnProChanged != null) OnProChanged (); }
    }
    public event Action OnProChanged;

    public string TableCurrent{ get; set; }
    public string TablePrevious{ get; set; }

    public Caves.Energy.EnergySystem EnergySystem = new Caves.Energy.EnergySystem ();
    public Caves.SupplyBox.SupplyBoxSystem SupplyBoxSystem = new Caves.SupplyBox.SupplyBoxSystem ();

    /// <summary>
    /// Each total returns its ...2 field unchanged.
    /// </summary>
    public int cupsGoldTotal{
        get { return cupsGold2; }
    }

    public int cupsSilverTotal{
        get { return cupsSilver2; }
    }

    public int cupsBronzeTotal{
        get { return cupsBronze2; }
    }

    /// <summary>
    /// Sums the three totals; for example, 3 gold, 2 silver and 1 bronze give 6.
    /// </summary>
    public int cupsTotal{
        get { return cupsGoldTotal + cupsSilverTotal + cupsBronzeTotal; }
    }
    #region Exguesry functions
    public void setCoins(int coinsNumber){
        coins = coinsNumber;
    }

    public void addCoins(int coinsNumber, CoinsAdd add){
        coins += coinsNumber;
        Analitika.track2 ("Collect coins", add.ToString (), Level.ToString (), coinsNumber);
    }

    public void spendCoins(int coinsNumber, CoinsSpend spend){
        coins -= coinsNumber;

        Analitika.track2 ("Spending coins", spend.ToString (), Level.ToString (), coinsNumber);
    }

    public void setDiamonds(int diamondsNumber){
        diamonds = diamondsNumber;
    }

    public void addDiamonds(int diamondsNumber, GemsAdd add){
        diamonds += diamondsNumber;
        Analitika.track2 ("Collect gems", add.ToString (), Level.ToString (), diamondsNumber);
    }

    public void spendDiamonds(int diamondsNumber, GemsSpend spend){
        diamonds -= diamondsNumber;
        Analitika.track2 ("Spending gems", spend.ToString (), Level.ToString (), diamondsNumber);
    }

    /// <summary>
    /// With no diamonds used, this reduces to spendCoins with spendedCoins, and realPrice is not
    /// used. Otherwise it deducts both currencies and logs the conversion. For example, realPrice
    /// 100, 60 coins and 5 gems log 40 coins converted from gems, 5 gems spent and 100 coins spent.
    /// </summary>
    public void spendCoinsAndDiamonds(int realPrice, int spendedCoins, int spendedDiamonds, CoinsSpend spend){
        if(spendedDiamonds == 0){
            spendCoins (spendedCoins, spend);
            return;
        }

        // Each line fires its own change event, so listeners run twice, first with only coins
        // updated.
        coins    -= spendedCoins;
        diamonds -= spendedDiamonds;

        Analitika.track2 ("Collect coins", CoinsAdd.ConvertedFromGems.ToString (), Level.ToString (), realPrice - spendedCoins);
        Analitika.track2 ("Spending gems", GemsSpend.GemsConvert.ToString (), Level.ToString (), spendedDiamonds);
        Analitika.track2 ("Spending coins", spend.ToString (), Level.ToString (), realPrice);

        Analitika.checkMotivator ("Convert gems", spendedDiamonds);
    }

    /// <summary>
    /// The local skin is set before the request is sent and does not wait for a server reply.
    /// </summary>
    public void changeSkin(int newSkin){
        skin = newSkin;

        Registry.I.connection.Send ("RequestSkinChange", newSkin);
    }

    public void changeOutfit(int outfit){
        Outfit = outfit;

        Registry.I.connection.Send ("RequestOutfitChange", outfit);
    }
    #endregion
}
