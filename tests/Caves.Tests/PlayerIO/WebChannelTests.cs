/*
 * Runs WebChannel against a loopback HTTP server on a background thread and checks how replies are
 * framed, how the player token travels and how failures reach the callbacks. Each test queues
 * replies with Reply, makes a call, then pumps engine frames with Until while the HTTP round trip
 * completes. Serve records the head of each request and answers with the next queued reply, and
 * Framed builds reply bodies in the layout described above. The requests list serves as the lock
 * for both shared collections.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using PlayerIOClient;
using PlayerIOClient.Internal;
using UnityEngine;
using Xunit;

namespace Caves.Tests.Library
{
    // The service API's HTTP framing as WebChannel reads it: [1, u16 length, token] when a new token
    // follows, then a status byte, 1 for the output message, anything else for an error message.
    [Collection("Engine")]
    public class WebChannelTests : IDisposable
    {
        // A loopback HTTP server answering each request with the next queued reply.
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Pairs of status code and body, taken in the order requests arrive.
        /// </summary>
        private readonly Queue<KeyValuePair<int, byte[]>> replies = new Queue<KeyValuePair<int, byte[]>>();
        private readonly List<string> requests = new List<string>();   // request line and headers
        private readonly ServiceChannel channel;

        /// <summary>
        /// Port 0 lets the system pick a free port. The channel's base URL ends in /api, so each
        /// call id appears as the next path segment.
        /// </summary>
        public WebChannelTests()
        {
            EngineLoop.Reset(Path.GetTempPath());
            listener.Start();
            // A background thread, so it does not keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
            channel = new ServiceChannel.WebChannel("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/api");
        }

        public void Dispose() { listener.Stop(); }

        private void Serve()
        {
            try
            {
                while (true)
                    using (var client = listener.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        var head = new StringBuilder();
                        while (!head.ToString().EndsWith("\r\n\r\n")) head.Append((char)stream.ReadByte());
                        // The body's length comes from the Content-Length header; its bytes are
                        // read and discarded.
                        int length = int.Parse(Regex.Match(head.ToString(), @"content-length: *(\d+)", RegexOptions.IgnoreCase).Groups[1].Value);
                        for (int i = 0; i < length; i++) stream.ReadByte();
                        KeyValuePair<int, byte[]> reply;
                        lock (requests) { requests.Add(head.ToString()); reply = replies.Dequeue(); }
                        // One reply per connection; the socket closes when the using block ends.
                        var header = Encoding.ASCII.GetBytes("HTTP/1.1 " + reply.Key + " X\r\nContent-Length: " + reply.Value.Length + "\r\nConnection: close\r\n\r\n");
                        stream.Write(header, 0, header.Length);
                        stream.Write(reply.Value, 0, reply.Value.Length);
                    }
            }
            catch (SocketException) { }   // the listener was stopped
        }

        private void Reply(byte[] body, int status = 200)
        {
            lock (requests) replies.Enqueue(new KeyValuePair<int, byte[]>(status, body));
        }

        private static byte[] Framed(bool ok, ServiceChannel.Message message, string token = null)
        {
            var bytes = new List<byte>();
            if (token != null)
            {
                var t = Encoding.UTF8.GetBytes(token);
                // The length is big-endian: for a 300-byte token the two bytes are 1 and 44.
                bytes.AddRange(new byte[] { 1, (byte)(t.Length >> 8), (byte)t.Length });
                bytes.AddRange(t);
            }
            else bytes.Add(0);
            // The status byte is 1 for an output and 0 for the error replies built here.
            bytes.Add(ok ? (byte)1 : (byte)0);
            bytes.AddRange(MessageSerializer.Serialize(message));
            return bytes.ToArray();
        }

        // Frames until done; the HTTP reply arrives in real time, so the loop waits between frames.
        private static void Until(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            // Gives up after ten seconds and lets the assert below fail.
            while (!done() && clock.Elapsed < TimeSpan.FromSeconds(10))
            {
                EngineLoop.Frame();
                Thread.Sleep(1);
            }
            Assert.True(done());
        }

        private ServiceChannel.LoadMyPlayerObjectOutput LoadPlayerObject()
        {
            ServiceChannel.LoadMyPlayerObjectOutput output = null;
            // 103 is the call id; it shows up in the request path as /api/103.
            channel.Call<ServiceChannel.LoadMyPlayerObjectArgs, ServiceChannel.LoadMyPlayerObjectOutput, PlayerIOError>(103, new ServiceChannel.LoadMyPlayerObjectArgs(), o => output = o, null);
            Until(() => output != null);
            return output;
        }

        private PlayerIOError LoadPlayerObjectFails()
        {
            PlayerIOError error = null;
            channel.Call<ServiceChannel.LoadMyPlayerObjectArgs, ServiceChannel.LoadMyPlayerObjectOutput, PlayerIOError>(103, new ServiceChannel.LoadMyPlayerObjectArgs(), null, e => error = e);
            Until(() => error != null);
            return error;
        }

        [Fact]
        public void NewTokenIsSentWithLaterCallsAndTheOutputIsRead()
        {
            // This reply carries a token, framed as the answer to the first call.
            Reply(Framed(true, new ServiceChannel.SimpleConnectOutput { Token = "tok-1", UserId = "u1", ShowBranding = true }, "tok-1"));
            ServiceChannel.SimpleConnectOutput connected = null;
            channel.SimpleConnect("game", "name", "pw", new List<string>(), "unity3d", null, o => connected = o, null);
            Until(() => connected != null);
            Assert.Equal("u1", connected.UserId);
            Assert.True(connected.ShowBranding);

            var longToken = new string('t', 300);   // the length's high byte is not zero
            Reply(Framed(true, new ServiceChannel.LoadMyPlayerObjectOutput { PlayerObject = new ServiceChannel.DatabaseObject { Key = "me" } }, longToken));
            Assert.Equal("me", LoadPlayerObject().PlayerObject.Key);
            // No token this time, so the reply starts with a 0 flag.
            Reply(Framed(true, new ServiceChannel.LoadMyPlayerObjectOutput()));
            LoadPlayerObject();

            // The connect call, id 400, goes out before any token is known.
            Assert.StartsWith("POST /api/400 ", requests[0]);
            Assert.DoesNotContain("playertoken", requests[0]);
            Assert.StartsWith("POST /api/103 ", requests[1]);
            Assert.Contains("playertoken: tok-1\r\n", requests[1]);
            // The token from the second reply replaces tok-1 for the third request.
            Assert.Contains("playertoken: " + longToken + "\r\n", requests[2]);
        }

        [Fact]
        public void ErrorOutputsAndTransportFailuresReachTheErrorCallback()
        {
            // An ErrorOutput under status 0 reaches the error callback with its code, and its
            // message comes out as the asserted prefix, then "; ", then the service's text.
            Reply(Framed(false, new ServiceChannel.ErrorOutput { ErrorCode = (int)ErrorCode.NetworkError, ErrorMessage = "down" }));
            var error = LoadPlayerObjectFails();
            Assert.Equal(ErrorCode.NetworkError, error.ErrorCode);
            Assert.Equal(ErrorCode.NetworkIssue + "; down", error.Message);

            // A registration error keeps its per-field messages; fields that were not sent stay
            // null.
            Reply(Framed(false, new ServiceChannel.RegistrationError { ErrorMessage = "Invalid", UsernameError = "The username is already registered" }));
            PlayerIORegistrationError registration = null;
            channel.SimpleRegister("game", "taken", "pw", null, null, null, null, null, new List<string>(), "unity3d", null, null, e => registration = e);
            Until(() => registration != null);
            Assert.Equal(ErrorCode.GeneralError, registration.ErrorCode);
            Assert.Equal("The username is already registered", registration.UsernameError);
            Assert.Null(registration.PasswordError);

            // HTTP 500 with an empty body becomes a NetworkIssue error instead of a parsed reply.
            Reply(new byte[0], 500);
            Assert.Equal(ErrorCode.NetworkIssue, LoadPlayerObjectFails().ErrorCode);

            // A room answered with no server to connect to.
            Reply(Framed(true, new ServiceChannel.CreateJoinRoomOutput { RoomId = "room", JoinKey = "key" }));
            PlayerIOError noEndpoint = null;
            // The join callback must never run.
            new MultiplayerImpl(channel).CreateJoinRoom("room", "type", false, null, null, c => Assert.Fail("joined"), e => noEndpoint = e);
            Until(() => noEndpoint != null);
            Assert.Equal("GeneralError; Unable to connect, no endpoints", noEndpoint.Message);

            // An error report is posted with no callbacks to answer.
            Reply(Framed(true, new ServiceChannel.WriteErrorOutput()));
            channel.WriteError("game", "crash", "details", "stack", null);
            // WriteError has no callback, so the test waits instead for the fifth request to reach
            // the server.
            Until(() => { lock (requests) return requests.Count == 5; });
            // Error reports use call id 50.
            Assert.StartsWith("POST /api/50 ", requests[4]);
        }
    }
}
