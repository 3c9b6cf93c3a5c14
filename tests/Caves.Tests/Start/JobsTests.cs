/*
 * Runs the game's progress jobs end to end against a test back-end, whose Db and PlayerObject
 * types come from the assembly aliased as backend. Each test signs a fresh account in to the menu,
 * then drives a graph state or a UI click. Frames then run until the game's handler raises its
 * event, and the test checks the same value in the client model and in the server's stored player
 * object. The graph's own follow-up steps are called by hand where a test needs them.
 */
extern alias backend;
using System.Linq;
using Caves.Boost;
using Caves.InApps;
using Caves.ApplicationManager;
using Caves.Logic;
using Caves.Nodes;
using Caves.Nodes.Conditions;
using Caves.Outfit;
using Caves.src;
using Caves.SupplyBox;
using Caves.System.Time;
using Caves.UI.Helpers;
using Caves.UI.Popups;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using UnityEngine.Purchasing;
using Newtonsoft.Json.Linq;
using UnityEngine.SceneManagement;
using Xunit;
using Db = backend::Backend.Db;
using PlayerObject = backend::Backend.PlayerObject;
using Prize = ServersideGameCode.SupplyBox.Prize;

namespace Caves.Tests.Start
{
    // The progress jobs as the program joins them: the graph's part (absent) is played here, a Caves/Nodes request
    // state sends what the back-end stand-in answers, and the game's own handler changes the models and raises the
    // graph's event.
    [Collection("Engine")]
    public class JobsTests : StartSession
    {
        /// <summary>
        /// Found once the menu is up. Every test calls SignInToTheMenu first, because this field
        /// and _graph are unset before that.
        /// </summary>
        private PlayStateFSM _fsm;
        /// <summary>
        /// Wraps the FSM's owner so that request and advert states can be entered the way the graph
        /// enters them.
        /// </summary>
        private FSM _graph;

        // A new account with coins, gems and a level that opens every shop, signed in to the menu.
        private void SignInToTheMenu(int league = 1)
        {
            // League, coins, gems and level are written to the player template before the game
            // data load. The tests' expected balances start from these 5000 coins and 100 gems.
            StartBackend();
            _server.Db.PlayerTemplate["CaveCurrent"] = league;
            _server.Db.PlayerTemplate["UserCoins"] = 5000;
            _server.Db.PlayerTemplate["UserDiamonds"] = 100;
            _server.Db.PlayerTemplate["UserLevel"] = 5;
            RunUntil("OnGameDataLoaded");
            // The assert fails the test if menu mode does not come within the limit.
            Assert.True(EngineLoop.RunUntil(() => PlayState.Instance.Mode == PSMode.Menu, 120));
            // The menu runs a second before its buttons are pressed.
            for (int i = 0; i < 60; i++)
                EngineLoop.Frame();
            // The play-state FSM is looked up by its tag only after the menu is running.
            _fsm = GameObject.FindWithTag("PlayStateFSM").GetComponent<PlayStateFSM>();
            _graph = new FSM(_fsm.GetComponent<FSMOwner>());
        }

        // The server's player object, as the back-end stand-in keeps it.
        private PlayerObject Player => new PlayerObject(_server.Db.Get(Db.PlayerObjects, Registry.I.playerObject.Key));

        // The game's model and the server's player object both hold the value.
        private void AssertBoth(int expected, int model, string key)
        {
            // The model is checked first; the server's value is then read fresh through Player,
            // which wraps a new lookup on each use.
            Assert.Equal(expected, model);
            Assert.Equal(expected, Player.Int(key));
        }

        // The graph's request state: entered and updated once, which sends the message; then frames run until the
        // game's handler raises the success event, if it raises one.
        private void Request(RequestServerState state, string message, string success = null)
        {
            // The message name is set before Enter, so this state sends this request.
            state.Message = new BBParameter<string>(message);
            state.Enter(_graph);
            state.Update();
            // With no success event the request is left in flight, and the caller waits on its own
            // condition.
            if (success == null)
                return;
            // Waits for either the success event or the reload error, so a refused request ends
            // the wait. The assert message shows which event came and its value.
            GraphEvent answer = RunUntil(success, "OnReloadGameError");
            Assert.True(answer.Name == success, answer.Name + " " + answer.Value);
            // Exit runs only after success, the point at which the graph would leave the state.
            state.Exit();
        }

