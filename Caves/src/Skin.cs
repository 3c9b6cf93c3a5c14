/*
 * Holds the hat catalog: a fixed table of sprite sets and localization keys, a per-hat ownership
 * state and server-supplied definitions with required level and price. addList fills a UI grid in
 * the order given by showOrder, choosing locked, buy or equip controls for each hat from its
 * state, the user's level and its price. CanBeBoughtSomething and AnyNewProduct walk the same
 * order to answer yes/no questions about unowned hats. responseSkinBuySuccess applies a server
 * purchase confirmation: it deducts currency, marks the hat owned and equips it. state, info and
 * Definition share one zero-based hat index, and Definition must be assigned before any of these
 * methods run.
 */
using System.Linq;
using Caves.System;
using PlayerIOClient;
using NodeCanvas.Framework;

using ServersideGameCode.Skin;

public class Skin{
    /// <summary>
    /// Sizes state and bounds every loop; info and showOrder each hold 21 entries to match.
    /// </summary>
    public const int MAX = 21;

    /// <summary>
    /// The checks below test only for STATE_AVAILABLE, so any other value, including the default 0,
    /// counts as not owned.
    /// </summary>
    public const int STATE_AVAILABLE = -1;
    public const int STATE_LOCKED    = -2;
    static Skin _instance;


    /// <summary>
    /// Starts as all zeros, so every hat reads as not owned until an entry is set to
    /// STATE_AVAILABLE.
    /// </summary>
    public int[] state = new int[MAX];

    /// <summary>
    /// Indexed like state. It is dereferenced without a null check in addList,
    /// CanBeBoughtSomething, AnyNewProduct and responseSkinBuySuccess.
    /// </summary>
    public SkinDefinition[] Definition;

    //from client backpack ngui
    private int[] showOrder = new int[] { 1, 2, 10, 7, 9, 13, 6, 11, 3, 4, 20, 5, 12, 14, 8, 17, 18, 21, 19, 15, 16 };


