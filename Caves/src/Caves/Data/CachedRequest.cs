/*
 * Fills a cached request from the server: it loads up to the set quantity of objects from a table
 * through an index, converts each one, then passes the array to the shared cache-and-notify step.
 */
using PlayerIOClient;
using System.Linq;
using Caves.src;

namespace Caves.Data
{
    public class CachedRequest<T> : CachedRequestBase<T> where T : class
    {
        public CachedRequest(
            string table, string index, int quantity, 
            ConvertToSerializable converter, 
            SuccessCallback onSuccess, 
            Callback<PlayerIOError> onError, int cacheTime = -1)
            : base(table, index, quantity, converter, onSuccess, onError, cacheTime)
        {
        }

        protected override void MakeServerRequest()
        {
            // With the nulls no range bounds are set, so only the quantity limits the result.
            Registry.I.client.BigDB.LoadRange(_table, _index, null, null, null, _quantity,
                InnerServerSuccessCallback, _errorCallback);
        }

        protected void InnerServerSuccessCallback(DatabaseObject[] objects)
        {
            var convertedObjects = objects.Select(dobject => _converter(dobject)).ToArray();

            Finishize(convertedObjects);
        }
    }
}