        [Fact]
        public void ReviveAfterAGameOver_SpendsTheServersGemsAndPlaysOn()
        {
            SignInToTheMenu();
            _fsm.SwitchToMode(PSMode.Play);
            // Standing still, the player is caught by the lava.
            Assert.True(EngineLoop.RunUntil(() => Registry.I.isGameover, 20000));
            RunUntil("OnGameOver");
            // The cost is read before the revive, so the expected balance uses the price that was
            // paid.
            int cost = BuyManager.ReviveCost();

            BuyManager.ReviveCheck();
            // ReviveCheck is expected to take the paid path, which raises OnBuyingContinue.
            Assert.Equal("OnBuyingContinue", Events().Last().Name);
            Request(new RequestServerState(), "RequestRevive", "OnReviveSuccess");
            // The graph's part after "OnReviveSuccess".
            _fsm.Revive();

            // The gems drop by the cost on both sides, and the run continues with one revive
            // counted.
            AssertBoth(100 - cost, User.I.diamonds, "UserDiamonds");
            Assert.False(Registry.I.isGameover);
            Assert.Equal(1, PlayState.Instance.GameRevives);
        }

        [Fact]
        public void PowerupUpgrade_TakesTheNextLevelsCoinsAndRaisesTheLevel()
        {
            SignInToTheMenu();
            // price[1] is the price of level 1, the level the upgrade is expected to reach from 0.
            int price = Powerup.I.info[0].price[1];

            Request(new RequestServerWithIntBool { Param1 = new BBParameter<int>(0), Param2 = new BBParameter<bool>(false) },
                    "RequestPowerupUpgrade", "OnPowerupBuySuccess");

            Assert.Equal(1, Powerup.I.state[0]);
            Assert.Equal(1, Player.Ints("PowerupState")[0]);
            AssertBoth(5000 - price, User.I.coins, "UserCoins");
        }

        [Fact]
        public void TheHatsWindow_ListsEveryHat()
        {
            SignInToTheMenu();
            Gui.show(_fsm.wHats);
            EngineLoop.Frame();

            // Titles are compared after sorting, so the window's layout order does not matter.
            string[] shown = _fsm.wHats.GetComponentsInChildren<HatInfo>().Select(h => h.HatName.text).ToArray();
            Assert.Equal(Skin.I.info.Select(i => i.title).OrderBy(t => t), shown.OrderBy(t => t));
        }

        [Fact]
        public void HatBuyThenEquip_OwnsAndWearsTheHatThenPutsTheOldOneBackOn()
        {
            SignInToTheMenu();
            // Hat 1's coin price is read before the purchase, to compute the expected balance.
            int price = Skin.I.Definition[1].Price.Coins;

            Request(new RequestServerWithIntBool { Param1 = new BBParameter<int>(1), Param2 = new BBParameter<bool>(false) },
                    "RequestHatBuy", "OnHatBuySuccess");
            Assert.Equal(Skin.STATE_AVAILABLE, Skin.I.state[1]);
            Assert.Equal(Skin.STATE_AVAILABLE, Player.Ints("SkinState")[1]);
            AssertBoth(5000 - price, User.I.coins, "UserCoins");
            // Buying is expected to also put the hat on.
            AssertBoth(1, User.I.skin, "UserSkin");

            // The graph's part on "OnHatEquipRequested"(0).
            FSMHelper.ChangeSkin(0);
            // The skin change reaches the server a while later, so frames run until the stored
            // value is 0.
            Assert.True(EngineLoop.RunUntil(() => Player.Int("UserSkin") == 0, 300));
            Assert.Equal(0, User.I.skin);
        }

