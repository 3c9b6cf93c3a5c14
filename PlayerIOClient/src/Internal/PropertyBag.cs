using System;
using System.Collections.Generic;
using System.Text;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// The properties of a DatabaseObject (keyed by name) or a DatabaseArray (keyed by index).
    /// A property expression is a path of keys joined by dots, such as "Boxes.0.Weight", that
    /// walks through nested objects and arrays.
    /// </summary>
    internal class PropertyBag<T>
    {
        public readonly IDictionary<T, DatabaseProperty> Properties;

        public PropertyBag()
            : this(new Dictionary<T, DatabaseProperty>())
        {
        }

        protected PropertyBag(IDictionary<T, DatabaseProperty> properties)
        {
            Properties = properties;
        }

        /// <summary>
        /// The property at the end of the path, or null when any step is missing (or throws then,
        /// when throwIfMissing is set).
        /// </summary>
        public DatabaseProperty DeepGet(string propertyExpression, bool throwIfMissing)
        {
            var property = (DatabaseProperty)PerformDeepAction(propertyExpression, PropertyOperation.Get, null);
            if (property == null && throwIfMissing)
                throw new Exception("Property does not exist: " + propertyExpression);
            return property;
        }

        /// <summary>
        /// Objects read from BigDB are read-only here, so Get is the one operation.
        /// </summary>
        public object PerformDeepAction(string propertyExpression, PropertyOperation operation, object value)
        {
            if (operation != PropertyOperation.Get)
                throw new NotSupportedException("Database objects are read-only: " + operation + " " + propertyExpression);
            return get(propertyExpression.Split('.'), 0);
        }

        internal DatabaseProperty get(string[] path, int step)
        {
            T key;
            DatabaseProperty property;
            if (!parseKey(path[step], out key) || !Properties.TryGetValue(key, out property))
                return null;
            if (step == path.Length - 1)
                return property;

            // Only objects and arrays have properties of their own to walk into.
            var obj = property.Value as DatabaseObject;
            if (obj != null)
                return obj.Core.get(path, step + 1);
            var array = property.Value as DatabaseArray;
            if (array != null)
                return array.Core.get(path, step + 1);
            return null;
        }

        static bool parseKey(string text, out T key)
        {
            if (typeof(T) == typeof(int))
            {
                int index;
                bool parsed = int.TryParse(text, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out index);
                key = (T)(object)index;
                return parsed;
            }
            key = (T)(object)text;
            return true;
        }

        /// <summary>
        /// JSON-like text such as {"Key":"a","List":[1,2]}, for logs.
        /// </summary>
        public override string ToString()
        {
            bool isArray = typeof(T) == typeof(int);
            var sb = new StringBuilder(isArray ? "[" : "{");
            bool first = true;
            foreach (var kv in Properties)
            {
                if (!first) sb.Append(',');
                first = false;
                if (!isArray) sb.Append('"').Append(kv.Key).Append("\":");
                sb.Append(kv.Value);
            }
            return sb.Append(isArray ? "]" : "}").ToString();
        }
    }

    /// <summary>
    /// The property bag of an object: names compared ordinally, kept in the order they were added.
    /// </summary>
    internal class HybridDictionary : PropertyBag<string>
    {
        public HybridDictionary()
            : base(new Dictionary<string, DatabaseProperty>(StringComparer.Ordinal))
        {
        }
    }
}
