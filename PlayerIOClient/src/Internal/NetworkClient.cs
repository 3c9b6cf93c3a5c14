using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using Protocol = PlayerIOClient.Internal.WebsocketProtocol;

namespace PlayerIOClient.Internal
{
    abstract class NetworkClient : MessageHandler
    {
        private MessageDeserializer deserializer;
        private WebsocketSerializer websocket;
        /// <summary>
        /// Throwing here makes every use of NetworkClient fail on a big-endian host.
        /// EndianBitConverter reverses bytes unconditionally, so it relies on a little-endian host.
        /// </summary>
        static NetworkClient()
        {
            // Assert: Machine is using little endian format.
            if (!BitConverter.IsLittleEndian)
                throw new Exception("You can't run the socket library on big endian " +
                    "machines: we only currently support running on little endian machines.");
        }

        // Indicates what protocol we are supposed to send
        private Protocol _protocol = Protocol.Auto;

        // The message serializer we use to manage sending and receiving messages        

        private MessageSerializer serializer = new MessageSerializer();

        public Protocol CurrentProtocol
        {
            get { return _protocol; }
        }

        /// <summary>
        /// Used to set the protcol before anything has been sent
        /// </summary>
        public void SendProtocolSelection(Protocol newProtocol)
        {
            // The protocol byte goes out before any message. The peer picks its protocol from this
            // first byte, as receivedBytes does in Auto mode.
            SendBytes(new byte[] { (byte)newProtocol });
            setProtocol(newProtocol, false);
        }

        private void setProtocol(Protocol newProtocol, bool isAutoSelection)
        {
            _protocol = newProtocol;
            switch (_protocol)
            {
                case Protocol.Binary: deserializer = serializer; break;
                case Protocol.WebsocketRfc6544Binary:
                case Protocol.WebsocketV76Base64: deserializer = websocket = new WebsocketSerializer(newProtocol, serializer); break;
            }
            // Only a protocol picked from received data fires the callback; SendProtocolSelection
            // does not.
            if (isAutoSelection)
                this.OnAutoProtocolSelection(newProtocol);
        }

        /// <summary>
        /// Send the specified message to the remote endpoint. This method
        /// wraps a lot of bytearray conversion logic.
        /// </summary>
        /// <param name="message">
        /// The message to send.
        /// </param>

        public void Send(global::PlayerIOClient.Message message)
        {
            PerfMon.Sent(0, 1);

            MessageImpl.BufferSegment bufferData = null;
            
            switch (CurrentProtocol)
            {
                case Protocol.Binary:
                case Protocol.WebsocketRfc6544Binary:
                case Protocol.WebsocketV76Base64:
                    // The serialized bytes are cached on the message, so sending one message on
                    // many connections serializes it once. The cache is never cleared here, so
                    // changes to the message after its first send are not sent.
                    if (message.SerializedCache_Binary == null)
                    {
                        using (var stream = new MessageStreamWriter())
                        {
                            serializer.Serialize(message, stream);
                            message.SerializedCache_Binary = new MessageImpl.BufferSegment(stream.GetBytes());
                        }
                    }
                    bufferData = message.SerializedCache_Binary;
                    // A websocket peer gets the same bytes inside a frame.
                    if (CurrentProtocol != Protocol.Binary)
                        bufferData = new MessageImpl.BufferSegment(websocket.Frame(bufferData.Array, bufferData.Start, bufferData.Count));
                    break;
                // Sending needs a chosen protocol. Call SendProtocolSelection first, or wait until
                // the first received byte picks one.
                case Protocol.Auto: throw new Exception("You can't send from a connection with Auto Protocol. First set the protcol to the desired type.");
            }

            SendBytes(bufferData.Array, bufferData.Start, bufferData.Count);
        }

        public override void ReceivedBytes(byte[] buffer, int start, int count)
        {
            receivedBytes(buffer, start, count);
        }

