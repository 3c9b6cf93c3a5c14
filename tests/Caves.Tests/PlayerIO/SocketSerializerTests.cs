/*
 * Writes messages in the room server's byte format with MessageSerializer and parses them back
 * with a separate serializer, feeding the bytes in slices of one byte or all at once. Received
 * collects the parsed messages and ignores raw bytes and disconnects. A message holding one value
 * of each kind is sent before and after an empty one, so the parser must keep its state across
 * slices and start afresh at each message.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using PlayerIOClient;
using PlayerIOClient.Internal;
using Xunit;

namespace Caves.Tests.Library
{
    // The room server's byte stream: messages written by the socket serializer and parsed back from
    // chunks cut anywhere.
    public class SocketSerializerTests
    {
        /// <summary>
        /// Keeps every parsed message in arrival order; the other callbacks do nothing.
        /// </summary>
        private class Received : MessageHandler
        {
            public readonly List<Message> Messages = new List<Message>();
            public override void GotMessage(Message message) { Messages.Add(message); }
            public override void ReceivedBytes(byte[] buffer, int start, int count) { }
            public override void Disconnected(SocketError error, string message) { }
        }

        internal static byte[] Bytes(params Message[] messages)
        {
            using (var stream = new MessageStreamWriter())
            {
                var serializer = new MessageSerializer();
                foreach (var m in messages) serializer.Serialize(m, stream);
                return stream.GetBytes();
            }
        }

        [Theory]
        [InlineData(1)]
        [InlineData(65536)]
        public void EveryValueTypeSurvivesAnyChunking(int chunk)
        {
            // Twelve values: a string with a non-ASCII letter, a negative int, a uint, a large
            // negative long, the largest ulong, bytes, a float, a double, true, an empty string,
            // empty bytes and false.
            var full = Message.Create("Everything", "text ü", -7, 7u, -1L << 40, ulong.MaxValue, new byte[] { 9, 0, 8 }, 1.25f, -2.5, true, "", new byte[0], false);
            var bare = Message.Create("Bare");
            var bytes = Bytes(full, bare, full);

            var handler = new Received();
            var reader = new MessageSerializer();
            // The chunk sits inside a larger buffer, as in the socket's receive buffer.
            for (int at = 0; at < bytes.Length; at += chunk)
            {
                int n = Math.Min(chunk, bytes.Length - at);
                // Two padding bytes on each side, so the parser must honor start and count rather
                // than reading from index zero.
                var buffer = new byte[n + 4];
                Array.Copy(bytes, at, buffer, 2, n);
                reader.Deserialize(buffer, 2, n, handler);
            }

            // Three messages come out whatever the slice size.
            Assert.Equal(3, handler.Messages.Count);
            var got = handler.Messages[0];
            Assert.Equal("Everything", got.Type);
            Assert.Equal(full.Count, got.Count);
            for (uint i = 0; i < full.Count; i++)
                Assert.Equal(full[i], got[i]);
            Assert.Equal("text ü", got.GetString(0));
            Assert.Equal(-7, got.GetInt(1));
            Assert.Equal(1.25f, got.GetFloat(6));
            Assert.True(got.GetBoolean(8));
            Assert.Equal("Bare", handler.Messages[1].Type);
            Assert.Equal(0u, handler.Messages[1].Count);
            Assert.Equal(full.Count, handler.Messages[2].Count);
        }
    }
}
