/*
 * Accumulates a score from elapsed time and collected coins, with a coin combo that grows while
 * each coin arrives within the combo window of the previous one. The caller must set GameTimer
 * before each CountCoinScore, because both the combo check and the timer stamp read it. Totals are
 * derived on demand from the timer and the running coin score.
 */
using PlayerIOClient;

namespace ServersideGameCode
{
    public class ScoreCounter
    {
        private readonly float _scorePerSecond; // SPS
        private readonly float _scorePerCoin; // X
        private readonly float _scoreComboWindow;
        private double _coinComboTimer;
        private int _coinCurrentCombo;

        private float _bonus, _boostCoinBonus;

        public ScoreCounter(DatabaseObject obj, float bonus, float boostCoinBonus, float comboWindowMlpl = 1f)
        {
            // The combo count starts at 0, so the first coin always starts a fresh combo whatever
            // this timer holds.
            _coinComboTimer = -100;
            _bonus = bonus;
            _boostCoinBonus = boostCoinBonus;
            _scorePerSecond = obj.GetFloat("ScorePerSecond");
            _scorePerCoin = obj.GetFloat("ScorePerCoin");
            _scoreComboWindow = obj.GetFloat("ScoreComboWindow") * comboWindowMlpl;
        }

        public double GameTimer { private get; set; }
        public int CoinCurrentScore { get; private set; }

        public int CountCoinScore(int coins)
        {
            // The combo continues only if the previous coin came within the window of the current
            // timer; otherwise it restarts at 1.
            if (_coinCurrentCombo > 0 && GameTimer - _coinComboTimer < _scoreComboWindow)
            {
                _coinCurrentCombo++;
            }
            else
            {
                _coinCurrentCombo = 1;
            }
            // The multiplier grows with the combo: with ScorePerCoin 5, three single coins inside
            // the window earn 5, 10 and 15.
            int cost = (int)(_coinCurrentCombo * coins * _scorePerCoin);
            CoinCurrentScore += cost;
            _coinComboTimer = GameTimer;
            return cost;
        }

        public void Revive()
        {
            // Restarts the window from the revive time but keeps the combo count, so a coin soon
            // after reviving still extends the combo.
            _coinComboTimer = GameTimer;
        }

        public int TimeScore { get { return (int)(GameTimer * _scorePerSecond); } }

        public int BonusScore { get { return (int)((TimeScore + CoinCurrentScore + CoinBoostBonusScore) * _bonus); } }

        public int CoinBoostBonusScore { get { return (int) (CoinCurrentScore*_boostCoinBonus); } }
        /// <summary>
        /// Each term is truncated separately, and BonusScore applies _bonus to the sum of the other
        /// three. For example, time 100, coins 50, boost 0.2 giving 10, and bonus 0.1 giving 16 add
        /// up to 176.
        /// </summary>
        public int TotalScore { get { return TimeScore + CoinCurrentScore + CoinBoostBonusScore + BonusScore; } }
    }
}
