/*
 * Describes leagues as ordered lists of leaderboard tables and answers lookups over them:
 * flattening all table names, finding the league that holds a table, and stepping to the next cave
 * without passing the league count.
 */
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;

namespace ServersideGameCode.Settings
{
    public class LeagueInfo
    {
        public string[] Tables;

        public int TableCapacity;

        public LeagueInfo(DatabaseObject dbo)
        {
            TableCapacity = dbo.GetInt("TableCapacity");
            List<string> allTables = new List<string>();
            // A table may appear only once within a league, e.g. "A,B,A" throws ArgumentException;
            // the check covers this league's list, not other leagues.
            Tables = dbo.GetString("Tables").Split(',');
		    foreach (var table in Tables)
		    {
                if (allTables.Contains(table))
                {    throw new System.ArgumentException("One table used a more than once " + table);
                }
                allTables.Add(table);
		    }
        }
    }

    public class LeagueSettings
    {
        public readonly List<LeagueInfo> Leagues = new List<LeagueInfo>();

        public LeagueSettings(DatabaseArray dba)
        {
            for (int i = 0; i < dba.Count; i++)
            {
                DatabaseObject dbo = dba.GetObject(i);
                Leagues.Add(new LeagueInfo(dbo));
            }
        }

        public IEnumerable<string> GetAllTables()
        {
            return Leagues.SelectMany(l => l.Tables);
        }

        public int GetLeagueIndexForTable(string table)
        {
            // Returns -1 when no league lists the table; if several do, the first league wins.
            return Leagues.FindIndex(l => l.Tables.Contains(table));
        }

        public int NextCave(int currentCave)
        {
            // Capped at the league count: with 3 leagues, 1 gives 2 and 3 stays 3.
            return System.Math.Min(currentCave + 1, Leagues.Count);
        }
    }
}
