/*
 * Runs one session of the game as a Flixel state. In Play mode the local player runs while the
 * camera point drifts right at a speed that rises with elapsed time; in the Welcome, Menu and
 * ReplayCurrent modes the same level plays behind the UI with replay bots. gameInit builds the
 * level, bots, camera and layers, and in Welcome mode starts a login or sign-up whose callbacks
 * chain connect, join the service room and load the player object. Each update runs collisions, a
 * 3-2-1 countdown, then timing, missions and camera drift, while overlap callbacks feed coins,
 * powerups and damage into counters and the shared Registry. Game over sends the recorded run to
 * the server and tells the FSM only after a connection check answers; revivePlayer resumes the
 * run, and gameExit unhooks handlers and pays out the run's coins.
 */
using UnityEngine;
using System.Collections.Generic;
using NodeCanvas.StateMachines;
using PlayerIOClient;
using Caves.src;
using Caves.Boost;
using Caves.InApps;
using Caves.System.Time;
using Caves.Outfit;
using Caves.Data;
using Caves.System;
using Caves.Utils;
using ServersideGameCode.Boosts;
using ServersideGameCode.Outfits;
using DG.Tweening;

public class PlayState : FlxState
{
    /// <summary>
    /// A player whose y is greater than this has fallen below the playfield; update treats it as a
    /// lava death or, once per run, a LavaRevive.
    /// </summary>
    public const int Y_WATER = 280;
    /// <summary>
    /// Shake intensity and duration shared by every FlxG.shake call here; ShowInGameUI also reuses
    /// the duration as its tween time.
    /// </summary>
    public const double CAMERA_SHAKE_INTENSITY = 0.004d;
    public const double CAMERA_SHAKE_DURATION = 0.2d;

    /// <summary>
    /// Start during the countdown, Play while running and Finish after game over or a lost
    /// connection; update branches on it every frame.
    /// </summary>
    private PSState state;
    private PSMode mode;
    /// <summary>
    /// True only in Play mode once recordStart has run; it gates recordFrame in update and
    /// gameOver, and gates sending the record in requestRecordCheck.
    /// </summary>
    private bool isRecording;

    private Player player;
    /// <summary>
    /// The replay of the local run, seeded with FlxG.globalSeed and shared through
    /// Registry.I.record.
    /// </summary>
    private  FlxReplay record;

    private Level level;

    /// <summary>
    /// Display layer for bot sprites and floating damage and score texts; ShowInGameUI adds to it
    /// and removes from it.
    /// </summary>
    private FlxGroup lyrSprites = new FlxGroup();
    private FlxGroup lyrSpritesPlayer = new FlxGroup();
    /// <summary>
    /// Replay-driven Player bots; ReplayCurrent mode points the camera's y at the last member.
    /// </summary>
    private FlxGroup allBots = new FlxGroup();
    /// <summary>
    /// Moving bodies (player, bots, enemies, particles) that update collides against groupWorld
    /// (maps and elevators) each frame.
    /// </summary>
    private FlxGroup groupEntities = new FlxGroup();
    private FlxGroup groupWorld = new FlxGroup();

    /// <summary>
    /// Invisible sprite the camera follows: update advances its x by cameraShiftSpeed each Play
    /// frame and copies its y from the player, or from the last bot in ReplayCurrent mode.
    /// </summary>
    private FlxSprite cameraPoint;
    /// <summary>
    /// Seconds spent in the Play state, summed from FlxG.elapsed; survival missions and
    /// RequestRecordCheck read it.
    /// </summary>
    private double gameTimer;
    private FlxTimer gameTimerForStart;
    private FlxTimer timerCheckConnection;
    /// <summary>
    /// Counts up to one second between timestamp flags on requestRecord, keeping the remainder so
    /// the ticks do not drift.
    /// </summary>
    private double replayTimer;
    /// <summary>
    /// Last whole number of seconds shown by the start countdown; a change in (int)timeLeft
    /// triggers the next digit.
    /// </summary>
    private int secondsPrevious;
    /// <summary>
    /// Coins picked up this run, summed from coin.cost for every coin type; gameExit credits them
    /// to the user in Play mode.
    /// </summary>
    private int gameCoins;
    private int gameRevives;

    /// <summary>
    /// Spawn coordinates of the local player, sent again with RequestRecordCheck, so they must stay
    /// as they were at spawn.
    /// </summary>
    private int xPlayerStart;
    private int yPlayerStart;

    private int missionCoins;
    private int missionCrowns;
    private int missionPowerups;
    /// <summary>
    /// Stays true until the first Default coin is taken; while true, the no-coins survival missions
    /// are checked each frame.
    /// </summary>
    private bool missionAvoidedCoins = true;
    /// <summary>
    /// Number of revives used this run, checked against the save missions in revivePlayer.
    /// </summary>
    private int missionSave;

    //Game Mechanics
    private double cameraShiftSpeed;
    /// <summary>
    /// Powerup index waiting to be started on the player, with -1 meaning none; update applies it
    /// once requestRecord.Poweruptaken is false and then clears it.
    /// </summary>
    private int powerupWaitingForActivation = -1;

    /// <summary>
    /// Set at the end of gameInit; until then update returns right after base.update so no game
    /// logic runs on a half-built state.
    /// </summary>
    private bool isReadyToPlay = false;

    //Register
    private string defaultName;
    /// <summary>
    /// Name and random password kept between gameRegister and msgRegisterSuccess, which saves them
    /// only once the server confirms registration.
    /// </summary>
    private string defaultPass;

    /// <summary>
    /// NodeCanvas state machine on the object tagged PlayStateFSM; every UI transition (connect,
    /// sign-up, errors, game over, revive) is sent to it as a named event.
    /// </summary>
    FSMOwner _fsm;

    /// <summary>
    /// Overlap callbacks built once in gameInit so the six FlxG.overlap calls made each frame reuse
    /// them instead of creating new delegates.
    /// </summary>
    private FlxQuadTree.NotifyDelegate cachedDelegateHitEnemy;
    private FlxQuadTree.NotifyDelegate cachedDelegateHitCoin;
    private FlxQuadTree.NotifyDelegate cachedDelegateHitItem;
    private FlxQuadTree.NotifyDelegate cachedDelegateHitElevator;
    private FlxQuadTree.NotifyDelegate cachedDelegateHitFlower;

    /// <summary>
    /// The live PlayState, set by both constructors and again in create, so callers such as the UI
    /// reach the current run through it.
    /// </summary>
    static public PlayState Instance { get; set; }

    public PlayState ()
    {
        // A state built with no mode starts in Welcome mode, which runs the login or sign-up flow
        // in gameInit.
        Instance = this;
        mode = PSMode.Welcome;
    }