        public void receivedBytes(byte[] buffer, int start, int count)
        {
            
            switch (CurrentProtocol)
            {
                case Protocol.Binary:
                case Protocol.WebsocketRfc6544Binary:
                case Protocol.WebsocketV76Base64:
                    // A deserialization failure disconnects the peer instead of propagating to the
                    // caller.
                    try
                    {
                        deserializer.Deserialize(buffer, start, count, this);
                    }
                    catch (Exception e)
                    {
                        this.LogWarn("Unhandled exception while deserializing message from client@" + IdAsString + ", disconnecting.", e);
                        this.Disconnect();
                    }
                    break;

                // We have some catching up with the initial protocol negotiation/HTTP composition and transfer to do.
                case Protocol.Auto: {
                    // First byte decides
                    Protocol protocol = (Protocol)buffer[start];
                    // The first byte of the stream names the protocol. For the binary and
                    // websocket cases it is consumed, and the rest of the same chunk is processed
                    // again under the new protocol. For Http the byte is kept, since it is part of
                    // the request text.
                    switch (protocol)
                    {
                        case Protocol.Binary:
                        case Protocol.WebsocketRfc6544Binary:
                        case Protocol.WebsocketV76Base64:
                            setProtocol(protocol, true);
                            // If we still have more bytes, call ourself again with the adjusted buffer
                            if (count > 1)
                                this.receivedBytes(buffer, start + 1, count - 1);
                            break;

                        case Protocol.Http:
                            this.handleHttp(buffer, start, count);
                            break;

                        // An unknown first byte throws out of receivedBytes. Unlike
                        // deserialization errors, this is not caught here.
                        default: throw new Exception("Invalid protocol received");
                    }
                }
                        break;
            }
        }
        HttpRequest httpRequest;

        private void handleHttp(byte[] buffer, int start, int count)
        {
            // Request bytes build up across calls. Nothing is sent until AddBytes returns true.
            if (httpRequest == null)
                httpRequest = new HttpRequest();
            // Keep track of all the bytes we have received, so we may reply to some of them
            if (httpRequest.AddBytes(buffer, start, count))
            {
                String upgradeHeader = "";
                // Header names are looked up in lower case. The upgrade value is compared ignoring
                // case.
                if (httpRequest.Headers.TryGetValue("upgrade", out upgradeHeader)
                    && String.Compare(upgradeHeader, "websocket", true) == 0)
                {

                    // Websocket support a-la http://www.whatwg.org/specs/web-socket-protocol/#openingHandshake

                    // Send a HTTP response, as specified
                    using (var ms = new MemoryStream(2048))
                    {
                        using (StreamWriter writer = new StreamWriter(ms, new UTF8Encoding(false)))
                        {
                            var headers = httpRequest.Headers;
                            // HTTP lines end with CR LF, whatever the machine's own line end.
                            writer.NewLine = "\r\n";

                            writer.WriteLine("HTTP/1.1 101 WebSocket Protocol Handshake");
                            writer.WriteLine("Upgrade: websocket");
                            writer.WriteLine("Connection: Upgrade");
                            if (headers.ContainsKey("origin"))
                                writer.WriteLine("Sec-WebSocket-Origin: " + headers["origin"]);
                            writer.WriteLine("Sec-WebSocket-Location: ws://" + headers["host"] + httpRequest.Resource);
                            string protocol = null;
                            if (headers.TryGetValue("sec-websocket-protocol", out protocol))
                                writer.WriteLine("Sec-WebSocket-Protocol: " + protocol);

                            // A sec-websocket-key header selects the newer handshake; otherwise
                            // the key1/key2 handshake is used.
                            if (headers.ContainsKey("sec-websocket-key"))
                            {
                                // Sec-WebSocket-Key (hybi)
                                var responseToken = headers["sec-websocket-key"] + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
                                // The accept value is Base64(SHA-1(key + fixed suffix)). The
                                // client computes the same value and rejects the handshake on any
                                // mismatch.
                                var responseHash = Convert.ToBase64String(SHA1.Create().ComputeHash(
                                    System.Text.Encoding.UTF8.GetBytes(responseToken)));
                                writer.WriteLine("Sec-WebSocket-Accept: " + responseHash);
                                // The blank line ends the headers. Flush moves the text into ms
                                // before ToArray.
                                writer.WriteLine("");
                                writer.Flush();
                                setProtocol(Protocol.WebsocketRfc6544Binary, true);
                            }
                            else
                            {
                                // Sec-WebSocket Key1 and Key2 (hixie-76, before the real standard came about)
                                writer.WriteLine("");
                                // Flush before writing raw bytes to ms; otherwise buffered header
                                // text would end up after the hash.
                                writer.Flush();

                                // the first 8 bytes of the byte array are filled from the two keys below
                                byte[] challengeResponse = new byte[16];

                                // Read 8 bytes for challenge
                                httpRequest.Body.Read(challengeResponse, 8, 8);

                                // expand the two Keys from "sec-websocket-key1" and "sec-websocket-key2" into their two integers 
                                addKeyBytes(challengeResponse, 0, headers["sec-websocket-key1"]);
                                // challengeResponse layout: bytes 0-3 hold key1's number and bytes
                                // 4-7 key2's, both big-endian, followed by 8 challenge bytes from
                                // the body. The 16-byte MD5 of this is the reply.
                                addKeyBytes(challengeResponse, 4, headers["sec-websocket-key2"]);

                                // hash the two integers concatenated with the challenge 
                                byte[] HashByte = MD5.Create().ComputeHash(challengeResponse);

                                // send the hashed response
                                ms.Write(HashByte, 0, HashByte.Length);

                                // The protocol is switched before the reply is sent, so bytes that
                                // follow the handshake are decoded as websocket frames.
                                setProtocol(Protocol.WebsocketV76Base64, true);
                            }
                            this.SendBytes(ms.ToArray());
                        }
                    }
                }
                else
                {
                    // A request that is not an upgrade gets at most one reply, and then the
                    // connection is always closed.
                    var result = this.GetHttpReply(httpRequest);
                    // If no response received, we just close the connection. The client will acknowledge this by closing on its end.
                    if (result != null)
                    {
                        using (System.IO.MemoryStream ms = new System.IO.MemoryStream(2048))
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(ms))
                        {
                            writer.WriteLine("HTTP/1.1 200 OK");

                            // These overwrite any headers of the same name set by GetHttpReply.
                            result.Headers["Cache-Control"] = "private";
                            result.Headers["Content-Type"] = result.ContentType;
                            result.Headers["Server"] = "GameServer";
                            result.Headers["Connection"] = "close";
                            // "R" with the invariant culture gives the fixed English HTTP date
                            // format, whatever the machine's locale.
                            result.Headers["Date"] = DateTime.UtcNow.ToString("R", System.Globalization.CultureInfo.InvariantCulture); //Sun, 27 Feb 2011 17:44:42 GMT
                            // Counts the bytes of Content, which are written unencoded after the
                            // headers.
                            result.Headers["Content-Length"] = result.Content.Length.ToString();

                            foreach (var h in result.Headers)
                            {
                                writer.Write(h.Key);
                                writer.Write(": ");
                                writer.WriteLine(h.Value);
                            }
                            writer.WriteLine();
                            // Flush so the header text sits in ms before the body bytes are
                            // written directly after it.
                            writer.Flush();
                            ms.Write(result.Content, 0, result.Content.Length);

                            this.SendBytes(ms.ToArray());
                        }
                    }
                    this.Disconnect();
                }
            }
        }

