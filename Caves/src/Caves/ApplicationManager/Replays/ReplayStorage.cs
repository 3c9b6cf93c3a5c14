/*
 * Holds the cached replays and the tournament id they belong to, serialized by Newtonsoft.Json;
 * JsonProperty lets deserialization fill the private setters. The parameterless constructor sets
 * the id to -1.
 */
using System.Collections.Generic;
using Caves.Data;
using Newtonsoft.Json;

namespace Caves.ApplicationManager.Replays
{
    public class ReplayStorage
    {
        public ReplayStorage()
        {
            TournamentId = -1;
            Replays = new List<ReplayData>();
        }

        public ReplayStorage(int tournamentId)
        {
            TournamentId = tournamentId;
            Replays = new List<ReplayData>();
        }

        [JsonProperty]
        public int TournamentId { get; private set; }

        [JsonProperty]
        public List<ReplayData> Replays { get; private set; }
    }
}
