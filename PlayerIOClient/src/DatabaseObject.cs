/*
 * Wraps a PropertyBag so stored values can be read as typed .NET values. The getters come in two
 * styles: one passes true to Core.DeepGet and converts the result directly, the other passes false
 * and tests for null before converting. Objects made by the internal constructor carry the owning
 * BigDB, table, key and version. The two enumerators walk Core.Properties in different forms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient
{
    /// <summary>
    /// A document or nested object; getters accept a property expression that Core resolves,
    /// possibly through nested levels.
    /// </summary>
    [System.Reflection.DefaultMemberAttribute("Item")]
    public class DatabaseObject : IEnumerable<KeyValuePair<string, object>>
    {
        internal PropertyBag<string> Core;
        protected BigDB owner;

        /// <summary>
        /// Set only by the internal constructor; the public constructor leaves it false.
        /// </summary>
        readonly bool createIfMissingSave;

        public readonly string Table;
        public readonly string Key;
        /// <summary>
        /// Unlike Table and Key this is not readonly, so internal code can replace it after
        /// construction.
        /// </summary>
        internal string Version;

        public DatabaseObject()
        {
            // A detached object with no owner, table or key.
            Core = new HybridDictionary();
        }

        /// <summary>
        /// The bag is kept by reference, so changes made through Core show up for any other holder
        /// of the same bag.
        /// </summary>
        internal DatabaseObject(BigDB owner, string table, string key, string version, PropertyBag<string> core, bool createIfMissingSave)
        {
            this.owner = owner;
            Table = table;
            Key = key;
            Version = version;
            Core = core;
            this.createIfMissingSave = createIfMissingSave;
        }

        public override string ToString()
        {
            return Core.ToString();
        }

        /// <summary>
        /// Each value is unwrapped with GetAsObject lazily, one step at a time, as the caller
        /// iterates.
        /// </summary>
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            foreach (var kv in Core.Properties)
                yield return new KeyValuePair<string, object>(kv.Key, kv.Value.GetAsObject());
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator yields raw stored entries, not unwrapped values.
            return Core.Properties.GetEnumerator();
        }

        /// <summary>
        /// PerformDeepAction is run as a Get with a null value, so any non-null result counts as
        /// present.
        /// </summary>
        public bool Contains(string propertyExpression)
        {
            return Core.PerformDeepAction(propertyExpression, PropertyOperation.Get, null) != null;
        }

        public string GetString(string propertyExpression)
        {
            // Required getters pass true and throw on a missing path; GetBytes, GetObject,
            // GetArray and the defaulted overloads return null or the default instead.
            return Core.DeepGet(propertyExpression, true).GetString();
        }

        public string GetString(string propertyExpression, string defaultValue)
        {
            // The default is used only when the path is missing; a present property is still
            // converted by GetString.
            var prop = Core.DeepGet(propertyExpression, false);
            if (prop == null) return defaultValue;
            return prop.GetString();
        }

        public int GetInt(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetInt();
        }
        public int GetInt(string propertyExpression, int defaultValue)
        {
            var prop = Core.DeepGet(propertyExpression, false);
            if (prop == null) return defaultValue;
            return prop.GetInt();
        }

        public bool GetBool(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetBool();
        }

        public bool GetBool(string propertyExpression, bool defaultValue)
        {
            var prop = Core.DeepGet(propertyExpression, false);
            if (prop == null) return defaultValue;
            return prop.GetBool();
        }

        /// <summary>
        /// There is no defaulted overload here or for GetDateTime, so a missing path always throws.
        /// </summary>
        public float GetFloat(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetFloat();
        }

        public byte[] GetBytes(string propertyExpression)
        {
            // Like GetObject and GetArray, a missing path gives null, which callers must check.
            var prop = Core.DeepGet(propertyExpression, false);
            if (prop != null) return prop.GetBytes();
            return null;
        }

        public DateTime GetDateTime(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetDateTime();
        }

        public DatabaseObject GetObject(string propertyExpression)
        {
            var prop = Core.DeepGet(propertyExpression, false);
            if (prop != null) return prop.GetObject();
            return null;
        }

        public DatabaseArray GetArray(string propertyExpression)
        {
            var prop = Core.DeepGet(propertyExpression, false);
            if (prop != null) return prop.GetArray();
            return null;
        }
    }
}