        /// <summary>
        /// Adds the numeric bytes from the key into the right position in the challengeResponse array.
        /// </summary>
        /// <param name="position">Defines whether we are doing Key1 (0) or Key2 (4) </param>
        private void addKeyBytes(byte[] challengeResponse, int position, string key)
        {
            // take the numeric characters in key, placing only them in numericKey
            char[] keyArr = key.ToCharArray();
            // Concatenates the key's digits and divides by the number of spaces. For example, "12
            // 3 4" gives 1234 / 2 = 617, written as 00 00 02 69. A key with no digits throws
            // FormatException; a key with no spaces throws DivideByZeroException.
            Int64 numericKey = Int64.Parse(
                new string(Array.FindAll<char>(keyArr, keyChar => keyChar >= '0' && keyChar <= '9'))
                );
            // count the spaces in key
            int numSpaces = Array.FindAll<char>(key.ToCharArray(), c => c == ' ').Length;

            // Divide the numeric characters by the spaces. This gives you an integer. If this doesn't come out even, round down.
            int hashPiece = (int)(numericKey / numSpaces);

            // Convert the integer into a big-endian byte string.
            var hashPieceBytes = BitConverter.GetBytes(hashPiece);
            // Unlike EndianBitConverter, this reverses only on a little-endian host, so the bytes
            // are big-endian either way.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(hashPieceBytes);
            }
            Array.Copy(hashPieceBytes, 0, challengeResponse, position, 4);
        }
        #region CallBacks

        public virtual void OnAutoProtocolSelection(Protocol selectedProtocol) { }
        /// <summary>
        /// Returning null closes the connection without sending any HTTP reply.
        /// </summary>
        public virtual HttpResponse GetHttpReply(HttpRequest request) { return null; }

        #endregion

    }
}
