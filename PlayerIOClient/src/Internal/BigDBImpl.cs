/*
 * Serves BigDB loads over the service API by building one ServiceChannel caller per request,
 * filling in the channel, owner, table and either object keys or typed index bounds, and starting
 * it with CallAsync. When the call returns, each caller's Convert hands the wire output to
 * ToDatabaseObject or toDatabaseObjects, which walk the properties through toObjectBag, toArrayBag
 * and toProperty, recursing into nested objects and arrays. Load and LoadKeys share loadObjects,
 * while LoadRange turns its index path and bounds into wire Values through toIndexValues and
 * toValue. The only per-instance state is the channel given to the constructor, which every caller
 * reads.
 */
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// BigDB over the service API: each load runs one of ServiceChannel's callers and turns the
    /// wire objects it returns into DatabaseObjects. Callbacks run where the channel delivers its
    /// results (the engine's main loop for the WebChannel).
    /// </summary>
    internal class BigDBImpl : BigDB
    {
        /// <summary>
        /// The table that holds each user's player object.
        /// </summary>
        const string PlayerObjectTable = "PlayerObjects";

        /// <summary>
        /// Set once by the constructor and passed to every caller this class starts.
        /// </summary>
        private ServiceChannel channel;

        public BigDBImpl(ServiceChannel channel)
        {
            this.channel = channel;
        }

        public override void LoadMyPlayerObject(Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
        {
            // The caller's Convert labels the result with PlayerObjectTable, because the wire
            // object does not name its table.
            new MyPlayerObjectCaller { Channel = channel, Owner = this }.CallAsync(successCallback, errorCallback);
        }

        /// <summary>
        /// An object that does not exist gives null.
        /// </summary>
        public override void Load(string table, string key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
        {
            // A null success callback stays null instead of being wrapped. Otherwise the array is
            // reduced to its first element: a missing key gives an empty array and so null.
            loadObjects(table, new List<string> { key }, successCallback == null ? null : new Callback<DatabaseObject[]>(objects => successCallback(objects.Length > 0 ? objects[0] : null)), errorCallback);
        }

        /// <summary>
        /// The objects the service returns, in its order; keys it does not find are left out.
        /// </summary>
        public override void LoadKeys(string table, string[] keys, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback)
        {
            // The keys are copied into a list unchanged, so a repeated key is sent as given.
            loadObjects(table, new List<string>(keys), successCallback, errorCallback);
        }

        /// <summary>
        /// indexPath holds the values of the index's leading properties; start and stop (either
        /// may be null for an open end) bound the next one. At most limit objects come back.
        /// </summary>
        public override void LoadRange(string table, string index, object[] indexPath, object start, object stop, int limit, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback)
        {
            // Both bounds share the index path. With indexPath {"a"}, start 5 and stop null, the
            // start value is ["a", 5] and the stop value is just ["a"].
            new IndexRangeCaller
            {
                Channel = channel,
                Owner = this,
                Table = table,
                Index = index,
                StartIndexValue = toIndexValues(indexPath, start),
                StopIndexValue = toIndexValues(indexPath, stop),
                Limit = limit,
            }.CallAsync(successCallback, errorCallback);
        }

        /// <summary>
        /// All keys go in one ObjectId for the one table. Table is also set on the caller so that
        /// Convert can label the objects it builds.
        /// </summary>
        private void loadObjects(string table, List<string> keys, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback)
        {
            new ObjectsCaller
            {
                Channel = channel,
                Owner = this,
                Table = table,
                ObjectIds = new List<ServiceChannel.ObjectId> { new ServiceChannel.ObjectId { Table = table, Keys = keys } },
            }.CallAsync(successCallback, errorCallback);
        }

        /// <summary>
        /// A null indexPath adds no leading values and a null last adds no bound, so both null give
        /// an empty list.
        /// </summary>
        private static List<ServiceChannel.Value> toIndexValues(object[] indexPath, object last)
        {
            var values = new List<ServiceChannel.Value>();
            if (indexPath != null)
            {
                foreach (var value in indexPath)
                    values.Add(toValue(value));
            }
            if (last != null)
                values.Add(toValue(last));
            return values;
        }

        /// <summary>
        /// Only these exact runtime types are accepted; anything else, for example a short, decimal
        /// or null, throws an ArgumentException naming the type.
        /// </summary>
        private static ServiceChannel.Value toValue(object value)
        {
            if (value is string) return new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.String, StringValue = (string)value };
            if (value is int) return new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.Int, IntValue = (int)value };
            if (value is uint) return new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.UInt, UIntValue = (uint)value };
            if (value is long) return new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.Long, LongValue = (long)value };
            if (value is bool) return new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.Bool, BoolValue = (bool)value };
            if (value is float) return new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.Float, FloatValue = (float)value };
            if (value is double) return new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.Double, DoubleValue = (double)value };
            if (value is byte[]) return new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.ByteArray, ByteArrayValue = (byte[])value };
            if (value is DateTime) return new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.DateTime, DateTimeValue = toUnixMilliseconds((DateTime)value) };
            throw new ArgumentException("Can't use a value of type " + (value == null ? "null" : value.GetType().FullName) + " in an index range");
        }

        /// <summary>
        /// Its Kind is Utc, so dates built from it by fromUnixMilliseconds are UTC as well.
        /// </summary>
        static readonly DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Dates travel as milliseconds since 1970-01-01 UTC.
        /// </summary>
        private static long toUnixMilliseconds(DateTime value)
        {
            // ToUniversalTime treats an Unspecified date as local time. The cast drops fractional
            // milliseconds, so 1970-01-01 00:00:01.5004 UTC gives 1500.
            return (long)(value.ToUniversalTime() - unixEpoch).TotalMilliseconds;
        }

        private static DateTime fromUnixMilliseconds(long value)
        {
            // For example, 1500 gives 1970-01-01 00:00:01.500 UTC.
            return unixEpoch.AddMilliseconds(value);
        }

        /// <summary>
        /// A wire object as a DatabaseObject. The wire object carries no table, so the caller names
        /// it; owner may be null. A null wire object gives null.
        /// </summary>
        internal static DatabaseObject ToDatabaseObject(BigDB owner, string table, ServiceChannel.DatabaseObject wire)
        {
            if (wire == null)
                return null;
            // Key and version come from the wire object; the properties are converted recursively.
            return new DatabaseObject(owner, table, wire.Key, wire.Version, toObjectBag(owner, table, wire.Properties), false);
        }

        /// <summary>
        /// A null list gives an empty array. A null entry in the list becomes a null element, and
        /// the order is kept.
        /// </summary>
        private static DatabaseObject[] toDatabaseObjects(BigDB owner, string table, List<ServiceChannel.DatabaseObject> wire)
        {
            var objects = new List<DatabaseObject>();
            if (wire != null)
            {
                foreach (var obj in wire)
                    objects.Add(ToDatabaseObject(owner, table, obj));
            }
            return objects.ToArray();
        }

        /// <summary>
        /// Property names index the bag, so if a name repeats, the later value overwrites the
        /// earlier one. A null list gives an empty bag.
        /// </summary>
        private static PropertyBag<string> toObjectBag(BigDB owner, string table, List<ServiceChannel.ObjectProperty> properties)
        {
            var bag = new HybridDictionary();
            if (properties != null)
            {
                foreach (var property in properties)
                    bag.Properties[property.Name] = toProperty(owner, table, property.Value);
            }
            return bag;
        }

        /// <summary>
        /// Elements are added in index order, so enumerating the array goes from first to last.
        /// </summary>
        private static PropertyBag<int> toArrayBag(BigDB owner, string table, List<ServiceChannel.ArrayProperty> properties)
        {
            var bag = new PropertyBag<int>();
            if (properties != null)
            {
                // Sorting a copy leaves the wire list as it is. Indices are used as keys, so a gap
                // in the indices stays a gap.
                var sorted = new List<ServiceChannel.ArrayProperty>(properties);
                sorted.Sort((a, b) => a.Index.CompareTo(b.Index));
                foreach (var property in sorted)
                    bag.Properties[property.Index] = toProperty(owner, table, property.Value);
            }
            return bag;
        }

        /// <summary>
        /// Defaults are not sent, so an absent value reads as the kind's zero: an empty string,
        /// 0, false, an empty byte array.
        /// </summary>
        private static DatabaseProperty toProperty(BigDB owner, string table, ServiceChannel.Value value)
        {
            // A missing value is read as a default-constructed Value, falling into whichever case
            // its default kind selects.
            if (value == null)
                value = new ServiceChannel.Value();

            switch (value.ValueType)
            {
                // A null string or byte array becomes an empty one, so getters never return null
                // for these kinds.
                case ServiceChannel.ValueKind.String: return new DatabaseProperty(BigDBValueType.String, value.StringValue ?? "");
                case ServiceChannel.ValueKind.Int: return new DatabaseProperty(BigDBValueType.Int, value.IntValue);
                case ServiceChannel.ValueKind.UInt: return new DatabaseProperty(BigDBValueType.UInt, value.UIntValue);
                case ServiceChannel.ValueKind.Long: return new DatabaseProperty(BigDBValueType.Long, value.LongValue);
                case ServiceChannel.ValueKind.Bool: return new DatabaseProperty(BigDBValueType.Bool, value.BoolValue);
                case ServiceChannel.ValueKind.Float: return new DatabaseProperty(BigDBValueType.Float, value.FloatValue);
                case ServiceChannel.ValueKind.Double: return new DatabaseProperty(BigDBValueType.Double, value.DoubleValue);
                case ServiceChannel.ValueKind.ByteArray: return new DatabaseProperty(BigDBValueType.ByteArray, value.ByteArrayValue ?? new byte[0]);
                case ServiceChannel.ValueKind.DateTime: return new DatabaseProperty(BigDBValueType.DateTime, fromUnixMilliseconds(value.DateTimeValue));
                // Nested arrays and objects use the same owner and table as their parent. Nested
                // objects get a null key and version, since they are not stored on their own.
                case ServiceChannel.ValueKind.Array: return new DatabaseProperty(BigDBValueType.Array, new DatabaseArray(toArrayBag(owner, table, value.ArrayProperties)));
                case ServiceChannel.ValueKind.Obj: return new DatabaseProperty(BigDBValueType.Obj, new DatabaseObject(owner, table, null, null, toObjectBag(owner, table, value.ObjectProperties), false));
            }
            // The message shows the kind as its number, because the value matches no named case
            // here.
            throw new ArgumentException("Unknown value kind " + (int)value.ValueType);
        }

        private class MyPlayerObjectCaller : ServiceChannel.LoadMyPlayerObjectCaller<DatabaseObject>
        {
            public BigDB Owner;

            /// <summary>
            /// output.PlayerObject may be null, in which case the success callback receives null.
            /// </summary>
            public override DatabaseObject Convert(ServiceChannel.LoadMyPlayerObjectOutput output)
            {
                return ToDatabaseObject(Owner, PlayerObjectTable, output.PlayerObject);
            }
        }

        private class ObjectsCaller : ServiceChannel.LoadObjectsCaller<DatabaseObject[]>
        {
            public BigDB Owner;
            /// <summary>
            /// Set by loadObjects, because LoadObjectsOutput carries no table name.
            /// </summary>
            public string Table;

            public override DatabaseObject[] Convert(ServiceChannel.LoadObjectsOutput output)
            {
                return toDatabaseObjects(Owner, Table, output.Objects);
            }
        }

        private class IndexRangeCaller : ServiceChannel.LoadIndexRangeCaller<DatabaseObject[]>
        {
            public BigDB Owner;

            public override DatabaseObject[] Convert(ServiceChannel.LoadIndexRangeOutput output)
            {
                // Table here is the base caller's property that LoadRange's initializer sets.
                // Objects come back in the service's order, at most Limit of them.
                return toDatabaseObjects(Owner, Table, output.Objects);
            }
        }
    }
}
