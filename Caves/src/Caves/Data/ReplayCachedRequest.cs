/*
 * Loads replays by key instead of by index range. It picks up to the set quantity of leaderboard
 * entries, spread evenly across the registry's list, and requests their keys.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using Caves.src;

namespace Caves.Data
{
    public class ReplayCachedRequest<T> : CachedRequest<T> where T: class
    {
        public ReplayCachedRequest(       
            string table, string index, int quantity,
            ConvertToSerializable converter,
            SuccessCallback onSuccess,
            Callback<PlayerIOError> onError, int cacheTime = -1)
            :base(table, index, quantity, converter, onSuccess, onError, cacheTime)
        {            
        }

        protected override void MakeServerRequest()
        {
            if (Registry.I.allLeaderbards.Count == 0)
            {
                // With no leaderboards the request finishes at once with an empty array, which is
                // cached like any other result.
                Finishize(new T[]{});
                return;
            }

            var keys = new List<string>();
            // Example: 10 leaderboards with quantity 3 give step 3 and entries 0, 3 and 6; 2
            // leaderboards with quantity 5 give step 1 and entries 0 and 1.
            var size = Math.Max(1, Registry.I.allLeaderbards.Count / _quantity);

            for (int i = 0; i < _quantity && i < Registry.I.allLeaderbards.Count; i++)
            {
                keys.Add("simple" + Registry.I.allLeaderbards[i * size].name);
            }

            Registry.I.client.BigDB.LoadKeys(_table, keys.ToArray(), InnerServerSuccessCallback, _errorCallback);
        }        
    }    
}
