/*
 * Recomputes a score from parsed frame records using a ScoreCounter whose combo window is widened
 * by 10%, and reports the result scaled up by errorPercent.
 */
using PlayerIOClient;

namespace ServersideGameCode
{
    public class ScoreChecker
    {
        private ScoreCounter _counter;
        private int _startFrame;
        private float _errorPercent;

        public ScoreChecker(DatabaseObject obj, float bonus, float coinBonusBoost, float errorPercent)
        {
            _counter = new ScoreCounter(obj, bonus, coinBonusBoost, 1.1f);
            _startFrame = -1;
            _errorPercent = errorPercent;
        }

        public void Check(FrameRecordRegexes.MiniFrameRecord mfr)
        {
            // Frames before the first timestamped one are ignored; that frame only fixes the start
            // and contributes no coins.
            if (_startFrame == -1)
            {
                if (mfr.timestamp) _startFrame = mfr.frame;
            }
            else
            {
                // Each frame counts as 16 ms, measured from the frame after the start: start 100
                // and frame 163 give 62 * 16 / 1000 = 0.992 s.
                _counter.GameTimer = (mfr.frame - _startFrame - 1) * 16 / 1000.0;
                foreach (var flag in mfr.coinFlag) _counter.CountCoinScore(GameConstants.CoinFlagToCost(flag));
                if (mfr.deathFlag == 2) _counter.Revive();
            }
        }

        /// <summary>
        /// Truncated after scaling: a total of 1000 with errorPercent 0.05 gives 1050.
        /// </summary>
        public int CounterScore { get { return (int)(_counter.TotalScore * (1 + _errorPercent)); } }
    }
}