    public PlayState (PSMode passedMode)
    {
        Instance = this;
        mode = passedMode;
        if (mode == PSMode.Play)
        {
            // Entering a real run tells the server and moves the activated boosts out of the boost
            // state; the sprint boost and the record check read Boosts.I.Activated, and gameExit
            // clears it.
            Registry.I.connection.Send ("RequestEnter");
            Boosts.I.Activated = Boosts.I.State.ExtractActivatedAndFlush ();
        }
    }

    public double GameTimer
    {
        get { return gameTimer; }
    }

    public int GameCoins
    {
        get { return gameCoins; }
    }

    public int GameRevives
    {
        get { return gameRevives; }
    }

    public PSMode Mode
    {
        get { return mode; }
    }

    override public void create ()
    {
        // Instance is set again here as well as in the constructor; the FSM has to be found before
        // gameInit, because the Welcome branch sends events to it.
        Instance = this;
        GameObject gmPlay = GameObject.FindWithTag("PlayStateFSM");
        _fsm = gmPlay.GetComponent<FSMOwner>();
        gameInit ();
    }

    private void gameInit ()
    {
        // Per-run values in the shared Registry are reset first, so missions, flags and the
        // request record from a previous state do not carry over.
        Registry.I.missionJumps = 0;
        Registry.I.missionAvoidedGoingBack = true;
        Registry.I.missionFlowers = 0;
        Registry.I.isGameover = false;
        Registry.I.isShowingReplay = false;
        Registry.I.counterDoubleJump = 0;
        Registry.I.isProcessing = false;
        Registry.I.requestRecord = new RequestRecord ();
        Registry.I.accountedScore = 0;
        Registry.I.accountedCoins = 0;

        cachedDelegateHitEnemy = new FlxQuadTree.NotifyDelegate(hitEnemy);
        cachedDelegateHitCoin = new FlxQuadTree.NotifyDelegate(hitCoin);
        cachedDelegateHitItem = new FlxQuadTree.NotifyDelegate(hitItem);
        cachedDelegateHitElevator = new FlxQuadTree.NotifyDelegate(hitElevator);
        cachedDelegateHitFlower = new FlxQuadTree.NotifyDelegate(hitFlower);

        Sounds.I.playAmbient();

        switch (mode)
        {
            // Only Play mode builds a local Player, so player stays null in the other modes; those
            // modes set isShowingReplay, which keeps update from reading player.
            case PSMode.Play: //Total Play Conditions
            {
                //Mission: Aloha
                Mission.I.inc(Mission.MISSION_PLAY_TOTAL);

                //Mission: Lose Your Head
                if (Powerup.I.state[Powerup.TYPE_MAGNET] >= 1)
                    Mission.I.activate(Mission.MISSION_PLAY_NEWUPGRADE1);

                //Mission: I am a Warrior
                if (Powerup.I.state[Powerup.TYPE_SHIELD] >= 2)
                    Mission.I.activate(Mission.MISSION_PLAY_NEWUPGRADE2);

                //Mission: Hipster
                if (User.I.skin == 1)
                    Mission.I.activate(Mission.MISSION_PLAY_NEWSKIN1);
                // Each mission check here fires once per game start when the equipped powerups or
                // skin meet it.
                if (User.I.skin == 6)
                    Mission.I.activate(Mission.MISSION_PLAY_NEWSKIN2);

                // The start x gets a random offset from 40; the start y is 240 in the tutorial and
                // otherwise 150 or 240 with equal chance from randomInt(2).
                xPlayerStart = Util.randomInt(150) + 40;

                if (Registry.I.isTutorial)
                {
                    yPlayerStart = 240;
                    Mission.I.TrackStartMissions();
                    Analitika.track2("Collect coins", CoinsAdd.Registration.ToString(),
                                     User.I.Level.ToString(), User.I.coins);
                    Analitika.track2("Collect gems", GemsAdd.Registration.ToString(),
                                     User.I.Level.ToString(), User.I.diamonds);
                }
                else
                if (Util.randomInt(2) == 0)
                {
                    yPlayerStart = 150;
                }
                else
                {
                    yPlayerStart = 240;
                }

                // Built with the outfit start health and the sprint flag read from the boosts
                // activated in the constructor, on the player layer at skin layer 0.
                player = new Player (xPlayerStart, yPlayerStart, User.I.skin, User.I.name, Outfits.I.StartHealth,
                                     lyrSpritesPlayer, 0, Boosts.I.IsActivated (BoostAbility.Sprint),
                                     PlayerType.Player, null);
                Registry.I.player = player;

                //Load Leaderboards on start game
                Leaderboard.getLeaderboardsFromServer ();

                // Every mode begins in Start, so each one runs the countdown and opens the gates;
                // only the text and sounds are skipped in Welcome and Menu.
                state = PSState.Start;
                Analitika.trackPlay (ServerTime.I.EndDate.ToString ());
                Save.I.AdGameOversCount++;

                // Recording begins only in Play mode; the other modes never set isRecording, so
                // gameOver sends nothing for them.
                recordStart ();
                break;
            }
            case PSMode.ReplayCurrent:
                state = PSState.Start;
                Registry.I.isShowingReplay = true;
                break;
            case PSMode.Welcome:
            {
                // Saved credentials are used only when neither field is "none" or empty; otherwise
                // the FSM is sent to a no-internet error when offline, or to sign-up.
                if (Save.I.loginName != "none" &&
                    Save.I.loginPass != "none" &&
                    Save.I.loginName != string.Empty &&
                    Save.I.loginPass != string.Empty)
                {
                    // Login success goes on to handleLoginRegisterSuccess, which joins the room;
                    // the message handlers for Welcome are added later, in handleJoin.
                    PlayerIO.QuickConnect.SimpleConnect (CONFIG.I.CavesKey, Save.I.loginName, Save.I.loginPass, null,
                                                         handleLoginRegisterSuccess,
                                                         StandardMessagesHandler.HandleError);
                    _fsm.SendEvent("OnConnectStarted");
                }
                else if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    _fsm.SendEvent<string>("OnReloadGameError", "ERROR_NO_INTERNET");
                }
                else
                {
                    _fsm.SendEvent("OnSignUpStarted");
                }

                state = PSState.Start;
                // The welcome screen runs the level as a background scene, so isShowingReplay
                // keeps player collisions and Play-only logic off.
                Registry.I.isShowingReplay = true;
                break;
            }
            case PSMode.Menu:
                state = PSState.Start;
                Registry.I.isShowingReplay = true;
                break;
        }

