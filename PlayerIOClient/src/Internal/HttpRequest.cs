/*
 * Reads an HTTP request head from bytes that may arrive in pieces, and sets TCP keep-alive on
 * sockets. AddBytes is a small state machine: state 0 reads the request line, state 1 reads
 * headers until a blank line, and state 2 decides whether a body is needed. Bytes that do not yet
 * make a full line are kept in leftover and put in front of the next chunk.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Text;
using PlayerIOClient;

namespace PlayerIOClient.Internal
{
    internal class HttpRequest
    {
        public Dictionary<string, string> Headers = new Dictionary<string, string>();
        public string Resource;
        public MemoryStream Body;

        MemoryStream leftover;
        bool done;
        int state = 0;

        public bool AddBytes(byte[] buffer, int start, int count)
        {
            // When leftover holds bytes, the new chunk is appended to them and parsing continues
            // over the combined array from position 0.
            if (leftover != null)
            {
                leftover.Write(buffer, start, count);
                buffer = leftover.ToArray();
                start = 0;
                count = buffer.Length;
            }

            while (!done)
            {
                switch (state)
                {
                    case 0:
                        {
                            // Only the second space-separated word of the request line is kept, as
                            // Resource. For "GET /room HTTP/1.1" that is "/room".
                            var line = readline(buffer, ref start, ref count);
                            if (line != null)
                            {
                                Resource = line.Split(' ')[1];
                                state++;
                            }
                            else
                            {
                                // With no CR LF found yet, the unread tail is saved and AddBytes
                                // returns false so the caller sends more bytes.
                                leftover = new MemoryStream(count);
                                leftover.Write(buffer, start, count);
                                return false;
                            }
                            break;
                        }
                    case 1:
                        {
                            var line = readline(buffer, ref start, ref count);
                            if (line == null)
                            {
                                leftover = new MemoryStream(count);
                                leftover.Write(buffer, start, count);
                                return false;
                            }
                            else if (line == "") state++;
                            else
                            {
                                var i = line.IndexOf(":");
                                // Header names are lowercased, and the value begins two characters
                                // after the colon, skipping ": ". "Host: a" becomes
                                // Headers["host"] = "a".
                                Headers[line.Substring(0, i).ToLower()] = line.Substring(i + 2);
                            }
                            break;
                        }
                    case 2:
                        // A request with sec-websocket-key1 carries eight more bytes after the
                        // headers. They are copied into Body, rewound for reading, and only then
                        // does AddBytes return true.
                        if (Headers.ContainsKey("sec-websocket-key1"))
                        {
                            if (count >= 8)
                            {
                                Body = new MemoryStream(8);
                                Body.Write(buffer, start, 8);
                                Body.Position = 0;
                                return true;
                            }
                            leftover = new MemoryStream(count);
                            leftover.Write(buffer, start, count);
                            return false;
                        }
                        // Without that header, the headers alone finish the request.
                        return true;
                }
            }
            return done;
        }

        /// <summary>
        /// Finds the first CR LF (bytes 13, 10) in the window. It returns the text before it as
        /// UTF-8 and moves start and count past the pair, or returns null and leaves them
        /// unchanged.
        /// </summary>
        string readline(byte[] buffer, ref int start, ref int count)
        {
            var op = start + count;
            var i = start + 1;
            while (i < op)
            {
                if (buffer[i - 1] == 13 && buffer[i] == 10)
                {
                    var line = Encoding.UTF8.GetString(buffer, start, i - start - 1);
                    start = i + 1;
                    count = op - start;
                    return line;
                }
                i++;
            }
            return null;
        }
    }

    internal class SocketSetup
    {
        static byte[] keepAliveValues;

        /// <summary>
        /// Builds the byte array only on the first call and reuses it after that. Platforms that do
        /// not implement this control are quietly skipped.
        /// </summary>
        public static void SetKeepAlive(Socket socket)
        {
            if (keepAliveValues == null)
            {
                // Three 32-bit fields in the tcp_keepalive layout: on = 1, 10000 ms of idle before
                // probing, and 3000 ms between probes.
                var bytes = BitConverter.GetBytes(1u);
                var keepalive = BitConverter.GetBytes(10000u);
                var keepaliveInterval = BitConverter.GetBytes(3000u);

                // On a big-endian machine the bytes of each field are reversed, so the array is
                // little-endian on either kind of host.
                if (System.BitConverter.IsLittleEndian)
                {
                    keepAliveValues = new byte[]
                    {
                        bytes[0], bytes[1], bytes[2], bytes[3],
                        keepalive[0], keepalive[1], keepalive[2], keepalive[3],
                        keepaliveInterval[0], keepaliveInterval[1], keepaliveInterval[2], keepaliveInterval[3]
                    };
                }
                else
                {
                    keepAliveValues = new byte[]
                    {
                        bytes[3], bytes[2], bytes[1], bytes[0],
                        keepalive[3], keepalive[2], keepalive[1], keepalive[0],
                        keepaliveInterval[3], keepaliveInterval[2], keepaliveInterval[1], keepaliveInterval[0]
                    };
                }
            }

            try
            {
                socket.IOControl(IOControlCode.KeepAliveValues, keepAliveValues, null);
            }
            catch (Exception e) when (e is NotImplementedException || e is PlatformNotSupportedException)
            {
            }
        }
    }
}
