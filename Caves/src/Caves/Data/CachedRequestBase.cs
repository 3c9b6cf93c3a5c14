/*
 * Serves an array of converted database records, either from the local PlayerPrefs cache or from
 * the server. StartRequest checks whether the cached data is still valid and, if it is, hands it
 * straight to the success callback. Otherwise the subclass's MakeServerRequest loads the data and
 * must call Finishize, which stores the array, the tournament end date and the cache time, marks
 * the request loaded and reports success. Server errors go directly to the error callback, and the
 * cache is left untouched.
 */
using System;
using PlayerIOClient;
using UnityEngine;
using Caves.System.Time;

namespace Caves.Data
{
    public abstract class CachedRequestBase<T> where T : class
    {
        public delegate T ConvertToSerializable(DatabaseObject obj);
        public delegate void SuccessCallback(T[] objs);

        protected SuccessCallback _successCallback;
        protected Callback<PlayerIOError> _errorCallback;
        protected ConvertToSerializable _converter;

        protected string _table;
        protected string _index;
        protected int _quantity;

        public bool IsLoaded { get; protected set; }

        /// <summary>
        /// Seconds a cached result stays valid; -1 means no time limit, so only the tournament end
        /// date is checked.
        /// </summary>
        protected int CacheTime;

        /// <summary>
        /// All three keys are built from table plus index, so requests with the same table and
        /// index share one cache entry.
        /// </summary>
        protected string DataKey { get { return _table + _index; } }        
        protected string TournamentDateKey { get { return _table + _index + "TournamentDate"; } }
        protected string CacheDateKey { get { return _table + _index + "CacheDate"; } }
        private bool CanUseCache
        {
            get
            {
                var serverTournamentDate = PlayerPrefsSerializer.I.Load<DateTime>(TournamentDateKey);
                if (CacheTime != -1)
                {
                    var cacheDate = PlayerPrefsSerializer.I.Load<DateTime>(CacheDateKey);
                    // Example: with CacheTime 300, data cached 200 seconds ago is used and data
                    // cached 301 seconds ago is not, and in both cases the stored end date must
                    // still equal the server's. A missing cache date loads as the default and
                    // fails the check.
                    if (cacheDate != default(DateTime) && cacheDate.AddSeconds(CacheTime) > DateTime.UtcNow &&
                        serverTournamentDate == Caves.System.Time.ServerTime.I.EndDate)
                    {
                        return true;
                    }
                }
                else if (serverTournamentDate == ServerTime.I.EndDate)
                {
                    return true;                    
                }

                return false;
            }
        }
        
        protected CachedRequestBase(
            string table, string index, int quantity, 
            ConvertToSerializable converter,
            SuccessCallback onSuccess,
            Callback<PlayerIOError> onError, int cacheTime)
        {
            IsLoaded = false;

            _table = table;
            _index = index;
            _quantity = quantity;

            _converter = converter;

            _successCallback = onSuccess;
            _errorCallback = onError;

            CacheTime = cacheTime;
        }
        
        public void StartRequest()
        {
            if (CanUseCache)
            {
                // A missing or unreadable entry loads as null, and that null is passed on as it
                // is.
                T[] objs = PlayerPrefsSerializer.I.Load<T[]>(DataKey);
                
                IsLoaded = true;

                Debug.Log("Data loaded from cache");
                _successCallback(objs);                            
            }
            else
            {                
                MakeServerRequest();
            }
        }

        protected abstract void MakeServerRequest();

        //Called on success
        protected void Finishize(T[] convertedObjects)
        {
            PlayerPrefsSerializer.I.Save(DataKey, convertedObjects);
            PlayerPrefsSerializer.I.Save(TournamentDateKey, ServerTime.I.EndDate);
            PlayerPrefsSerializer.I.Save(CacheDateKey, DateTime.UtcNow);

            IsLoaded = true;
            
            _successCallback(convertedObjects);
        }
    }
}
