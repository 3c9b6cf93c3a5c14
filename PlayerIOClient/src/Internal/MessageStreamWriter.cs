/*
 * Collects serialized message bytes in a growing in-memory buffer, so a serializer can write a
 * message piece by piece and the caller can then take all bytes as one array.
 */
using System;
using System.Linq;
using System.IO;
using System.IO.Compression;

namespace PlayerIOClient.Internal
{
    class MessageStreamWriter : MessageStreamWriterBase, IDisposable
    {
        private MemoryStream stream;

        internal MessageStreamWriter()
        {
            stream = new MemoryStream(128);
        }

        internal byte[] GetBytes()
        {
            // To make sure the data is in the underlying stream
            stream.Flush();
            // ToArray copies every byte written so far into a new array, whatever the stream's
            // current position.
            return stream.ToArray();
        }

        public override void Write(byte value)
        {
            stream.WriteByte(value);
        }

        public override void Write(byte[] bytes, int offset, int count)
        {
            stream.Write(bytes, offset, count);
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }
}
