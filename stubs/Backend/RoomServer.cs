// Stand-in for the game server's sockets: rooms on 127.0.0.1:8184, spoken in the client library's own socket format.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using PlayerIOClient;
using PlayerIOClient.Internal;

namespace Backend
{
    /// <summary>
    /// Each connection is the library's NetworkClient on the server side: its first byte picks the
    /// protocol (0, binary; 11 or 12, or an HTTP upgrade, websocket frames), then come messages.
    /// The first must be "join" with a join key from CreateJoinRoom and the join data as key,
    /// value strings; it is answered
    /// "playerio.joinresult" true, or false with an error code and text and the connection is
    /// closed. After a join the player's messages go to its GameSession.
    /// </summary>
    internal sealed class RoomServer
    {
        /// <summary>
        /// The address the game itself uses for its development server.
        /// </summary>
        public const int Port = 8184;

        readonly Server server;
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, Port);
        readonly List<RoomConnection> connections = new List<RoomConnection>();

        public RoomServer(Server server)
        {
            this.server = server;
        }

        public void Start()
        {
            listener.Start();
            Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            listener.Stop();
            lock (connections)
            {
                foreach (var connection in connections.ToList())
                    connection.Disconnect();
            }
        }

        async Task AcceptLoop()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = await listener.AcceptSocketAsync();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                var connection = new RoomConnection(this);
                lock (connections)
                    connections.Add(connection);
                connection.Setup(socket, socket.RemoteEndPoint, null, 0, 0, false);
            }
        }

        void Got(RoomConnection connection, Message message)
        {
            if (connection.Session != null)
            {
                connection.Session.Handle(message);
                return;
            }
            if (message.Type != "join")
            {
                server.Log("room " + message.Type + " before join -> disconnected");
                connection.Disconnect();
                return;
            }
            Accounts.Ticket ticket = server.Accounts.Join(message.GetString(0));
            if (ticket == null)
            {
                server.Log("room join with an unknown key -> refused");
                connection.Send(Message.Create("playerio.joinresult", false, (int)ErrorCode.GeneralError, "Unknown or used join key"));
                connection.Disconnect();
                return;
            }
            connection.Session = new GameSession(server, ticket.UserId, connection.Send);
            connection.Send(Message.Create("playerio.joinresult", true));
            connection.Session.Joined(server.Accounts.FirstJoinAfterRegistration(ticket.UserId));
        }

        void Left(RoomConnection connection, string reason)
        {
            lock (connections)
                connections.Remove(connection);
            server.Log("room " + (connection.Session != null ? connection.Session.UserId : "connection") + " left: " + reason);
        }

        sealed class RoomConnection : NetworkClient
        {
            readonly RoomServer owner;
            public GameSession Session;

            public RoomConnection(RoomServer owner)
            {
                this.owner = owner;
            }

            public override void GotMessage(Message message)
            {
                owner.Got(this, message);
            }

            public override void Disconnected(SocketError error, string message)
            {
                owner.Left(this, message);
            }
        }
    }
}
