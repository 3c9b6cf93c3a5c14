using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// The Message that Message.Create makes: a type and a list of values, each a string, int,
    /// uint, long, ulong, byte[], float, double or bool.
    /// </summary>
    [Serializable]
    internal class MessageImpl : Message, IPlayerIOMessage
    {
        private string type;
        private List<object> values = new List<object>();

        public MessageImpl(string type, params object[] parameters)
        {
            this.type = type;
            Add(parameters);
        }

        public override string Type
        {
            get { return type; }
        }

        public override uint Count
        {
            get { return (uint)values.Count; }
        }

        public override object this[uint index]
        {
            get { return values[(int)index]; }
        }

        /// <summary>
        /// The getters cast without converting, so the value must have been added with that type.
        /// </summary>
        public override string GetString(uint index)
        {
            return (string)this[index];
        }

        public override bool GetBoolean(uint index)
        {
            return (bool)this[index];
        }

        public override float GetFloat(uint index)
        {
            return (float)this[index];
        }

        public override int GetInt(uint index)
        {
            return (int)this[index];
        }

        /// <summary>
        /// Values of any other type (or null) are refused here, so that every message can be
        /// serialized.
        /// </summary>
        public override void Add(params object[] parameters)
        {
            foreach (var value in parameters)
            {
                if (!(value is string || value is int || value is uint || value is long || value is ulong
                    || value is byte[] || value is float || value is double || value is bool))
                {
                    throw new ArgumentException("A message value must be a string, int, uint, long, ulong, byte[], float, double or bool, not " + (value == null ? "null" : value.GetType().FullName));
                }
            }
            values.AddRange(parameters);
        }

        public override void Add(string value) { Add((object)value); }
        public override void Add(int value) { values.Add(value); }
        public override void Add(uint value) { values.Add(value); }
        public override void Add(long value) { values.Add(value); }
        public override void Add(ulong value) { values.Add(value); }
        public override void Add(byte[] value) { Add((object)value); }
        public override void Add(float value) { values.Add(value); }
        public override void Add(double value) { values.Add(value); }
        public override void Add(bool value) { values.Add(value); }

        /// <summary>
        /// A slice of a byte array: the serialized form of a message, or a packet waiting in a
        /// socket's send queue.
        /// </summary>
        public class BufferSegment
        {
            public readonly byte[] Array;
            public readonly int Start;
            public readonly int Count;

            public BufferSegment(byte[] array, int start, int count)
            {
                Array = array;
                Start = start;
                Count = count;
            }

            public BufferSegment(byte[] array)
                : this(array, 0, array.Length)
            {
            }
        }
    }
}
