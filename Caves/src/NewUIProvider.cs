/*
 * Scene component that holds inspector-assigned references to UI windows, popups, info panels and
 * prefabs, and exposes itself through a static accessor so other code can reach them. Awake stores
 * the instance, and Instance returns null until some NewUIProvider has run Awake. If several
 * exist, the last one to wake is returned.
 */
using UnityEngine;
using Caves.UI.Popups;



public class NewUIProvider : MonoBehaviour
{
	/// <summary>
	/// Window and popup objects; each must be assigned in the inspector, since nothing here fills
	/// them.
	/// </summary>
	public GameObject WinProcessing;
	public GameObject WinBigLabel;
	public GameObject WinBigLabelShifted;
	public GameObject WinBigLabelShop;
	public GameObject WinBackButton;
	public GameObject WinOptionsButton;
	public GameObject WinKeyboard;
	public GameObject WinPopupNoButtonsPrefab;
	public GameObject WinPopupNeedCoins;
	public GameObject WinPopupAdNotAvailable;
	public GameObject WinPopupAdReviveSuccess;
	public GameObject WinPopupAdReward;
	public GameObject WinPopupAdFailed;
	public GameObject WinPopupResult;
	public GameObject WinPopupRegistering;
	public GameObject WinPopupLoading;
	public GameObject WinPopupSignUp;
	public GameObject WinPopupError;
	public GameObject WinPopupAbout;
	public GameObject WinPopupSuccessPurchase;
	public GameObject WinPopupUpdate;
	public GameObject WinPopupMaintenance;
	public GameObject WinPopupBanned;
	public GameObject WinPopupQuit;
    public GameObject WinPlay;
	public GameObject WinReplay;
	public GameObject WinTouchController;
	public GameObject WinMenuHeader;
	public GameObject WinMenu;
	public GameObject WinGameOverHeader;
	public GameObject WinTournament;
	public GameObject WinHats;
	public GameObject WinMissions;
	public GameObject WinHallOfFame;
	public GameObject WinUpgrades;
	public GameObject WinOutfits;
    public GameObject WinOutfitUpgrade;
	public GameObject WinGameOver;
	public GameObject WinShop;
	public GameObject WinOptions;
	public GameObject WinBoosts;
	public GameObject WinLeagues;
	public GameObject WinDebug;

	/// <summary>
	/// Info and icon objects, likewise assigned in the inspector.
	/// </summary>
	public GameObject TournamentInfo;
	public GameObject TournamentShortInfo;
	public GameObject TournamentReward;
	public GameObject TournamentShortReward;
	public GameObject HatInfo;
	public GameObject HallItemInfo;
	public GameObject MissionCompleteInfo;
	public GameObject UpgradeInfo;
	public GameObject OutfitInfo;
    public GameObject OutfitUpgradeInfo;
    public GameObject BoostInfo;
    public GameObject BoostIconSprite;
    public GameObject BoostIconString;
	
	public GameObject MissionNotification;
	public GameObject PlayerNameFormat;
	
	public GameObject CoinsPrefab;
	public GameObject DamagePrefab;
	
	public void Awake()
	{
		// Unity runs Awake before any Start in the same load, so code calling Instance from Start
		// finds it set. Each call overwrites any earlier instance.
		_instance = this;
	}
	
	/// <summary>
	/// A method rather than a property; it returns the stored instance or null.
	/// </summary>
	public static NewUIProvider Instance()
	{
		return _instance;
	}
	
	private static NewUIProvider _instance;
}
