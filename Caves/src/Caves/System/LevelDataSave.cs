/*
 * Serializable per-level totals of runs, coins and distinct active days, filled by AddRun and
 * cleared by Flush after each level-up report.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Caves.System
{
    [Serializable]
    public class LevelDataSave
    {
        public int Runs;
        public int Coins;

        public List<int> Days;

        public LevelDataSave()
        {
            Flush();
        }

        public void AddRun(int coins)
        {
            Runs++;
            Coins += coins;
            int today = AnalitikaHelper.TodayDayNumber();
            if (!Days.Contains(today))
            {
                Days.Add(today);
            }
        }

        public void Flush()
        {
            Runs = 0;
            Coins = 0;
            Days = new List<int>();
        }

        [Newtonsoft.Json.JsonIgnore]
        public int DailyRuns
        {
            get
            {
                // Runs divided over the span from first to last active day, in whole numbers: 12
                // runs with days 100 and 105 gives a span of 6 and a result of 2. With an empty
                // Days list, Last throws.
                int dayDiff = Days.Last() - Days.First() + 1;
                return Runs / dayDiff;
            }
        }
    }
}
