/*
 * Drives the game engine through whole frames and checks motion, collision, overlap, timers, the
 * player control handler and input replays. The constructor resets the engine loop, creates the
 * render-order object and a fresh Registry, then builds a 340 by 180 game and makes an empty state
 * current, so each test starts from the same frame clock. Frames advances the engine by a fixed
 * 1/60 s, runs the game's frame and, when given entities, collides them with the world afterwards.
 * Registry.I holds the counters and request flags that the control and replay tests read back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Caves.Outfit;
using Caves.src;
using ServersideGameCode;
using ServersideGameCode.Outfits;
using UnityEngine;
using Xunit;

namespace Caves.Tests.Flx
{
    /// <summary>
    /// Belongs to the non-parallel Engine collection, since the constructor replaces static engine
    /// state.
    /// </summary>
    [Collection("Engine")]
    public class FlxTests
    {
        /// <summary>
        /// The frame counts below follow from this step; for example, a 0.5 s timer loop is 30
        /// frames.
        /// </summary>
        private const float Dt = 1f / 60f;

        private readonly FlxGame _game;
        private readonly FlxState _state;

        public FlxTests()
        {
            // Clears the engine loop's state and points its storage at a temp folder, so tests
            // start from the same clean point.
            EngineLoop.Reset(Path.Combine(Path.GetTempPath(), "caves-flx-tests"));
            new GameObject("RenderOrder").AddComponent<RenderOrder>();
            // A fresh Registry, so counters such as missionJumps and counterDoubleJump start from
            // their initial values in each test.
            Registry.I = new Registry();
            _game = NewGame(out _state);
        }

        /// <summary>
        /// Builds a game and makes a new empty state current. The replay test calls it a second
        /// time so the ghost runs in a game of its own.
        /// </summary>
        private static FlxGame NewGame(out FlxState state)
        {
            FlxGame game = new FlxGame(340, 180, typeof(FlxState), 60);
            state = new FlxState();
            FlxG.switchState(state);
            return game;
        }

        /// <summary>One engine frame of the game, then the state's collision pass, as PlayState does.</summary>
        private static void Frames(FlxGame game, int count, FlxBasic entities = null, FlxBasic world = null)
        {
            // Collision runs after each game frame, so this frame's motion is separated before the
            // next frame starts. The replay test's recording loop keeps the same order by hand.
            for (int i = 0; i < count; i++)
            {
                EngineLoop.Frame(Dt);
                game.OnEnterFrame();
                if (entities != null)
                    FlxG.collide(entities, world);
            }
        }

        /// <summary>
        /// A wide immovable strip whose top edge is at y = 200. It is added to the state so it
        /// takes part in the frame update.
        /// </summary>
        private static FlxObject Floor(FlxState state)
        {
            FlxObject floor = new FlxObject(0, 200, 1000, 16) { immovable = true };
            state.add(floor);
            return floor;
        }

        [Fact]
        public void Motion_AcceleratesExactly_CapsAtMaxSpeed_AndDragStopsWithoutReversing()
        {
            FlxObject runner = new FlxObject(0, 0, 10, 10);
            // At 1/60 s an acceleration of 1000 adds about 16.7 to the speed each frame, so the
            // cap of 90 is reached within six frames. A drag of 1000 takes about 5.4 frames to
            // bring 90 back to zero.
            runner.acceleration.x = 1000;
            runner.maxVelocity.x = 90;
            runner.drag.x = 1000;
            _state.add(runner);

            Frames(_game, 1);
            // Position after one frame matches a·t²/2, about 0.139 at 1/60 s, rather than the full
            // a·t².
            Assert.Equal(1000 * FlxG.elapsed * FlxG.elapsed / 2, runner.x, 9);

            Frames(_game, 10);
            // Eleven frames in, the velocity equals the cap exactly.
            Assert.Equal(90, runner.velocity.x);

            runner.acceleration.x = 0;
            // After five frames of drag, about 90 − 5·16.7 ≈ 6.7 remains, so the runner is still
            // moving.
            Frames(_game, 5);
            Assert.True(runner.velocity.x > 0 && runner.velocity.x < 90);
            Frames(_game, 2);
            // Two more frames take the speed past zero. Drag must stop at zero rather than push
            // the runner back, so x stays put from here on.
            double stoppedAt = runner.x;
            Frames(_game, 10);
            Assert.Equal(0, runner.velocity.x);
            Assert.Equal(stoppedAt, runner.x);
        }

        [Fact]
        public void Collide_LandsOnTheFloorWithFloor_AndStopsAtAWallWithRight()
        {
            // The wall sits only inside a nested group within world, so collide has to walk into
            // subgroups to find it. nested is also added to the state so the wall is updated.
            FlxObject floor = Floor(_state);
            FlxObject wall = new FlxObject(100, 150, 16, 50) { immovable = true };
            FlxGroup world = new FlxGroup();
            FlxGroup nested = new FlxGroup();
            nested.add(wall);
            world.add(floor);
            world.add(nested);
            _state.add(nested);

            // Starts 20 px above the floor's top and 30 px left of the wall, pushed down and to
            // the right at the same time.
            FlxObject runner = new FlxObject(60, 170, 10, 10);
            runner.acceleration.y = 400;
            runner.acceleration.x = 200;
            _state.add(runner);

            Frames(_game, 60, runner, world);

            // The flags from both separations are combined: floor below and wall to the right.
            Assert.Equal(FlxObject.FLOOR | FlxObject.RIGHT, runner.touching);
            // The floor records the contact on its own upper side.
            Assert.True(floor.isTouching(FlxObject.UP));
            // The runner ends at y 190 and x 90, flush with both surfaces, and both velocity
            // components end at zero.
            Assert.Equal(floor.y, runner.y + runner.height, 9);
            Assert.Equal(wall.x, runner.x + runner.width, 9);
            Assert.Equal(0, runner.velocity.y);
            Assert.Equal(0, runner.velocity.x);
        }

        [Fact]
        public void Overlap_CallsBackOncePerOverlappingPair_SkippingKilledObjects()
        {
            // player spans 10 to 20. near (15 to 19) and touching (12 to 16) overlap it, far at 50
            // does not, and killed overlaps it but is dead.
            FlxObject player = new FlxObject(10, 10, 10, 10);
            FlxObject near = new FlxObject(15, 15, 4, 4);
            FlxObject touching = new FlxObject(12, 12, 4, 4);
            FlxObject far = new FlxObject(50, 50, 4, 4);
            FlxObject killed = new FlxObject(11, 11, 4, 4);
            killed.kill();
            FlxGroup inner = new FlxGroup();
            inner.add(touching);
            inner.add(killed);
            FlxGroup coins = new FlxGroup();
            coins.add(near);
            coins.add(far);
            coins.add(inner);
            FlxGroup players = new FlxGroup();
            players.add(player);
            // player is listed twice, once directly and once inside a nested group, yet each pair
            // must be reported only once.
            players.add(new FlxGroup { members = { player } });

            List<FlxObject> hits = new List<FlxObject>();
            bool any = FlxG.overlap(players, coins, (a, b) =>
            {
                Assert.Same(player, a);
                hits.Add(b);
            });

            Assert.True(any);
            // The order follows the members of coins: near first, then the live member of inner.
            Assert.Equal(new[] { near, touching }, hits);
        }

        [Fact]
        public void Timer_FiresEachLoopOnTime_AndZeroLoopsRepeatsUntilStopped()
        {
            // One frame runs before the timers start, so the counts below are measured from this
            // point.
            Frames(_game, 1);
            int calls = 0, forever = 0;
            FlxTimer timer = new FlxTimer();
            timer.start(0.5, 3, t => calls++);
            FlxTimer repeating = new FlxTimer();
            repeating.start(0.25, 0, t => forever++);

            // 0.5 s at 1/60 s is 30 frames: no call after frame 29, the first call on frame 30.
            Frames(_game, 29);
            Assert.Equal(0, calls);
            Frames(_game, 1);
            Assert.Equal(1, calls);
            Assert.False(timer.finished);

            // Ninety more frames make two seconds in all. The three 0.5 s loops finish by 1.5 s,
            // and the 0.25 s timer with zero loops has fired 2 / 0.25 = 8 times and is still
            // running.
            Frames(_game, 90);
            Assert.Equal(3, calls);
            Assert.True(timer.finished);
            Assert.Equal(8, forever);
            Assert.False(repeating.finished);

            // Destroying the repeating timer is what stops it; 30 more frames add no calls.
            repeating.destroy();
            Frames(_game, 30);
            Assert.Equal(8, forever);
        }

        private static FlxControlHandler Control(FlxSprite sprite, int num)
        {
            // The control plugin is added only when none is registered, so later handlers join the
            // existing one.
            if (FlxG.getPlugin(typeof(FlxControl)) == null)
                FlxG.addPlugin(new FlxControl());
            // The values line up with the asserts: a jump of 200 and a gravity of 400 give a
            // first-frame vertical speed of −200 + 400·elapsed.
            FlxControlHandler handler = FlxControl.create(sprite, FlxControlHandler.MOVEMENT_ACCELERATES, FlxControlHandler.STOPPING_DECELERATES, num, true, false);
            handler.setCursorControl(false, false, true, true);
            handler.setJumpButton("UP", 200, FlxObject.FLOOR, 250, 200, string.Empty);
            handler.setMovementSpeed(1000, 0, 90, 200, 1000, 0);
            handler.setGravity(0, 400);
            return handler;
        }

        [Fact]
        public void ControlHandler_PlayerJumpsFromTheFloor_AndDoubleJumpsOnceAfterReleasing()
        {
            // An outfit with one double jump; missions locked, so checking them sends nothing.
            OutfitAbilityDefinition doubleJump = new OutfitAbilityDefinition(OutfitAbility.DoubleJump, 0, new int[16], Enumerable.Repeat(1, 16).ToArray());
            // Four ability slots, each holding the double-jump ability, all unlocked.
            Outfits.I = new Outfits
            {
                Definition = new[] { new OutfitDefinition("outfit", 0, 0, new[] { doubleJump, doubleJump, doubleJump, doubleJump }) },
                State = new[] { new OutfitState { Unlocked = true, Abilities = Enumerable.Range(0, 4).Select(i => new AbilityState { Unlocked = true }).ToArray() } }
            };
            User.I = new User();
            // GetUninitializedObject creates the Mission without running its constructor; only its
            // state array is filled in, with every mission locked.
            Mission mission = (Mission)RuntimeHelpers.GetUninitializedObject(typeof(Mission));
            mission.state = Enumerable.Repeat(Mission.STATE_LOCKED, Mission.MAX).ToArray();
            Mission.I = mission;

            // The runner's bottom edge, 185 + 15, already meets the floor's top at 200.
            FlxObject floor = Floor(_state);
            FlxSprite runner = new FlxSprite(100, 185);
            runner.width = 12;
            runner.height = 15;
            _state.add(runner);
            Control(runner, 0).setPlayer();
            Frames(_game, 5, runner, floor);
            Assert.Equal(FlxObject.FLOOR, runner.touching);

            // Pressing touch button 273 while on the floor makes the jump.
            _game.handleTouchButtonPressDown(273);
            Frames(_game, 1, runner, floor);
            // One frame after the jump: −200 from the jump plus one frame of 400 gravity.
            Assert.Equal(-200 + 400 * FlxG.elapsed, runner.velocity.y, 6);
            Assert.Equal(1, Registry.I.missionJumps);
            // The jump also counts toward missions and raises the Coordinates request flag.
            Assert.True(Registry.I.requestRecord.Coordinates);

            // Held in the air: no second jump until the button is let go and pressed again.
            Frames(_game, 10, runner, floor);
            Assert.Equal(0, Registry.I.counterDoubleJump);
            // Released for two frames, then pressed again: the new press has no effect for six
            // frames and makes the double jump on the seventh.
            _game.handleTouchButtonPressUp(273);
            Frames(_game, 2, runner, floor);
            _game.handleTouchButtonPressDown(273);
            Frames(_game, 6, runner, floor);
            Assert.Equal(0, Registry.I.counterDoubleJump);
            Frames(_game, 1, runner, floor);
            Assert.Equal(1, Registry.I.counterDoubleJump);
            Assert.True(Registry.I.requestRecord.DoubleJump);
            // The double jump uses two thirds of the jump speed, −200 / 1.5 ≈ −133.3, plus one
            // frame of gravity.
            Assert.Equal(-200 / 1.5f + 400 * FlxG.elapsed, runner.velocity.y, 4);

            // The outfit gives one: another release and press does nothing.
            _game.handleTouchButtonPressUp(273);
            Frames(_game, 2, runner, floor);
            _game.handleTouchButtonPressDown(273);
            // Thirty frames later the counter has not moved and the runner is falling.
            Frames(_game, 30, runner, floor);
            Assert.Equal(1, Registry.I.counterDoubleJump);
            Assert.True(runner.velocity.y > 0);
        }

        [Fact]
        public void Replay_RecordedRunPlaysBackAsAGhostToTheSamePositions()
        {
            FlxObject floor = Floor(_state);
            FlxSprite runner = new FlxSprite(40, 150);
            _state.add(runner);
            runner.width = 12;
            runner.height = 15;
            // No entities are passed to Frames here; the loop below collides by hand after
            // recording each frame.
            Control(runner, 0);
            FlxReplay record = new FlxReplay();
            record.create(FlxG.globalSeed);

            List<double[]> recorded = new List<double[]>();
            // Button schedule: 275 held from frame 10 to frame 80, 273 pressed during frames 50 to
            // 53, then 276 pressed from frame 90 to the end.
            for (int frame = 0; frame < 120; frame++)
            {
                if (frame == 10) _game.handleTouchButtonPressDown(275);
                if (frame == 50) _game.handleTouchButtonPressDown(273);
                if (frame == 53) _game.handleTouchButtonPressUp(273);
                if (frame == 80) _game.handleTouchButtonPressUp(275);
                if (frame == 90) _game.handleTouchButtonPressDown(276);
                Frames(_game, 1);
                // The frame is recorded after the game frame and before collision, and the
                // position is sampled after collision, the same point each of the ghost's Frames
                // calls ends at.
                record.recordFrame();
                FlxG.collide(runner, floor);
                recorded.Add(new[] { runner.x, runner.y });
            }
            string saved = record.save();
            // The line for frame 50 lists both buttons that are down at that point: 273, pressed
            // that frame, and 275, still held.
            Assert.Contains("\n50k273:1,275:2,\n", saved);

            FlxState state;
            FlxGame game = NewGame(out state);
            FlxObject floor2 = Floor(state);
            FlxSprite ghost = new FlxSprite(40, 150);
            state.add(ghost);
            ghost.width = 12;
            ghost.height = 15;
            // Handler number 1 with setBot plays the saved string back in a fresh game, with no
            // live input.
            Control(ghost, 1).setBot(saved);
            for (int frame = 0; frame < 120; frame++)
            {
                Frames(game, 1, ghost, floor2);
                // Every frame must match exactly, with no tolerance.
                Assert.Equal(recorded[frame], new[] { ghost.x, ghost.y });
            }
            // After 276 goes down at frame 90, the runner ends further left than it was at that
            // frame.
            Assert.True(recorded[119][0] < recorded[89][0]);
            // During frames 50 to 79 the runner rises above its starting y of 150, so pressing 273
            // made a jump.
            Assert.Contains(recorded.Skip(50).Take(30), p => p[1] < 150);
        }

        [Fact]
        public void Replay_FrameLineCarriesTheRequestRecordFlagsAndClearsThem()
        {
            FlxReplay record = new FlxReplay();
            // Seed 1; this test checks only the frame lines.
            record.create(1);
            RequestRecord request = Registry.I.requestRecord;
            request.Death = true;
            request.Poweruptaken = true;
            request.PowerupType = 2;
            request.PowerupDuration = 7.5;
            request.Coin = 2;
            request.Crown = 1;
            request.Timestamp = true;
            request.Speedhack = true;
            request.SpeedhackValue = 1490;
            request.DoubleJump = true;
            // Two frames are recorded: the first carries every flag set above, the second carries
            // none.
            record.recordFrame();
            record.recordFrame();

            string[] lines = record.save().Split('\n');
            // Line one is frame 0 with all the flags, line two is the bare frame number 1, and the
            // trailing empty string comes from the final newline.
            Assert.Equal(new[] { "0d1p2t7.5c113sh1490j1", "1", "" }, lines);
            // Parsing the line back with the frame record parser recovers each value.
            FrameRecordRegexes.MiniFrameRecord parsed = new FrameRecordRegexes().ExtractData(lines[0]);
            Assert.Equal(1, parsed.deathFlag);
            Assert.Equal(2, parsed.powerupType);
            Assert.Equal(7.5, parsed.powerupDuration);
            Assert.Equal(new[] { 1, 1, 3 }, parsed.coinFlag);
            Assert.Equal(1490, parsed.speedhack);
            Assert.Equal(1, parsed.doublejump);
            Assert.True(parsed.timestamp);
            // Writing a frame clears the request flags and counts, which is why the second line
            // stays bare.
            Assert.False(request.Death || request.Poweruptaken || request.Timestamp || request.DoubleJump);
            Assert.Equal(0, request.Coin + request.Crown);
        }
    }
}
