/*
 * Generates caves from a map seed and checks that generation is repeatable and keeps pace with the
 * camera. Build resets the registry with a new seed and a fixed screen width, creates a PlayState
 * in Welcome mode and then a Level. The tests move the registry's x borders and call updateMaps,
 * which adds chunks ahead and drops those left behind. Layout flattens the level's object groups
 * into type-and-position strings so two caves can be compared.
 */
using System.Collections.Generic;
using System.Linq;
using Caves.src;
using Xunit;

namespace Caves.Tests.Game
{
    [Collection("Engine")]
    public class LevelTests
    {
        private static Level Build(int seed)
        {
            Registry.I = null;
            Registry.I.settingsMapSeedCurrent = seed;
            FlxG.width = 340;
            new PlayState(PSMode.Welcome);
            return new Level(PSMode.Welcome);
        }

        private static IEnumerable<FlxObject> Objects(FlxGroup group)
        {
            return group.members.OfType<FlxObject>();
        }

        private static List<string> Layout(Level level)
        {
            FlxGroup[] groups = { level.maps, level.elevators, level.flowers, level.coins, level.items, level.spikes, level.enemies };
            // The order comes from group order and then member order, so equal lists also mean the
            // objects were built in the same order.
            return groups.SelectMany(Objects).Select(o => o.GetType().Name + " " + o.x + " " + o.y).ToList();
        }

        [Fact]
        public void TheSameSeedGivesTheSameCave()
        {
            GameScene.Build("level");
            // Built in small steps or in one go, the chunks come out the same.
            Level first = Build(42);
            // Fifteen steps of 200 up to 2800, compared below with a single jump straight to 2800.
            for (int x = 0; x <= 2800; x += 200)
            {
                Registry.I.xBorderRight = x;
                first.updateMaps();
            }
            Level second = Build(42);
            Registry.I.xBorderRight = 2800;
            second.updateMaps();
            Level other = Build(43);
            Registry.I.xBorderRight = 2800;
            other.updateMaps();

            Assert.Equal(Layout(first), Layout(second));
            Assert.NotEqual(Layout(first), Layout(other));
            // The cave must contain hazards, not only terrain.
            Assert.Contains(Layout(first), o => o.StartsWith("Skeleton") || o.StartsWith("Spike"));
        }

        [Fact]
        public void UpdateMapsKeepsAheadOfTheCameraAndDropsWhatIsLeftBehind()
        {
            GameScene.Build("level");
            Level level = Build(7);
            // Steps of 1.5 px from 57.8 up to 8000.
            for (double x = 57.8; x < 8000; x += 1.5)
            {
                // As PlayState.update sets the borders around the drifting camera target.
                Registry.I.xBorderLeft = (int)(x - 0.17 * FlxG.width - 10);
                // With a width of 340, 0.17·340 = 57.8. At the first step, x = 57.8 gives a left
                // border of (int)(−10) = −10 and a right border of (int)115.6 = 115.
                Registry.I.xBorderRight = (int)(x + 0.17 * FlxG.width);
                level.updateMaps();

                List<FlxObject> tiles = Objects(level.maps).ToList();
                // Tiles must reach at least one screen width past the right border.
                Assert.True(tiles.Max(t => t.x + t.width) >= Registry.I.xBorderRight + FlxG.width);
                // No tile may remain further left of the left border than one screen width plus
                // one chunk.
                Assert.True(tiles.Min(t => t.x) >= Registry.I.xBorderLeft - FlxG.width - Level.CHUNK_WIDTH);
            }
            // PlayState puts a revived player on the last savepoint left of the border: in x order.
            Assert.Equal(level.savepoints.Select(p => p.x).OrderBy(x => x), level.savepoints.Select(p => p.x));
        }
    }
}
