/*
 * Holds sprite containers assigned in the inspector and exposes them through a static instance set
 * in Awake. Most are public fields that other code reads directly. The map tile sets and skeleton
 * packs are private and are reached only through the two getters, which pick a set by how far the
 * current game timer has run. Each skin has four fields: a base sprite plus B, S and H variants.
 */
using UnityEngine;

public class EmbedProvider : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Awake; Instance returns null before any provider has run Awake.
    /// </summary>
    private static EmbedProvider _instance;
    [SerializeField] SpriteContainer mapTilesPNG;
    [SerializeField] SpriteContainer mapTilesRock;
    [SerializeField] SpriteContainer mapTilesLava;
    public SpriteContainer objectsTilesPNG;
    public SpriteContainer ImgParticle;
    public SpriteContainer ImgCoinSmall;
    public SpriteContainer ImgCoinHeart;
    public SpriteContainer ImgCoinBig;
    public SpriteContainer elevatorPNG;
    /// <summary>
    /// Skeleton sprite packs indexed by game progress. GetSkeletonSprite can ask for indices 0 to
    /// 4, so the array needs at least five entries.
    /// </summary>
    [SerializeField] SpriteContainer[] ImgSkeleton;
    public SpriteContainer ImgItem;
    public SpriteContainer ImgItemBonus;
    public SpriteContainer ImgItemMedkit;
    public SpriteContainer ImgSpikeBottom;
    public SpriteContainer ImgSpikeTop;
    public SpriteContainer ImgAuraSpeed;
    public SpriteContainer ImgAuraShield;
    public SpriteContainer ImgPowerupDouble;
    public SpriteContainer ImgPowerupMagnet;
    public SpriteContainer ImgPowerupSpeed;
    public SpriteContainer ImgPowerupShield;
    public SpriteContainer ImgOutfitLavaRegenAbility;
    public SpriteContainer ImgSkinArmyBlue;
    public SpriteContainer ImgSkinArmyBlueB;
    public SpriteContainer ImgSkinArmyBlueS;
    public SpriteContainer ImgSkinArmyBlueH;
    public SpriteContainer ImgSkinArmyGreen;
    public SpriteContainer ImgSkinArmyGreenB;
    public SpriteContainer ImgSkinArmyGreenS;
    public SpriteContainer ImgSkinArmyGreenH;
    public SpriteContainer ImgSkinArmyOrange;
    public SpriteContainer ImgSkinArmyOrangeB;
    public SpriteContainer ImgSkinArmyOrangeS;
    public SpriteContainer ImgSkinArmyOrangeH;
    public SpriteContainer ImgSkinArmyYellow;
    public SpriteContainer ImgSkinArmyYellowB;
    public SpriteContainer ImgSkinArmyYellowS;
    public SpriteContainer ImgSkinArmyYellowH;
    public SpriteContainer ImgSkinBaseballBlue;
    public SpriteContainer ImgSkinBaseballBlueB;
    public SpriteContainer ImgSkinBaseballBlueS;
    public SpriteContainer ImgSkinBaseballBlueH;
    public SpriteContainer ImgSkinBaseballPink;
    public SpriteContainer ImgSkinBaseballPinkB;
    public SpriteContainer ImgSkinBaseballPinkS;
    public SpriteContainer ImgSkinBaseballPinkH;
    public SpriteContainer ImgSkinBaseballRed;
    public SpriteContainer ImgSkinBaseballRedB;
    public SpriteContainer ImgSkinBaseballRedS;
    public SpriteContainer ImgSkinBaseballRedH;
    public SpriteContainer ImgSkinCook;
    public SpriteContainer ImgSkinCookB;
    public SpriteContainer ImgSkinCookS;
    public SpriteContainer ImgSkinCookH;
    public SpriteContainer ImgSkinKing;
    public SpriteContainer ImgSkinKingB;
    public SpriteContainer ImgSkinKingS;
    public SpriteContainer ImgSkinKingH;
    public SpriteContainer ImgSkinMedic;
    public SpriteContainer ImgSkinMedicB;
    public SpriteContainer ImgSkinMedicS;
    public SpriteContainer ImgSkinMedicH;
    public SpriteContainer ImgSkinMinerOrange;
    public SpriteContainer ImgSkinMinerOrangeB;
    public SpriteContainer ImgSkinMinerOrangeS;
    public SpriteContainer ImgSkinMinerOrangeH;
    public SpriteContainer ImgSkinMinerWhite;
    public SpriteContainer ImgSkinMinerWhiteB;
    public SpriteContainer ImgSkinMinerWhiteS;
    public SpriteContainer ImgSkinMinerWhiteH;
    public SpriteContainer ImgSkinMinerYellow;
    public SpriteContainer ImgSkinMinerYellowB;
    public SpriteContainer ImgSkinMinerYellowS;
    public SpriteContainer ImgSkinMinerYellowH;
    public SpriteContainer ImgSkinSafariGreen;
    public SpriteContainer ImgSkinSafariGreenB;
    public SpriteContainer ImgSkinSafariGreenS;
    public SpriteContainer ImgSkinSafariGreenH;
    public SpriteContainer ImgSkinSafariYellow;
    public SpriteContainer ImgSkinSafariYellowB;
    public SpriteContainer ImgSkinSafariYellowS;
    public SpriteContainer ImgSkinSafariYellowH;
    public SpriteContainer ImgSkinPremium;
    public SpriteContainer ImgSkinPremiumB;
    public SpriteContainer ImgSkinPremiumS;
    public SpriteContainer ImgSkinPremiumH;
    public SpriteContainer ImgSkinBurger;
    public SpriteContainer ImgSkinBurgerB;
    public SpriteContainer ImgSkinBurgerS;
    public SpriteContainer ImgSkinBurgerH;
    public SpriteContainer ImgSkinChristmasRed;
    public SpriteContainer ImgSkinChristmasRedB;
    public SpriteContainer ImgSkinChristmasRedS;
    public SpriteContainer ImgSkinChristmasRedH;
    public SpriteContainer ImgSkinChristmasBlue;
    public SpriteContainer ImgSkinChristmasBlueB;
    public SpriteContainer ImgSkinChristmasBlueS;
    public SpriteContainer ImgSkinChristmasBlueH;
    public SpriteContainer ImgSkinTophatRed;
    public SpriteContainer ImgSkinTophatRedB;
    public SpriteContainer ImgSkinTophatRedS;
    public SpriteContainer ImgSkinTophatRedH;
    public SpriteContainer ImgSkinTophatRainbow;
    public SpriteContainer ImgSkinTophatRainbowB;
    public SpriteContainer ImgSkinTophatRainbowS;
    public SpriteContainer ImgSkinTophatRainbowH;
    public SpriteContainer ImgSkyBack;
    public SpriteContainer ImgSkyMid;
    public SpriteContainer ImgSkyFront;

    public void Awake()
    {
        _instance = this;
    }
    public static EmbedProvider Instance()
    {
        return _instance;
    }

    /// <summary>
    /// Returns the skeleton pack for the current point in the game, chosen from the play state's
    /// timer.
    /// </summary>
    public SpriteContainer GetSkeletonSprite()
    {
        // Both getters read the timer at the moment they are called, so later calls can return
        // different sets as the timer changes.
        var timer = PlayState.Instance.GameTimer;
        // Counts how many checkpoints the timer has strictly passed. Example: a timer of 75 passes
        // 30 and 60, giving pack 2; exactly 30 gives pack 0; any value above 120 gives pack 4.
        int[] checkpoints = { 30, 60, 90, 120};
        var pack = 0;
        foreach (var checkpoint in checkpoints)
        {
            if (timer > checkpoint)
            {
                pack++;
            }
        }

        return ImgSkeleton[pack];
    }

    /// <summary>
    /// Picks the map tile set from the same timer: the first set before 60, rock from 60 and lava
    /// from 120.
    /// </summary>
    public SpriteContainer GetMapSprite()
    {
        var timer = PlayState.Instance.GameTimer;

        // The thresholds here are inclusive, unlike the skeleton checkpoints. A timer of exactly
        // 60 already gives rock tiles while the skeleton pack is still 1. Example: 45 gives the
        // first tile set, 90 gives rock and 150 gives lava.
        if (timer >= 2 * 60)
        {
            return mapTilesLava;
        }
        if (timer >= 60)
        {
            return mapTilesRock;
        }
        return mapTilesPNG;
    }
}
