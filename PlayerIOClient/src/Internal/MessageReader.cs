/*
 * Decodes protocol buffer fields from a stream for the service API messages that
 * MessageSerializer.Deserialize reads. A message's Deserialize calls ReadHeader in a loop and, for
 * each field, the matching Read method or Skip. Every read advances position. ReadMessage narrows
 * limit to the end of a nested message, so ReadHeader returns false there, and then restores the
 * outer limit. Lengths are checked against limit before any bytes are read, and bad or truncated
 * input raises MalformedMessageException.
 */
using System;
using System.IO;
using System.Text;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Reads fields in the protocol buffer wire format. A top-level message runs to the end of the
    /// stream; a nested one ends after the length given in front of it.
    /// </summary>
    internal class MessageReader
    {
        private Stream stream;
        /// <summary>
        /// Bytes consumed so far. This counts stream reads from the start, not the stream's own
        /// Position.
        /// </summary>
        private long position;
        /// <summary>
        /// The end of the current nested message; long.MaxValue means top level, with no end but
        /// the stream's.
        /// </summary>
        private long limit = long.MaxValue;

        public MessageReader(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Reads the next field header. Returns false at the end of the current message.
        /// </summary>
        public bool ReadHeader(out int tag, out WireType wireType)
        {
            tag = 0;
            wireType = WireType.Varint;
            if (position >= limit)
                return false;

            int first = stream.ReadByte();
            if (first < 0)
            {
                // The end of the stream only ends a top-level message; inside a nested one it is
                // a truncation.
                if (limit != long.MaxValue)
                    throw new ProtoErrors.MalformedMessageException("Unexpected end of data inside a message");
                return false;
            }
            position++;

            // The header is itself a varint whose first byte is already read. For a header byte
            // 0x0A, the tag is 1 and the wire type value is 2.
            ulong header = readVarint((byte)first);
            tag = (int)(header >> 3);
            wireType = (WireType)(header & 7);
            return true;
        }

        public string ReadString()
        {
            return Encoding.UTF8.GetString(ReadBytes());
        }

        public byte[] ReadBytes()
        {
            return readExactly(readLength());
        }

        public int ReadInt32()
        {
            // Truncates the 64-bit varint, so the ten-byte sign-extended form MessageWriter writes
            // for a negative int32 comes back as the same negative int.
            return (int)readVarint(nextByte());
        }

        public uint ReadUInt32()
        {
            return (uint)readVarint(nextByte());
        }

        public long ReadInt64()
        {
            return (long)readVarint(nextByte());
        }

        public bool ReadBool()
        {
            return readVarint(nextByte()) != 0;
        }

        public float ReadFloat()
        {
            return BitConverter.ToSingle(readLittleEndian(4), 0);
        }

        public double ReadDouble()
        {
            return BitConverter.ToDouble(readLittleEndian(8), 0);
        }

        /// <summary>
        /// Reads a length-delimited nested message into message and returns it.
        /// </summary>
        public T ReadMessage<T>(T message) where T : IBinarySerializable
        {
            int length = readLength();
            long outerLimit = limit;
            // readLength has already checked that position + length does not pass the outer limit.
            limit = position + length;
            if (limit > outerLimit)
                throw new ProtoErrors.MalformedMessageException("Nested message runs past its parent");

            // The nested Deserialize loops on ReadHeader until position reaches this limit.
            message.Deserialize(this);

            // Restores the parent's end so the caller's field loop continues.
            limit = outerLimit;
            return message;
        }

        /// <summary>
        /// Skips the value of a field this reader's caller does not know.
        /// </summary>
        public void Skip(int tag, WireType wireType)
        {
            switch (wireType)
            {
                case WireType.Varint:
                    readVarint(nextByte());
                    break;
                case WireType.Fixed64:
                    readExactly(8);
                    break;
                case WireType.LengthDelimited:
                    readExactly(readLength());
                    break;
                case WireType.Fixed32:
                    readExactly(4);
                    break;
                case WireType.StartGroup:
                    // A group runs until the end-group header with the same tag.
                    int innerTag;
                    WireType innerType;
                    // ReadHeader returns false at the end of the message or stream, which leaves
                    // the group unterminated.
                    while (ReadHeader(out innerTag, out innerType))
                    {
                        if (innerType == WireType.EndGroup)
                        {
                            if (innerTag != tag)
                                throw new ProtoErrors.MalformedMessageException("Mismatched end group " + innerTag);
                            return;
                        }
                        // Nested groups are skipped recursively and must close with their own
                        // tags.
                        Skip(innerTag, innerType);
                    }
                    throw new ProtoErrors.MalformedMessageException("Unterminated group " + tag);
                default:
                    throw new ProtoErrors.MalformedMessageException("Unknown wire type " + wireType + " for tag " + tag);
            }
        }

        private int readLength()
        {
            ulong length = readVarint(nextByte());
            // The length must fit in an int and stay inside the current message. At position 10
            // with limit 20, a length of 15 would end at 25 and throws.
            if (length > int.MaxValue || position + (long)length > limit)
                throw new ProtoErrors.MalformedMessageException("Length " + length + " runs past the message");
            return (int)length;
        }

        private byte nextByte()
        {
            int b = stream.ReadByte();
            if (b < 0)
                throw new ProtoErrors.MalformedMessageException("Unexpected end of data");
            position++;
            return (byte)b;
        }

        private ulong readVarint(byte first)
        {
            // Each byte gives seven low bits, least significant group first. The bytes 0x96 0x01
            // give 0x16 | (1 << 7) = 150.
            ulong result = (ulong)(first & 0x7F);
            int shift = 7;
            byte b = first;
            while ((b & 0x80) != 0)
            {
                // The first byte fills shift 0 and the loop fills 7 through 63, so ten bytes at
                // most. A tenth byte with its high bit set brings shift to 70 and throws.
                if (shift > 63)
                    throw new ProtoErrors.MalformedMessageException("Varint is longer than ten bytes");
                b = nextByte();
                result |= (ulong)(b & 0x7F) << shift;
                shift += 7;
            }
            return result;
        }

        private byte[] readExactly(int count)
        {
            var bytes = new byte[count];
            int read = 0;
            while (read < count)
            {
                // Stream.Read may return fewer bytes than asked, so it is called until all count
                // bytes arrive.
                int n = stream.Read(bytes, read, count - read);
                if (n <= 0)
                    throw new ProtoErrors.MalformedMessageException("Unexpected end of data");
                read += n;
            }
            position += count;
            return bytes;
        }

        private byte[] readLittleEndian(int count)
        {
            var bytes = readExactly(count);
            // The wire order is little-endian, so bytes are reversed on big-endian hosts before
            // BitConverter reads them.
            if (!BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return bytes;
        }
    }
}
