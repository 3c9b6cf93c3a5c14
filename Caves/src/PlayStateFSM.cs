/*
 * Holds every UI window of the play state and the operations that can be called on it. Start
 * builds each window from its NewUIProvider entry and keeps it in a property that only this class
 * can assign, so the properties are null until Start has run. The other methods forward to
 * PlayState.Instance, User.I or Application. Switching mode fades out and, once the fade finishes,
 * replaces the state and sends "OnFadeFinished"; the rest register, revive, quit or answer simple
 * checks.
 */
using UnityEngine;
using Caves;

using NodeCanvas.Framework;
using Caves.UI;
using Caves.UI.Keyboard;
using Caves.UI.Popups;

public class PlayStateFSM : MonoBehaviour
{
	/// <summary>
	/// Typed properties let callers use window-specific members; plain windows are kept as
	/// WinNGUIElement.
	/// </summary>
	public WinMenu wMenu { get; private set; }
	public WinMenuHeader wMenuHeader { get; private set; }
	public WinNGUIElement wBackButton { get; private set; }
	public WinNGUIElement wOptionsButton { get; private set; }
	public WinNGUIElement wGameOverHeader { get; private set; }
	/// <summary>
	/// Created as WinKeyboard but exposed only as WinNGUIElement; the keyboard itself is reached
	/// through WinKeyboard.Keyboard while it is shown.
	/// </summary>
	public WinNGUIElement wKeyboard { get; private set; }
	public WinPlay wPlay { get; private set; }
	public WinNGUIElement wReplay { get; private set; }
	public WinTouchController wTouch { get; private set; }
	public WinTournament wTournament { get; private set; }
	public WinHats wHats { get; private set; }
	public WinMissions wMissions { get; private set; }
	public WinHallOfFame wHallOfFame { get; private set; }
	public WinUpgrades wUpgrades { get; private set; }
	public WinOutfits wOutfits { get; private set; }
	public WinOutfitUpgrade wOutfitUpgrade { get; private set; }
	public WinGameOver wGameOver { get; private set; }
	public WinShop wShop { get; private set; }
	public WinOptions wOptions { get; private set; }
	public WinBoosts wBoosts { get; private set; }
	public WinLeagues wLeagues { get; private set; }
    public WinDebug wDebug { get; private set; }
    public WinPopupNeedCurrency wPopupNeedCoins { get; private set; }
	public WinNGUIElement wPopupAdNotAvailable { get; private set; }
    public WinNGUIElement wPopupAdReviveSuccess { get; private set; }
	public WinNGUIElement wPopupAdReward { get; private set; }
    public WinNGUIElement wPopupAdFailed { get; private set; }
	public WinPopupResult wPopupResult { get; private set; }
	public WinNGUIElement wPopupLoading { get; private set; }
    public WinNGUIElement wPopupRegistering { get; private set; }
    public WinPopupSignUp wPopupSignUp { get; private set; }
	public WinPopupError wPopupError { get; private set; }
	public WinNGUIElement wPopupAbout { get; private set; }
	public WinPopupSuccessPurchase wPopupSuccessPurchase { get; private set; }
	public WinNGUIElement wPopupUpdate { get; private set; }
	public WinNGUIElement wPopupMaintenance { get; private set; }
	public WinNGUIElement wPopupBanned { get; private set; }
    public WinNGUIElement wPopupQuit { get; private set; }

