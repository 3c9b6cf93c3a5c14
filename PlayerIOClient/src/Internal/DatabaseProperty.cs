using System;
using System.Globalization;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// One stored value and its kind. Value holds the .NET form: string, int, uint, long, bool,
    /// float, double, byte[], DateTime (UTC), DatabaseArray or DatabaseObject.
    /// </summary>
    internal class DatabaseProperty
    {
        public readonly BigDBValueType ValueType;
        public readonly object Value;

        public DatabaseProperty(BigDBValueType valueType, object value)
        {
            ValueType = valueType;
            Value = value;
        }

        /// <summary>
        /// The value boxed as its own type, e.g. an Int as int.
        /// </summary>
        public object GetAsObject()
        {
            return Value;
        }

        public string GetString()
        {
            return (string)expect(BigDBValueType.String);
        }

        /// <summary>
        /// Int, and UInt or Long values that fit in an int.
        /// </summary>
        public int GetInt()
        {
            switch (ValueType)
            {
                case BigDBValueType.Int: return (int)Value;
                case BigDBValueType.UInt: return checked((int)(uint)Value);
                case BigDBValueType.Long: return checked((int)(long)Value);
            }
            throw wrongType("int");
        }

        public bool GetBool()
        {
            return (bool)expect(BigDBValueType.Bool);
        }

        /// <summary>
        /// Any number: a whole number or a double stored for a float property reads as float.
        /// </summary>
        public float GetFloat()
        {
            switch (ValueType)
            {
                case BigDBValueType.Int:
                case BigDBValueType.UInt:
                case BigDBValueType.Long:
                case BigDBValueType.Float:
                case BigDBValueType.Double:
                    return Convert.ToSingle(Value, CultureInfo.InvariantCulture);
            }
            throw wrongType("float");
        }

        public byte[] GetBytes()
        {
            return (byte[])expect(BigDBValueType.ByteArray);
        }

        public DateTime GetDateTime()
        {
            return (DateTime)expect(BigDBValueType.DateTime);
        }

        public DatabaseObject GetObject()
        {
            return (DatabaseObject)expect(BigDBValueType.Obj);
        }

        public DatabaseArray GetArray()
        {
            return (DatabaseArray)expect(BigDBValueType.Array);
        }

        private object expect(BigDBValueType type)
        {
            if (ValueType != type)
                throw wrongType(type.ToString());
            return Value;
        }

        private InvalidCastException wrongType(string wanted)
        {
            return new InvalidCastException("The property holds " + ValueType + ", not " + wanted);
        }

        /// <summary>
        /// JSON-like text of the value, for logs.
        /// </summary>
        public override string ToString()
        {
            switch (ValueType)
            {
                case BigDBValueType.String: return "\"" + Value + "\"";
                case BigDBValueType.Bool: return (bool)Value ? "true" : "false";
                case BigDBValueType.ByteArray: return "\"" + Convert.ToBase64String((byte[])Value) + "\"";
                case BigDBValueType.DateTime: return "\"" + ((DateTime)Value).ToString("o", CultureInfo.InvariantCulture) + "\"";
                default: return Convert.ToString(Value, CultureInfo.InvariantCulture);
            }
        }
    }
}
