/*
 * Checks three server-side rules with inline settings: choosing a supply box by weight, drawing a
 * box's prize while leaving out an unusable boost, and the energy status by level, energy and pro
 * flag. A Random subclass that returns one chosen roll pins every random choice.
 */
using System;
using ServersideGameCode.Boosts;
using ServersideGameCode.Energy;
using ServersideGameCode.SupplyBox;
using Xunit;

namespace Caves.Tests.Serverside
{
    public class RulesTests
    {
        // A Random whose rolls the test chooses.
        private class FixedRandom : Random
        {
            /// <summary>
            /// Both overrides derive from this one roll. NextDouble returns it as is, and Next(n)
            /// returns it times n rounded down, so 0.99 with n = 2 gives 1.
            /// </summary>
            private readonly double _roll;
            public FixedRandom(double roll) { _roll = roll; }
            public override double NextDouble() { return _roll; }
            public override int Next(int maxValue) { return (int)(_roll * maxValue); }
        }

        private static SupplyBoxSettings Boxes()
        {
            return new SupplyBoxSettings(TestDb.Object(@"{""UserLevel"": 3, ""BoxesInRow"": 4, ""RestoreTime"": 600, ""Boxes"": [
                {""Weight"": 1.0, ""Prizes"": ""Coins1:50""},
                {""Weight"": 3.0, ""Prizes"": ""Gems:5,Boost:1""},
                {""Weight"": 6.0, ""Prizes"": ""Coins2:100,Coins3:300""}]}"));
        }

        /// <summary>
        /// Weights 1, 3 and 6 give running bounds of 1, 4 and 10 out of a total of 10. A roll of
        /// 3.9 lies below 4, so it picks box 1; 4.1 lies past 4, so it picks box 2.
        /// </summary>
        [Theory]
        [InlineData(0.05, 0)]   // rolls 0.5 of the total weight 10
        [InlineData(0.39, 1)]   // 3.9
        [InlineData(0.41, 2)]   // 4.1
        public void GetRandomBoxIndex_PicksByWeight(double roll, int expected)
        {
            Assert.Equal(expected, Boxes().GetRandomBoxIndex(new FixedRandom(roll)));
        }

        [Theory]
        [InlineData(false, false, "Boost")]
        [InlineData(true, false, "Gems")]
        [InlineData(false, true, "Gems")]
        public void GetRandomPrize_LeavesOutABoostThatIsActiveOrFree(bool activated, bool free, string expected)
        {
            BoostState[] boosts = { new BoostState(), new BoostState { Activated = activated, FreeAvailable = free }, new BoostState() };

            // The last roll: Boost is the box's last prize while it is in the draw.
            Assert.Equal(expected, Boxes().Boxes[1].GetRandomPrize(boosts, new FixedRandom(0.99)));
            // GetPrize gives the amount of a prize that the box holds, here 1 boost, and -1 for a
            // prize the box lacks.
            Assert.Equal(1, Boxes().Boxes[1].GetPrize(Prize.Boost));
            Assert.Equal(-1, Boxes().Boxes[1].GetPrize(Prize.Coins1));
        }

        /// <summary>
        /// Energy applies from UserLevel 3 on. At that level, for a non-pro player, the energy
        /// count alone decides between Exist and Zero.
        /// </summary>
        [Theory]
        [InlineData(2, 0, false, EnergyStatus.Unlimited)]  // below the energy level
        [InlineData(5, 0, true, EnergyStatus.Unlimited)]   // pro
        [InlineData(3, 1, false, EnergyStatus.Exist)]
        [InlineData(3, 0, false, EnergyStatus.Zero)]
        public void GetEnergyStatus(int level, int energy, bool isPro, EnergyStatus expected)
        {
            var settings = new EnergySettings(TestDb.Object(@"{""Total"": 5, ""RestoreTime"": 300, ""RestorePrice"": 2, ""UserLevel"": 3}"));
            Assert.Equal(expected, settings.GetEnergyStatus(level, energy, isPro));
        }
    }
}