    /// <summary>
    /// Array position is the hat index: User.skin, the index sent with a skin change and showOrder
    /// values minus one all refer to it. Constructor arguments fill img, imgBig, imgSmall, imgHat
    /// and title in that order.
    /// </summary>
    public SkinInfo[] info = new SkinInfo[] {
        new SkinInfo( //New Client/Server Miner Yellow Hat 
                      EmbedProvider.Instance().ImgSkinMinerYellow,
                      EmbedProvider.Instance().ImgSkinMinerYellowB,
                      EmbedProvider.Instance().ImgSkinMinerYellowS,
                      EmbedProvider.Instance().ImgSkinMinerYellowH,
                      "HAT_MINER"), //New Client/Server Miner Orange Hat
        new SkinInfo(EmbedProvider.Instance().ImgSkinMinerOrange,
                      EmbedProvider.Instance().ImgSkinMinerOrangeB,
                      EmbedProvider.Instance().ImgSkinMinerOrangeS,
                      EmbedProvider.Instance().ImgSkinMinerOrangeH,
                      "HAT_WORKER"), //New Client/Server Miner White Hat
        new SkinInfo(
                      EmbedProvider.Instance().ImgSkinMinerWhite,
                      EmbedProvider.Instance().ImgSkinMinerWhiteB,
                      EmbedProvider.Instance().ImgSkinMinerWhiteS,
                      EmbedProvider.Instance().ImgSkinMinerWhiteH,
                      "HAT_CHIEF"),

        //New Client/Server Safari Green Hat
        new SkinInfo( EmbedProvider.Instance().ImgSkinSafariGreen,
                      EmbedProvider.Instance().ImgSkinSafariGreenB,
                      EmbedProvider.Instance().ImgSkinSafariGreenS,
                      EmbedProvider.Instance().ImgSkinSafariGreenH,
                      "HAT_JUNGLE"),
        //New Client/Server Safari Yellow Hat
        new SkinInfo( EmbedProvider.Instance().ImgSkinSafariYellow,
                      EmbedProvider.Instance().ImgSkinSafariYellowB,
                      EmbedProvider.Instance().ImgSkinSafariYellowS,
                      EmbedProvider.Instance().ImgSkinSafariYellowH,
                      "HAT_SAFARI"),

        //New Client/Server Baseball Red Hat
        new SkinInfo(EmbedProvider.Instance().ImgSkinBaseballRed,
                      EmbedProvider.Instance().ImgSkinBaseballRedB,
                      EmbedProvider.Instance().ImgSkinBaseballRedS,
                      EmbedProvider.Instance().ImgSkinBaseballRedH,
                      "HAT_BASEBALL"),
        //New Client/Server Baseball Blue Hat
        new SkinInfo( EmbedProvider.Instance().ImgSkinBaseballBlue, 
                      EmbedProvider.Instance().ImgSkinBaseballBlueB,
                      EmbedProvider.Instance().ImgSkinBaseballBlueS,
                      EmbedProvider.Instance().ImgSkinBaseballBlueH,
                      "HAT_BADBOY"),
        //New Client/Server Baseball Pink Hat
        new SkinInfo( EmbedProvider.Instance().ImgSkinBaseballPink,
                      EmbedProvider.Instance().ImgSkinBaseballPinkB,
                      EmbedProvider.Instance().ImgSkinBaseballPinkS,
                      EmbedProvider.Instance().ImgSkinBaseballPinkH,
                      "HAT_PINKY"), //New Client/Server Cook Hat
        new SkinInfo( EmbedProvider.Instance().ImgSkinCook,
                      EmbedProvider.Instance().ImgSkinCookB,
                      EmbedProvider.Instance().ImgSkinCookS,
                      EmbedProvider.Instance().ImgSkinCookH,
                      "HAT_COOK"),

        //New Client/Server Army Green Hat
        new SkinInfo( EmbedProvider.Instance().ImgSkinArmyGreen,
                      EmbedProvider.Instance().ImgSkinArmyGreenB,
                      EmbedProvider.Instance().ImgSkinArmyGreenS,
                      EmbedProvider.Instance().ImgSkinArmyGreenH,
                      "HAT_ARMY"),
        //New Client/Server Army Yellow Hat
        new SkinInfo( EmbedProvider.Instance().ImgSkinArmyYellow,
                      EmbedProvider.Instance().ImgSkinArmyYellowB,
                      EmbedProvider.Instance().ImgSkinArmyYellowS,
                      EmbedProvider.Instance().ImgSkinArmyYellowH,
                      "HAT_DESERT"),
        //New Client/Server Army Blue Hat
        new SkinInfo( EmbedProvider.Instance().ImgSkinArmyBlue,
                      EmbedProvider.Instance().ImgSkinArmyBlueB,
                      EmbedProvider.Instance().ImgSkinArmyBlueS,
                      EmbedProvider.Instance().ImgSkinArmyBlueH,
                      "HAT_MARINE"),
        //New Client/Server Army Orange Hat
        new SkinInfo( EmbedProvider.Instance().ImgSkinArmyOrange,
                      EmbedProvider.Instance().ImgSkinArmyOrangeB,
                      EmbedProvider.Instance().ImgSkinArmyOrangeS,
                      EmbedProvider.Instance().ImgSkinArmyOrangeH,
                      "HAT_SPECIAL"),

        // New Client/Server Medic Hat
        new SkinInfo( EmbedProvider.Instance().ImgSkinMedic,
                      EmbedProvider.Instance().ImgSkinMedicB,
                      EmbedProvider.Instance().ImgSkinMedicS,
                      EmbedProvider.Instance().ImgSkinMedicH,
                      "HAT_MEDIC"),
        //New Client/Server King Hat
        new SkinInfo( EmbedProvider.Instance().ImgSkinKing,
                      EmbedProvider.Instance().ImgSkinKingB,
                      EmbedProvider.Instance().ImgSkinKingS,
                      EmbedProvider.Instance().ImgSkinKingH,
                      "HAT_KING"),
        //New Client/Server Black Hat
        new SkinInfo( EmbedProvider.Instance().ImgSkinPremium,
                      EmbedProvider.Instance().ImgSkinPremiumB,
                      EmbedProvider.Instance().ImgSkinPremiumS,
                      EmbedProvider.Instance().ImgSkinPremiumH,
                      "HAT_BLACK"),
        //New Client/Server Top Hat red
        new SkinInfo( EmbedProvider.Instance().ImgSkinTophatRed,
                      EmbedProvider.Instance().ImgSkinTophatRedB,
                      EmbedProvider.Instance().ImgSkinTophatRedS,
                      EmbedProvider.Instance().ImgSkinTophatRedH,
                      "HAT_ELITE"),

        //New Client/Server Snowbal Blue skin
        new SkinInfo( EmbedProvider.Instance().ImgSkinChristmasBlue,
                      EmbedProvider.Instance().ImgSkinChristmasBlueB,
                      EmbedProvider.Instance().ImgSkinChristmasBlueS,
                      EmbedProvider.Instance().ImgSkinChristmasBlueH,
                      "HAT_SNOWBALL"),
        //New Client/Server Burger skin
        new SkinInfo( EmbedProvider.Instance().ImgSkinBurger,
                      EmbedProvider.Instance().ImgSkinBurgerB,
                      EmbedProvider.Instance().ImgSkinBurgerS,
                      EmbedProvider.Instance().ImgSkinBurgerH,
                      "HAT_BURGER"),
        //New Client/Server Christmas skin 2
        new SkinInfo( EmbedProvider.Instance().ImgSkinChristmasRed,
                      EmbedProvider.Instance().ImgSkinChristmasRedB,
                      EmbedProvider.Instance().ImgSkinChristmasRedS,
                      EmbedProvider.Instance().ImgSkinChristmasRedH,
                      "HAT_CHRISTMAS"),
        //New Client/Server Tophat Rainbow skin,
        new SkinInfo( EmbedProvider.Instance().ImgSkinTophatRainbow,
                      EmbedProvider.Instance().ImgSkinTophatRainbowB,
                      EmbedProvider.Instance().ImgSkinTophatRainbowS,
                      EmbedProvider.Instance().ImgSkinTophatRainbowH,
                      "HAT_RAINBOW")
    };

