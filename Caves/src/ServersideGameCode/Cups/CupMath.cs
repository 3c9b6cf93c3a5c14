using System;
using ServersideGameCode.Skin;
using PlayerIOClient;

namespace ServersideGameCode.Cups
{
    public class CupMath
    {
        private static CupMath _instance;

        /// <summary>
        /// Cumulative fractions of the field: configured percentages of 10, 20 and 30 give 0.1, 0.3
        /// and 0.6.
        /// </summary>
        private float _first;
        private float _second;
        private float _third;
        private LowPlayerDistribution[] _lowPlayerDistributions;
        private LeagueInfo[] _leagueInfo;

        public CupMath(DatabaseObject obj)
        {
            int totalPrizesFirst = obj.GetInt("TotalPrizesFirst");
            int totalPrizesSecond = obj.GetInt("TotalPrizesSecond");
            int totalPrizesThird = obj.GetInt("TotalPrizesThird");

            DatabaseObject cupsSettings = obj.GetObject("CupsSettings");

            _first = totalPrizesFirst / 100f;
            _second = (totalPrizesFirst + totalPrizesSecond)/100f;
            _third = (totalPrizesFirst + totalPrizesSecond + totalPrizesThird)/100f;

            DatabaseArray lowPlayersDistribution = cupsSettings.GetArray("LowPlayersDistribution");
            _lowPlayerDistributions = new LowPlayerDistribution[lowPlayersDistribution.Count];

            for (int i = 0; i < lowPlayersDistribution.Count; i++)
            {
                // Each entry is "gold,silver,bronze" as inclusive 1-based place cutoffs checked in
                // that order; entry i applies to a field of exactly i + 1 players.
                string[] values = lowPlayersDistribution.GetString(i).Split(',');
                _lowPlayerDistributions[i].Gold   = int.Parse(values[0]);
                _lowPlayerDistributions[i].Silver = int.Parse(values[1]);
                _lowPlayerDistributions[i].Bronze = int.Parse(values[2]);
            }

            DatabaseArray leaguePrizes = cupsSettings.GetArray("LeaguePrizes");
            _leagueInfo = new LeagueInfo[leaguePrizes.Count];

            for (int i = 0; i < leaguePrizes.Count; i++)
            {
                _leagueInfo[i].Prizes = new PrizeValue[4];
                // Each league string holds eight numbers, a diamonds and coins pair for each of
                // prize slots 0 to 3; fewer than eight entries makes the indexing throw.
                string[] prizes = leaguePrizes.GetString(i).Split(',');

                for (int j = 0; j < 4; j++)
                {
                    _leagueInfo[i].Prizes[j].Diamonds = int.Parse(prizes[j*2]);
                    _leagueInfo[i].Prizes[j].Coins    = int.Parse(prizes[j*2+1]);
                }
            }
        }

        public static CupMath I
        {
            get { return _instance; }
            set { _instance = value; }
        }

        /// <summary>
        /// place is 0-based; -1 or an empty field yields Rest.
        /// </summary>
        public Cup GetPlace(int place, int totalPlaces)
        {
            if (place == -1 || totalPlaces == 0) return Cup.Rest;
            place++;
            // A positive result means the field is no larger than the number of low-player
            // entries, so the fixed cutoffs for exactly totalPlaces players apply.
            if (NeedPlayersToPromote(totalPlaces) > 0)
            {
                LowPlayerDistribution distribution = _lowPlayerDistributions[totalPlaces - 1];
                if (place <= distribution.Gold) return Cup.Gold;
                if (place <= distribution.Silver) return Cup.Silver;
                if (place <= distribution.Bronze) return Cup.Bronze;
                return Cup.Rest;
            }
            // Otherwise the thresholds are truncated fractions of the field: with 20 players and
            // fractions 0.1, 0.3 and 0.6, places 1–2 get gold, 3–6 silver, 7–12 bronze, and 13
            // onward the rest.
            if (place <= (int)(totalPlaces * _first)) return Cup.Gold;
            if (place <= (int)(totalPlaces * _second)) return Cup.Silver;
            if (place <= (int)(totalPlaces * _third)) return Cup.Bronze;
            return Cup.Rest;
        }

        /// <summary>
        /// Index into a league's Prizes; a double gold pays as gold.
        /// </summary>
        public int CupToReward(Cup cup)
        {
            return cup == Cup.GoldDouble ? (int)Cup.Gold : (int)cup;
        }

        public LeagueInfo GetLeagueInfo(int league)
        {
            return _leagueInfo[league];
        }

        /// <summary>
        /// Valid league indices for GetLeagueInfo run from 0 to MaxLeague - 1.
        /// </summary>
        public int MaxLeague
        {
            get { return _leagueInfo.Length; }
        }

        /// <summary>
        /// With 5 low-player entries, 3 players give 5 - 2 = 3, while 6 or more players give 0; the
        /// result never goes negative.
        /// </summary>
        public int NeedPlayersToPromote(int totalPlaces)
        {
            return Math.Max(_lowPlayerDistributions.Length - (totalPlaces - 1), 0);
        }
    }
}
