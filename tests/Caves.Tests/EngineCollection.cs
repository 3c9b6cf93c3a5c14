using Xunit;

namespace Caves.Tests
{
    // Tests that drive the engine stand-in's statics (frame loop, PlayerPrefs, singletons) run one at a time.
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }
}
