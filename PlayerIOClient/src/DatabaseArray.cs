/*
 * Wraps a PropertyBag keyed by integers as a read-only, possibly sparse array of database values.
 * Count is one past the highest index present, and lookups go straight to the bag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient
{
    [System.Reflection.DefaultMemberAttribute("Item")]
    public class DatabaseArray : IEnumerable<object>
    {
        internal PropertyBag<int> Core;

        int count;

        internal DatabaseArray(PropertyBag<int> core)
        {
            Core = core;
            // Count does not count entries. Keys {0, 4} give Count 5, and an empty bag gives 0.
            foreach (var e in core.Properties) count = Math.Max(count, e.Key + 1);
        }

        public int Count
        {
            get { return count; }
        }

        public override string ToString()
        {
            return Core.ToString();
        }

        /// <summary>
        /// The non-generic enumerator yields the stored DatabaseProperty values. The generic one
        /// yields each value's GetAsObject result, both in the bag's own order.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return Core.Properties.Values.GetEnumerator();
        }

        IEnumerator<object> IEnumerable<object>.GetEnumerator()
        {
            foreach (var kv in Core.Properties)
                yield return kv.Value.GetAsObject();
        }

        /// <summary>
        /// A missing index either throws or returns null, depending on throwOnMissing.
        /// </summary>
        private DatabaseProperty get(int index, bool throwOnMissing)
        {
            DatabaseProperty value;
            if (Core.Properties.TryGetValue(index, out value))
                return value;
            if (throwOnMissing) throw new Exception("Array does not have entry at: " + index);
            return null;
        }

        /// <summary>
        /// GetString throws when the index is absent, while GetObject returns null for it.
        /// </summary>
        public string GetString(int index)
        {
            return get(index, true).GetString();
        }

        public DatabaseObject GetObject(int index)
        {
            var prop = get(index, false);
            return prop != null ? prop.GetObject() : null;
        }
    }
}
