/*
 * Counts bytes sent and received over a connection. Each count feeds a running total and a
 * per-window total at the same time. Message counts are accepted but not kept, and Closed does
 * nothing.
 */
using System;
using PlayerIOClient;

namespace PlayerIOClient.Internal
{
    internal abstract class NetworkMeasureBase
    {
        public abstract void Sent(int bytes, int messages);
        public abstract void Received(int bytes, int messages);
        public abstract void Closed();
    }

    internal class NetworkMeasure : NetworkMeasureBase
    {
        TimeSpan measureWindow;
        DateTime windowStart;
        int sentBytesWindow;
        int receivedBytesWindow;
        int sentBytes;
        int receivedBytes;
        Snapshot lastSnapshot;

        /// <summary>
        /// The window start is taken in UTC when the object is built.
        /// </summary>
        public NetworkMeasure(TimeSpan measureWindow)
        {
            this.measureWindow = measureWindow;
            this.windowStart = DateTime.UtcNow;
        }

        public override void Sent(int bytes, int messages)
        {
            sentBytes += bytes;
            sentBytesWindow += bytes;
        }
        public override void Received(int bytes, int messages)
        {
            receivedBytes += bytes;
            receivedBytesWindow += bytes;
        }
        public override void Closed() { }

        [System.SerializableAttribute]
        public class Snapshot
        {
            double sentKbPerSecond;
            double receivedKbPerSecond;
        }
    }
}
