using System;
using System.IO;
using System.Text;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Writes fields in the protocol buffer wire format: varints, little-endian fixed32/fixed64,
    /// and length-prefixed strings, bytes and nested messages.
    /// </summary>
    internal class MessageWriter
    {
        private Stream stream;

        public MessageWriter(Stream stream)
        {
            this.stream = stream;
        }

        public void WriteTag(int tag, WireType wireType)
        {
            writeVarint((uint)(tag << 3) | (uint)wireType);
        }

        public void WriteString(string value)
        {
            WriteBytes(Encoding.UTF8.GetBytes(value));
        }

        public void WriteBytes(byte[] value)
        {
            writeVarint((ulong)value.Length);
            stream.Write(value, 0, value.Length);
        }

        public void WriteInt32(int value)
        {
            // Sign extension makes a negative int32 the same ten bytes as the equal int64.
            writeVarint((ulong)(long)value);
        }

        public void WriteUInt32(uint value)
        {
            writeVarint(value);
        }

        public void WriteInt64(long value)
        {
            writeVarint((ulong)value);
        }

        public void WriteBool(bool value)
        {
            stream.WriteByte(value ? (byte)1 : (byte)0);
        }

        public void WriteFloat(float value)
        {
            writeLittleEndian(BitConverter.GetBytes(value));
        }

        public void WriteDouble(double value)
        {
            writeLittleEndian(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// A nested message: its size (from the same sizeCacheId pass) as a varint, then its fields.
        /// </summary>
        public void WriteMessage(IBinarySerializable message, object sizeCacheId)
        {
            writeVarint((ulong)message.CalculateSize(sizeCacheId));
            message.Serialize(this, sizeCacheId);
        }

        private void writeVarint(ulong value)
        {
            while (value >= 0x80)
            {
                stream.WriteByte((byte)(value | 0x80));
                value >>= 7;
            }
            stream.WriteByte((byte)value);
        }

        private void writeLittleEndian(byte[] bytes)
        {
            if (!BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
