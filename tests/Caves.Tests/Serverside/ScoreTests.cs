using System.Globalization;
using System.Linq;
using ServersideGameCode;
using Caves.src;
using Xunit;

namespace Caves.Tests.Serverside
{
    [Collection("Engine")]
    public class ScoreTests
    {
        private const string Settings = "{\"ScorePerSecond\": 100.0, \"ScorePerCoin\": 10.0, \"ScoreComboWindow\": 1.0, \"MaxCombo\": 5}";

        // events: "time:coins" picks up coins, "time:r" revives; the run ends at 2 s.
        [Theory]
        [InlineData("0.1:1 0.2:1 0.3:1", 60, 408)]    // combo 1, 2, 3
        [InlineData("0.0:1 1.0:1", 20, 336)]          // a coin one window later starts a new combo
        [InlineData("0.5:10 1.4:r 2.0:10", 300, 840)] // a revive restarts the window, so the crowns combo
        public void ScoreCounter_TotalsTimeCoinsComboAndBonuses(string events, int coinScore, int total)
        {
            var counter = new ScoreCounter(TestDb.Object(Settings), 0.5f, 0.2f);
            foreach (var e in events.Split(' ').Select(e => e.Split(':')))
            {
                counter.GameTimer = double.Parse(e[0], CultureInfo.InvariantCulture);
                if (e[1] == "r") counter.Revive();
                else counter.CountCoinScore(int.Parse(e[1]));
            }
            counter.GameTimer = 2.0;

            Assert.Equal(coinScore, counter.CoinCurrentScore);
            Assert.Equal(200, counter.TimeScore);
            Assert.Equal((int)(coinScore * 0.2f), counter.CoinBoostBonusScore);
            Assert.Equal(total, counter.TotalScore);
        }

        [Fact]
        public void ScoreChecker_AcceptsTheReplayedScoreAndRefusesAnInflatedOne()
        {
            // The client's run: start at frame 10, two quick coins and a crown, a revive, 3 s in all.
            var client = new ScoreCounter(TestDb.Object(Settings), 0.5f, 0.2f);
            client.GameTimer = 0.80; client.CountCoinScore(1);
            client.GameTimer = 0.96; client.CountCoinScore(1);
            client.GameTimer = 1.60; client.CountCoinScore(10); client.Revive();
            client.GameTimer = 3.00;

            // The same run recorded by the game's FlxReplay, one line a frame, and sent deflated.
            var record = new FlxReplay();
            record.create(1);
            RequestRecord flags = Registry.I.requestRecord;
            for (int frame = 0; frame <= 198; frame++)
            {
                flags.Timestamp = frame == 10 || frame == 198;
                flags.Coin = frame == 60 || frame == 70 ? 1 : 0;
                flags.Crown = frame == 110 ? 1 : 0;
                flags.DeathRevive = frame == 110;
                record.recordFrame();
            }
            string received = ServersideGameCode.Util.GetStringFromByteArray(ServersideGameCode.Util.GetByteArrayFromString(record.save()));

            var checker = new ScoreChecker(TestDb.Object(Settings), 0.5f, 0.2f, 0.1f);
            var regexes = new FrameRecordRegexes();
            foreach (var frame in received.Split('\n', global::System.StringSplitOptions.RemoveEmptyEntries)) checker.Check(regexes.ExtractData(frame));

            // The back-end refuses a score above CounterScore: the run's own score passes, the same run
            // claiming a crown the replay does not hold is refused.
            Assert.InRange(client.TotalScore, 1, checker.CounterScore);
            client.GameTimer = 2.50; client.CountCoinScore(10);
            client.GameTimer = 3.00;
            Assert.True(client.TotalScore > checker.CounterScore);
        }
    }
}