        [Fact]
        public void OutfitBuyAbilityUnlockAndUpgrade_ChangeTheOutfitStatesAndBalances()
        {
            SignInToTheMenu();
            // Prices are read before buying. The outfit and the ability unlock are expected to
            // cost gems, and the first upgrade, priced by PriceValues[1], to cost coins.
            int outfitPrice = Outfits.I.Definition[1].UnlockPrice;
            int abilityPrice = Outfits.I.GetAbilityDefinition(1, 3).UnlockPrice;
            int upgradePrice = Outfits.I.GetAbilityDefinition(1, 3).PriceValues[1].Price;

            // Each request waits for its success event before the next is sent, so buy, unlock and
            // upgrade reach the server in that order.
            Request(new RequestServerWithInteger { Param1 = new BBParameter<int>(1) }, "RequestOutfitBuy", "OnOutfitBuySuccess");
            Request(new RequestServerWithIntInt { Param1 = new BBParameter<int>(1), Param2 = new BBParameter<int>(3) },
                    "RequestOutfitAbilityUnlock", "OnOutfitAbilityUnlocked");
            Request(new RequestServerWithIntIntBool { Param1 = new BBParameter<int>(1), Param2 = new BBParameter<int>(3),
                                                      Param3 = new BBParameter<bool>(false) }, "RequestOutfitAbilityUpgrade", "OnOutfitAbilityUpgraded");

            Assert.True(Outfits.I.State[1].Unlocked && Player.Outfits[1].Unlocked);
            // Buying the outfit is also expected to put it on.
            AssertBoth(1, User.I.Outfit, "UserOutfit");
            Assert.True(Outfits.I.GetAbilityState(1, 3).Unlocked && Player.Outfits[1].Abilities[3].Unlocked);
            Assert.True(Outfits.I.GetAbilityState(1, 3).Level == 1 && Player.Outfits[1].Abilities[3].Level == 1);
            AssertBoth(100 - outfitPrice - abilityPrice, User.I.diamonds, "UserDiamonds");
            AssertBoth(5000 - upgradePrice, User.I.coins, "UserCoins");
        }

        [Fact]
        public void TheWornOutfitsRowShownAgain_SendsItsUpgradeOnceAClick()
        {
            SignInToTheMenu();
            Gui.show(_fsm.wOutfits);
            EngineLoop.Frame();
            // The row is picked by the worn outfit's index and initialised a second time, as
            // happens when the window is shown again.
            Caves.UI.Parts.OutfitInfoUI row = _fsm.wOutfits.GetComponentsInChildren<Caves.UI.Parts.OutfitInfoUI>()[User.I.Outfit];
            row.Init(User.I.Outfit);

            UICamera.Click(row.GetComponentInChildren<Caves.UI.Badges.OutfitUpgradeBadge>(true).gameObject);

            // Exactly one OnOutfitUpgrade is expected for the single click.
            Assert.Single(Events(), e => e.Name == "OnOutfitUpgrade");
        }

        /// <summary>
        /// gems is the price each path is expected to take: 5 for buying boost 0, and none for
        /// taking boost 1 free.
        /// </summary>
        [Theory]
        [InlineData("RequestBoostBuy", 0, "OnBoostBuySuccess", 5)]
        [InlineData("RequestBoostFree", 1, "OnFreeBoostActivated", 0)]
        public void ABoostBoughtOrTakenFree_IsActivatedOnBothSides(string request, int boost, string success, int gems)
        {
            SignInToTheMenu();
            Request(new RequestServerWithInteger { Param1 = new BBParameter<int>(boost) }, request, success);

            Assert.True(Boosts.I.State[boost].Activated && Player.Boosts[boost].Activated);
            // FreeAvailable only has to match between the two sides, whatever value the path
            // leaves it at.
            Assert.Equal(Player.Boosts[boost].FreeAvailable, Boosts.I.State[boost].FreeAvailable);
            AssertBoth(100 - gems, User.I.diamonds, "UserDiamonds");
        }

        [Fact]
        public void ARunAfterABoostWasBought_SpendsTheBoostOnBothSides()
        {
            SignInToTheMenu();
            Request(new RequestServerWithInteger { Param1 = new BBParameter<int>(0) }, "RequestBoostBuy", "OnBoostBuySuccess");

            _fsm.SwitchToMode(PSMode.Play);

            // The server clears the boost's activation once the run uses it. Boosts.I.Activated
            // still records that the run had the boost, while its state is cleared.
            Assert.True(EngineLoop.RunUntil(() => !Player.Boosts[0].Activated, 300));
            Assert.True(Boosts.I.Activated[0]);
            Assert.False(Boosts.I.State[0].Activated);
        }

