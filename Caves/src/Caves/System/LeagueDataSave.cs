/*
 * Serializable list of the distinct day numbers on which trackStart ran; the constructor starts it
 * empty and Flush empties it again after a league-up report.
 */
using System;
using System.Collections.Generic;

namespace Caves.System
{
    [Serializable]
    public class LeagueDataSave
    {
        public List<int> Days;

        public LeagueDataSave()
        {
            Flush();
        }

        public void Flush()
        {
            Days = new List<int>();
        }

        public void CountDay()
        {
            int today = AnalitikaHelper.TodayDayNumber();
            if (!Days.Contains(today))
            {
                Days.Add(today);
            }
        }
    }
}
