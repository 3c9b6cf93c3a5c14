/*
 * A ScriptableObject asset that holds the SpriteContainer references for map tiles, pickups,
 * spikes, auras, power-ups, player skins and sky layers, assigned in the Unity editor and loaded
 * by ResourceManager as "Embed". Most fields are public and read directly. The three map tile sets
 * and the skeleton array are private and are reached only through two selector methods. Both
 * selectors read PlayState.Instance.GameTimer, so they pick different sprites as a game goes on
 * and need an active PlayState when called.
 */
using UnityEngine;

namespace Caves.ApplicationManager.ResourceManagement
{
	public class EmbedProvider : ScriptableObject
	{
		/// <summary>
		/// Private tile set returned by GetMapSprite only while the game timer is below 60.
		/// </summary>
		[SerializeField]
	    private SpriteContainer mapTilesPNG;

		[SerializeField]
		private SpriteContainer mapTilesRock;

		[SerializeField]
		private SpriteContainer mapTilesLava;

		public SpriteContainer objectsTilesPNG;
		public SpriteContainer ImgParticle;

		public SpriteContainer ImgCoinSmall;
		public SpriteContainer ImgCoinHeart;
		public SpriteContainer ImgCoinBig;

		public SpriteContainer elevatorPNG;

		/// <summary>
		/// Indexed by GetSkeletonSprite with values 0 to 4, so this array needs at least five
		/// entries.
		/// </summary>
		[SerializeField]
		private SpriteContainer[] ImgSkeleton;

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

		/// <summary>
		/// Each skin below comes as four fields: a base name, then the same name with a B, S or H
		/// suffix.
		/// </summary>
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

		public SpriteContainer ImgSkinWitch;
		public SpriteContainer ImgSkinWitchB;
		public SpriteContainer ImgSkinWitchS;
		public SpriteContainer ImgSkinWitchH;

		/// <summary>
		/// Sky sprites in three layers, named back, mid and front.
		/// </summary>
		public SpriteContainer ImgSkyBack;
		public SpriteContainer ImgSkyMid;
		public SpriteContainer ImgSkyFront;

		/// <summary>
		/// Counts how many thresholds the timer has strictly passed and uses that count as the
		/// skeleton index. For example, a timer of 75 passes 30 and 60 and gives index 2; exactly
		/// 30 still gives 0; anything above 120 gives 4.
		/// </summary>
		public SpriteContainer GetSkeletonSprite()
		{
			double gameTimer = PlayState.Instance.GameTimer;
			// Thresholds are ascending, and the comparison is strict, so a value equal to a
			// threshold does not count.
			int[] timerArr = new int[] { 30, 60, 90, 120};
			int result = 0;

			foreach (int i in timerArr)
			{
				if (gameTimer > i)
				{
					result++;
				}
			}

			return ImgSkeleton[result];
		}

		/// <summary>
		/// Boundaries are inclusive here, unlike GetSkeletonSprite. A timer of 59.9 gives the base
		/// tiles, 60 gives rock and 120 gives lava. So at exactly 60 the map changes while the
		/// skeleton stage has not yet moved past 1.
		/// </summary>
		public SpriteContainer GetMapSprite()
		{
			double gameTimer = PlayState.Instance.GameTimer;
			if (gameTimer >= 120)
			{
				return mapTilesLava;
			}
			else if (gameTimer >= 60)
			{
				return mapTilesRock;
			}
			
			return mapTilesPNG;
		}
	}
}
