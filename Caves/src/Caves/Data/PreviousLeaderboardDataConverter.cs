/*
 * Reads a previous leaderboard stored as one record whose "List" array holds the player entries,
 * converting each with LeaderboardDataConverter. An empty input or a null first record gives an
 * empty array.
 */
using System;
using PlayerIOClient;
using System.Collections.Generic;
using System.Linq;

namespace Caves.Data
{
    public class PreviousLeaderboardDataConverter : IDataConverter<PlayerLeaderboardData>
    {
        public PlayerLeaderboardData[] Convert(DatabaseObject[] objects)
        {
            if (objects.Length == 0 || objects[0] == null)
                return new PlayerLeaderboardData[0];

            LeaderboardDataConverter converter = new LeaderboardDataConverter();
            // Only the first record is read. Each list item is cast to DatabaseObject directly,
            // without the null filtering DataConverterBase applies.
            return objects[0].GetArray("List").Select(dbo => converter.ConvertOneObject((DatabaseObject)dbo)).ToArray();
        }
    }
}