        // Ghost bots load in Play mode only when the ghost setting is on, and always in
        // ReplayCurrent mode.
        if ((mode == PSMode.Play && Save.I.IsGhostsVisible) || mode == PSMode.ReplayCurrent)
        {
            //Build bots
            List<PlayerReplayData> arrData = Registry.I.allReplays;
            // The bot count is capped at both the setting and the stored replays: with 5 replays
            // and a limit of 3, bots are built from replays 2, 1 and 0.
            int botsCount = Registry.I.settingsMaxLoadBots;
            if (botsCount > arrData.Count)
            {
                botsCount = arrData.Count;
            }
            // Bots are added from the highest index down, each with skin layer i + 1 so no bot
            // shares layer 0 with the local player; the last bot added is the one from replay 0.
            for (int i = botsCount - 1; i >= 0; i--)
            {
                PlayerReplayData oBot = arrData[i];
                int skinLayer = i + 1;
                allBots.add (new Player (oBot.x, oBot.y, oBot.skin, oBot.name, 1, lyrSprites, skinLayer,
                                         oBot.boosts [(int)BoostAbility.Sprint], PlayerType.Bot, oBot.replay));
            }
        }

        level = new Level (mode);

        //cameraPoint
        cameraPoint = new FlxSprite (0.17f * FlxG.width, 0.5f * FlxG.height);
        cameraPoint.unityGO.name = "FollowMe";
        cameraPoint.facing = FlxObject.RIGHT;

        FlxG.camera.follow (cameraPoint);

        // Borders sit 17% of the width on each side of the camera point, the left one 10 more:
        // with a width of 960 the start gives left -10 and right 326.
        Registry.I.xBorderLeft = (int)(cameraPoint.x - 0.17f * FlxG.width - 10);
        Registry.I.xBorderRight = (int)(cameraPoint.x + 0.17f * FlxG.width);

        //BackDrop
        add(new FlxBackdrop (EmbedProvider.Instance().ImgSkyBack,            0,   -0.75d, true, "Backdrop"));
        add(new FlxBackdrop (EmbedProvider.Instance().ImgSkyMid,      -0.3d,   -0.75d, true, "Backdrop"));
        add(new FlxBackdrop (EmbedProvider.Instance().ImgSkyFront,    -0.6d,   -0.75d, true, "Backdrop"));

        // Members are drawn in the order they are added, so the maps lie behind the pickups,
        // enemies and bots, and the sprite layers and the player come last on top.
        add (level.maps);
        add (level.elevators);
        add (level.flowers);
        add (level.coins);
        add (level.items);
        add (level.spikes);
        add (level.enemies);
        add (allBots);
        add (level.particles);
        add(cameraPoint);
        add (lyrSprites);
        add (lyrSpritesPlayer);

        add (player);

        // Only these groups collide with groupWorld; coins, items, spikes and flowers are reached
        // through the overlap calls in update instead.
        groupEntities.add (player);
        groupEntities.add (allBots);
        groupEntities.add (level.enemies);
        groupEntities.add (level.particles);

        groupWorld.add (level.maps);        
        groupWorld.add (level.elevators);

        // Welcome mode is left out here because it has no connection yet; handleJoin adds the same
        // handlers once the room is joined.
        if (mode == PSMode.Play || mode == PSMode.Menu || mode == PSMode.ReplayCurrent)
        {
            AddAllMessageHandlers();
        }

        // A 0.3 second black flash opens the scene.
        FlxG.flash(0xFF000000, 0.3f);