        [Fact]
        public void TheAdBoost_WithNoAdvertTheGraphIsToldNone_WithOneWatchedItIsActivated()
        {
            SignInToTheMenu();
            // With no advert, the check fails at first.
            Assert.False(new CheckAdAvailable().Check());
            // Game-overs since the last advert; the ad boost's answer starts the count again.
            Save.I.AdGameOversCount = 2;

            // No advert plays and the graph leaves the state by another transition.
            var show = new ShowVungleAdState();
            // Entering and then exiting with no advert must raise no watched event, as the later
            // Single assert confirms.
            show.Enter(_graph);
            show.Exit();

            // With an advert (the switch is back off before any assert): the graph shows it and hears once it was watched.
            Vungle.StandInAdvertAvailable = true;
            bool available = new CheckAdAvailable().Check();
            show.Enter(_graph);
            Vungle.StandInAdvertAvailable = false;
            Assert.True(available);
            Assert.Equal("OnAdWatched", Events().Last().Name);
            Assert.Single(Events(), e => e.Name == "OnAdWatched");
            // After the watched event, the ad boost request activates boost 1 and resets the
            // game-over count.
            Request(new RequestServerWithInteger { Param1 = new BBParameter<int>(1) }, "RequestBoostAd", "OnBoostAdSuccess");

            Assert.True(Boosts.I.State[1].Activated && Player.Boosts[1].Activated);
            Assert.Equal(0, Save.I.AdGameOversCount);
        }

        [Fact]
        public void MissionsReset_CostsTenGemsAndReopensTheFirstThree()
        {
            SignInToTheMenu();
            // One mission is marked completed beforehand, so the reset has a state to change.
            Mission.I.state[0] = Mission.STATE_COMPLETED;

            Request(new RequestServerState(), "RequestResetMissions", "OnResetMissionsSuccess");

            // After the reset, the client's mission states must match the server's, and 10 gems
            // must be taken from the 100.
            Assert.Equal(Player.Ints("MissionState"), Mission.I.state);
            AssertBoth(90, User.I.diamonds, "UserDiamonds");
        }

        [Fact]
        public void TheThirdGameOfPlayThreeGames_CompletesTheMissionAndPaysItsReward()
        {
            SignInToTheMenu();
            // Two games played, on both sides.
            Mission.I.state[Mission.MISSION_PLAY_TOTAL] = 2;
            // The server's copy is read, changed and written back through SetInts.
            int[] states = Player.Ints("MissionState");
            states[Mission.MISSION_PLAY_TOTAL] = 2;
            Player.SetInts("MissionState", states);

            _fsm.SwitchToMode(PSMode.Play);

            // The game that starts is the third, so frames run until the mission completes.
            Assert.True(EngineLoop.RunUntil(() => Mission.I.state[Mission.MISSION_PLAY_TOTAL] == Mission.STATE_COMPLETED, 300));
            Assert.Equal(Mission.STATE_COMPLETED, Player.Ints("MissionState")[Mission.MISSION_PLAY_TOTAL]);
            // The reward is taken from the registry's mission rewards and added to the starting
            // 5000 coins.
            AssertBoth(5000 + Registry.I.missionRewards["MISSION_PLAY_TOTAL"], User.I.coins, "UserCoins");
        }

        [Fact]
        public void AGameStartedWhileAMissionsActivationIsUnanswered_LeavesItWaiting()
        {
            SignInToTheMenu();
            // The mission's activation request is sent; its answer has not come yet.
            Mission.I.state[Mission.MISSION_PLAY_TOTAL] = Mission.STATE_ACTIVATEREQUESTSENT;

            _fsm.SwitchToMode(PSMode.Play);

            // Waits until the run is in play with time passed; the mission state must then still
            // be the waiting one.
            Assert.True(EngineLoop.RunUntil(() => PlayState.Instance.Mode == PSMode.Play && PlayState.Instance.GameTimer > 0, 600));
            Assert.Equal(Mission.STATE_ACTIVATEREQUESTSENT, Mission.I.state[Mission.MISSION_PLAY_TOTAL]);
        }

        [Fact]
        public void EnergyStatus_TheServersCountReachesTheEnergyModel()
        {
            SignInToTheMenu();
            // Only the server's value changes; the request carries it to the model.
            Player.Obj["Energy"] = 2;

            // With no success event, Request returns after sending, and the wait below watches the
            // model instead.
            Request(new RequestServerState(), "RequestEnergySystem");

            Assert.True(EngineLoop.RunUntil(() => User.I.EnergySystem.Energy.Energy == 2, 300));
            // A count below full is expected to have its next unit scheduled.
            Assert.True(User.I.EnergySystem.Energy.NextEnergyIn > 0);
        }

