// Stand-in for BigDB's storage: objects kept as JSON and handed to the client as the wire objects it reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayerIOClient.Internal;

namespace Backend
{
    /// <summary>
    /// The JSON form of a BigDB object. A number without a fraction is an Int (a Long when it does
    /// not fit), one with a fraction a Double; true/false a Bool; text a String; an object an
    /// object and an array an array. Two one-key objects are markers for what JSON lacks:
    /// {"$bytes": "base64"} a byte array and {"$date": "2024-01-31T12:00:00Z"} a DateTime (UTC).
    /// </summary>
    internal static class DbJson
    {
        const string BytesMarker = "$bytes";
        const string DateMarker = "$date";

        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Dates stay text (only the $date marker makes a DateTime), numbers with a fraction become
        /// doubles.
        /// </summary>
        public static JObject Parse(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                return JObject.Load(reader);
            }
        }

        internal static ServiceChannel.DatabaseObject ToWire(string key, JObject obj)
        {
            return new ServiceChannel.DatabaseObject
            {
                Key = key,
                Version = "1",
                Properties = obj.Properties().Select(p => new ServiceChannel.ObjectProperty { Name = p.Name, Value = ToValue(p.Value) }).ToList()
            };
        }

        static ServiceChannel.Value ToValue(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Integer:
                    long number = token.Value<long>();
                    return number >= int.MinValue && number <= int.MaxValue
                        ? new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.Int, IntValue = (int)number }
                        : new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.Long, LongValue = number };
                case JTokenType.Float:
                    return new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.Double, DoubleValue = token.Value<double>() };
                case JTokenType.Boolean:
                    return new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.Bool, BoolValue = token.Value<bool>() };
                case JTokenType.String:
                    return new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.String, StringValue = token.Value<string>() };
                case JTokenType.Array:
                    return new ServiceChannel.Value
                    {
                        ValueType = ServiceChannel.ValueKind.Array,
                        ArrayProperties = token.Select((item, i) => new ServiceChannel.ArrayProperty { Index = i, Value = ToValue(item) }).ToList()
                    };
                case JTokenType.Object:
                    var obj = (JObject)token;
                    if (IsMarker(obj, DateMarker))
                        return new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.DateTime, DateTimeValue = (long)(GetDate(obj) - Epoch).TotalMilliseconds };
                    if (IsMarker(obj, BytesMarker))
                        return new ServiceChannel.Value { ValueType = ServiceChannel.ValueKind.ByteArray, ByteArrayValue = GetBytes(obj) };
                    return new ServiceChannel.Value
                    {
                        ValueType = ServiceChannel.ValueKind.Obj,
                        ObjectProperties = obj.Properties().Select(p => new ServiceChannel.ObjectProperty { Name = p.Name, Value = ToValue(p.Value) }).ToList()
                    };
                default:
                    throw new ArgumentException("No BigDB value for JSON " + token.Type + " at " + token.Path);
            }
        }

        static bool IsMarker(JObject obj, string marker)
        {
            return obj.Count == 1 && obj[marker] != null;
        }

        public static byte[] GetBytes(JToken token)
        {
            return Convert.FromBase64String(token.Value<string>(BytesMarker));
        }

        public static JObject Bytes(byte[] bytes)
        {
            return new JObject { [BytesMarker] = Convert.ToBase64String(bytes) };
        }

        public static DateTime GetDate(JToken token)
        {
            return DateTime.Parse(token.Value<string>(DateMarker), System.Globalization.CultureInfo.InvariantCulture,
                                  System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal);
        }

        public static JObject Date(DateTime date)
        {
            return new JObject { [DateMarker] = date.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture) };
        }

        /// <summary>
        /// A wire value as a plain object, for comparing index values: numbers as double, dates as
        /// DateTime, text and bools as they are.
        /// </summary>
        public static IComparable Comparable(ServiceChannel.Value value)
        {
            switch (value.ValueType)
            {
                case ServiceChannel.ValueKind.String: return value.StringValue ?? "";
                case ServiceChannel.ValueKind.Int: return (double)value.IntValue;
                case ServiceChannel.ValueKind.UInt: return (double)value.UIntValue;
                case ServiceChannel.ValueKind.Long: return (double)value.LongValue;
                case ServiceChannel.ValueKind.Float: return (double)value.FloatValue;
                case ServiceChannel.ValueKind.Double: return value.DoubleValue;
                case ServiceChannel.ValueKind.Bool: return value.BoolValue;
                case ServiceChannel.ValueKind.DateTime: return Epoch.AddMilliseconds(value.DateTimeValue);
                default: throw new ArgumentException("A " + value.ValueType + " can't be an index value");
            }
        }

        public static IComparable Comparable(JToken token)
        {
            return token == null ? null : Comparable(ToValue(token));
        }
    }
}
