/*
 * Loads a batch of replay records by key from the "Replays" BigDB table through the PlayerIO
 * client and converts each one into ReplayData. The resulting list goes to the callback given at
 * construction. Build it with a non-empty guid list and call MakeRequest once. Load errors go to
 * the shared StandardMessagesHandler.HandleError instead of the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caves.Data;
using PlayerIOClient;
using ServersideGameCode.Boosts;
using Caves.src;

namespace Caves.ApplicationManager.Replays
{
    internal class ReplayRequest
    {
        private readonly List<string> _guids;
        private Action<List<ReplayData>> _onFinishedCallback;


        public ReplayRequest(List<string> guids, Action<List<ReplayData>> onFinishedCallback)
        {
            // An empty key list is rejected here, so MakeRequest always has at least one key to
            // send.
            if (guids.Count == 0)
                throw new InvalidOperationException("Creating request without data. You must present some guids!");

            _guids = guids;
            _onFinishedCallback = onFinishedCallback;
        }

        public void MakeRequest()
        {
            Registry.I.client.BigDB.LoadKeys("Replays", _guids.ToArray(), HandleReplays,
                                             Caves.System.StandardMessagesHandler.HandleError);
        }

        private void HandleReplays(DatabaseObject[] list)
        {
            // Entries are converted in the order the returned array holds them.
            _onFinishedCallback(list.Select(dbo => ConvertObject(dbo)).ToList());
			// Drops the callback and everything it captures after its one use.
			_onFinishedCallback = null;
        }

        private ReplayData ConvertObject(DatabaseObject dobject)
        {
            string guid = dobject.Key;
            ReplayData data = new ReplayData();
            data.Guid = guid;
            data.X = dobject.GetInt("ReplayStartX");
            data.Y = dobject.GetInt("ReplayStartY");
            data.Replay = dobject.GetBytes("ReplayData");
            // The stored boost bytes are decoded into a bool array by BoolArraySerializer.
            data.Boosts = BoolArraySerializer.Deserialize(dobject.GetBytes("Boosts"));
            data.DoubleJumps = dobject.GetInt("DoubleJumps");
            return data;
        }
    }
}
