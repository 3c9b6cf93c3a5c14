/*
 * Writes an entire byte array to a MemoryStream at its current position.
 */
using System.IO;

namespace ServersideGameCode
{
    public static class MemoryStreamExtensions
    {
        public static void WriteAllBytes(this MemoryStream memory, byte[] bytes)
        {
            memory.Write(bytes, 0, bytes.Length);
        }
    }
}
