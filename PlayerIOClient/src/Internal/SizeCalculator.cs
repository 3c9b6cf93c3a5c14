using System.Text;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Encoded sizes in the protocol buffer wire format, as MessageWriter writes them. Strings,
    /// bytes and messages include their length prefix, since callers add only the tag size.
    /// </summary>
    internal static class SizeCalculator
    {
        public static int GetTagSize(int tag)
        {
            // The wire type sits in the low three bits, so it never changes the size.
            return GetVarintSize((ulong)(uint)(tag << 3));
        }

        public static int GetStringSize(string value)
        {
            return GetLengthDelimitedSize(Encoding.UTF8.GetByteCount(value));
        }

        public static int GetBytesSize(byte[] value)
        {
            return GetLengthDelimitedSize(value.Length);
        }

        public static int GetInt32Size(int value)
        {
            // Negative int32 values are sign-extended to 64 bits, which always takes ten bytes.
            return value < 0 ? 10 : GetVarintSize((ulong)value);
        }

        public static int GetUInt32Size(uint value)
        {
            return GetVarintSize(value);
        }

        public static int GetInt64Size(long value)
        {
            return GetVarintSize((ulong)value);
        }

        public static int GetBoolSize(bool value)
        {
            return 1;
        }

        public static int GetFloatSize(float value)
        {
            return 4;
        }

        public static int GetDoubleSize(double value)
        {
            return 8;
        }

        /// <summary>
        /// The message's own size (cached per sizeCacheId) plus its length prefix.
        /// </summary>
        public static int GetMessageSize(IBinarySerializable message, object sizeCacheId)
        {
            return GetLengthDelimitedSize(message.CalculateSize(sizeCacheId));
        }

        static int GetLengthDelimitedSize(int length)
        {
            return GetVarintSize((ulong)length) + length;
        }

        static int GetVarintSize(ulong value)
        {
            // Seven bits per byte: 0-127 take one byte, 128-16383 two, and so on up to ten.
            int size = 1;
            while (value >= 0x80)
            {
                value >>= 7;
                size++;
            }
            return size;
        }
    }
}
