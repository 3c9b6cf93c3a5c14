using System;
using PlayerIOClient;
using System.Linq;
using Caves.Boosts;
using Caves.Data;
using Caves.ApplicationManager;
using Caves.ApplicationManager.LeagueManagement;
using Caves.ApplicationManager.Storage;
using Caves.ApplicationManager.Storage.StorageInfo;
using Caves.src.Storage;
using Caves.src.Utility;

namespace Caves.Data
{
    /// <summary>
    /// Converts a BigDB result into an array, dropping null entries, so the result can be shorter
    /// than the input.
    /// </summary>
    public abstract class DataConverterBase<T> : IDataConverter<T>
    {
        public T[] Convert(DatabaseObject[] objects)
        {
            return objects
                .Where(dobject => dobject != null) // Skip null values
                .Select(dobject => ConvertOneObject(dobject))
                .ToArray();
        }
        /// <summary>
        /// Implementations turn a single non-null DatabaseObject into an entry.
        /// </summary>
        public abstract T ConvertOneObject(DatabaseObject dobject);
    }
}
