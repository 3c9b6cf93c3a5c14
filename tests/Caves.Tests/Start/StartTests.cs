extern alias backend;
using System.Linq;
using System.Reflection;
using Caves.ApplicationManager;
using Caves.src;
using NodeCanvas.Framework;
using UnityEngine;
using Xunit;

namespace Caves.Tests.Start
{
    // The start's jobs: sign-up, sign-in, the menu and a run (StartSession holds the session).
    [Collection("Engine")]
    public class StartTests : StartSession
    {
        [Fact]
        public void FromApplicationInitializer_SignsUpSignsInLoadsTheGameAndOpensTheMenu()
        {
            StartBackend();
            RunUntil("OnSignUpStarted");
            // The user's part, before the graph's Enter: the generated name is cleared and a name typed on the keys.
            PlayStateFSM fsm = UnityEngine.Object.FindObjectOfType<PlayStateFSM>();
            Assert.True(EngineLoop.RunUntil(() => fsm.wKeyboard.visible && fsm.wPopupSignUp.visible, 2));
            EngineLoop.Frame();
            UIButton[] keys = fsm.wKeyboard.GetComponentsInChildren<UIButton>();
            for (int i = 0; i < 12; i++)
                UICamera.Click(keys.Single(k => k.name == "_backSpace").gameObject);
            foreach (char symbol in "Typed-Name1")
                UICamera.Click(keys.Single(k => k.name == symbol.ToString()).gameObject);

            RunUntil("OnGameDataLoaded", "OnSignUpError", "OnReloadGameError");
            GraphEvent[] events = Events();
            Assert.Equal(new[] { "OnSignUpStarted", "OnSignUpClicked", "OnConnectStarted", "OnGameDataLoaded" }, events.Select(e => e.Name));
            string nickname = (string)events[1].Value;
            Assert.Equal("Typed-Name1", nickname);
            Assert.Equal(nickname, Save.I.loginName);
            Assert.Equal(nickname, User.I.name);
            Assert.Equal(CONFIG.I.ServerVersion, Registry.I.settingsServerVersion);
            Assert.NotNull(AM.I.TournamentSettings);

            // The graph's part: the menu mode behind the menu windows.
            Assert.True(EngineLoop.RunUntil(() => PlayState.Instance.Mode == PSMode.Menu, 120));
            Assert.Equal(nickname, fsm.wMenuHeader.NameText.text);
            TournamentInfo[] rows = fsm.wMenu.GetComponentsInChildren<TournamentInfo>();
            // The short board: six rows at most, players and their prize rows.
            Assert.Equal(6, rows.Length + fsm.wMenu.GetComponentsInChildren<Caves.UI.Parts.TournamentReward>().Length);
            Assert.Equal(Registry.I.allLeaderbards[0].name, rows[0].Player.text);
        }