    /// <summary>
    /// Created lazily on first read; the setter can replace the shared instance.
    /// </summary>
    public static Skin I{
        get { return _instance ?? (_instance = new Skin ()); }
        set { _instance = value; }
    }

    /// <summary>
    /// Adds MAX HatInfo children to gameObject, one per hat, in showOrder sequence.
    /// </summary>
    public void addList(UnityEngine.GameObject gameObject){
        for(int i = 0, leng = MAX; i < leng; i++){
            var newChild = NGUITools.AddChild (gameObject, NewUIProvider.Instance().HatInfo);
            var hInfo = newChild.GetComponent<HatInfo> ();
            // showOrder is one-based, so i = 2 reads 10 and gives realIndex 9, the tenth info
            // entry (HAT_ARMY).
            int realIndex = showOrder[i] - 1;

            hInfo.HatName.text = Localization.Get (info[realIndex].title);
                hInfo.Hero.sprite2D = info[realIndex].imgSmall.Default;

            // An owned hat shows Equipped if it is the current skin, otherwise Equip. -1 is
            // passed where no price applies.
            if(state[realIndex] == STATE_AVAILABLE){
                hInfo.SetLocked (false, -1);
                hInfo.SetButton ((realIndex == User.I.skin) ? HatInfo.ButtonType.Equipped : HatInfo.ButtonType.Equip, realIndex, -1);
            }
            else
            if(User.I.Level >= Definition[realIndex].RequiredLevel){
                hInfo.SetLocked (false, -1);

                if(Definition[realIndex].Price.Coins > 0)
                    hInfo.SetButton (HatInfo.ButtonType.BuyViaCoins, realIndex, Definition[realIndex].Price.Coins);
                else
                    hInfo.SetButton (HatInfo.ButtonType.BuyViaDiamonds, realIndex, Definition[realIndex].Price.Diamonds);
            }
            else{
                // Not reached yet: the required level is passed so the lock can display it.
                hInfo.SetLocked (true, Definition[realIndex].RequiredLevel);
            }
        }
    }

