using System.Collections.Generic;
using Caves.Logic;
using Caves.src;

/// <summary>
/// The cave of one run, built in chunks of CHUNK_TILES 16-pixel columns as the camera moves right
/// and dropped once they are left far behind. Each chunk is made from its own random generator,
/// seeded from Registry.settingsMapSeedCurrent and the chunk's index, so every player and every
/// ghost of a tournament runs the same cave, whatever the order the chunks are built in.
/// Chunk 0 lies left of x 0 and chunk 1 is the start, with the gates; hazards begin at chunk 2.
/// </summary>
public class Level
{
    public const int TILE = 16;
    public const int CHUNK_TILES = 24;
    public const int CHUNK_WIDTH = CHUNK_TILES * TILE;

    /// <summary>
    /// Top row of the two-tile-thick ground, y 256; the lava line (PlayState.Y_WATER, 280) lies
    /// below it, so a gap in the ground is a fall into the lava.
    /// </summary>
    public const int GROUND_ROW = 16;

    private const int GATE_COLUMN = 12;
    private const int GATE_TOP_ROW = 12;

    public FlxGroup maps = new FlxGroup();
    public FlxGroup elevators = new FlxGroup();
    public FlxGroup flowers = new FlxGroup();
    public FlxGroup coins = new FlxGroup();
    public FlxGroup items = new FlxGroup();
    public FlxGroup spikes = new FlxGroup();
    public FlxGroup enemies = new FlxGroup();
    public FlxGroup particles = new FlxGroup();

    /// <summary>
    /// Safe places on the ground, in order of x, where a revived player is put back.
    /// </summary>
    public List<FlxPoint> savepoints = new List<FlxPoint>();

    private PSMode _mode;
    private int _seed;
    private int _nextChunk;
    private List<FlxSprite> _gates = new List<FlxSprite>();

    /// <summary>
    /// What each built chunk put into which group, so the chunk can be dropped as a whole.
    /// </summary>
    private class Chunk
    {
        public int index;
        public List<KeyValuePair<FlxGroup, FlxBasic>> objects = new List<KeyValuePair<FlxGroup, FlxBasic>>();
    }

    private List<Chunk> _chunks = new List<Chunk>();

    /// <summary>
    /// Builds the chunks that cover the start, two screens from x 0.
    /// </summary>
    public Level(PSMode mode)
    {
        _mode = mode;
        _seed = Registry.I.settingsMapSeedCurrent;
        buildUntil(2 * FlxG.width);
    }

    /// <summary>
    /// The gate stones at the start break away, so the run can begin.
    /// </summary>
    public void openGates()
    {
        System.Random random = new System.Random(_seed);
        foreach (FlxSprite gate in _gates)
        {
            for (int i = 0; i < 3; i++)
            {
                FlxSprite particle = new FlxSprite(gate.x + random.Next(TILE), gate.y + random.Next(TILE));
                particle.loadGraphic(EmbedProvider.Instance().ImgParticle, false, false, 2, 2);
                particle.velocity.x = random.Next(-60, 61);
                particle.velocity.y = -random.Next(40, 120);
                particle.acceleration.y = 420;
                particles.add(particle);
                // A particle already gone with the state is not destroyed twice.
                new FlxTimer().start(1.5, 1, delegate
                {
                    if (particles.remove(particle) != null)
                        particle.destroy();
                });
            }
            maps.remove(gate);
            gate.destroy();
        }
        _gates.Clear();
    }

    /// <summary>
    /// Keeps the cave one screen ahead of the right border and drops the chunks that lie more than
    /// a screen behind the left border. PlayState sets the borders before it calls this.
    /// </summary>
    public void updateMaps()
    {
        buildUntil(Registry.I.xBorderRight + FlxG.width);

        double behind = Registry.I.xBorderLeft - FlxG.width;
        while (_chunks.Count > 0 && chunkLeft(_chunks[0].index) + CHUNK_WIDTH < behind)
        {
            dropChunk(_chunks[0]);
            _chunks.RemoveAt(0);
        }
    }

    /// <summary>
    /// The groups themselves belong to the PlayState, which destroys them with its members; the
    /// level forgets what it built.
    /// </summary>
    public void destroy()
    {
        _chunks.Clear();
        _gates.Clear();
        savepoints.Clear();
    }

    private void buildUntil(double right)
    {
        while (chunkLeft(_nextChunk) < right)
        {
            _chunks.Add(buildChunk(_nextChunk));
            _nextChunk++;
        }
    }

    private static double chunkLeft(int index)
    {
        return (index - 1) * CHUNK_WIDTH;
    }

    private void dropChunk(Chunk chunk)
    {
        foreach (KeyValuePair<FlxGroup, FlxBasic> placed in chunk.objects)
        {
            // Gates opened before are no longer in their group and already destroyed.
            if (placed.Key.remove(placed.Value) != null)
                placed.Value.destroy();
        }
    }

