using System;
using System.IO;
using System.Text;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Two serializers under one name. The static members turn service API messages into the
    /// protocol buffer bytes of an HTTP body and back. An instance frames socket messages: it
    /// writes them, and as a MessageDeserializer it parses the received byte stream, which may
    /// arrive cut at any point, and hands each whole message to the handler.
    /// Socket layout, all numbers big-endian: a message is an int32 count of the values that
    /// follow, then those values; the first value is the message type, a string. Each value is one
    /// kind byte (see Kind) then its payload: string and byte[] are an int32 length and that many
    /// bytes (UTF-8 for strings); int, uint and float 4 bytes; long, ulong and double 8 bytes;
    /// bool 1 byte (0 or 1).
    /// </summary>
    internal class MessageSerializer : MessageDeserializer
    {
        #region Service API (protocol buffers)

        /// <summary>
        /// Each call passes a new size cache id, so sizes cached by an earlier pass (or a changed
        /// message) are never reused.
        /// </summary>
        public static byte[] Serialize(ServiceChannel.Message message)
        {
            using (var stream = new MemoryStream())
            {
                message.Serialize(new MessageWriter(stream), new object());
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads a message from the stream's current position to its end.
        /// </summary>
        public static T Deserialize<T>(Stream stream) where T : IBinarySerializable, new()
        {
            var message = new T();
            message.Deserialize(new MessageReader(stream));
            return message;
        }

        #endregion

        #region Socket messages

        enum Kind : byte
        {
            String = 0,
            Int = 1,
            UInt = 2,
            Long = 3,
            ULong = 4,
            ByteArray = 5,
            Float = 6,
            Double = 7,
            Bool = 8,
        }

        public void Serialize(Message message, MessageStreamWriterBase writer)
        {
            writeInt(writer, (int)message.Count + 1);
            writeValue(writer, message.Type);
            for (uint i = 0; i < message.Count; i++)
                writeValue(writer, message[i]);
        }

        private static void writeValue(MessageStreamWriterBase writer, object value)
        {
            if (value is string)
            {
                writer.Write((byte)Kind.String);
                writeBlock(writer, Encoding.UTF8.GetBytes((string)value));
            }
            else if (value is int)
            {
                writer.Write((byte)Kind.Int);
                writeBytes(writer, EndianBitConverter.GetBytes((int)value));
            }
            else if (value is uint)
            {
                writer.Write((byte)Kind.UInt);
                writeBytes(writer, EndianBitConverter.GetBytes((uint)value));
            }
            else if (value is long)
            {
                writer.Write((byte)Kind.Long);
                writeBytes(writer, EndianBitConverter.GetBytes((long)value));
            }
            else if (value is ulong)
            {
                writer.Write((byte)Kind.ULong);
                writeBytes(writer, EndianBitConverter.GetBytes((ulong)value));
            }
            else if (value is byte[])
            {
                writer.Write((byte)Kind.ByteArray);
                writeBlock(writer, (byte[])value);
            }
            else if (value is float)
            {
                writer.Write((byte)Kind.Float);
                writeBytes(writer, EndianBitConverter.GetBytes((float)value));
            }
            else if (value is double)
            {
                writer.Write((byte)Kind.Double);
                writeBytes(writer, EndianBitConverter.GetBytes((double)value));
            }
            else if (value is bool)
            {
                writer.Write((byte)Kind.Bool);
                writer.Write((bool)value ? (byte)1 : (byte)0);
            }
            else
            {
                throw new ArgumentException("Can't serialize a message value of type " + (value == null ? "null" : value.GetType().FullName));
            }
        }

        private static void writeInt(MessageStreamWriterBase writer, int value)
        {
            writeBytes(writer, EndianBitConverter.GetBytes(value));
        }

        private static void writeBlock(MessageStreamWriterBase writer, byte[] bytes)
        {
            writeInt(writer, bytes.Length);
            writeBytes(writer, bytes);
        }

        private static void writeBytes(MessageStreamWriterBase writer, byte[] bytes)
        {
            writer.Write(bytes, 0, bytes.Length);
        }

        // The parser works on one field at a time: it collects `need` bytes into `field`, then
        // decides what comes next. Its state survives between calls, so a field may be split
        // across any number of chunks.
        enum State { Count, Kind, Length, Payload }

        private State state = State.Count;
        private readonly byte[] scratch = new byte[8];
        private byte[] field;
        private int need = 4;
        private int have;
        private int valuesLeft;
        private Kind kind;
        private MessageImpl message;

        public MessageSerializer()
        {
            field = scratch;
        }

        public override void Deserialize(byte[] bytes, int start, int count, MessageHandler messageHandler)
        {
            int end = start + count;
            while (start < end)
            {
                int n = Math.Min(need - have, end - start);
                Buffer.BlockCopy(bytes, start, field, have, n);
                have += n;
                start += n;
                if (have == need)
                    fieldComplete(messageHandler);
            }
        }

        private void expect(State next, int size)
        {
            state = next;
            need = size;
            have = 0;
            // Payloads of strings and byte arrays get their own array, which a byte[] value
            // keeps; fixed-size fields share the scratch array.
            field = next == State.Payload && (kind == Kind.String || kind == Kind.ByteArray) ? new byte[size] : scratch;
        }

        private void fieldComplete(MessageHandler messageHandler)
        {
            switch (state)
            {
                case State.Count:
                    valuesLeft = EndianBitConverter.ToInt32(field, 0, 4);
                    if (valuesLeft < 1)
                        throw new Exception("Invalid message: " + valuesLeft + " values");
                    message = null;
                    expect(State.Kind, 1);
                    break;

                case State.Kind:
                    kind = (Kind)field[0];
                    if (message == null && kind != Kind.String)
                        throw new Exception("Invalid message: the type must be a string");
                    switch (kind)
                    {
                        case Kind.String:
                        case Kind.ByteArray: expect(State.Length, 4); break;
                        case Kind.Int:
                        case Kind.UInt:
                        case Kind.Float: expect(State.Payload, 4); break;
                        case Kind.Long:
                        case Kind.ULong:
                        case Kind.Double: expect(State.Payload, 8); break;
                        case Kind.Bool: expect(State.Payload, 1); break;
                        default: throw new Exception("Invalid message value kind: " + field[0]);
                    }
                    break;

                case State.Length:
                    int length = EndianBitConverter.ToInt32(field, 0, 4);
                    if (length < 0)
                        throw new Exception("Invalid message value length: " + length);
                    if (length == 0)
                        valueComplete(kind == Kind.String ? (object)"" : new byte[0], messageHandler);
                    else
                        expect(State.Payload, length);
                    break;

                case State.Payload:
                    valueComplete(readPayload(), messageHandler);
                    break;
            }
        }

        private object readPayload()
        {
            switch (kind)
            {
                case Kind.String: return Encoding.UTF8.GetString(field, 0, need);
                case Kind.ByteArray: return field;
                case Kind.Int: return EndianBitConverter.ToInt32(field, 0, 4);
                case Kind.UInt: return EndianBitConverter.ToUInt32(field, 0, 4);
                case Kind.Long: return EndianBitConverter.ToInt64(field, 0, 8);
                case Kind.ULong: return EndianBitConverter.ToUInt64(field, 0, 8);
                case Kind.Float: return EndianBitConverter.ToSingle(field, 0, 4);
                case Kind.Double: return EndianBitConverter.ToDouble(field, 0, 8);
                default: return field[0] != 0;
            }
        }

        private void valueComplete(object value, MessageHandler messageHandler)
        {
            if (message == null)
                message = new MessageImpl((string)value);
            else
                message.Add(value);

            if (--valuesLeft > 0)
            {
                expect(State.Kind, 1);
                return;
            }

            // The parser is reset before the handler runs, so the next message starts clean even
            // if the handler throws.
            var complete = message;
            message = null;
            expect(State.Count, 4);
            messageHandler.SafeFireGotMessage(complete);
        }

        #endregion
    }
}
