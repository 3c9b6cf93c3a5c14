using System.Threading;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Process-wide counters of bytes and messages sent and received on sockets. Called from the
    /// socket threads, so the counts are added atomically.
    /// </summary>
    internal static class PerfMon
    {
        static long sentBytes;
        static long sentMessages;
        static long receivedBytes;
        static long receivedMessages;

        public static void Sent(int bytes, int messages)
        {
            Interlocked.Add(ref sentBytes, bytes);
            Interlocked.Add(ref sentMessages, messages);
        }

        public static void Received(int bytes, int messages)
        {
            Interlocked.Add(ref receivedBytes, bytes);
            Interlocked.Add(ref receivedMessages, messages);
        }
    }
}