        [Fact]
        public void ARunFromTheMenu_IsPlayedToTheLavaAcceptedByTheBackEndAndItsGameOverWindowCountsTheLevelUp()
        {
            StartBackend();
            // One point short of level 4: the run levels up.
            _server.Db.PlayerTemplate["UserLevel"] = 3;
            _server.Db.PlayerTemplate["UserScore"] = 1499;
            RunUntil("OnGameDataLoaded");
            Assert.True(EngineLoop.RunUntil(() => PlayState.Instance.Mode == PSMode.Menu, 120));
            // The menu runs a second before its play button is pressed.
            for (int i = 0; i < 60; i++)
                EngineLoop.Frame();
            string userId = Registry.I.playerObject.Key;
            int coins = _server.Db.Get(backend::Backend.Db.PlayerObjects, userId).Value<int>("UserCoins");

            // The graph's part: the play button switches to a run. After the countdown the player holds right and
            // jumps now and then, until the lava or a hazard ends the run.
            GameObject.FindWithTag("PlayStateFSM").GetComponent<PlayStateFSM>().SwitchToMode(PSMode.Play);
            Assert.True(EngineLoop.RunUntil(() => PlayState.Instance.Mode == PSMode.Play && PlayState.Instance.GameTimer > 0, 600));
            EngineLoop.SetKey(KeyCode.RightArrow, true);
            int frame = 0;
            Assert.True(EngineLoop.RunUntil(() => { EngineLoop.SetKey(KeyCode.UpArrow, frame++ % 90 < 10); return Registry.I.isGameover; }, 20000));
            RunUntil("OnGameOver", "OnReloadGameError");
            Assert.Equal("OnGameOver", Events().Last().Name);

            // The back-end recounted the replay and kept the run: its coins, and its score on the board.
            int score = Registry.I.player.ScoreCounter.TotalScore;
            Assert.True(score > 0 && PlayState.Instance.GameTimer > 1 && PlayState.Instance.GameCoins > 0);
            Assert.Equal(coins + PlayState.Instance.GameCoins, _server.Db.Get(backend::Backend.Db.PlayerObjects, userId).Value<int>("UserCoins"));
            Assert.Equal(score, _server.Db.Get("TableA", userId).Value<int>("Score"));

            // The graph's part on "OnGameOver": the fresh game-over window counts the score up, shows the level-up
            // and fades its buttons in; the game's level and gems are then the back-end's.
            WinGameOver window = GameObject.FindWithTag("PlayStateFSM").GetComponent<PlayStateFSM>().wGameOver;
            window.SetFresh();
            Gui.show(window);
            for (int i = 0; i < 300; i++)
                EngineLoop.Frame();
            Assert.Contains(window.GetComponentsInChildren<UILabel>(), l => l.text == score.ToString());
            Assert.Equal(1f, window.GetComponentInChildren<GameOverButtons>(true).GetComponent<UIPanel>().alpha);
            var player = _server.Db.Get(backend::Backend.Db.PlayerObjects, userId);
            Assert.Equal(4, User.I.Level);
            Assert.Equal(4, player.Value<int>("UserLevel"));
            Assert.Equal(player.Value<int>("UserDiamonds"), User.I.diamonds);
        }

        [Fact]
        public void InTheMenu_EveryWindowOfPlayStateFSMButTheRunsHud_OpensAndClosesThroughGui()
        {
            StartBackend();
            RunUntil("OnGameDataLoaded");
            Assert.True(EngineLoop.RunUntil(() => PlayState.Instance.Mode == PSMode.Menu, 120));
            PlayStateFSM fsm = GameObject.FindWithTag("PlayStateFSM").GetComponent<PlayStateFSM>();

            // What the absent graph shows: Gui.show calls OnShow itself, so a window's fault reaches the test.
            // wPlay is the run's HUD, shown once a Play state has set the run's boosts.
            foreach (PropertyInfo window in typeof(PlayStateFSM).GetProperties()
                         .Where(p => typeof(WindowElementBase).IsAssignableFrom(p.PropertyType) && p.Name != "wPlay"))
            {
                var w = (WindowElementBase)window.GetValue(fsm);
                Gui.show(w);
                EngineLoop.Frame();
                Assert.True(w.visible, window.Name);
                Gui.hide(w);
                EngineLoop.Frame();
                Assert.False(w.visible, window.Name);
            }
        }

        [Theory]
        [InlineData("ab", "POPUP_REGISTER_NAMETOSHORT")]
        [InlineData("demo", "ERROR_USERNAME_EXISTS")]
        public void ANameRefusedBeforeOrByTheBackEnd_ReachesOnSignUpError(string name, string text)
        {
            StartBackend();
            RunUntil("OnSignUpStarted");

            // What the sign-up window sends the graph when its name is submitted; the graph stand-in closes the
            // window before its own press of Enter would submit the generated name.
            Graph.SendGlobalEvent("OnSignUpClicked", name);
            Assert.Equal(text, RunUntil("OnSignUpError", "OnGameDataLoaded").Value);
        }

        [Fact]
        public void AWrongSavedPassword_ReachesOnReloadGameErrorWithTheBackEndsText()
        {
            StartBackend();
            // A saved login as Save keeps it; demo is a seeded account.
            PlayerPrefs.SetString("item_LoginName", "demo");
            PlayerPrefs.SetString("item_LoginPass", "wrong");

            Assert.Equal("GENERALERROR; INVALID PASSWORD FOR USER DEMO", RunUntil("OnReloadGameError", "OnGameDataLoaded").Value);
        }

        [Fact]
        public void NoBackEnd_ReachesOnReloadGameErrorNoInternet()
        {
            Assert.Equal("ERROR_NO_INTERNET", RunUntil("OnReloadGameError", "OnGameDataLoaded").Value);
        }
    }
}