        isReadyToPlay = true;
    }

    private void AddAllMessageHandlers()
    {
        // Each handler added here must be removed in RemoveAllMessageHandlers with the same
        // delegate, or it stays on the shared connection after this state is gone.
        Registry.I.connection.addMessageHandler("ResponseReviveSuccess", responseReviveSuccess);
        Registry.I.connection.addMessageHandler("ResponseCheckConnectionSuccess", responseCheckConnectionPlaySuccess);

        Registry.I.connection.addMessageHandler("ResponseUpgradeSuccess", Powerup.I.responseUpgradeSuccess);
        Registry.I.connection.addMessageHandler("ResponseNeedCoins", responseNeedCoins);
        Registry.I.connection.addMessageHandler("ResponseNeedDiamonds", responseNeedDiamonds);
        Registry.I.connection.addMessageHandler("ResponseSkinBuySuccess", Skin.I.responseSkinBuySuccess);
        Registry.I.connection.addMessageHandler("ResponseResetMissionsSuccess", Mission.I.responseResetMissionsSuccess);
        Registry.I.connection.addMessageHandler("ResponseVerifyPurchaseSucceed", InAppBehaviour.I.InAppManager.ResponseVerifyPurchaseSucceed);
        Registry.I.connection.addMessageHandler("ResponseVerifyPurchaseFailed", InAppBehaviour.I.InAppManager.ResponseVerifyPurchaseFailed);
        Registry.I.connection.addMessageHandler("ResponseOutfitBuySuccess", Outfits.I.ResponseOutfitBuySuccess);
        Registry.I.connection.addMessageHandler("ResponseOutfitAbilityUnlockSuccess", Outfits.I.ResponseOutfitAbilityUnlockSuccess);
        Registry.I.connection.addMessageHandler("ResponseOutfitAbilityUpgradeSuccess", Outfits.I.ResponseOutfitAbilityUpgradeSuccess);
        Registry.I.connection.addMessageHandler("ResponseFreeBoostActivated", Boosts.I.ResponseFreeBoostActivated);
        Registry.I.connection.addMessageHandler("ResponseBoostBuySuccess", Boosts.I.ResponseBoostBuySuccess);
        Registry.I.connection.addMessageHandler("ResponseBoostAdSuccess", Boosts.I.ResponseBoostAdSuccess);
        Registry.I.connection.addMessageHandler("ResponseServerError", StandardMessagesHandler.ResponseServerError);
        // A dropped connection reports to the FSM through connectionLost, the same path as the
        // check-connection timeout.
        Registry.I.connection.OnDisconnect += responseDisconnect;
    }

    private void RemoveAllMessageHandlers()
    {
        // Removes exactly the set added in AddAllMessageHandlers; the extra handlers that
        // handleJoin adds on its own are not removed here.
        Registry.I.connection.removeMessageHandler("ResponseReviveSuccess", responseReviveSuccess);
        Registry.I.connection.removeMessageHandler("ResponseCheckConnectionSuccess", responseCheckConnectionPlaySuccess);

        Registry.I.connection.removeMessageHandler("ResponseUpgradeSuccess", Powerup.I.responseUpgradeSuccess);
        Registry.I.connection.removeMessageHandler("ResponseNeedCoins", responseNeedCoins);
        Registry.I.connection.removeMessageHandler("ResponseNeedDiamonds", responseNeedDiamonds);
        Registry.I.connection.removeMessageHandler("ResponseSkinBuySuccess", Skin.I.responseSkinBuySuccess);
        Registry.I.connection.removeMessageHandler("ResponseResetMissionsSuccess", Mission.I.responseResetMissionsSuccess);
        Registry.I.connection.removeMessageHandler("ResponseVerifyPurchaseSucceed", InAppBehaviour.I.InAppManager.ResponseVerifyPurchaseSucceed);
        Registry.I.connection.removeMessageHandler("ResponseVerifyPurchaseFailed", InAppBehaviour.I.InAppManager.ResponseVerifyPurchaseFailed);
        Registry.I.connection.removeMessageHandler("ResponseOutfitBuySuccess", Outfits.I.ResponseOutfitBuySuccess);
        Registry.I.connection.removeMessageHandler("ResponseOutfitAbilityUnlockSuccess", Outfits.I.ResponseOutfitAbilityUnlockSuccess);
        Registry.I.connection.removeMessageHandler("ResponseOutfitAbilityUpgradeSuccess", Outfits.I.ResponseOutfitAbilityUpgradeSuccess);
        Registry.I.connection.removeMessageHandler("ResponseFreeBoostActivated", Boosts.I.ResponseFreeBoostActivated);
        Registry.I.connection.removeMessageHandler("ResponseBoostBuySuccess", Boosts.I.ResponseBoostBuySuccess);
        Registry.I.connection.removeMessageHandler("ResponseBoostAdSuccess", Boosts.I.ResponseBoostAdSuccess);
        Registry.I.connection.removeMessageHandler("ResponseServerError", StandardMessagesHandler.ResponseServerError);
        Registry.I.connection.OnDisconnect -= responseDisconnect;

    }

    public void gameRegister (string name)
    {
        // Names shorter than three characters are rejected before any server call; the FSM shows
        // the short-name popup instead.
        if (name.Length < 3)
        {
            _fsm.SendEvent<string>("OnSignUpError", "POPUP_REGISTER_NAMETOSHORT");
            return;
        }
        defaultName = name;
        // The account gets a random eight-letter password and a random 15-character mail, so the
        // name chosen by the player is the only input taken.
        defaultPass = Util.randomLetters (8);
        PlayerIO.QuickConnect.SimpleRegister (CONFIG.I.CavesKey, defaultName, defaultPass,
                                              Util.randomMail (15), null, null, null, null,
                                              null, handleLoginRegisterSuccess,
                                              StandardMessagesHandler.HandleErrorRegister);
    }

    private void handleLoginRegisterSuccess (Client client)
    {
        Debug.Log ("Login Register success");
        Registry.I.client = client;
        // The local server setting points the multiplayer client at a development server on the
        // local host before the room is joined.
        if (CONFIG.I.Server == Server.Release_Local)
        {
            Registry.I.client.Multiplayer.DevelopmentServer = new ServerEndpoint ("127.0.0.1", 8184);
        }
        //room service would be used to receive data, like should I work or not. server messaging
        Registry.I.client.Multiplayer.CreateJoinRoom ("$service-room$", "CavesRoomType", false, null, null, handleJoin, StandardMessagesHandler.HandleError);
    }

    /// <summary>
    /// Final step of login or registration: the connection is stored for the whole game, then the
    /// account and service handlers and the shared game handlers are attached.
    /// </summary>
    private void handleJoin (Connection con)
    {
        Debug.Log ("Join success");
        Registry.I.connection = con;
        if (mode == PSMode.Welcome)
        {
            // The register-success handler is only needed while signing up, which happens only in
            // Welcome mode.
            Registry.I.connection.addMessageHandler ("ResponseRegisterSuccess", msgRegisterSuccess);
        }
        Registry.I.connection.addMessageHandler ("ResponseLoginSuccess", msgLoginSuccess);
        Registry.I.connection.addMessageHandler ("ResponseMaintenance", StandardMessagesHandler.MsgMaintenance);
        // The server asking for a disconnect restarts the whole game through FlxG.resetGame.
        Registry.I.connection.addMessageHandler ("ResponseDisconnect",
            delegate(Message m)
            {
                FlxG.resetGame();
            });
        Registry.I.connection.addMessageHandler ("ResponseBan", StandardMessagesHandler.MsgBan);
        Registry.I.connection.addMessageHandler ("ResponseMissionActivateSuccess",
            delegate(Message m)
            {
                Mission.I.responseMissionActivateSuccess(m.GetInt(0));
            });
        AddAllMessageHandlers();
    }

    private void msgRegisterSuccess (Message m)
    {
        // The new credentials are saved before the reset, so the next Welcome pass logs in with
        // them instead of signing up again.
        Debug.Log ("MSG Register Success");
        Save.I.loginName = defaultName;
        Save.I.loginPass = defaultPass;
        FlxG.resetGame();
    }

    private void msgLoginSuccess (Message m)
    {
        Debug.Log ("MSG Login Success");
        gameLoadData ();
    }

    /// <summary>
    /// Loads this account's database object into the Registry, then hands it to Load to read the
    /// player data and load the rest.
    /// </summary>
    private void gameLoadData ()
    {
        Registry.I.client.BigDB.LoadMyPlayerObject (
            delegate(DatabaseObject obj)
            {
                Registry.I.playerObject = obj;
                Load.I.readPlayerData ();
                Load.I.loadData ();
            }, StandardMessagesHandler.HandleError);
    }

    override public void update ()
    {
        base.update ();
        // Nothing past this point runs until gameInit has finished building the scene.
        if (!isReadyToPlay) return;

        if (mode == PSMode.Play)
        {
            //record
            if (isRecording) record.recordFrame ();
            // In Play mode the camera point follows the player vertically only; its x is driven by
            // cameraShiftSpeed further down.
            cameraPoint.y = player.y;
        }
        else if (mode == PSMode.ReplayCurrent)
        {
            if (allBots.length > 0)
                cameraPoint.y = (allBots.members[allBots.length - 1] as Player).y;
        }

        FlxG.collide (groupEntities, groupWorld);
        // Player overlaps run only in a live run with a living player; the check on
        // isShowingReplay comes first, so player is never read in the modes that have none.
        if (!Registry.I.isShowingReplay && !player.isDead)
        {
            FlxG.overlap (player, level.spikes, cachedDelegateHitEnemy);
            FlxG.overlap (player, level.enemies, cachedDelegateHitEnemy);
            FlxG.overlap (player, level.coins, cachedDelegateHitCoin);
            FlxG.overlap (player, level.items, cachedDelegateHitItem);
            FlxG.overlap (player, level.elevators, cachedDelegateHitElevator);
            FlxG.overlap (player, level.flowers, cachedDelegateHitFlower);

            // Falling below Y_WATER starts the lava death, which the LavaRevive ability can turn
            // into one revive per run.
            if (state == PSState.Play && player.y > Y_WATER)
            {
                FlxG.shake (CAMERA_SHAKE_INTENSITY, CAMERA_SHAKE_DURATION, null, true);
                // A nonzero ability value revives the player at the last save point with that
                // value as total health; FastRevive then blocks a second use, and nothing in this
                // class sets it back.
                int iPercentHP = Outfits.I.GetAbilityValue (OutfitAbility.LavaRevive);
                if (!player.FastRevive && iPercentHP != 0)
                {
                    player.makeDead ();
                    player.makeRevive ();
                    PlacePlayerToSavePoint();
                    player.FastRevive = true;
                    player.SetTotalHealth (iPercentHP);
                    AnimationUtils.I.showText (Localization.Get ("LAVA_REVIVE"));
                }
                else
                {
                    Analitika.trackRunDie ("Lava", (int)FPSDisplay.I.FPS);
                    gameOver ();
                }
            }
        }

        if (state == PSState.Start)
        {
            // The first Start frame creates a 3.9 second timer: (int)3.9 stores 3, and as timeLeft
            // falls below 3, 2 and 1 the digits 3, 2 and 1 are shown in turn before GO.
            if (gameTimerForStart == null)
            {
                gameTimerForStart = new FlxTimer ();
                gameTimerForStart.start (3.9f, 1);
                secondsPrevious = (int)gameTimerForStart.timeLeft;
            }
            else if (gameTimerForStart.finished)
            {
                if (mode != PSMode.Welcome && mode != PSMode.Menu)
                {
                    AnimationUtils.I.showText (Localization.Get ("GAME_GO"), AnimationUtils.LabelType.Usual, 1.2f);
                    Sounds.I.play (Sounds.I.SndStart);
                    Sounds.I.play(Sounds.I.SndStartStones);
                    FlxG.shake (CAMERA_SHAKE_INTENSITY, CAMERA_SHAKE_DURATION, null, true);
                }
                // The gates open and Play begins in every mode; only the text, sounds and shake
                // are kept to real runs and replays.
                level.openGates ();

                state = PSState.Play;

                //Start Timestamp
                Registry.I.requestRecord.Timestamp = true;
            }
            else if ((int)gameTimerForStart.timeLeft != secondsPrevious)
            {
                if (mode != PSMode.Welcome && mode != PSMode.Menu)
                {
                    AnimationUtils.I.showText ("" + secondsPrevious, AnimationUtils.LabelType.Usual, 1d, 0.8f);
                    Sounds.I.play (Sounds.I.SndStartCount);
                }
                secondsPrevious = (int)gameTimerForStart.timeLeft;
            }
        }
        else if (state == PSState.Play)
        {
            // Both timers grow by frame time only while in Play, so the countdown and any time
            // after game over are not counted.
            gameTimer += FlxG.elapsed;
            replayTimer += FlxG.elapsed;

            if (!Registry.I.isShowingReplay)
            {
                //Timestamp
                if (replayTimer > 1)
                {
                    // Subtracting 1 keeps the remainder: after a frame with replayTimer at 1.03 it
                    // holds 0.03 and does not lose time.
                    Registry.I.requestRecord.Timestamp = true;
                    replayTimer -= 1;

                    if (!Registry.I.requestRecord.Speedhack)
                    {
                        // Sums the player's max velocity, drag and acceleration on both axes,
                        // truncated to int, and stores it once per run; the Speedhack flag stops
                        // it from being taken again.
                        Registry.I.requestRecord.SpeedhackValue =
                            (int)(player.maxVelocity.x + player.maxVelocity.y +
                                  player.drag.x + player.drag.y +
                                  player.acceleration.x + player.acceleration.y);
                        Registry.I.requestRecord.Speedhack = true;
                    }
                }
            }

            // Survival missions receive the whole seconds played; the no-coins and no-way-back
            // groups are checked only while their flags still hold.
            Mission.I.check (Mission.MISSION_SURVIVE_SEC1, (int)gameTimer);
            Mission.I.check (Mission.MISSION_SURVIVE_SEC2, (int)gameTimer);
            Mission.I.check (Mission.MISSION_SURVIVE_SEC3, (int)gameTimer);
            if (missionAvoidedCoins)
            {
                Mission.I.check (Mission.MISSION_SURVIVE_SEC_NOCOINS1, (int)gameTimer);
                Mission.I.check (Mission.MISSION_SURVIVE_SEC_NOCOINS2, (int)gameTimer);
                Mission.I.check (Mission.MISSION_SURVIVE_SEC_NOCOINS3, (int)gameTimer);
            }
            if (Registry.I.missionAvoidedGoingBack)
            {
                Mission.I.check (Mission.MISSION_SURVIVE_SEC_NOWAYBACK1, (int)gameTimer);
                Mission.I.check (Mission.MISSION_SURVIVE_SEC_NOWAYBACK2, (int)gameTimer);
                Mission.I.check (Mission.MISSION_SURVIVE_SEC_NOWAYBACK3, (int)gameTimer);
            }

            // The drift per frame grows in steps with time played: 0.60 until 47 s, 1.00 from 95 s
            // to 150 s, and 1.50 from 510 s on; at 100 s the camera moves 1.00 each frame.
            if (gameTimer < 25)
                cameraShiftSpeed = 0.60f;
            else if (gameTimer < 47)
                cameraShiftSpeed = 0.60f;
            else if (gameTimer < 65)
                cameraShiftSpeed = 0.70f;
            else if (gameTimer < 80)
                cameraShiftSpeed = 0.80f;
            else if (gameTimer < 95)
                cameraShiftSpeed = 0.90f;
            else if (gameTimer < 150)
                cameraShiftSpeed = 1.00f;
            else if (gameTimer < 210)
                cameraShiftSpeed = 1.10f;
            else if (gameTimer < 270)
                cameraShiftSpeed = 1.20f;
            else if (gameTimer < 330)
                cameraShiftSpeed = 1.30f;
            else if (gameTimer < 390)
                cameraShiftSpeed = 1.35f;
            else if (gameTimer < 450)
                cameraShiftSpeed = 1.40f;
            else if (gameTimer < 510)
                cameraShiftSpeed = 1.45f;
            else
                cameraShiftSpeed = 1.50f;

            // The camera point is moved once per frame with no elapsed-time factor, so its speed
            // in pixels per second depends on the frame rate.
            cameraPoint.x += cameraShiftSpeed;

            // A pending powerup starts only once requestRecord.Poweruptaken is false, and it is
            // cleared so it starts a single time.
            if (!Registry.I.requestRecord.Poweruptaken && powerupWaitingForActivation != -1)
            {
                player.powerupStart(powerupWaitingForActivation, 0);
                powerupWaitingForActivation = -1;
            }

            // The borders now follow the camera target's current x with the same 17% spans as in
            // gameInit; PlacePlayerToSavePoint reads xBorderRight.
            Registry.I.xBorderLeft = (int)(FlxG.camera.target.x - 0.17f * FlxG.width - 10);
            Registry.I.xBorderRight = (int)(FlxG.camera.target.x + 0.17f * FlxG.width);

            level.updateMaps();
        }
    }

    private void gameOver ()
    {
        // Registry.I.isGameover lets only the first death of a run through; revivePlayer clears it
        // so a later death can end the run again.
        if (!Registry.I.isGameover)
        {
            state = PSState.Finish;
            Registry.I.isGameover = true;
            Sounds.I.play (Sounds.I.SndGameover);

            player.makeDead ();
            // One last frame is recorded after makeDead, so the saved replay ends with the death.
            if (isRecording) record.recordFrame ();

            int score = player.ScoreCounter.TotalScore;
            // A score of -1 means no score so far; the local leaderboard is changed only when the
            // new score beats the stored one.
            if (Registry.I.playerScoreCurrent == -1 ||
                score > Registry.I.playerScoreCurrent)
            {
                Registry.I.playerScoreCurrent = score;

                //Set to #1 leaderboard
                int i = 0;
                // The player's old entry is found by name and removed, so the list never holds two
                // entries for the same user.
                for (; i < Registry.I.allLeaderbards.Count; i++)
                {
                    if (Registry.I.allLeaderbards [i].name == User.I.name)
                        break;
                }
                if (i < Registry.I.allLeaderbards.Count)
                    Registry.I.allLeaderbards.RemoveAt (i);

                // Walks up from the last entry while the score is higher; i++ then gives the
                // insert index, so with scores 90, 50, 20 a score of 60 stops at 90 and goes in at
                // index 1.
                i = Registry.I.allLeaderbards.Count - 1;
                for (; i >= 0 && score > Registry.I.allLeaderbards [i].score; i--)
                {
                }
                i++;
                Registry.I.allLeaderbards.Insert (i, new PlayerLeaderboardData
                {
                    name = User.I.name,
                    skin = User.I.skin,
                    score = score,
                    level = User.I.Level
                });
            }

            // The replay and the run totals go to the server before the world is frozen.
            requestRecordCheck ();


            // Bots, enemies and elevators are made inactive so the scene stops while the game-over
            // UI waits; revivePlayer turns them back on.
            foreach (FlxBasic flxBasic in allBots.members)
            {
                if (flxBasic != null)
                    flxBasic.active = false;
            }
            for (int i = 0; i < level.enemies.length; i++)
            {
                if (level.enemies.members[i] != null)
                    level.enemies.members[i].active = false;
            }
            for (int i = 0; i < level.elevators.length; i++)
            {
                if (level.elevators.members[i] != null)
                    level.elevators.members[i].active = false;
            }

            Analitika.track2 ("Run", "Finish", score.ToString(), gameCoins);
            if (Registry.I.isTutorial)
            {
                Analitika.track2 ("Tutorial", "Finish run ft", score.ToString());
            }
            // The game-over UI opens only after the server answers the connection check; see
            // responseCheckConnectionPlaySuccess.
            requestCheckConnection ();
        }
    }

    private void requestCheckConnection ()
    {
        // Skipped while Registry.I.isProcessing is set; otherwise a 40 second timer calls
        // connectionLost if no reply comes back.
        if (!Registry.I.isProcessing)
        {
            AnimationUtils.I.showProcessing();
            Registry.I.connection.Send("RequestCheckConnection");
            timerCheckConnection = new FlxTimer();
            timerCheckConnection.start(40f, 1, connectionLost);
        }
    }

    /// <summary>
    /// The server's reply stops the timeout, hides the processing indicator and lets the FSM show
    /// the game-over screen.
    /// </summary>
    private void responseCheckConnectionPlaySuccess(Message m)
    {
        timerCheckConnection.destroy();
        AnimationUtils.I.hideProcessing(); 
        _fsm.SendEvent("OnGameOver");
    }

    private void responseDisconnect (object sender, string reason)
    {
        Debug.Log ("Connection Lost: " + reason);
        connectionLost (null);
    }

    private void connectionLost (FlxTimer timer)
    {
        // Used both on timeout and on disconnect; the run is finished and marked game over so
        // gameOver cannot run for it again.
        _fsm.SendEvent<string>("OnReloadGameError", Localization.Get("INFO_DISCONNECT"));
        state = PSState.Finish;
        Registry.I.isGameover = true;
    }

    private void responseReviveSuccess (Message m)
    {
        _fsm.SendEvent("OnReviveSuccess");

        // The server reports the diamond cost of the revive, and the same amount is taken from the
        // local balance so both sides agree.
        int _diamondsToRevive = m.GetInt(0);
        User.I.spendDiamonds (_diamondsToRevive, GemsSpend.Revive);

        Analitika.checkMotivator ("Revive", _diamondsToRevive);
    }

    //called by UI
    public void revivePlayer ()
    {
        // Undoes gameOver: the state returns to Play, the game-over flag is cleared and the player
        // is revived at the last save point.
        Sounds.I.play (Sounds.I.SndPowerup);
		
		state = PSState.Play;
        Registry.I.isGameover = false;

        player.makeRevive();

        // Only bots that are still alive come back; a bot that died before the game over stays
        // inactive.
        foreach (FlxBasic flxBasic in allBots.members)
        {
            FlxSprite oSprite = flxBasic as FlxSprite;
            if (flxBasic != null && !oSprite.isDead)
                flxBasic.active = true;
        }
        for (int i = 0; i < level.enemies.length; i++)
        {
            if (level.enemies.members[i] != null)
                level.enemies.members[i].active = true;
        }
        for (int i = 0; i < level.elevators.length; i++)
        {
            if (level.elevators.members[i] != null)
                level.elevators.members[i].active = true;
        }
        PlacePlayerToSavePoint ();

        missionSave++;
        Mission.I.check (Mission.MISSION_SAVE1, missionSave);
        Mission.I.check (Mission.MISSION_SAVE2, missionSave);
        Mission.I.check (Mission.MISSION_SAVE3, missionSave);

        gameRevives++;
    }

    private void PlacePlayerToSavePoint ()
    {
        // Searches from the last save point back to the first one whose x is not past the right
        // border; if none qualifies the player stays where they are.
        int i = level.savepoints.Count - 1;
        for (; i >= 0 && level.savepoints[i].x > Registry.I.xBorderRight; i--)
        {
        }

        if (i >= 0)
        {
            player.x = level.savepoints[i].x;
            player.y = level.savepoints[i].y;
            // Setting the coordinates flag marks the jump to the save point in the request record.
            Registry.I.requestRecord.Coordinates = true;
        }
    }

    private void responseNeedCoins (Message m)
    {
        // The server refused an action for lack of coins; the required amount goes into an error
        // that asks for a reload, since local and server balances differ.
        _fsm.SendEvent<string>("OnReloadGameError", "Server says that you need more coins: " + m.GetInt (0) +
                                 ". Out of sync? Try reload the game");
    }

    private void responseNeedDiamonds (Message m)
    {
        _fsm.SendEvent<string>("OnReloadGameError", "Server says that you need more diamonds: " + m.GetInt (0) +
                                 ". Out of sync? Try reload the game");
    }

    private void recordStart ()
    {
        // Runs at most once per state; the replay is seeded with the global seed so the server can
        // replay it.
        if (!isRecording)
        {
            isRecording = true;
            record = new FlxReplay ();
            record.create (FlxG.globalSeed);

            Registry.I.record = record; //Use on server side
        }
    }

    private void requestRecordCheck ()
    {
        if (isRecording)
        {
            // The replay text is turned into bytes for the message; the other fields are the run
            // totals, activated boosts, spawn point, skin, map seed and FPS.
            string recordStr = record.save ();
            byte[] recordByteArray = ServersideGameCode.Util.GetByteArrayFromString (recordStr);

            int leaderboardPosition = Leaderboard.PlayerPosition;
            // A position one past the loaded leaderboard size is sent as -1.
            if (leaderboardPosition == Registry.I.settingsMaxLoadLeaderboards + 1)
                leaderboardPosition = -1;

            Registry.I.connection.Send (
                "RequestRecordCheck", gameTimer, gameCoins, player.ScoreCounter.TotalScore,
                BoolArraySerializer.Serialize (Boosts.I.Activated), recordByteArray, 
                xPlayerStart, yPlayerStart, User.I.skin, Registry.I.settingsMapSeedCurrent, 
                (int) FPSDisplay.I.FPS, leaderboardPosition);
        }
    }

    public void gameExit ()
    {
        if (isRecording)
        {
            isRecording = false;
        }

        // Mission progress is saved before leaving, whichever mode this state is in.
        Mission.I.unlockAndSave();

        if (Registry.I.connection != null)
        {
            RemoveAllMessageHandlers();
        }

        // Only a real run tells the server it has ended, drops the activated boosts and credits
        // the run's coins; gameCoins is zeroed so they are counted once.
        if (mode == PSMode.Play)
        {
            Registry.I.connection.Send("RequestExit");
            Boosts.I.Activated = null;            
            User.I.addCoins(gameCoins, Caves.System.CoinsAdd.Run);
            gameCoins = 0;
        }
    }

    /// <summary>
    /// Enemies and spikes both arrive here; an enemy already dead does nothing, so a falling enemy
    /// cannot hit twice.
    /// </summary>
    private void hitEnemy (FlxObject _player, FlxObject _enemy)
    {
        Player player = (Player)_player;
        DamagerBase enemy = (DamagerBase)_enemy;
        if (!enemy.isDead)
        {
            // Without an active shield the hit shows the damage, shakes the screen and applies
            // damage; if MakeDamage reports death, gameOver runs and the enemy stays as it is.
            if (player.arrPowerupTimer [Powerup.TYPE_SHIELD] <= 0)
            {
                int hited = (int) enemy.Damage;
                ShowInGameUI(enemy.x - 45, enemy.y - 15, "-" + hited, NewUIProvider.Instance().DamagePrefab, 0xFF0000, 1f);
                FlxG.shake (CAMERA_SHAKE_INTENSITY, CAMERA_SHAKE_DURATION, null, true);
                Sounds.I.play (Sounds.I.SndGameover);
                string type = enemy is Skeleton ? "Skeleton" : "Spike";
                Analitika.trackRunDamage (type, hited);
                if (player.MakeDamage(enemy)) {
                    Analitika.trackRunDie (type, (int)FPSDisplay.I.FPS);
                    gameOver ();
                    return;
                }
            }
            else
            {
                Sounds.I.play (Sounds.I.SndGameover);
            }
            // Any enemy that is touched and survives the check above is knocked out: turned upside
            // down and tweened 80 right and 200 down over 1.3 s, then killed.
            enemy.isDead = true;
            enemy.angle = 180;
            if (enemy is Skeleton)
                enemy.frame = 0;
            Dictionary<string, double> coordinates = new Dictionary<string, double>();
            coordinates["x"] = enemy.x + 80;
            coordinates["y"] = enemy.y + 200;
            Tweener.addTween(enemy, coordinates, 1.3d, 0, Ease.Linear, enemy.kill);
        }
    }

    private void hitElevator (FlxObject player, FlxObject _elevator)
    {
        Elevator elevator = (Elevator)_elevator;
        // isTaken makes each elevator count once for the elevator missions, though the overlap
        // repeats every frame while the player stands on it.
        if (!elevator.isTaken)
        {
            elevator.isTaken = true;

            Mission.I.inc (Mission.MISSION_ELEVATORS_TOTAL1);
            Mission.I.inc (Mission.MISSION_ELEVATORS_TOTAL2);
            Mission.I.inc (Mission.MISSION_ELEVATORS_TOTAL3);
        }
    }

    private void hitFlower (FlxObject player, FlxObject _flower)
    {
        FlxSprite flower = (FlxSprite)_flower;
        // Each flower counts once, both for the lifetime totals and for the per-run count kept in
        // Registry.I.missionFlowers.
        if (!flower.isTaken)
        {
            flower.isTaken = true;

            //Events
            Mission.I.inc (Mission.MISSION_TOUCHFLOWERS_TOTAL1);
            Mission.I.inc (Mission.MISSION_TOUCHFLOWERS_TOTAL2);
            Mission.I.inc (Mission.MISSION_TOUCHFLOWERS_TOTAL3);
            Registry.I.missionFlowers++;
            Mission.I.check (Mission.MISSION_TOUCHFLOWERS_ONEGAME1, Registry.I.missionFlowers);
            Mission.I.check (Mission.MISSION_TOUCHFLOWERS_ONEGAME2, Registry.I.missionFlowers);
            Mission.I.check (Mission.MISSION_TOUCHFLOWERS_ONEGAME3, Registry.I.missionFlowers);
        }
    }

    private void hitCoin (FlxObject _player, FlxObject _coin)
    {
        Player player = (Player)_player;
        Coin coin = (Coin)_coin;
        // isTaken keeps a coin from counting again while its fade tween plays and it still
        // overlaps the player.
        if (!coin.isTaken)
        {
            coin.isTaken = true;
            // Every coin type adds its cost to gameCoins; the score shown comes from the player's
            // CountCoinScore.
            gameCoins += coin.cost;

            int countCoinScore = player.CountCoinScore (coin.cost);

            //Increase Golden Health
            if (coin.type == CoinType.Default)
            {
                // Only Default coins count for the coin missions, end the no-coins streak and feed
                // GoldenHealth.
                missionCoins += coin.cost;
                Mission.I.check (Mission.MISSION_COLLECT_COINS_ONEGAME1, missionCoins);
                Mission.I.check (Mission.MISSION_COLLECT_COINS_ONEGAME2, missionCoins);
                Mission.I.check (Mission.MISSION_COLLECT_COINS_ONEGAME3, missionCoins);

                Mission.I.inc (Mission.MISSION_COLLECT_COINS_TOTAL1);
                Mission.I.inc (Mission.MISSION_COLLECT_COINS_TOTAL2);
                Mission.I.inc (Mission.MISSION_COLLECT_COINS_TOTAL3);

                missionAvoidedCoins = false;

                Registry.I.requestRecord.Coin++;
                Sounds.I.play (Sounds.I.SndCoins);

                // GoldenHealth is a percent: a value of 5 becomes 0.05, passed to
                // IncreaseTotalHealth for each Default coin.
                int iPercentHP = Outfits.I.GetAbilityValue (OutfitAbility.GoldenHealth);
                if (iPercentHP != 0)
                {
                    player.IncreaseTotalHealth (iPercentHP / 100f);
                }
            }
            // Crowns count for the crown missions and the crown tally of the request record.
            if (coin.type == CoinType.Crown)
            {
                missionCrowns++;
                Mission.I.check (Mission.MISSION_COLLECT_CROWNS_ONEGAME1, missionCrowns);
                Mission.I.check (Mission.MISSION_COLLECT_CROWNS_ONEGAME2, missionCrowns);
                Mission.I.check (Mission.MISSION_COLLECT_CROWNS_ONEGAME3, missionCrowns);

                Mission.I.inc (Mission.MISSION_COLLECT_CROWNS_TOTAL1);
                Mission.I.inc (Mission.MISSION_COLLECT_CROWNS_TOTAL2);
                Mission.I.inc (Mission.MISSION_COLLECT_CROWNS_TOTAL3);

                Registry.I.requestRecord.Crown++;
                Sounds.I.play (Sounds.I.SndCoins);
                Sounds.I.play (Sounds.I.SndSuccess);
            }

            // The coin rises 30 pixels and fades out over 1.3 s with OutExpo, then is killed.
            Dictionary<string, double> coordinates = new Dictionary<string, double>();
            coordinates["alpha"] = 0;
            coordinates["y"] = coin.y - 30;

            Tweener.addTween(coin, coordinates, 1.3f, 0, Ease.OutExpo, delegate
            {
                coin.kill();
            });

            ShowInGameUI(coin.x - 45, coin.y, countCoinScore.ToString(), NewUIProvider.Instance().CoinsPrefab, 0xFFFFFF, 0.8f);
        }
    }

    private void ShowInGameUI(double x, double y, string str, GameObject prefab, uint color, float alpha = 0.8f)
    {
        // The floating text is added to lyrSprites, so it is drawn with the bot layer.
        FlxText scoreDisplay = new FlxText(x, y, 100, 10, str, prefab);
        scoreDisplay.color = color;
        lyrSprites.add(scoreDisplay);
        // First tween brings the text to the given alpha and full scale in 0.2 s with an OutBack
        // overshoot.
        Dictionary<string, double> _coordinates = new Dictionary<string, double>();
        _coordinates["alpha"] = alpha;
        _coordinates["scaleX"] = 1;
        _coordinates["scaleY"] = 1;
        Tweener.addTween(scoreDisplay, _coordinates, CAMERA_SHAKE_DURATION, 0.0f, Ease.OutBack);
        _coordinates = new Dictionary<string, double>();
        _coordinates["alpha"] = 0;
        _coordinates["scaleX"] = 0;
        _coordinates["scaleY"] = 0;
        // Second tween starts after one second, shrinks and fades the text in 0.2 s, then removes
        // and kills it.
        Tweener.addTween(scoreDisplay, _coordinates, CAMERA_SHAKE_DURATION, 1, Ease.Linear, delegate
        {
            lyrSprites.remove(scoreDisplay);
            scoreDisplay.kill();
        });
    }

    private void hitItem (FlxObject _player, FlxObject item)
    {
        Player player = (Player)_player;
        Item itemObj = (Item)item;
        // Each item is used once: it starts its powerup, drops to 30% alpha and shows the
        // powerup's localized description.
        if (!itemObj.isTaken)
        {
            itemObj.isTaken = true;
            player.powerupStart (itemObj.powerup, 0);
            itemObj.alpha = 0.30f;

            AnimationUtils.I.showText(Localization.Get(Powerup.I.info[itemObj.powerup].desc));

            // Unlike GoldenHealth, the Medkit value is passed to IncreaseTotalHealth as a flat
            // amount, not divided by 100.
            int iFlat = Outfits.I.GetAbilityValue (OutfitAbility.Medkit);
            if (iFlat != 0)
            {
                player.IncreaseTotalHealth (iFlat);
                AnimationUtils.I.showText("+ " + iFlat + " " + Localization.Get("HEALTH_MAX"), AnimationUtils.LabelType.UsualShifted);
            }

            Sounds.I.play (Sounds.I.SndPowerup);

            //Events
            missionPowerups++;
            Mission.I.check (Mission.MISSION_COLLECT_POWERUPS_ONEGAME1, missionPowerups);
            Mission.I.check (Mission.MISSION_COLLECT_POWERUPS_ONEGAME2, missionPowerups);
            Mission.I.check (Mission.MISSION_COLLECT_POWERUPS_ONEGAME3, missionPowerups);

            Mission.I.inc (Mission.MISSION_COLLECT_POWERUPS_TOTAL1);
            Mission.I.inc (Mission.MISSION_COLLECT_POWERUPS_TOTAL2);
            Mission.I.inc (Mission.MISSION_COLLECT_POWERUPS_TOTAL3);
        }
    }

    override public void destroy ()
    {
        // The level is destroyed after the base state so its groups, already added to this state,
        // are released as well.
        base.destroy ();
        level.destroy ();
    }
}
