/*
 * Parses mission definitions from one space-separated string, each mission a comma-separated
 * record, plus a reset cost.
 */
using System;
using System.Linq;
using PlayerIOClient;

namespace ServersideGameCode.Settings
{
    public class MissionInfo
    {
        public MissionInfo(string encodedInfo)
        {
            try
            {
                // "m1,Collect,10,50" gives Key "m1", Desc "Collect", Need 10 and Reward 50; fields
                // past the fourth are ignored, and because of the splitting a description cannot
                // hold a space or comma.
                var parts = encodedInfo.Split(',');
                Key = parts[0];
                Desc = parts[1];
                Need = int.Parse(parts[2]);
                Reward = int.Parse(parts[3]);
            }
            catch (Exception e)
            {
                // Any failure, including missing fields, is rethrown with the offending text so
                // the bad entry can be found.
                throw new Exception("Can't parse " + encodedInfo, e);
            }
        }

        public string Key { get; private set; }

        public string Desc { get; private set; }

        public int Need { get; private set; }

        public int Reward { get; private set; }
    }

    public class MissionSettings
    {
        public MissionSettings(DatabaseObject dbo)
        {
            string encoded = dbo.GetString("Missions");
            Missions = encoded.Split(' ').Select(s => new MissionInfo(s)).ToArray();

            ResetCost = dbo.GetInt("ResetCost");
        }

        public MissionInfo[] Missions { get; private set; }

        public int ResetCost { get; private set; }
    }
}
