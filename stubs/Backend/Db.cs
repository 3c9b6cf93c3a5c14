// Stand-in for BigDB: tables of JSON objects in memory, seeded from data/*.json, with the indexes of data/Indexes.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using PlayerIOClient;
using PlayerIOClient.Internal;

namespace Backend
{
    /// <summary>
    /// Each data/&lt;Table&gt;.json holds one table, {"key": {object}, ...}. Indexes.json names the
    /// indexes, {"table or prefix*": {"index": {"Property": "Score", "Descending": true}}}; Users.json
    /// (accounts) and PlayerObject.json (the template of a new player object) are no tables.
    /// Callers that read and then change objects hold the lock of the Db.
    /// </summary>
    internal sealed class Db
    {
        public const string PlayerObjects = "PlayerObjects";

        class IndexDef
        {
            public string Property;
            public bool Descending;
        }

        readonly Dictionary<string, Dictionary<string, JObject>> tables = new Dictionary<string, Dictionary<string, JObject>>();
        readonly Dictionary<string, Dictionary<string, IndexDef>> indexes = new Dictionary<string, Dictionary<string, IndexDef>>();

        public JObject Users = new JObject();
        public JObject PlayerTemplate = new JObject();

        public static Db Load(string folder)
        {
            var db = new Db();
            foreach (var file in Directory.GetFiles(folder, "*.json").OrderBy(f => f, StringComparer.Ordinal))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                JObject content = DbJson.Parse(File.ReadAllText(file));
                if (name == "Users")
                    db.Users = content;
                else if (name == "PlayerObject")
                    db.PlayerTemplate = content;
                else if (name == "Indexes")
                {
                    foreach (var table in content.Properties())
                        db.indexes[table.Name] = ((JObject)table.Value).Properties()
                            .ToDictionary(p => p.Name, p => p.Value.ToObject<IndexDef>());
                }
                else
                {
                    foreach (var row in content.Properties())
                        db.Put(name, row.Name, (JObject)row.Value);
                }
            }
            return db;
        }

        public JObject Get(string table, string key)
        {
            lock (this)
            {
                Dictionary<string, JObject> rows;
                JObject obj;
                return tables.TryGetValue(table, out rows) && rows.TryGetValue(key, out obj) ? obj : null;
            }
        }

        public void Put(string table, string key, JObject obj)
        {
            lock (this)
            {
                Dictionary<string, JObject> rows;
                if (!tables.TryGetValue(table, out rows))
                    tables[table] = rows = new Dictionary<string, JObject>();
                rows[key] = obj;
            }
        }

        public IEnumerable<string> Keys(string table)
        {
            lock (this)
            {
                Dictionary<string, JObject> rows;
                return tables.TryGetValue(table, out rows) ? rows.Keys.ToList() : new List<string>();
            }
        }

        public void Clear(string table)
        {
            lock (this)
            {
                tables.Remove(table);
            }
        }

        /// <summary>
        /// Every object found, in the order asked; keys that are not there are left out.
        /// </summary>
        public List<ServiceChannel.DatabaseObject> LoadObjects(IEnumerable<ServiceChannel.ObjectId> ids)
        {
            lock (this)
            {
                var found = new List<ServiceChannel.DatabaseObject>();
                foreach (var id in ids)
                    foreach (var key in id.Keys ?? new List<string>())
                    {
                        JObject obj = Get(id.Table, key);
                        if (obj != null)
                            found.Add(DbJson.ToWire(key, obj));
                    }
                return found;
            }
        }

        /// <summary>
        /// The objects of a table in the order of an index, from start to stop (both inclusive and
        /// in index order, so start is the larger value of a descending index), at most limit of
        /// them when limit is above 0. Objects without the index's property are not in the index.
        /// </summary>
        public List<ServiceChannel.DatabaseObject> LoadRange(string table, string index, List<ServiceChannel.Value> start,
                                                           List<ServiceChannel.Value> stop, int limit)
        {
            IndexDef def = FindIndex(table, index);
            if (def == null)
                throw new ApiException(ErrorCode.GeneralError, "The table " + table + " has no index " + index);
            int direction = def.Descending ? -1 : 1;
            IComparable from = start != null && start.Count > 0 ? DbJson.Comparable(start[0]) : null;
            IComparable to = stop != null && stop.Count > 0 ? DbJson.Comparable(stop[0]) : null;
            lock (this)
            {
                Dictionary<string, JObject> rows;
                if (!tables.TryGetValue(table, out rows))
                    return new List<ServiceChannel.DatabaseObject>();
                var inRange = rows
                    .Select(kv => new { kv.Key, kv.Value, Sort = DbJson.Comparable(kv.Value[def.Property]) })
                    .Where(r => r.Sort != null)
                    .Where(r => from == null || direction * r.Sort.CompareTo(from) >= 0)
                    .Where(r => to == null || direction * r.Sort.CompareTo(to) <= 0)
                    .OrderBy(r => r.Sort, Comparer<IComparable>.Create((a, b) => direction * a.CompareTo(b)))
                    .ThenBy(r => r.Key, StringComparer.Ordinal);
                return (limit > 0 ? inRange.Take(limit) : inRange).Select(r => DbJson.ToWire(r.Key, r.Value)).ToList();
            }
        }

        IndexDef FindIndex(string table, string index)
        {
            foreach (var kv in indexes)
            {
                bool matches = kv.Key.EndsWith("*") ? table.StartsWith(kv.Key.TrimEnd('*'), StringComparison.Ordinal) : kv.Key == table;
                IndexDef def;
                if (matches && kv.Value.TryGetValue(index, out def))
                    return def;
            }
            return null;
        }
    }

    /// <summary>
    /// An API call the stand-in refuses: the error output the client turns into a PlayerIOError.
    /// </summary>
    internal class ApiException : Exception
    {
        public readonly ErrorCode Code;

        public ApiException(ErrorCode code, string message) : base(message)
        {
            Code = code;
        }
    }
}