    private Chunk buildChunk(int index)
    {
        Chunk chunk = new Chunk { index = index };
        System.Random random = new System.Random(unchecked(_seed * 7919 + index));
        int left = (int)chunkLeft(index);
        int firstColumn = left / TILE;

        // Ground, with gaps into the lava from chunk 2 on. The first four and the last two
        // columns always have ground, so each chunk starts on safe ground for its savepoint.
        bool[] ground = new bool[CHUNK_TILES];
        for (int column = 0; column < CHUNK_TILES; column++)
        {
            ground[column] = true;
        }
        int gapColumn = -1;
        if (index >= 2)
        {
            for (int column = 4; column < CHUNK_TILES - 4; column++)
            {
                if (random.Next(100) < 8)
                {
                    int gapLength = 2 + random.Next(2);
                    if (gapColumn == -1)
                        gapColumn = column;
                    for (int i = 0; i < gapLength; i++)
                        ground[column + i] = false;
                    column += gapLength + 2;
                }
            }
        }
        for (int column = 0; column < CHUNK_TILES; column++)
        {
            if (ground[column])
            {
                addTile(chunk, firstColumn + column, GROUND_ROW);
                addTile(chunk, firstColumn + column, GROUND_ROW + 1);
            }
        }

        if (index == 0)
        {
            return chunk;
        }

        savepoints.Add(new FlxPoint(left + TILE, GROUND_ROW * TILE - 2 * TILE));

        // A floating platform with a row of coins above it; none at the start, where the countdown's
        // pick-ups would come before the replay's first timestamp, which the server's recount skips.
        int platformRow = 10 + 2 * random.Next(2);
        int platformStart = 2 + random.Next(CHUNK_TILES - 10);
        int platformLength = 3 + random.Next(4);
        for (int i = 0; i < platformLength; i++)
        {
            addTile(chunk, firstColumn + platformStart + i, platformRow);
        }
        for (int i = 0; index >= 2 && i < platformLength; i++)
        {
            CoinType coinType = (i == platformLength / 2 && random.Next(100) < 15) ? CoinType.Crown : CoinType.Default;
            place(chunk, coins, new Coin((firstColumn + platformStart + i) * TILE, (platformRow - 2) * TILE, coinType));
        }

        if (index == 1)
        {
            // The gate stones close the start until the countdown ends.
            for (int row = GATE_TOP_ROW; row < GROUND_ROW; row++)
            {
                _gates.Add(addTile(chunk, firstColumn + GATE_COLUMN, row));
            }
            return chunk;
        }

        float damage = enemyDamage(index);

        // A power-up on the platform now and then.
        if (random.Next(100) < 30)
        {
            place(chunk, items, new Item((firstColumn + platformStart) * TILE, (platformRow - 1) * TILE, random.Next(Powerup.MAX)));
        }

        // Spikes under the platform and on the ground, away from the savepoint.
        if (random.Next(100) < 30)
        {
            place(chunk, spikes, new Spike(Spike.TYPE_TOP, damage, firstColumn + platformStart + platformLength - 1, platformRow + 1));
        }
        int spikeCount = random.Next(3);
        for (int i = 0; i < spikeCount; i++)
        {
            int column = 5 + random.Next(CHUNK_TILES - 7);
            if (ground[column])
            {
                place(chunk, spikes, new Spike(Spike.TYPE_BOTTOM, damage, firstColumn + column, GROUND_ROW - 1));
            }
        }

        // A skeleton on the ground and coins along it.
        int skeletonColumn = 6 + random.Next(CHUNK_TILES - 8);
        if (ground[skeletonColumn] && random.Next(100) < 50)
        {
            Skeleton.SkeletonType skeletonType = (Skeleton.SkeletonType)random.Next(3);
            place(chunk, enemies, new Skeleton(skeletonType, damage, firstColumn + skeletonColumn, GROUND_ROW - 1));
        }
        int coinStart = 4 + random.Next(CHUNK_TILES - 10);
        for (int i = 0; i < 4; i++)
        {
            place(chunk, coins, new Coin((firstColumn + coinStart + i) * TILE, (GROUND_ROW - 2) * TILE, CoinType.Default));
        }

        // A flower to touch on the ground.
        int flowerColumn = 4 + random.Next(CHUNK_TILES - 6);
        if (ground[flowerColumn])
        {
            FlxSprite flower = new FlxSprite((firstColumn + flowerColumn) * TILE, (GROUND_ROW - 1) * TILE);
            flower.loadGraphic(EmbedProvider.Instance().objectsTilesPNG, false, false, TILE, TILE);
            place(chunk, flowers, flower);
        }

        // An elevator lifts over the first gap.
        if (gapColumn != -1)
        {
            place(chunk, elevators, new Elevator((firstColumn + gapColumn) * TILE, (GROUND_ROW - 6) * TILE, GROUND_ROW * TILE));
        }

        return chunk;
    }

    private FlxSprite addTile(Chunk chunk, int column, int row)
    {
        FlxSprite tile = new FlxSprite(column * TILE, row * TILE);
        tile.loadGraphic(EmbedProvider.Instance().GetMapSprite(), false, false, TILE, TILE);
        tile.immovable = true;
        place(chunk, maps, tile);
        return tile;
    }

    private static void place(Chunk chunk, FlxGroup group, FlxBasic basic)
    {
        group.add(basic);
        chunk.objects.Add(new KeyValuePair<FlxGroup, FlxBasic>(group, basic));
    }

    /// <summary>
    /// Enemies hurt more in higher leagues and further into the cave, up to StartDamageMax. Before
    /// sign-in (Welcome) no settings are loaded and no player can be hurt.
    /// </summary>
    private float enemyDamage(int index)
    {
        if (_mode == PSMode.Welcome)
        {
            return 0;
        }
        HealthSettings settings = HealthSettings.I;
        float damage = settings.StartDamage + settings.StartDamageIncreasePerCup * (User.I.caveCurrent - 1) +
                       settings.DamageIncreasePerMap * (index - 2);
        return damage < settings.StartDamageMax ? damage : settings.StartDamageMax;
    }
}
