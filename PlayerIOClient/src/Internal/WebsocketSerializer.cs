using System;
using System.IO;
using System.Text;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// The binary socket format inside websocket frames, for a peer that picked a websocket
    /// protocol. WebsocketRfc6544Binary: RFC 6455 frames, masked when they come from the client and
    /// sent as unmasked binary frames. WebsocketV76Base64: a 0x00 byte, the message bytes in Base64,
    /// a 0xFF byte. The frames' payloads go on to the binary deserializer as one stream.
    /// </summary>
    internal class WebsocketSerializer : MessageDeserializer
    {
        private readonly WebsocketProtocol protocol;
        private readonly MessageDeserializer binary;
        // The start of a frame that has not arrived whole.
        private byte[] pending = new byte[0];

        public WebsocketSerializer(WebsocketProtocol protocol, MessageDeserializer binary)
        {
            this.protocol = protocol;
            this.binary = binary;
        }

        public override void Deserialize(byte[] bytes, int start, int count, MessageHandler messageHandler)
        {
            var data = new byte[pending.Length + count];
            Buffer.BlockCopy(pending, 0, data, 0, pending.Length);
            Buffer.BlockCopy(bytes, start, data, pending.Length, count);
            int at = 0, used;
            while ((used = protocol == WebsocketProtocol.WebsocketV76Base64 ? readV76(data, at, messageHandler) : readRfc6455(data, at, messageHandler)) > 0)
                at += used;
            pending = new byte[data.Length - at];
            Buffer.BlockCopy(data, at, pending, 0, pending.Length);
        }

        /// <summary>
        /// The bytes of the whole frame at the offset, or 0 while it is incomplete.
        /// </summary>
        private int readV76(byte[] data, int at, MessageHandler messageHandler)
        {
            int end = Array.IndexOf(data, (byte)0xFF, at);
            if (end < 0) return 0;
            var message = Convert.FromBase64String(Encoding.ASCII.GetString(data, at + 1, end - at - 1));
            binary.Deserialize(message, 0, message.Length, messageHandler);
            return end + 1 - at;
        }

        private int readRfc6455(byte[] data, int at, MessageHandler messageHandler)
        {
            if (data.Length - at < 2) return 0;
            int opcode = data[at] & 0x0F;
            bool masked = (data[at + 1] & 0x80) != 0;
            long length = data[at + 1] & 0x7F;
            int lengthBytes = length == 126 ? 2 : length == 127 ? 8 : 0;
            int header = 2 + lengthBytes + (masked ? 4 : 0);
            if (data.Length - at < header) return 0;
            if (lengthBytes > 0)
            {
                length = 0;
                for (int i = 0; i < lengthBytes; i++) length = (length << 8) | data[at + 2 + i];
            }
            if (data.Length - at - header < length) return 0;
            int payload = at + header;
            if (masked)
                for (int i = 0; i < length; i++) data[payload + i] ^= data[payload - 4 + i % 4];
            // Continuation, text and binary frames carry data; a close frame ends the connection.
            if (opcode <= 2) binary.Deserialize(data, payload, (int)length, messageHandler);
            else if (opcode == 8) messageHandler.Disconnect();
            return header + (int)length;
        }

        /// <summary>
        /// The message bytes in one frame of this protocol.
        /// </summary>
        public byte[] Frame(byte[] bytes, int start, int count)
        {
            using (var frame = new MemoryStream(count + 10))
            {
                if (protocol == WebsocketProtocol.WebsocketV76Base64)
                {
                    var text = Encoding.ASCII.GetBytes(Convert.ToBase64String(bytes, start, count));
                    frame.WriteByte(0x00);
                    frame.Write(text, 0, text.Length);
                    frame.WriteByte(0xFF);
                    return frame.ToArray();
                }
                frame.WriteByte(0x82);
                if (count < 126) frame.WriteByte((byte)count);
                else if (count <= ushort.MaxValue)
                {
                    frame.WriteByte(126);
                    frame.WriteByte((byte)(count >> 8));
                    frame.WriteByte((byte)count);
                }
                else
                {
                    frame.WriteByte(127);
                    frame.Write(EndianBitConverter.GetBytes((long)count), 0, 8);
                }
                frame.Write(bytes, start, count);
                return frame.ToArray();
            }
        }
    }
}
