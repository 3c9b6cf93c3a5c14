/*
 * Declares the database API the client talks to: loading the current player's object, one object
 * by key, several by key, or a range read through a named index. Subclasses supply the work, and
 * results and errors arrive through callbacks.
 */
namespace PlayerIOClient
{
    public abstract class BigDB
    {
        /// <summary>
        /// This shorter overload passes null as the error callback. What happens on failure then
        /// depends on the subclass's eight-argument LoadRange.
        /// </summary>
        public void LoadRange(string table, string index, object[] indexPath, object start, object stop, int limit, Callback<DatabaseObject[]> successCallback)
        {
            LoadRange(table, index, indexPath, start, stop, limit, successCallback, null);
        }

        public abstract void LoadMyPlayerObject(Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback);
        public abstract void Load(string table, string key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback);
        public abstract void LoadKeys(string table, string[] keys, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback);
        public abstract void LoadRange(string table, string index, object[] indexPath, object start, object stop, int limit, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback);
    }
}
