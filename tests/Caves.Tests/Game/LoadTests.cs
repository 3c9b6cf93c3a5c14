extern alias backend;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Caves.ApplicationManager;
using Caves.Boost;
using Caves.InApps;
using Caves.Outfit;
using Caves.src;
using PlayerIOClient;
using ServersideGameCode.Cups;
using UnityEngine;
using Xunit;

namespace Caves.Tests.Game
{
    [Collection("Engine")]
    public class LoadTests
    {
        private static T Wait<T>(Action<Action<T>> start) where T : class
        {
            T result = null;
            start(r => result = r);
            Assert.True(EngineLoop.RunUntil(() => result != null), "no answer from the back-end");
            return result;
        }

        [Fact]
        public void APlayerObjectAndTheSettingsFillUserTheModelsAndRegistryAndRaiseOnGameDataLoaded()
        {
            GameScene.Build("load");
            new GameObject("Main Camera").AddComponent<Camera>();
            new GameObject("InApps").AddComponent<InAppBehaviour>();
            CONFIG config = new GameObject("CONFIG").AddComponent<CONFIG>();
            typeof(CONFIG).GetField("_server", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(config, Server.Release_Local);
            typeof(CONFIG).GetField("_serverVersion", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(config, 1);
            NewUIProvider ui = new GameObject("NewUIProvider").AddComponent<NewUIProvider>();
            ui.MissionNotification.AddComponent<MissionNotification>();

            AM.InitInstance();
            // Only Load is driven here, so the game's own frames (its Welcome sign-in) are stopped.
            AM.I.GameManager.Uninit();
            Registry.I = null;
            User.I = null;
            Load.I = null;
            Skin.I = null;
            Mission.I = null;
            Powerup.I = null;

            using (var server = new backend::Backend.Server(0))
            {
                server.Start();
                PlayerIO.ApiServerHost = "127.0.0.1:" + server.ApiPort;

                Registry.I.client = Wait<Client>(done => PlayerIO.QuickConnect.SimpleRegister(AM.I.ConfigManager.CavesKey,
                    "LoadTester", "secret12", "load@test", null, null, null, null, null, c => done(c), e => Assert.Fail(e.Message)));
                Registry.I.client.Multiplayer.DevelopmentServer = new ServerEndpoint("127.0.0.1", 8184);
                Registry.I.connection = Wait<Connection>(done => Registry.I.client.Multiplayer.CreateJoinRoom("$service-room$",
                    "CavesRoomType", false, null, null, c => done(c), e => Assert.Fail(e.Message)));
                Registry.I.playerObject = Wait<DatabaseObject>(done => Registry.I.client.BigDB.LoadMyPlayerObject(o => done(o),
                    e => Assert.Fail(e.Message)));

                bool loaded = false;
                Load.I.onGameDataLoaded += () => loaded = true;
                Load.I.readPlayerData();
                Load.I.loadData();
                Assert.True(EngineLoop.RunUntil(() => loaded));

                Assert.Equal("LoadTester", User.I.name);
                Assert.Equal(100, User.I.coins);
                Assert.Equal("A", User.I.TableCurrent);
                Assert.Equal(Skin.STATE_AVAILABLE, Skin.I.state[0]);
                Assert.Equal(Mission.STATE_LOCKED, Mission.I.state[Mission.MAX - 1]);
                Assert.True(Outfits.I.State[0].Unlocked);
                Assert.Equal(3, Boosts.I.State.Length);

                Assert.Equal(server.Tournament.MapSeedCurrent, Registry.I.settingsMapSeedCurrent);
                Assert.Equal(25, Registry.I.missionRewards["MISSION_PLAY_TOTAL"]);
                Assert.Equal(100, Registry.I.powerupPrices["UPGRADE_MAGNET"][1]);
                Assert.Equal(new[] { 1, 2, 4, 8 }, Registry.I.reviveCosts);
                Assert.Same(AM.I.GameSettings.CupMath, CupMath.I);
                Assert.Equal(20, Caves.Logic.HealthSettings.I.StartDamage);

                Assert.Equal("Digger", Registry.I.allLeaderbards[0].name);
                Assert.Equal(Registry.I.allLeaderbards.Count, Registry.I.allReplays.Count);
                Assert.Equal("Digger", Registry.I.allReplays[0].name);
                Assert.NotEmpty(Registry.I.prevLeaderbards);
                Assert.Equal("Digger", Registry.I.hallOfFame2[0].name);
            }
        }
    }
}
