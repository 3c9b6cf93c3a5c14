// Stand-in for the "Main" scene asset and the reload scenes: builds the objects they hold, as the engine would load them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Caves.ApplicationManager.Configuration;
using Caves.CameraUtils;
using Caves.Energy;
using Caves.InApps;
using Caves.SupplyBox;
using Caves.System;
using Caves.System.Reload;
using Caves.System.RuntimeDebug;
using Caves.UI;
using Caves.UI.Atomic;
using Caves.UI.Badges;
using Caves.UI.Helpers;
using Caves.UI.Keyboard;
using Caves.UI.MainMenu;
using Caves.UI.Parts;
using Caves.UI.Popups;
using NodeCanvas.StateMachines;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The scenes of the build, which are engine assets that did not come with the code: each builder makes the
    /// objects that scene holds and sets their serialized fields as the scene's data would, before Awake.
    /// Build order: 0 "Start" (ApplicationInitializer), 1 and 2 the reload screens ReloadTrigger opens by index
    /// (tournament finished, connection lost; each holds a ReloadManager), 3 "Main".
    /// </summary>
    public static class MainScene
    {
        /// <summary>
        /// What each NewUIProvider prefab carries: the component its caller asks for (the type PlayStateFSM.Start,
        /// AnimationUtils or a list builder takes from it), after a rect for the windows to fade through (a UIPanel
        /// for a Win* window, a UIWidget for a row) unless that component is a widget itself.
        /// </summary>
        private static readonly Dictionary<string, Type[]> PrefabComponents = new Dictionary<string, Type[]>
        {
            { "WinProcessing", new[] { typeof(WinNGUIElement) } },
            { "WinBigLabel", new[] { typeof(WinBigLabel) } },
            { "WinBigLabelShifted", new[] { typeof(WinBigLabel) } },
            { "WinBigLabelShop", new[] { typeof(WinBigLabel) } },
            { "WinBackButton", new[] { typeof(WinNGUIElement) } },
            { "WinOptionsButton", new[] { typeof(WinNGUIElement) } },
            { "WinKeyboard", new[] { typeof(WinKeyboard) } },
            { "WinPopupNoButtonsPrefab", new[] { typeof(WinPopupNoButtons) } },
            { "WinPopupNeedCoins", new[] { typeof(WinPopupNeedCoins) } },
            { "WinPopupAdNotAvailable", new[] { typeof(WinNGUIElement) } },
            { "WinPopupAdReviveSuccess", new[] { typeof(WinNGUIElement) } },
            { "WinPopupAdReward", new[] { typeof(WinNGUIElement) } },
            { "WinPopupAdFailed", new[] { typeof(WinNGUIElement) } },
            { "WinPopupResult", new[] { typeof(WinPopupResult) } },
            { "WinPopupRegistering", new[] { typeof(WinNGUIElement) } },
            { "WinPopupLoading", new[] { typeof(WinNGUIElement) } },
            { "WinPopupSignUp", new[] { typeof(WinPopupSignUp) } },
            { "WinPopupError", new[] { typeof(WinPopupError) } },
            { "WinPopupAbout", new[] { typeof(WinNGUIElement) } },
            { "WinPopupSuccessPurchase", new[] { typeof(WinPopupSuccessPurchase) } },
            { "WinPopupUpdate", new[] { typeof(WinPopupUpdate) } },
            { "WinPopupMaintenance", new[] { typeof(WinNGUIElement) } },
            { "WinPopupBanned", new[] { typeof(WinNGUIElement) } },
            { "WinPopupQuit", new[] { typeof(WinNGUIElement) } },
            { "WinPlay", new[] { typeof(WinPlay) } },
            { "WinReplay", new[] { typeof(WinNGUIElement) } },
            { "WinTouchController", new[] { typeof(WinTouchController), typeof(Caves.UI.Touch.WinTouchControllerRunner) } },
            { "WinMenuHeader", new[] { typeof(WinMenuHeader) } },
            { "WinMenu", new[] { typeof(WinMenu) } },
            { "WinGameOverHeader", new[] { typeof(WinNGUIElement) } },
            { "WinTournament", new[] { typeof(WinTournament) } },
            { "WinHats", new[] { typeof(FSMOwner), typeof(WinHats) } },
            { "WinMissions", new[] { typeof(WinMissions) } },
            { "WinHallOfFame", new[] { typeof(WinHallOfFame) } },
            { "WinUpgrades", new[] { typeof(WinUpgrades) } },
            { "WinOutfits", new[] { typeof(FSMOwner), typeof(WinOutfits) } },
            { "WinOutfitUpgrade", new[] { typeof(FSMOwner), typeof(WinOutfitUpgrade) } },
            { "WinGameOver", new[] { typeof(WinGameOver) } },
            { "WinShop", new[] { typeof(WinShop) } },
            { "WinOptions", new[] { typeof(WinOptions) } },
            { "WinBoosts", new[] { typeof(FSMOwner), typeof(WinBoosts) } },
            { "WinLeagues", new[] { typeof(WinLeagues) } },
            { "WinDebug", new[] { typeof(WinDebug) } },
            { "TournamentInfo", new[] { typeof(TournamentInfo) } },
            { "TournamentShortInfo", new[] { typeof(TournamentInfo) } },
            { "TournamentReward", new[] { typeof(TournamentReward) } },
            { "TournamentShortReward", new[] { typeof(TournamentReward) } },
            { "HatInfo", new[] { typeof(HatInfo) } },
            { "HallItemInfo", new[] { typeof(HallItemInfo) } },
            { "MissionCompleteInfo", new[] { typeof(MissionBaseInfo) } },
            { "UpgradeInfo", new[] { typeof(UpgradeInfo) } },
            { "OutfitInfo", new[] { typeof(OutfitInfoUI) } },
            { "OutfitUpgradeInfo", new[] { typeof(OutfitUpgradeInfo) } },
            { "BoostInfo", new[] { typeof(BoostInfo) } },
            { "BoostIconSprite", new[] { typeof(UISprite) } },
            { "BoostIconString", new[] { typeof(UILabel) } },
            { "MissionNotification", new[] { typeof(MissionNotification) } },
            { "PlayerNameFormat", new[] { typeof(UILabel) } },
            { "CoinsPrefab", new[] { typeof(UILabel) } },
            { "DamagePrefab", new[] { typeof(UILabel) } },
        };

        /// <summary>
        /// What the prefabs' parts hold that the engine's blanks lack and their code reads (GetComponent,
        /// GetComponentInChildren, GetChild), by prefab and field (a dotted path through [Serializable] parts of the
        /// prefab's component): the components of the field's own object, then one array a child. A component array
        /// gets one element a child.
        /// </summary>
        private static readonly Dictionary<string, Type[][]> PrefabParts = new Dictionary<string, Type[][]>
        {
            { "HatInfo.BuyViaCoins", PriceButton },
            { "HatInfo.BuyViaDiamonds", PriceButton },
            { "HatInfo.Equip", ClickButton },
            { "UpgradeInfo.Buy", PriceButton },
            { "UpgradeInfo.Progress", Pips(15) },
            { "OutfitInfo._buyViaDiamonds", PriceButton },
            { "OutfitInfo._equip", ClickButton },
            { "OutfitInfo._lockedView._powerSprites", Pips(4) },
            { "OutfitInfo._lockedView._powerLabels", Pips(4) },
            { "OutfitInfo._unlockedView._upgradeButton", new[] { new[] { typeof(Caves.UI.Badges.OutfitUpgradeBadge) } } },
            { "OutfitUpgradeInfo._buyViaCoins", PriceButton },
            { "OutfitUpgradeInfo._buyViaDiamonds", PriceButton },
            { "OutfitUpgradeInfo._progress", Pips(15) },
            { "BoostInfo._buyViaDiamonds", PriceButton },
            { "BoostInfo._buyViaAd", ClickButton },
            { "BoostInfo._free", ClickButton },
            { "WinOptions._soundToggle", Toggle },
            { "WinOptions._ghostsToggle", Toggle },
            { "WinOptions._gpSignIn", Toggle },
            { "WinGameOver._buttons", new[] { new[] { typeof(UIPanel) } } },
            { "WinGameOver._levelUp", new[] { new[] { typeof(UIWidget) } } },
            { "WinMissions.missionsInProgress", Pips(3) },
        };

        /// <summary>
        /// What the prefabs hold that no field of theirs names, by prefab: a child each, named after its last
        /// component, that the window's code reaches by type (IOnShowListener, GetComponentsInChildren) or the engine
        /// by its messages (OnClick, Update); a widget the part reads from its own object comes first.
        /// </summary>
        private static readonly Dictionary<string, Type[][]> PrefabChildren = new Dictionary<string, Type[][]>
        {
            { "WinLeagues", new[] { new[] { typeof(LeagueInfoCurrent) }, new[] { typeof(LeagueCurrentStatus) }, new[] { typeof(MedalsInfo) } } },
            { "WinPopupResult", new[] { new[] { typeof(LeagueInfoPrevious) }, new[] { typeof(LeaguePreviousStatus) } } },
            { "WinPlay", new[] { new[] { typeof(HealthBar) }, new[] { typeof(MissionsInGame) }, new[] { typeof(UILabel), typeof(CoinsInGameLabel) } } },
            { "WinMenuHeader", new[] { new[] { typeof(UILabel), typeof(CoinsLabel) }, new[] { typeof(UILabel), typeof(DiamondsLabel) }, new[] { typeof(UISlider), typeof(LevelScoreSlider) } } },
            {
                "WinMenu", new[]
                {
                    new[] { typeof(ChatOpener) }, new[] { typeof(SupplyBoxButtonSwitcher) }, new[] { typeof(AutoEnergyBar) },
                    new[] { typeof(MinimumEnergyBar) }, new[] { typeof(MaximumEnergyBar) }, new[] { typeof(UIPanel), typeof(WinMenuFooter) },
                    // The buttons to the hats, the upgrades, the outfits and the missions, with their badges.
                    new[] { typeof(UI2DSprite), typeof(CurrentHatIcon), typeof(HatLevelBadge), typeof(HatBadge) }, new[] { typeof(UpgradesBadge) },
                    new[] { typeof(UISprite), typeof(CurrentOutfitIcon), typeof(OutfitLevelBadge) }, new[] { typeof(MissionBadge) }
                }
            },
            { "WinOptions", new[] { new[] { typeof(FeedbackOpener) } } },
            { "WinHallOfFame", new[] { new[] { typeof(HallOfFameAnalitika) } } },
            { "WinPopupLoading", new[] { new[] { typeof(UILabel), typeof(RandomTip) }, new[] { typeof(PlayerReplayLoadingInfo) } } },
        };

        // A button whose click sends an FSM event with an id, with or without its price label beneath; an options
        // toggle's localized label; n bare children (progress pips, array elements).
        private static Type[][] ClickButton { get { return new[] { new[] { typeof(FSMClickSenderInteger) } }; } }
        private static Type[][] PriceButton { get { return new[] { new[] { typeof(FSMClickSenderInteger) }, new[] { typeof(UILabel) } }; } }
        private static Type[][] Toggle { get { return new[] { Type.EmptyTypes, new[] { typeof(UILabel), typeof(UILocalize) } }; } }

        private static Type[][] Pips(int n)
        {
            var parts = new Type[n + 1][];
            for (int i = 0; i <= n; i++)
                parts[i] = Type.EmptyTypes;
            return parts;
        }

        /// <summary>
        /// The build's scenes, in build order, and its Resources folder: ConfigSettings.json ships beside the program.
        /// </summary>
        public static void Register()
        {
            string shipped = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (Directory.Exists(shipped))
                Resources.Folder = shipped;
            EngineLoop.RegisterScene("Start", BuildStart);
            EngineLoop.RegisterScene("ReloadTournamentFinished", BuildReload);
            EngineLoop.RegisterScene("ReloadConnectionLost", BuildReload);
            EngineLoop.RegisterScene("Main", BuildMain);
        }

        /// <summary>
        /// The first scene the engine opens: the object that starts the application.
        /// </summary>
        public static void BuildStart()
        {
            new GameObject("ApplicationInitializer").AddComponent<ApplicationInitializer>();
        }

        private static void BuildReload()
        {
            Activate(Root("ReloadManager", typeof(ReloadManager)));
        }

        /// <summary>
        /// "Main": the settings, art, sound and UI providers, the tweener, the render order, in-app purchases, the
        /// camera, the NGUI root and the object tagged "PlayStateFSM" (its graph played by AbsentGraph). All are
        /// made inactive, filled, then woken in this order.
        /// </summary>
        private static void BuildMain()
        {
            var roots = new List<GameObject>();

            GameObject config = Root("CONFIG", typeof(CONFIG));
            ConfigSettings settings = Resources.Load<ConfigSettings>("ConfigSettings");
            Set(config.GetComponent<CONFIG>(), "_server", Server.Release_Local);
            Set(config.GetComponent<CONFIG>(), "_serverVersion", settings.ServerVersion);
            roots.Add(config);

            GameObject embed = Root("EmbedProvider", typeof(EmbedProvider));
            foreach (FieldInfo field in typeof(EmbedProvider).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // No art ships: one blank sprite a container, five skeleton sets (one per 30 s of a run).
                if (field.FieldType == typeof(SpriteContainer))
                    field.SetValue(embed.GetComponent<EmbedProvider>(), BlankArt());
                else if (field.FieldType == typeof(SpriteContainer[]))
                    field.SetValue(embed.GetComponent<EmbedProvider>(), new[] { BlankArt(), BlankArt(), BlankArt(), BlankArt(), BlankArt() });
            }
            roots.Add(embed);

            roots.Add(Root("SoundProvider", typeof(SoundProvider)));

            // Prefabs sit under an inactive holder, so they get no messages until the game instantiates them.
            GameObject prefabs = Root("Prefabs");
            GameObject ui = Root("NewUIProvider", typeof(NewUIProvider));
            NewUIProvider provider = ui.GetComponent<NewUIProvider>();
            foreach (KeyValuePair<string, Type[]> prefab in PrefabComponents)
            {
                FieldInfo field = typeof(NewUIProvider).GetField(prefab.Key);
                // The blank object the engine put in the unset field gives way to the prefab.
                UnityEngine.Object.DestroyImmediate((GameObject)field.GetValue(provider));
                field.SetValue(provider, Prefab(prefab.Key, prefabs, prefab.Value));
            }
            foreach (KeyValuePair<string, Type[][]> part in PrefabParts)
                AddParts(part.Key, part.Value, provider);
            foreach (KeyValuePair<string, Type[][]> children in PrefabChildren)
                foreach (Type[] components in children.Value)
                    Child((GameObject)typeof(NewUIProvider).GetField(children.Key).GetValue(provider), components[components.Length - 1].Name, components);
            AddValues(provider);
            // The debug window's row is a prefab of its own.
            WinDebug debug = provider.WinDebug.GetComponent<WinDebug>();
            FieldInfo row = typeof(WinDebug).GetField("_incDecPrefab", BindingFlags.Instance | BindingFlags.NonPublic);
            UnityEngine.Object.DestroyImmediate((GameObject)row.GetValue(debug));
            row.SetValue(debug, Prefab("DebugIncDec", prefabs, new[] { typeof(DebugIncDec) }));
            roots.Add(ui);

            roots.Add(Root("Tweener", typeof(Tweener)));
            roots.Add(Root("GoogleAnalytics", typeof(GoogleAnalyticsV3)));
            roots.Add(Root("RenderOrder", typeof(RenderOrder)));
            roots.Add(Root("InApps", typeof(InAppBehaviour)));
            // The object the touch pads hand their presses to.
            roots.Add(Root("Main", typeof(Main)));
            // The reload on tournament end or lost connection (a resume after five minutes asleep drops the session),
            // the debug console's commands and the two frame counters (the console's and the one a run reports).
            GameObject system = Root("System", typeof(CrashReporterInitializer), typeof(ReloadTrigger), typeof(DebugConsoleInitiliazer),
                                     typeof(Caves.System.RuntimeDebug.FPSDisplay), typeof(Caves.Utils.FPSDisplay));
            Set(system.GetComponent<ReloadTrigger>(), "_maxSleepSeconds", 300);
            roots.Add(system);

            GameObject camera = Root("Main Camera", typeof(Camera), typeof(CameraKeepWidth), typeof(CameraFade));
            camera.tag = "MainCamera";
            roots.Add(camera);

            GameObject nguiRoot = Root("NGUIRoot", typeof(UIRoot));
            // The popups the graph's states are handed (its blackboard's values), hidden once awake.
            WinNGUIElement[] popups =
            {
                Child(nguiRoot, "WinSimplePopup", typeof(UIPanel), typeof(WinSimplePopup)).GetComponent<WinNGUIElement>(),
                Child(nguiRoot, "WinPopupSupplyBoxReward", typeof(UIPanel), typeof(WinPopupSupplyBoxReward)).GetComponent<WinNGUIElement>()
            };
            roots.Add(nguiRoot);

            GameObject fsm = Root("PlayStateFSM", typeof(FSMOwner), typeof(PlayStateFSM), typeof(AndroidBackButton), typeof(AbsentGraph));
            fsm.tag = "PlayStateFSM";
            roots.Add(fsm);

            foreach (GameObject root in roots)
                Activate(root);
            foreach (WinNGUIElement popup in popups)
                popup.visible = false;
        }

        /// <summary>
        /// The values the prefabs' parts hold beyond their blanks: the keyboard's keys, the shop's products, the
        /// three leagues' prizes, the missions of a run and its level bar.
        /// </summary>
        private static void AddValues(NewUIProvider provider)
        {
            // One key a character the sign-up name takes, named by it: WinKeyboard hooks each by its name.
            var symbols = (Transform)Get(provider.WinKeyboard.GetComponent<WinKeyboard>(), "_symbols");
            foreach (char symbol in "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-")
                Child(symbols.gameObject, symbol.ToString(), typeof(UIButton));
            // One row a product InAppManager registers, named by its id, with its buy button.
            for (int i = 1; i <= 6; i++)
                foreach (string product in new[] { "Product" + i, "ProductDiamonds" + i })
                    Child(Child(provider.WinShop, product, typeof(UIWidget), typeof(ProductInfo)), "Buy", typeof(FSMBuyClickSender));
            for (int league = 0; league < 3; league++)
                Set(Child(provider.WinLeagues, "LeaguePrizeInfo" + league, typeof(LeaguePrizeInfo)).GetComponent<LeaguePrizeInfo>(), "_league", league);
            MissionsInGame missions = provider.WinPlay.GetComponentInChildren<MissionsInGame>(true);
            missions.missionsInProgress = new[] { Child(missions.gameObject, "Mission1", typeof(UILabel)).GetComponent<UILabel>(),
                                                  Child(missions.gameObject, "Mission2", typeof(UILabel)).GetComponent<UILabel>(),
                                                  Child(missions.gameObject, "Mission3", typeof(UILabel)).GetComponent<UILabel>() };
            Set(Child(provider.WinPlay, "LevelScoreSlider", typeof(UISlider), typeof(LevelScoreSlider)).GetComponent<LevelScoreSlider>(), "_inGame", true);
        }

        /// <summary>
        /// A prefab under the holder with its components, after the rect PrefabComponents tells of.
        /// </summary>
        private static GameObject Prefab(string name, GameObject holder, Type[] components)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(holder.transform, false);
            bool widget = components[components.Length - 1].IsSubclassOf(typeof(UIRect));
            if (!widget)
                go.AddComponent(name.StartsWith("Win") ? typeof(UIPanel) : typeof(UIWidget));
            foreach (Type component in components)
                go.AddComponent(component);
            return go;
        }

        /// <summary>
        /// One PrefabParts entry, after the engine filled the blank fields: finds the field's object from the prefab's
        /// last component and gives it its components and children.
        /// </summary>
        private static void AddParts(string path, Type[][] parts, NewUIProvider provider)
        {
            string[] names = path.Split('.');
            GameObject prefab = (GameObject)typeof(NewUIProvider).GetField(names[0]).GetValue(provider);
            Type[] components = PrefabComponents[names[0]];
            object owner = prefab.GetComponent(components[components.Length - 1]);
            FieldInfo field = null;
            for (int i = 1; i < names.Length; i++)
            {
                if (field != null)
                    owner = field.GetValue(owner);
                field = owner.GetType().GetField(names[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            object value = field.GetValue(owner);
            if (value is Array)
            {
                // The engine left it empty: one element a child, on the prefab's object.
                Type element = value.GetType().GetElementType();
                Array elements = Array.CreateInstance(element, parts.Length - 1);
                for (int i = 1; i < parts.Length; i++)
                    elements.SetValue(Child(prefab, names[names.Length - 1] + i, parts[i]).AddComponent(element), i - 1);
                field.SetValue(owner, elements);
                return;
            }
            GameObject go = value is GameObject ? (GameObject)value : ((Component)value).gameObject;
            foreach (Type component in parts[0])
                go.AddComponent(component);
            for (int i = 1; i < parts.Length; i++)
                Child(go, go.name + i, parts[i]);
        }

        private static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            foreach (Type component in components)
                child.AddComponent(component);
            return child;
        }

        private static SpriteContainer BlankArt()
        {
            return new SpriteContainer { tiles = new[] { new Sprite() } };
        }

        /// <summary>
        /// A scene object that stays inactive until Activate, so its fields are set before its Awake as the
        /// scene's data would be.
        /// </summary>
        private static GameObject Root(string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            foreach (Type component in components)
                go.AddComponent(component);
            return go;
        }

        private static void Activate(GameObject root)
        {
            root.SetActive(true);
        }

        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        private static object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
        }
    }
}
