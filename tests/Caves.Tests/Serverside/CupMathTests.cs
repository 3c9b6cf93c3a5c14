/*
 * Checks CupMath against settings built inline: which cup a place at a table of a given size
 * earns, how many more players a small table needs, and which league prize pair a cup draws. Each
 * test builds a fresh CupMath, so no state passes between cases.
 */
using ServersideGameCode.Cups;
using Xunit;

namespace Caves.Tests.Serverside
{
    public class CupMathTests
    {
        private static CupMath Cups()
        {
            return new CupMath(TestDb.Object(@"{
                ""TotalPrizesFirst"": 10, ""TotalPrizesSecond"": 20, ""TotalPrizesThird"": 30,
                ""CupsSettings"": {
                    ""LowPlayersDistribution"": [""1,1,1"", ""1,2,2"", ""1,2,3"", ""1,2,3"", ""1,2,3""],
                    ""LeaguePrizes"": [""100,1000,50,500,20,200,0,100"", ""200,2000,100,1000,40,400,0,200""]
                }}"));
        }

        /// <summary>
        /// Places count from 0, and -1 is expected to give Rest. At 20 players the cases put place
        /// 1 in Gold, 2 in Silver, 6 in Bronze and 12 in Rest.
        /// </summary>
        [Theory]
        [InlineData(-1, 10, Cup.Rest)]
        [InlineData(0, 1, Cup.Gold)]     // up to 5 players: the low-player distribution of that count
        [InlineData(1, 2, Cup.Silver)]
        [InlineData(2, 3, Cup.Bronze)]
        [InlineData(3, 4, Cup.Rest)]
        [InlineData(1, 20, Cup.Gold)]    // 6 and more: 10 %, 30 %, 60 % of the table
        [InlineData(2, 20, Cup.Silver)]
        [InlineData(6, 20, Cup.Bronze)]
        [InlineData(12, 20, Cup.Rest)]
        public void GetPlace_SmallAndLargeTables(int place, int total, Cup expected)
        {
            Assert.Equal(expected, Cups().GetPlace(place, total));
        }

        /// <summary>
        /// Each expected count is what is missing to reach six players: 3 players need 3, 5 need 1,
        /// and 6 need none.
        /// </summary>
        [Theory]
        [InlineData(3, 3)]
        [InlineData(5, 1)]
        [InlineData(6, 0)]
        public void NeedPlayersToPromote_CountsDownToTheFirstPercentageTable(int total, int expected)
        {
            Assert.Equal(expected, Cups().NeedPlayersToPromote(total));
        }

        /// <summary>
        /// League 1's prize string reads as the pairs (200,2000), (100,1000), (40,400) and (0,200).
        /// GoldDouble and Gold are expected to take the first pair, and Silver, Bronze and Rest the
        /// next three.
        /// </summary>
        [Theory]
        [InlineData(Cup.GoldDouble, 200, 2000)]
        [InlineData(Cup.Gold, 200, 2000)]
        [InlineData(Cup.Silver, 100, 1000)]
        [InlineData(Cup.Bronze, 40, 400)]
        [InlineData(Cup.Rest, 0, 200)]
        public void CupToReward_IndexesTheLeaguePrizes(Cup cup, int diamonds, int coins)
        {
            var cups = Cups();
            PrizeValue prize = cups.GetLeagueInfo(1).Prizes[cups.CupToReward(cup)];

            Assert.Equal(diamonds, prize.Diamonds);
            Assert.Equal(coins, prize.Coins);
        }
    }
}