    /// <summary>
    /// Returns true at the first unowned, level-unlocked hat the user can afford. A hat with a
    /// positive coin price is checked only against coins, never diamonds.
    /// </summary>
    public bool CanBeBoughtSomething(){
        for(int i = 0, leng = MAX; i < leng; i++){
            int hatIndex = showOrder[i] - 1;

            if(state[hatIndex] != STATE_AVAILABLE && User.I.Level >= Definition[hatIndex].RequiredLevel){
                if(Definition[hatIndex].Price.Coins > 0){
                    if(Definition[hatIndex].Price.Coins <= User.I.coins)
                        return true;
                }
                else
                    if(Definition[hatIndex].Price.Diamonds <= User.I.diamonds)
                        return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True if some unowned hat is unlocked at the current level and its required level is above
    /// lastLevel. For example, with lastLevel 4 and level 6, RequiredLevel 5 returns true and
    /// RequiredLevel 4 does not.
    /// </summary>
    public bool AnyNewProduct(int lastLevel){
        for(int i = 0, leng = MAX; i < leng; i++){
            int hatIndex = showOrder[i] - 1;
            if(state[hatIndex] != STATE_AVAILABLE && User.I.Level >= Definition[hatIndex].RequiredLevel && Definition[hatIndex].RequiredLevel > lastLevel)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Reads the message as hat index at 0, coins spent at 1 and gems spent at 2.
    /// </summary>
    public void responseSkinBuySuccess(Message m){
        Graph.SendGlobalEvent ("OnHatBuySuccess");

        int realIndex = m.GetInt (0);

        int coinsSpended  = m.GetInt (1);
        int gemsSpended   = m.GetInt (2);

        Sounds.I.play (Sounds.I.SndSuccess);
        AnimationUtils.I.hideProcessing ();

        // The floating text uses the definition price, while the amounts deducted come from the
        // message.
        Price price = Definition[realIndex].Price;

        if(price.Coins > 0){
            AnimationUtils.I.showText ("-" + price.Coins, AnimationUtils.LabelType.Shop, 0.8, 1.5, 0xF7F0A2, 1);
            // Passes price.Coins as the real price, so gems spent in the message can cover part of
            // a coin price.
            User.I.spendCoinsAndDiamonds (price.Coins, coinsSpended, gemsSpended, CoinsSpend.Hat);

            // The owned count is taken before state is updated below, so it excludes this
            // purchase.
            Analitika.track2 ("Hats coins", info[realIndex].title, "Number " + state.Count (s => s == STATE_AVAILABLE), -price.Coins);   
        }
        // A separate if rather than an else, so a hat with both prices positive runs both
        // branches.
        if(price.Diamonds > 0){
            AnimationUtils.I.showText ("-" + price.Diamonds, AnimationUtils.LabelType.Shop, 0.8, 1.5, 0xEEEEEE, 1);
            User.I.spendDiamonds (gemsSpended, GemsSpend.Hat);

            Analitika.checkMotivator (info[realIndex].title, gemsSpended);
            Analitika.track2 ("Hats hard", info[realIndex].title, "Number " + state.Count (s => s == STATE_AVAILABLE), -price.Diamonds);
        }

        // Marked owned before changeSkin, which sets the user's skin and sends the change request
        // to the server.
        state[realIndex] = STATE_AVAILABLE;

        User.I.changeSkin (realIndex);
    }
}

/// <summary>
/// Plain holder for one hat's four sprite containers and its localization key.
/// </summary>
public class SkinInfo{
    public SpriteContainer img;
    public SpriteContainer imgBig;
    public SpriteContainer imgSmall;
    public SpriteContainer imgHat;

    public string title;

    public SkinInfo (SpriteContainer pImg, SpriteContainer pImgBig, SpriteContainer pImgSmall, SpriteContainer pImgHat, string pTitle)
    {
        img      = pImg;
        imgBig   = pImgBig;
        imgSmall = pImgSmall;
        imgHat   = pImgHat;
        title    = pTitle;
    }
}