        [Fact]
        public void AUnitSpentFromAFullBar_ComesBackAfterTheRestoreTime()
        {
            SignInToTheMenu();
            var settings = AM.I.GameSettings.EnergySettings;
            // The bar starts full for the new account.
            Assert.True(EngineLoop.RunUntil(() => User.I.EnergySystem.Energy.Energy == settings.Total, 300));

            User.I.EnergySystem.LocalSpend();

            Assert.Equal(settings.Total - 1, User.I.EnergySystem.Energy.Energy);
            // The next unit is expected within the restore time, allowing up to 60 seconds to have
            // already passed.
            Assert.InRange(User.I.EnergySystem.Energy.NextEnergyIn, settings.RestoreTime - 60, settings.RestoreTime);
        }

        [Fact]
        public void SupplyBoxOpen_GivesThePrizeCountsTheBoxAndTheRewardPopupShowsIt()
        {
            SignInToTheMenu();
            // Balances are read from the server before opening, for comparison afterwards.
            int coins = Player.Int("UserCoins"), gems = Player.Int("UserDiamonds");
            // The graph's part: the opened box's answer is its popup's result.
            SupplyBoxResult result = default(SupplyBoxResult);
            // The handler keeps the opened box's result for the popup state below.
            Registry.I.connection.addMessageHandler("ResponseSupplyBoxOpened", m => result = new SupplyBoxResult(m.GetInt(0), m.GetString(1)));

            var open = new RequestWithResponse { Request = "RequestSupplyBoxOpen", Response = "ResponseSupplyBoxOpened" };
            open.Enter(_graph);
            // The request state is updated every frame until it finishes and the model's box count
            // shows 2.
            Assert.True(EngineLoop.RunUntil(() => { open.Update(); return open.IsFinished && User.I.SupplyBoxSystem.SupplyBox.SupplyBoxes == 2; }, 300));
            open.Exit();
            var window = GameObject.Find("NGUIRoot").GetComponentInChildren<WinPopupSupplyBoxReward>(true);
            // The popup state is given the window and the result, as the graph would pass them.
            var popup = new BoxSupplyRewardPopupState
            {
                Popup = new BBParameter<WinPopupSupplyBoxReward>(window),
                Result = new BBParameter<SupplyBoxResult>(result)
            };
            popup.Enter(_graph);

            Assert.Equal(2, Player.Int("SupplyBoxes"));
            // Gems or coins: a boost is no prize while the boost is free to take, as every one is for a new account.
            Assert.True(result.Prize == Prize.Gems ? Player.Int("UserDiamonds") > gems : Player.Int("UserCoins") > coins);
            UILabel[] labels = window.GetComponentsInChildren<UILabel>(true);
            Assert.Contains(labels, l => l.text == SupplyBoxUtils.GetName(result.Box));
            // The prize label is BOX_PRIZE_ followed by the prize name in upper case.
            Assert.Contains(labels, l => l.text == "BOX_PRIZE_" + result.Prize.ToUpper());
        }

        [Fact]
        public void APurchase_WithTheStoreUnavailable_FailsAndGrantsNothing()
        {
            SignInToTheMenu();
            var purchase = new MakePurchaseState { InApp = new BBParameter<string>("ProductDiamonds1") };
            purchase.Enter(_graph);
            purchase.Update();
            purchase.Exit();

            // With the store unavailable the manager has no controller, so the purchase fails
            // straight away.
            Assert.Null(InAppBehaviour.I.InAppManager.Controller);
            Assert.Equal("OnPurchaseFailed", Events().Last().Name);
            // Sixty frames give any late grant time to show before the balance is checked.
            for (int i = 0; i < 60; i++)
                EngineLoop.Frame();
            AssertBoth(100, User.I.diamonds, "UserDiamonds");
        }

        [Fact]
        public void APaidPurchase_IsSentToTheBackEndWhichRefusesIt_NothingIsGranted()
        {
            SignInToTheMenu();
            bool refused = false;
            // Set when the back-end refuses to verify the purchase.
            Registry.I.connection.addMessageHandler("ResponseVerifyPurchaseFailed", m => refused = true);
            // The scene's manager is kept for the process and met the store unavailable when the first session loaded
            // its game data; a manager of its own meets the store open and the payment made (the switches are back off
            // before any assert).
            var inApps = new InAppManager();
            UnityPurchasing.StandInStoreAvailable = UnityPurchasing.StandInPurchasesSucceed = true;
            inApps.Initialize();
            // The payment succeeds on the store side, and the purchase is sent to the back-end for
            // verification.
            inApps.StartPurchase("ProductDiamonds1");
            UnityPurchasing.StandInStoreAvailable = UnityPurchasing.StandInPurchasesSucceed = false;

            // The refusal must raise OnPurchaseFailed and set the handler's flag, and the gems
            // must stay at 100.
            RunUntil("OnPurchaseFailed");
            Assert.True(refused);
            AssertBoth(100, User.I.diamonds, "UserDiamonds");
        }

