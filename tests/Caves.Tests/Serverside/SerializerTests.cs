/*
 * Round-trips outfit and boost states through their byte serializers and checks how boost
 * activations are reported. The outfit test changes one outfit and one ability away from the
 * defaults, so the copy has non-default values to carry.
 */
using ServersideGameCode.Boosts;
using ServersideGameCode.Outfits;
using Xunit;

namespace Caves.Tests.Serverside
{
    public class SerializerTests
    {
        [Fact]
        public void OutfitStates_RoundTrip()
        {
            OutfitState[] states = OutfitsDefaultState.GetDefaultState();
            states[1].Unlocked = true;
            states[1].Abilities[3] = new AbilityState { Unlocked = true, Level = 15 };

            byte[] bytes = OutfitStateSerializer.Serialize(states);
            OutfitState[] back = OutfitStateSerializer.Deserialize(bytes);

            // The serialized form is expected to take 9 bytes for each of the 5 outfits. Each
            // outfit is compared on its 4 abilities.
            Assert.Equal(5 * 9, bytes.Length);
            Assert.Equal(5, back.Length);
            for (int o = 0; o < 5; o++)
            {
                Assert.Equal(states[o].Unlocked, back[o].Unlocked);
                for (int a = 0; a < 4; a++)
                {
                    Assert.Equal(states[o].Abilities[a].Unlocked, back[o].Abilities[a].Unlocked);
                    Assert.Equal(states[o].Abilities[a].Level, back[o].Abilities[a].Level);
                }
            }
        }

        [Fact]
        public void BoostStates_RoundTripAndActivationsAreReportedOnce()
        {
            BoostState[] states = BoostsDefaultState.GetDefault();
            // The assertions below require CoinScore to be index 2. They also require the defaults
            // to leave boosts 0 and 1 inactive and free to take.
            states[(int)BoostAbility.CoinScore] = new BoostState { Activated = true, FreeAvailable = false };

            BoostState[] back = BoostStateSerializer.Deserialize(BoostStateSerializer.Serialize(states));
            Assert.Equal(new[] { false, false, true, true, true, false },
                new[] { back[0].Activated, back[1].Activated, back[2].Activated, back[0].FreeAvailable, back[1].FreeAvailable, back[2].FreeAvailable });

            // Extraction clears the flags it reports, so a second call returns all false.
            bool[] activated = back.ExtractActivatedAndFlush();
            Assert.Equal(new[] { false, false, true }, activated);
            Assert.Equal(new[] { false, false, false }, back.ExtractActivatedAndFlush());

            // Each flag takes one byte, so three flags give 3 bytes.
            byte[] bytes = BoolArraySerializer.Serialize(activated);
            Assert.Equal(3, bytes.Length);
            Assert.Equal(activated, BoolArraySerializer.Deserialize(bytes));
        }
    }
}
