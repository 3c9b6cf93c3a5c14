/*
 * Opens a TCP connection to a game server and joins a room through it. The constructor creates the
 * socket and connects, either asynchronously or on a thread-pool thread. Once connected, sendJoin
 * wraps the socket in a MsgConnection and sends a "join" message. Two one-shot handlers wait for
 * the "playerio.joinresult" reply or an early disconnect, and they decide between
 * connectedCallback and errorCallback. After that, incoming messages and disconnects from the
 * MsgConnection reach subscribers through CallbackQueue rather than on the socket thread.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;
using PlayerIOClient.Internal;

namespace PlayerIOClient
{
    public class Connection
    {
        MsgConnection con;
        MessageReceivedEventHandler _onMessage;
        DisconnectEventHandler _onDisconnect;

        /// <summary>
        /// Subscribers are stored in private delegates so that MessageEvent and DisconnectEvent can
        /// call them. Add and remove lock on the Connection itself.
        /// </summary>
        public event MessageReceivedEventHandler OnMessage
        {
            add
            {
                lock (this)
                {
                    _onMessage += value;
                }
            }
            remove
            {
                lock (this)
                {
                    _onMessage -= value;
                }
            }
        }

        public event DisconnectEventHandler OnDisconnect
        {
            add
            {
                lock (this)
                {
                    _onDisconnect += value;
                }
            }
            remove
            {
                lock (this)
                {
                    _onDisconnect -= value;
                }
            }
        }

        public bool Connected { get; private set; }

        /// <summary>
        /// Both fire methods only enqueue an event. Its Execute reads the handler list when the
        /// queue runs it, so any handler subscribed by then is called.
        /// </summary>
        void fireMessage(Message message)
        {
            CallbackQueue.Enqueue(new MessageEvent { Sender = this, Message = message }, false);
        }

        void fireDisconnected(string message)
        {
            CallbackQueue.Enqueue(new DisconnectEvent { Sender = this, DisconnectMessage = message ?? "" }, false);
        }

        /// <summary>
        /// Set up to finish asynchronously. Exactly one of socketConnectError, errorCallback or
        /// connectedCallback is expected to run later, and Connected stays false until the join
        /// succeeds.
        /// </summary>
        internal Connection(IPEndPoint ipEndpoint, string joinKey, Dictionary<string, string> joinData, Callback<Connection> connectedCallback, Callback<SocketError> socketConnectError, Callback<PlayerIOError> errorCallback, bool useSecureConnection)
        {
            var socket = new Socket(ipEndpoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

            MessageReceivedEventHandler joinResultHandler = null;
            DisconnectEventHandler joinDisconnectHandler = null;

            // This handler ignores every message until the join result arrives. It then
            // unsubscribes both join handlers, so it runs at most once.
            joinResultHandler = (sender, message) =>
            {
                if (message.Type != "playerio.joinresult") return;

                OnDisconnect -= joinDisconnectHandler;
                OnMessage -= joinResultHandler;

                // The join result holds a success flag at index 0. On failure it holds an
                // ErrorCode number at index 1 and a text at index 2. With no errorCallback, the
                // error is thrown from inside the queued handler.
                if (!message.GetBoolean(0u))
                {
                    var error = new PlayerIOError((ErrorCode)message.GetInt(1u), message.GetString(2u));
                    if (errorCallback == null) throw error;
                    errorCallback(error);
                    return;
                }

                Connected = true;
                connectedCallback(this);
            };

            // A disconnect before the join result is reported as ErrorCode.NetworkIssue carrying
            // the disconnect text.
            joinDisconnectHandler = (sender, message) =>
            {
                OnDisconnect -= joinDisconnectHandler;
                OnMessage -= joinResultHandler;

                var error = new PlayerIOError(ErrorCode.NetworkIssue, message);
                if (errorCallback == null) throw error;
                errorCallback(error);
            };

            // In both branches the join handlers are subscribed only after the socket connects and
            // before the join is sent, so the reply cannot arrive before a handler exists.
            if (PlatformSupport.UseConnectAsync)
            {
                var args = new SocketAsyncEventArgs();
                args.RemoteEndPoint = ipEndpoint;
                EventHandler<SocketAsyncEventArgs> connected = (sender, e) =>
                {
                    if (args.SocketError != SocketError.Success)
                    {
                        socketConnectError(args.SocketError);
                        return;
                    }
                    OnDisconnect += joinDisconnectHandler;
                    OnMessage += joinResultHandler;
                    sendJoin(socket, ipEndpoint, joinKey, joinData, useSecureConnection);
                };
                args.Completed += connected;
                // A connect that completes at once returns false and raises no Completed event.
                if (!socket.ConnectAsync(args)) connected(socket, args);
                return;
            }

            // A failed blocking connect reports only the SocketError code; the join handlers are
            // never attached.
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    socket.Connect(ipEndpoint);
                }
                catch (SocketException e)
                {
                    socketConnectError(e.SocketErrorCode);
                    return;
                }
                OnDisconnect += joinDisconnectHandler;
                OnMessage += joinResultHandler;
                sendJoin(socket, ipEndpoint, joinKey, joinData, useSecureConnection);
            });
        }

        /// <summary>
        /// The MsgConnection must exist before Send is called, because Send and Disconnect go
        /// through con. Until sendJoin runs, con is null.
        /// </summary>
        void sendJoin(Socket socket, EndPoint endpoint, string joinKey, Dictionary<string, string> joinData, bool useSecureConnection)
        {
            con = new MsgConnection { Owner = this };
            con.Setup(socket, endpoint, null, 0, 0, useSecureConnection);
            con.SendProtocolSelection(WebsocketProtocol.Binary);

            // The join message carries the join key first, then each joinData pair as two entries,
            // key and then value. For example, {"a":"1"} gives ("join", key, "a", "1").
            var joinMsg = Message.Create("join", joinKey);
            if (joinData != null)
            {
                foreach (var kv in joinData)
                {
                    joinMsg.Add(kv.Key);
                    joinMsg.Add(kv.Value);
                }
            }
            Send(joinMsg);
        }

        public void Disconnect()
        {
            Connected = false;
            con.Disconnect();
        }

        public void Send(Message message)
        {
            con.Send(message);
        }

        public void Send(string type, params object[] parameters)
        {
            con.Send(Message.Create(type, parameters));
        }

        private class DisconnectEvent : CallbackQueue.Event
        {
            public Connection Sender;
            public string DisconnectMessage;

            /// <summary>
            /// Execute runs when CallbackQueue dispatches the event. Having no subscribers is
            /// allowed and does nothing.
            /// </summary>
            public override void Execute()
            {
                if (Sender._onDisconnect == null) return;
                Sender._onDisconnect(Sender, DisconnectMessage);
            }
        }

        private class MessageEvent : CallbackQueue.Event
        {
            public Connection Sender;
            public Message Message;

            public override void Execute()
            {
                if (Sender._onMessage == null) return;
                Sender._onMessage(Sender, Message);
            }
        }

        private class MsgConnection : PlayerIOConnection
        {
            List<Message> queue;

            public Connection Owner;

            /// <summary>
            /// If a queue list exists, messages are buffered under a lock. The null check is
            /// repeated inside the lock, and if the queue was cleared meanwhile, the call recurses
            /// so the message is delivered directly.
            /// </summary>
            public override void GotMessage(IPlayerIOMessage message)
            {
                if (queue != null)
                {
                    lock (this)
                    {
                        if (queue == null)
                        {
                            GotMessage(message);
                            return;
                        }
                        queue.Add((Message)message);
                    }
                }
                else
                {
                    Owner.fireMessage((Message)message);
                }
            }

            /// <summary>
            /// The SocketError is not passed on; only the text reaches subscribers, with null
            /// turned into "".
            /// </summary>
            public override void Disconnected(SocketError error, string message)
            {
                Owner.Connected = false;
                Owner.fireDisconnected(message ?? "");
            }
        }
    }
}
