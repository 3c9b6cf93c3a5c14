/*
 * Drives the client library's sign-in, database and room calls end to end against a back-end
 * server started inside the test process. It checks both the success paths and the exact error
 * texts that reach the game's error callbacks. The constructor gives each test a fresh engine and
 * a freshly started server, with the client's API host pointed at that server, and Dispose tears
 * both down again. Callbacks only fire as engine frames run, so every wait goes through Await,
 * which keeps frames running until a callback has stored a non-null result. The room tests reach
 * the server's fixed port 8184 in three ways: through the library, through a WebSocket and through
 * raw TCP.
 */
extern alias backend;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using PlayerIOClient;
using UnityEngine;
using Xunit;

namespace Caves.Tests.Backend
{
    // The client library's three jobs as the game calls them, against the back-end stand-in started
    // in-process; callbacks come through the library's queue on the engine's frame loop.
    [Collection("Engine")]
    public class BackendJobsTests : IDisposable
    {
        private readonly backend::Backend.Server server;

        public BackendJobsTests()
        {
            EngineLoop.Reset(Path.Combine(Path.GetTempPath(), "caves-tests-backend"));
            server = new backend::Backend.Server(0);
            server.Start();
            // The client library sends its API calls to this host and port, and the port is read
            // back from the server after Start.
            PlayerIO.ApiServerHost = "127.0.0.1:" + server.ApiPort;
        }

        public void Dispose()
        {
            server.Dispose();
            // Cleared so that a later test cannot reach the disposed server through this static
            // setting.
            PlayerIO.ApiServerHost = null;
        }

        // Frames run until the callback has come; the answer travels on real sockets meanwhile.
        private static T Await<T>(Func<T> result) where T : class
        {
            // Null means the callback has not come yet, so results must be reference types. The
            // predicate runs between frames, and its short sleep gives the socket threads time to
            // work. The 2500 caps how long RunUntil keeps going before the assert fails with "no
            // callback".
            Assert.True(EngineLoop.RunUntil(() => { Thread.Sleep(2); return result() != null; }, 2500), "no callback");
            return result();
        }

        private static Client SignIn(string name, string password)
        {
            Client client = null;
            // An error fails the test from inside the callback, which runs on the frame loop while
            // Await is running frames.
            PlayerIO.QuickConnect.SimpleConnect("game", name, password, null, c => client = c, e => Assert.Fail(e.Message));
            return Await(() => client);
        }

        [Fact]
        public void RegisterThenSignIn_WrongPasswordAndTakenNameReachTheErrorCallbacks()
        {
            Client registered = null;
            PlayerIO.QuickConnect.SimpleRegister("game", "Miner", "pick", "miner@example.com", null, null, null, null, null,
                                                 c => registered = c, e => Assert.Fail(e.Message));
            // Registration must finish before the sign-in below, because the account only exists
            // once the server has stored it.
            Await(() => registered);
            Assert.NotNull(SignIn("Miner", "pick"));

            PlayerIOError wrongPassword = null;
            PlayerIO.QuickConnect.SimpleConnect("game", "Miner", "shovel", null, c => Assert.Fail("signed in"), e => wrongPassword = e);
            // A wrong password is reported as GeneralError, and the message is the error code's
            // name, a semicolon, then the server's text.
            Assert.Equal(ErrorCode.GeneralError, Await(() => wrongPassword).ErrorCode);
            Assert.Equal("GeneralError; Invalid password for user Miner", wrongPassword.Message);

            PlayerIORegistrationError taken = null;
            PlayerIO.QuickConnect.SimpleRegister("game", "Miner", "other", null, null, null, null, null, null,
                                                 c => Assert.Fail("registered"), e => taken = e);
            // A taken name comes back as a registration error on the username field only, so
            // PasswordError stays null.
            Assert.Equal("The username is already registered", Await(() => taken).UsernameError);
            Assert.Null(taken.PasswordError);
        }

        [Fact]
        public void BigDb_LoadsThePlayerObjectObjectsByKeyAndAnIndexRange()
        {
            // The demo account and the Settings, Replays and TableA data are read from what the
            // server already holds; this test writes none of them.
            BigDB db = SignIn("demo", "demo1234").BigDB;

            DatabaseObject me = null;
            db.LoadMyPlayerObject(o => me = o, e => Assert.Fail(e.Message));
            Assert.Equal("demo", Await(() => me).GetString("UserName"));
            Assert.Equal(100, me.GetInt("UserCoins"));
            Assert.Equal(6, me.GetBytes("BoostState").Length);
            Assert.True(me.GetDateTime("LoginDate") > new DateTime(2000, 1, 1));

            DatabaseObject settings = null;
            db.Load("Settings", "GameSettings", o => settings = o, e => Assert.Fail(e.Message));
            Assert.Equal("B", Await(() => settings).GetArray("LeagueSettings").GetObject(1).GetString("Tables"));
            // 1.5 is exactly representable as a float, so plain equality holds.
            Assert.Equal(1.5f, settings.GetObject("ScoreSettings").GetFloat("ScoreComboWindow"));
            Assert.False(settings.GetBool("DEBUG_AlwaysPromote"));

            DatabaseObject[] replays = null;
            // A key with no stored object is left out rather than returned as null, and the rest
            // keep the requested order: three keys go in and two objects come back.
            db.LoadKeys("Replays", new[] { "replay-rocky", "no-such-replay", "replay-digger" }, o => replays = o, e => Assert.Fail(e.Message));
            Assert.Equal(new[] { "replay-rocky", "replay-digger" }, Await(() => replays).Select(r => r.Key));
            Assert.Equal(80, replays[0].GetInt("ReplayStartX"));
            Assert.NotEmpty(replays[0].GetBytes("ReplayData"));

            // The board's index runs from the best score down, so the start bound 3000 is its top.
            DatabaseObject[] rows = null;
            // The arguments are the table, the index, a null third argument, start 3000, no stop
            // and a limit of 2. Two rows come back, with scores 2959 then 779, both at or below
            // the start.
            db.LoadRange("TableA", "Score", null, 3000, null, 2, o => rows = o, e => Assert.Fail(e.Message));
            Assert.Equal(new[] { "Rocky", "Pebble" }, Await(() => rows).Select(r => r.GetString("UserName")));
            Assert.Equal(new[] { 2959, 779 }, rows.Select(r => r.GetInt("Score")));
        }

