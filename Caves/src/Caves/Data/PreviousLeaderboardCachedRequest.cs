/*
 * Fetches one stored object from the BigDB table, keyed by an ID built from the tournament before
 * the current one and the user's previous table, and converts it with the supplied converter. The
 * base class decides when MakeServerRequest runs. The loaded object flows through
 * InnerServerSuccessCallback into Finishize, while load errors go straight to the error callback.
 */
using PlayerIOClient;
using Caves.src;
using System;
using System.Text;

namespace Caves.Data
{
    public class PreviousLeaderboardCachedRequest<T> : CachedRequestBase<T> where T : class
    {
        public PreviousLeaderboardCachedRequest(string table, 
                                        string index, 
                                        int quantity, 
                                        IDataConverter<T> converter, 
                                        SuccessCallback onSuccess,
                                        Callback<PlayerIOError> onError,
                                        int cacheTime = -1)
            : base(table, index, quantity, null, onSuccess, onError, cacheTime)
        {
            _dataConverter = converter;
        }

        private IDataConverter<T> _dataConverter;

        protected override void MakeServerRequest()
        {
            Registry.I.client.BigDB.Load(_table, ServersideGameCode.LeaderboardUtils.GetPreviousLeaderboardObjectId(ApplicationManager.AM.I.TournamentSettings.TournamentId - 1, User.I.TablePrevious), InnerServerSuccessCallback , _errorCallback);
        }

        protected void InnerServerSuccessCallback(DatabaseObject dbo)
        {
            // Wraps the lone object in a one-element array to match the converter's collection
            // input.
            Finishize(_dataConverter.Convert(new[] { dbo }));
        }
    }
}