        [Fact]
        public void TheMenusChat_OpensItsPageUntilTheUserClosesItOrTheApplicationPauses()
        {
            // The chat opens from the second league on.
            SignInToTheMenu(2);
            GameObject chat = _fsm.wMenu.GetComponentInChildren<ChatOpener>().gameObject;

            // A click opens the web view on the chat link, and the user's close leaves the manager
            // not opened.
            UICamera.Click(chat);
            Assert.True(EngineLoop.RunUntil(() => UniWebView.StandInShown != null, 10));
            Assert.Equal("CHAT_LINK", UniWebView.StandInShown.url);
            UniWebView.StandInShown.StandInUserClose();
            Assert.False(AM.I.WebViewManager.IsOpened);

            UICamera.Click(chat);
            Assert.True(EngineLoop.RunUntil(() => UniWebView.StandInShown != null, 10));
            // A pause closes an open view as well.
            EngineLoop.Pause(true);
            Assert.False(AM.I.WebViewManager.IsOpened);
            Assert.Null(UniWebView.StandInShown);
            // Each closed view is gone.
            EngineLoop.Frame();
            Assert.Empty(GameObject.Find("WebViewManager").GetComponents<UniWebView>());
        }

        [Fact]
        public void TheOptionsSoundToggle_SilencesBothSoundPlayersAndTurnsThemBackOn()
        {
            SignInToTheMenu();
            Gui.show(_fsm.wOptions);
            // The toggle is the options button named _soundToggle.
            GameObject toggle = _fsm.wOptions.GetComponentsInChildren<UIButton>().Single(b => b.name == "_soundToggle").gameObject;

            // Each click flips both sound switches together.
            UICamera.Click(toggle);
            Assert.False(Sounds.I.stateSound);
            Assert.False(AM.I.SoundManager.StateSound);
            UICamera.Click(toggle);
            Assert.True(Sounds.I.stateSound);
            Assert.True(AM.I.SoundManager.StateSound);
        }

        [Fact]
        public void APause_SchedulesTheLeagueNotificationsAtTheDelaysTheCodeComputes_TheResumeCancelsThem()
        {
            SignInToTheMenu();
            // The back-end's board holds the player third of three (Bronze); the reload screen signs in again.
            JObject first = _server.Db.Get("TableA", "simpleDigger"), second = _server.Db.Get("TableA", "simpleNugget");
            _server.Db.Clear("TableA");
            _server.Db.Put("TableA", "simpleDigger", first);
            _server.Db.Put("TableA", "simpleNugget", second);
            _server.Db.Put("TableA", Registry.I.playerObject.Key, new JObject
            {
                ["Score"] = 100, ["UserName"] = User.I.name, ["UserSkin"] = 0, ["UserLevel"] = 5, ["ReplayGuid"] = first["ReplayGuid"]
            });
            Graph.EventLog.Clear();
            // Reloading the scene signs in again, so the board is read fresh.
            SceneManager.LoadScene(1);
            RunUntil("OnGameDataLoaded");

            // SecondsLeft is read before and after the pause, and the expected delays may use any
            // second in that range.
            int before = ServerTime.I.SecondsLeft;
            EngineLoop.Pause(true);
            int after = ServerTime.I.SecondsLeft;
            // From two hours before the end, worded for a player in the top; and at the end.
            string[] scheduled = LocalNotification.StandInScheduled.Values.OrderBy(line => line).ToArray();
            // Each line reads as in N s: GAME_NAME: key. The end-soon line comes 7200 s, two
            // hours, before the end line.
            Assert.Contains(Enumerable.Range(after, before - after + 1), left => scheduled.SequenceEqual(new[]
            {
                "in " + left + " s: GAME_NAME: NOTIFICATION_TOURNAMENT_END",
                "in " + (left - 7200) + " s: GAME_NAME: NOTIFICATION_TOURNAMENT_ENDSOON_STILLINTOP"
            }.OrderBy(line => line)));
            EngineLoop.Pause(false);
            // Resuming is expected to cancel every scheduled notification.
            Assert.Empty(LocalNotification.StandInScheduled);
        }
    }
}