        [Fact]
        public void Room_JoinsThroughTheDevelopmentServerTalksAndDisconnects_ABadJoinKeyIsRefused()
        {
            Client client = SignIn("demo", "demo1234");
            // Room joins go to this fixed endpoint, the same port the raw socket tests below use.
            client.Multiplayer.DevelopmentServer = new ServerEndpoint("127.0.0.1", 8184);
            var received = new List<string>();
            Connection connection = null;
            client.Multiplayer.CreateJoinRoom("$service-room$", "CavesRoomType", false, null, null, c =>
            {
                // Attached inside the join callback, so it is in place when ResponseLoginSuccess
                // arrives without being asked for.
                c.OnMessage += (sender, m) => received.Add(m.Type);
                connection = c;
            }, e => Assert.Fail(e.Message));
            Assert.True(Await(() => connection).Connected);

            connection.Send("RequestCheckConnection");
            // The list is handed back only once two message types have arrived, because Await
            // treats null as not yet.
            Await(() => received.Count == 2 ? received : null);
            Assert.Equal(new[] { "ResponseLoginSuccess", "ResponseCheckConnectionSuccess" }, received);

            string reason = null;
            // Subscribed before Disconnect so that the reason is caught even if the event fires
            // during the call.
            connection.OnDisconnect += (sender, message) => reason = message;
            connection.Disconnect();
            Await(() => reason);
            Assert.False(connection.Connected);

            // The library's own join, as CreateJoinRoom makes it, with a key the server never gave.
            PlayerIOError refused = null;
            // Only the error callback may fire here; the join and disconnect callbacks fail the
            // test.
            new Connection(new IPEndPoint(IPAddress.Loopback, 8184), "made-up-key", null, c => Assert.Fail("joined"),
                           s => Assert.Fail(s.ToString()), e => refused = e, false);
            Assert.Equal("GeneralError; Unknown or used join key", Await(() => refused).Message);

            // A connect refused at once, as the IPv6 loopback refuses a closed port.
            var closed = new TcpListener(IPAddress.IPv6Loopback, 0);
            // Listening on port 0 takes a free port from the system; stopping the listener
            // straight away leaves that port known and closed.
            closed.Start();
            client.Multiplayer.DevelopmentServer = new ServerEndpoint("::1", ((IPEndPoint)closed.LocalEndpoint).Port);
            closed.Stop();
            PlayerIOError unreachable = null;
            client.Multiplayer.CreateJoinRoom("$service-room$", "CavesRoomType", false, null, null, c => Assert.Fail("joined"), e => unreachable = e);
            Assert.Equal("GeneralError; Unable to connect, errorcode=ConnectionRefused", Await(() => unreachable).Message);
        }

        [Fact]
        public void Room_AWebsocketPeerGetsTheSameAnswersInFrames()
        {
            // Bytes comes from the serializer tests and gives a message in the library's wire
            // form, so both peers below send and expect the same bytes the library would.
            var join = Caves.Tests.Library.SocketSerializerTests.Bytes(Message.Create("join", "made-up-key"));
            var refusal = Caves.Tests.Library.SocketSerializerTests.Bytes(Message.Create("playerio.joinresult", false, (int)ErrorCode.GeneralError, "Unknown or used join key"));

            // The HTTP upgrade, then binary frames.
            using (var socket = new ClientWebSocket())
            {
                // Each wait is bounded at five seconds, so a silent server fails the asserts
                // instead of hanging the run.
                socket.ConnectAsync(new Uri("ws://127.0.0.1:8184/"), CancellationToken.None).Wait(5000);
                socket.SendAsync(new ArraySegment<byte>(join), WebSocketMessageType.Binary, true, CancellationToken.None).Wait(5000);
                var buffer = new byte[1024];
                var received = socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                Assert.True(received.Wait(5000));
                // The whole refusal must arrive as one binary message that fits the 1024-byte
                // buffer, byte for byte equal to the library's form.
                Assert.Equal(refusal, buffer.Take(received.Result.Count));
            }

            // The first byte 12, then Base64 text between 0x00 and 0xFF.
            using (var tcp = new TcpClient("127.0.0.1", 8184))
            {
                var stream = tcp.GetStream();
                // A stalled read throws after five seconds rather than blocking the test.
                stream.ReadTimeout = 5000;
                var frame = new[] { (byte)12, (byte)0 }.Concat(Encoding.ASCII.GetBytes(Convert.ToBase64String(join))).Concat(new[] { (byte)0xFF }).ToArray();
                stream.Write(frame, 0, frame.Length);
                var reply = new List<byte>();
                // Bytes are gathered until the closing 0xFF. The opening 0x00 stays in reply,
                // where it is checked and then skipped before decoding.
                for (int b = stream.ReadByte(); b != 0xFF; b = stream.ReadByte()) reply.Add((byte)b);
                Assert.Equal(0, reply[0]);
                Assert.Equal(refusal, Convert.FromBase64String(Encoding.ASCII.GetString(reply.Skip(1).ToArray())));
            }
        }
    }
}