	/// <summary>
	/// Every window is created once, here, in declaration order; callers must wait until Start has
	/// run before using a property.
	/// </summary>
	void Start()
	{
        // Each call below passes one entry of the provider for a single window and stores the
        // returned component in that window's property.
        NewUIProvider newUIProvider = NewUIProvider.Instance();
        wMenu = Gui.createWindowNGUIWithoutRegister<WinMenu>(newUIProvider.WinMenu);
        wMenuHeader = Gui.createWindowNGUIWithoutRegister<WinMenuHeader>(newUIProvider.WinMenuHeader);
        wBackButton = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(newUIProvider.WinBackButton);
        wOptionsButton = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(newUIProvider.WinOptionsButton);
        wGameOverHeader = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(newUIProvider.WinGameOverHeader);
        wKeyboard = Gui.createWindowNGUIWithoutRegister<WinKeyboard>(newUIProvider.WinKeyboard);
        wPlay = Gui.createWindowNGUIWithoutRegister<WinPlay>(NewUIProvider.Instance().WinPlay);
        wReplay = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(NewUIProvider.Instance().WinReplay);
        wTouch = Gui.createWindowNGUIWithoutRegister<WinTouchController>(NewUIProvider.Instance().WinTouchController);
        wTournament = Gui.createWindowNGUIWithoutRegister<WinTournament>(newUIProvider.WinTournament);
        wHats = Gui.createWindowNGUIWithoutRegister<WinHats>(newUIProvider.WinHats);
        wMissions = Gui.createWindowNGUIWithoutRegister<WinMissions>(newUIProvider.WinMissions);
        wHallOfFame = Gui.createWindowNGUIWithoutRegister<WinHallOfFame>(newUIProvider.WinHallOfFame);
        wUpgrades = Gui.createWindowNGUIWithoutRegister<WinUpgrades>(newUIProvider.WinUpgrades);
        wOutfits = Gui.createWindowNGUIWithoutRegister<WinOutfits>(newUIProvider.WinOutfits);
        wOutfitUpgrade = Gui.createWindowNGUIWithoutRegister<WinOutfitUpgrade>(newUIProvider.WinOutfitUpgrade);
        wGameOver = Gui.createWindowNGUIWithoutRegister<WinGameOver>(newUIProvider.WinGameOver);
        wShop = Gui.createWindowNGUIWithoutRegister<WinShop>(newUIProvider.WinShop);
        wOptions = Gui.createWindowNGUIWithoutRegister<WinOptions>(newUIProvider.WinOptions);
        wBoosts = Gui.createWindowNGUIWithoutRegister<WinBoosts>(newUIProvider.WinBoosts);
        wLeagues = Gui.createWindowNGUIWithoutRegister<WinLeagues>(newUIProvider.WinLeagues);
        wDebug = Gui.createWindowNGUIWithoutRegister<WinDebug>(newUIProvider.WinDebug);
        wPopupNeedCoins = Gui.createWindowNGUIWithoutRegister<WinPopupNeedCurrency>(newUIProvider.WinPopupNeedCoins);
        wPopupAdNotAvailable = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(newUIProvider.WinPopupAdNotAvailable);
        wPopupAdReviveSuccess = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(newUIProvider.WinPopupAdReviveSuccess);
        wPopupAdReward = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(newUIProvider.WinPopupAdReward);
        wPopupAdFailed = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(newUIProvider.WinPopupAdFailed);
        wPopupResult = Gui.createWindowNGUIWithoutRegister<WinPopupResult>(newUIProvider.WinPopupResult);
        wPopupLoading = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(newUIProvider.WinPopupLoading);
        wPopupRegistering = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(newUIProvider.WinPopupRegistering);
        wPopupSignUp = Gui.createWindowNGUIWithoutRegister<WinPopupSignUp>(newUIProvider.WinPopupSignUp);
        wPopupError = Gui.createWindowNGUIWithoutRegister<WinPopupError>(newUIProvider.WinPopupError);
        wPopupAbout = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(newUIProvider.WinPopupAbout);
        wPopupSuccessPurchase = Gui.createWindowNGUIWithoutRegister<WinPopupSuccessPurchase>(newUIProvider.WinPopupSuccessPurchase);
        wPopupUpdate = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(newUIProvider.WinPopupUpdate);
        wPopupMaintenance = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(newUIProvider.WinPopupMaintenance);
        wPopupBanned = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(newUIProvider.WinPopupBanned);
        wPopupQuit = Gui.createWindowNGUIWithoutRegister<WinNGUIElement>(newUIProvider.WinPopupQuit);
	}

	/// <summary>
	/// Order matters. The current game is exited first, then the screen fades for 0.3 seconds, and
	/// a new PlayState with the requested mode is built only in the fade's callback.
	/// </summary>
	public void SwitchToMode(PSMode mode)
	{
		// gameExit runs before the fade, while PlayState.Instance still refers to the old state.
		PlayState.Instance.gameExit();
		FlxG.fade(4278190080u, 0.3f, delegate {
			FlxG.switchState(new PlayState(mode));
			// The event is sent after FlxG.switchState has been called for the new state.
			Graph.SendGlobalEvent("OnFadeFinished");
		}, false);
	}

	/// <summary>
	/// Forwards the chosen name to PlayState.Instance.gameRegister; no checking is done here.
	/// </summary>
	public void Register(string userName)
	{
		PlayState.Instance.gameRegister(userName);
	}

    /// <summary>
    /// Restarts through the same fade path, with PSMode.ReplayCurrent as the mode.
    /// </summary>
    public void SwitchToReplay()
    {
        SwitchToMode(PSMode.ReplayCurrent);
    }

	/// <summary>
	/// Application.Quit has no effect in the Unity editor.
	/// </summary>
	public void Quit()
	{
		Application.Quit();
	}

	/// <summary>
	/// True for any value other than the exact string "none", including null.
	/// </summary>
	public bool IsNeedToShowResults()
	{
		return User.I.latestWin != "none";
	}

	/// <summary>
	/// Reads only the device's reported network type, so it is quick but does not prove that a
	/// server can be reached.
	/// </summary>
	public bool IsInternetReachableFastCheck()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// Forwards to PlayState.Instance.revivePlayer; no cost or ad checks are made here.
	/// </summary>
	public void Revive()
	{
		PlayState.Instance.revivePlayer();
	}
}
