// Stand-in for the back-end's web API: POST /api/{method} on loopback, answered in the framing the client's WebChannel reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using PlayerIOClient.Internal;

namespace Backend
{
    /// <summary>
    /// A plain HTTP/1.1 listener (one request a connection): the client sends its own Host header,
    /// which a prefix-matching listener would refuse. The body is the call's protobuf arguments; the
    /// answer is a token flag (1 + u16 big-endian length + UTF-8 token, or 0), then status 1 and
    /// the output message, or another status and the error output.
    /// </summary>
    internal sealed class ApiServer
    {
        readonly Db db;
        readonly Accounts accounts;
        readonly Action<string> log;
        readonly TcpListener listener;

        public ApiServer(int port, Db db, Accounts accounts, Action<string> log)
        {
            this.db = db;
            this.accounts = accounts;
            this.log = log;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            listener.Stop();
        }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    string path;
                    Dictionary<string, string> headers;
                    byte[] body = ReadRequest(stream, out path, out headers);
                    int method;
                    byte[] answer;
                    if (path.StartsWith("/api/") && int.TryParse(path.Substring(5), out method))
                    {
                        string token;
                        headers.TryGetValue("playertoken", out token);
                        answer = Answer(method, token, body);
                        WriteResponse(stream, "200 OK", answer);
                    }
                    else
                    {
                        log("api " + path + " -> 404");
                        WriteResponse(stream, "404 Not Found", new byte[0]);
                    }
                }
                catch (IOException)
                {
                    // the client went away
                }
            }
        }

        static byte[] ReadRequest(Stream stream, out string path, out Dictionary<string, string> headers)
        {
            var head = new List<byte>();
            while (head.Count < 4 || head[head.Count - 4] != '\r' || head[head.Count - 3] != '\n' || head[head.Count - 2] != '\r' || head[head.Count - 1] != '\n')
            {
                int b = stream.ReadByte();
                if (b < 0) throw new IOException("Connection closed in the request head");
                head.Add((byte)b);
            }
            string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            path = lines[0].Split(' ')[1];
            headers = lines.Skip(1).Select(l => l.Split(new[] { ':' }, 2))
                           .ToDictionary(p => p[0].Trim().ToLowerInvariant(), p => p.Length > 1 ? p[1].Trim() : "");
            string length;
            var body = new byte[headers.TryGetValue("content-length", out length) ? int.Parse(length) : 0];
            for (int read = 0; read < body.Length; )
            {
                int n = stream.Read(body, read, body.Length - read);
                if (n <= 0) throw new IOException("Connection closed in the request body");
                read += n;
            }
            return body;
        }

        static void WriteResponse(Stream stream, string status, byte[] body)
        {
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/octet-stream\r\nContent-Length: " +
                                                  body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }

        /// <summary>
        /// The framed answer to one call.
        /// </summary>
        byte[] Answer(int method, string token, byte[] body)
        {
            using (var response = new MemoryStream())
            {
                string newToken = null;
                string what = "method " + method;
                try
                {
                    ServiceChannel.Message output;
                    switch (method)
                    {
                        case 400:
                        {
                            var args = Read<ServiceChannel.SimpleConnectArgs>(body);
                            what = "SimpleConnect " + args.UsernameOrEmail;
                            // The name is looked up only as a key of data/Users.json, so an email
                            // address given here is reported as an unknown user. The public
                            // Player.IO SimpleConnect accepts either the username or the email.
                            newToken = accounts.Connect(args.UsernameOrEmail, args.Password);
                            output = new ServiceChannel.SimpleConnectOutput { Token = newToken, UserId = accounts.UserOf(newToken) };
                            break;
                        }
                        case 403:
                        {
                            var args = Read<ServiceChannel.SimpleRegisterArgs>(body);
                            what = "SimpleRegister " + args.Username;
                            newToken = accounts.Register(args.Username, args.Password);
                            output = new ServiceChannel.SimpleRegisterOutput { Token = newToken, UserId = accounts.UserOf(newToken) };
                            break;
                        }
                        case 27:
                        {
                            var args = Read<ServiceChannel.CreateJoinRoomArgs>(body);
                            what = "CreateJoinRoom " + args.RoomId;
                            var ticket = new Accounts.Ticket { UserId = accounts.UserOf(token) };
                            what += " for " + ticket.UserId;
                            output = new ServiceChannel.CreateJoinRoomOutput
                            {
                                RoomId = args.RoomId,
                                JoinKey = accounts.NewJoinKey(ticket),
                                Endpoints = new List<ServiceChannel.RoomServerEndpoint>
                                    { new ServiceChannel.RoomServerEndpoint { Address = "127.0.0.1", Port = RoomServer.Port } }
                            };
                            break;
                        }
                        case 103:
                        {
                            what = "LoadMyPlayerObject";
                            string userId = accounts.UserOf(token);
                            what += " " + userId;
                            lock (db)
                                output = new ServiceChannel.LoadMyPlayerObjectOutput
                                    { PlayerObject = DbJson.ToWire(userId, db.Get(Db.PlayerObjects, userId)) };
                            break;
                        }
                        case 85:
                        {
                            var args = Read<ServiceChannel.LoadObjectsArgs>(body);
                            what = "LoadObjects " + string.Join(" ", args.ObjectIds.Select(id => id.Table + "[" + string.Join(",", id.Keys) + "]"));
                            accounts.UserOf(token);
                            output = new ServiceChannel.LoadObjectsOutput { Objects = db.LoadObjects(args.ObjectIds) };
                            break;
                        }
                        case 97:
                        {
                            var args = Read<ServiceChannel.LoadIndexRangeArgs>(body);
                            what = "LoadIndexRange " + args.Table + "." + args.Index + " limit " + args.Limit;
                            accounts.UserOf(token);
                            var objects = db.LoadRange(args.Table, args.Index, args.StartIndexValue, args.StopIndexValue, args.Limit);
                            what += ": " + objects.Count;
                            output = new ServiceChannel.LoadIndexRangeOutput { Objects = objects };
                            break;
                        }
                        // Only six method numbers are answered here, and any other number gets a
                        // GeneralError error output. The public Player.IO web API serves many more
                        // calls, such as BigDB saves and PayVault.
                        default:
                            throw new ApiException(PlayerIOClient.ErrorCode.GeneralError, "The back-end stand-in has no method " + method);
                    }
                    WriteToken(response, newToken);
                    response.WriteByte(1);
                    Write(response, MessageSerializer.Serialize(output));
                    log("api " + what + " -> ok");
                }
                catch (Exception e)
                {
                    response.SetLength(0);
                    WriteToken(response, null);
                    response.WriteByte(0);
                    int code = (int)(e is ApiException ? ((ApiException)e).Code : PlayerIOClient.ErrorCode.GeneralError);
                    var registration = e as RegistrationException;
                    Write(response, method == 403
                        ? MessageSerializer.Serialize(new ServiceChannel.RegistrationError
                            { ErrorCode = code, ErrorMessage = e.Message, UsernameError = registration?.UsernameError, PasswordError = registration?.PasswordError })
                        : MessageSerializer.Serialize(new ServiceChannel.ErrorOutput { ErrorCode = code, ErrorMessage = e.Message }));
                    log("api " + what + " -> " + (PlayerIOClient.ErrorCode)code + ": " + e.Message);
                }
                return response.ToArray();
            }
        }

        /// <summary>
        /// The client sends one zero byte for arguments with no field set.
        /// </summary>
        static T Read<T>(byte[] body) where T : ServiceChannel.Message, new()
        {
            if (body.Length == 1 && body[0] == 0)
                return new T();
            using (var stream = new MemoryStream(body))
                return MessageSerializer.Deserialize<T>(stream);
        }

        static void WriteToken(Stream stream, string token)
        {
            if (token == null)
            {
                stream.WriteByte(0);
                return;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(token);
            stream.WriteByte(1);
            stream.WriteByte((byte)(bytes.Length >> 8));
            stream.WriteByte((byte)bytes.Length);
            Write(stream, bytes);
        }

        static void Write(Stream stream, byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
