/*
 * Runs one connected socket, optionally wrapped in TLS, and feeds its incoming bytes to a subclass
 * through ReceivedBytes. Setup stores the socket and replays any bytes read before handover. It
 * then either performs the TLS handshake or starts communicating at once. When
 * IsMainPlayerLoopThread is true, reads and writes chain through the BeginRead and BeginWrite
 * callbacks; otherwise a background thread loops blocking reads and sends are written
 * synchronously. Outgoing data waits in sendQueue, and isSendPaused keeps a single write batch in
 * flight. A null queue entry from Disconnect ends the connection after earlier data, and shutdown
 * runs its close steps and Disconnected only once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading;
using System.Security.Cryptography.X509Certificates;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Subclasses supply ReceivedBytes and Disconnected; deriving from MarshalByRefObject lets
	/// instances be used through a proxy across AppDomains.
	/// </summary>
	abstract class SocketWorker : MarshalByRefObject
	{
        /// <summary>
        /// Set by Disconnect; once it is true, startNextReceive starts no further reads.
        /// </summary>
        private bool wasDisconnectCalled;
        
        protected bool IsDebugEnabled;

        /// <summary>
        /// Stored as an int so that shutdown can swap 1 to 0 atomically with Interlocked.Exchange;
        /// Setup sets it to 1.
        /// </summary>
        private int isConnected;
        private bool socketIsClosed;
        /// <summary>
        /// A single 64 KB buffer is reused by every read, so the bytes passed to ReceivedBytes are
        /// overwritten by the next read.
        /// </summary>
        private byte[] receiveBuffer = new byte[65536];
        /// <summary>
        /// Also serves as the lock guarding batching in sendFromQueue; a null entry marks a
        /// requested disconnect.
        /// </summary>
        private Queue<MessageImpl.BufferSegment> sendQueue = new Queue<MessageImpl.BufferSegment>();
        private Socket socket;

        private Stream stream;
		private EndPoint remoteEndPoint;

        /// <summary>
        /// True while a write batch is in progress or before communication starts; sendFromQueue
        /// returns without sending while it is set, so writes never interleave.
        /// </summary>
        private bool isSendPaused;

        /// <summary>
        /// SendBytes closes the connection instead of queueing once this many entries are waiting.
        /// </summary>
        private int MaxOutstandingPackets = 200;
        /// <summary>
        /// Static, so the cap in saveError counts errors across every worker, not per connection.
        /// </summary>
        private static int errorCounter;

        private NetworkMeasureBase _bandwidth;

        /// <summary>
        /// The null marker goes in behind any pending data, so queued bytes are written before
        /// sendFromQueue reaches the marker and calls shutdown. If a write is in flight, the marker
        /// is reached when sentCallback resumes sending.
        /// </summary>
        public void Disconnect()
        {
            lock (sendQueue)
            {
                sendQueue.Enqueue(null);
                wasDisconnectCalled = true;
            }
            sendFromQueue();
        }

        protected void LogDebug(string message)
        {
        }
        protected void LogWarn(string message, Exception e)
        {
        }

        /// <summary>
        /// Tests the platform, not the current thread: as written it is true on every platform
        /// except OSXWebPlayer, which selects the callback-based Begin/End paths.
        /// </summary>
        public static bool IsMainPlayerLoopThread
        {
            // this only works in unity
            get { return UnityEngine.Application.platform != UnityEngine.RuntimePlatform.OSXWebPlayer; }
        }

        public EndPoint RemoteEndPoint
        {
            get { return remoteEndPoint; }
        }

        public bool IsConnected
        {
            get
            {
                var isConnected = this.isConnected;
                // The barrier after the read makes a reset of isConnected done by shutdown on
                // another thread visible here.
                Thread.MemoryBarrier();
                return isConnected != 0;
            }
        }

        // there's something wrong when an exception is thrown from ReceivedBytes. Plugins that don't catch and log the exception
        // and don't avoid further network communication may cause IIS to go berzerk emitting thousands of log messages per second.
        // we haven't determined the exact reasons yet...
        private void saveError(string message, Exception e)
        {
            // Only the calls that see the counter at 0, 1 and 2 queue a report; every later call
            // just increments it.
            if (errorCounter++ < 3)
            {
                // Reporting happens on the thread pool, so the receive path does not wait on the
                // web call, and any failure in reporting is ignored.
                ThreadPool.QueueUserWorkItem(delegate
                {
                    try
                    {
                        LogWarn(message, e);
                        string methodname = "PlayerIOClient.SocketLibrary";
                        ServiceChannel channel = PlayerIO.GetChannel();
                        channel.WriteError(methodname, e.Message, Environment.MachineName, e.StackTrace, null);
                    }
                    catch
                    {
                        //ignore all errors from the error logging.
                    }
                });
            }
        }

		/// <summary>
		/// Sets up the worker that communicates with the remote endpoint.
		/// </summary>
		public void Setup(Socket socket, EndPoint remoteEndPoint, byte[] initialBytes, int initalBytesStart, int initialBytesCount, bool useSecureConnection)
		{		
			if (IsDebugEnabled) LogDebug("Connection setup from " + remoteEndPoint);
			
			this.socket = socket;
			this.remoteEndPoint = remoteEndPoint;
			// Marked connected before the handshake so that a handshake failure can still go
			// through shutdown.
			isConnected = 1;

			// temporarily disable sending until communication is started
			isSendPaused = true;

			// Bytes already read from the socket before handover are processed first so they come
			// before anything read from the stream; a failure here is reported but does not stop
			// setup.
			if (initialBytes != null)
			{
				try
				{
					ReceivedBytes(initialBytes, initalBytesStart, initialBytesCount);
				}
				catch (Exception e)
				{
					saveError("Initial SocketConnection.ReceivedBytes ERROR: " + e.Message + ", Appdomain@ " + AppDomain.CurrentDomain.FriendlyName, e);
				}
			}

			// The thread-based path depends on blocking Read and Write calls on this stream.
			this.socket.Blocking = true;
			this.stream = new NetworkStream(this.socket);

            SocketSetup.SetKeepAlive(socket);
            // NoDelay turns off Nagle's algorithm, so small messages are sent without waiting to
            // be coalesced.
            socket.NoDelay = true;

			if (useSecureConnection)
			{
				try
				{
					LogDebug("client ssl handshake started");

					var cn = "*.playerio.com";

					var secureStream = new SslStream(stream, 
                        false, 
                        isValidCertificate);

                    // The async handshake continues in authenticateAsClientComplete; the
                    // synchronous path swaps in the TLS stream only after AuthenticateAsClient
                    // returns.
                    if (IsMainPlayerLoopThread)
                    {
                        secureStream.BeginAuthenticateAsClient(cn, authenticateAsClientComplete, secureStream);
                    }
                    else
                    {
                        secureStream.AuthenticateAsClient(cn);
                        stream = secureStream;
                        LogDebug("client ssl handshake completed");
                        startCommunicatingWithServerPostSslHandshake();
                    }
				}
				catch (Exception e)
				{
					// Any exception during the handshake closes the connection through shutdown.
					shutdown(SocketError.SocketError, "client ssl handshake failed. " + e.GetType().Name + ' ' + e.Message);
				}
			}
			else
			{
                startCommunicatingWithServerPostSslHandshake();
			}
		}

        /// <summary>
        /// A certificate is accepted only with no policy errors, or with a name mismatch as the
        /// sole error when its DNS name is a playerio.com subdomain. Combined flags such as
        /// NameMismatch plus ChainErrors do not equal NameMismatch and are rejected.
        /// </summary>
        private bool isValidCertificate(object sender, 
            X509Certificate certificate, 
            X509Chain chain, 
            SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
                return true;

            // when the client has gotten a server ip from the backend (as opposed to the DNS name)
            // the server name won't match the SSL cert
            // we still get a valid SSL connection even though cert validation will report SslPolicyErrors.RemoteCertificateNameMismatch
            // we allow this error as long as the certificate is issued for the game server domain, all other errors are forbidden
            if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateNameMismatch)
                return isGameServerCertificateName(certificate);

            return false;
        }

        /// <summary>
        /// Case-insensitive suffix test: "eu1.PlayerIO.com" passes, while "playerio.com" itself
        /// fails because it lacks the leading dot.
        /// </summary>
        private static bool isGameServerCertificateName(X509Certificate certificate)
        {
            if (certificate == null)
                return false;

            var name = new X509Certificate2(certificate).GetNameInfo(X509NameType.DnsName, false);
            if (string.IsNullOrEmpty(name))
                return false;

            return name.EndsWith(".playerio.com", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// In async mode this issues one BeginRead, and receiveCallback calls back here to chain
        /// the next read. In threaded mode it does one blocking read, and the thread loop calls it
        /// again; a read of 0 means the peer closed.
        /// </summary>
        private void startNextReceive()
        {
            if (!IsConnected)
            {
                shutdown(SocketError.NotConnected, "IsConnected=false in startNextReceive");
                return;
            }

            // After Disconnect no new read is started, while queued data still flushes through the
            // send path.
            if (!wasDisconnectCalled)
            {
                try
                {
                    if (IsMainPlayerLoopThread)
                    {
                        stream.BeginRead(receiveBuffer, 0, receiveBuffer.Length, receiveCallback, null);
                    }
                    else
                    {
                        var read = stream.Read(receiveBuffer, 0, receiveBuffer.Length);

                        if (read == 0)
                        {
                            shutdown(SocketError.Fault, "Read returned 0.");
                        }
                        else
                        {
                            receiveFinish(read);
                        }
                    }
                }
                catch (Exception e)
                {
                    shutdown(GetSocketError(e), "Read failed. " + e.GetType().Name + ' ' + e.Message);
                }
            }
        }

		/// <summary>
		/// The reason defaults to NotConnected. An exception maps to its socket error, a connected
		/// read of 0 maps to Disconnecting, and only a connected read with bytes reaches Success.
		/// </summary>
		private void receiveCallback(IAsyncResult ar)
		{
			try
			{
				Exception exception = null;
				var read = 0;

				try
				{
					read = stream.EndRead(ar);
				}
				catch (Exception e)
				{
				    exception = e;	
				}

			    var socketError = SocketError.NotConnected;
			    var reason = "not connected";

				if (exception != null)
				{
					socketError = GetSocketError(exception);
					reason = "EndRead failed. " + exception.GetType().Name + ' ' + exception.Message;
				}
				else if (IsConnected)
				{
					socketError = SocketError.Success;

					if (read == 0)
					{
						socketError = SocketError.Disconnecting;
						reason = "receivedBytes == 0";
					}
				}

				// Also covers the exception case, where read stays 0.
				if (read == 0 || socketError != SocketError.Success)
				{
					shutdown(socketError, reason);
					return;
				}

				receiveFinish(read);
                // The next read starts only after ReceivedBytes returns, so receiveBuffer is not
                // overwritten during processing.
                startNextReceive();
			}
			catch (Exception e)
			{
				shutdown(GetSocketError(e), "receiveCallback failed. " + e.GetType().Name + ' ' + e.Message);
			}
		}

	    /// <summary>
	    /// Bytes are counted in Bandwidth before parsing; an exception from the subclass is
	    /// reported through saveError and leaves the connection open.
	    /// </summary>
	    private void receiveFinish(int read)
	    {
		    Bandwidth.Received(read, 0);
				
		    try
		    {
			    ReceivedBytes(receiveBuffer, 0, read);
		    }
		    catch (Exception e)
		    {
			    saveError("SocketConnection.ReceivedBytes ERROR: " + e.Message + ", Appdomain: " + AppDomain.CurrentDomain.FriendlyName, e);
		    }
	    }

		
	    /// <summary>
	    /// Only the first caller to swap isConnected from 1 to 0 proceeds, so repeated closes from
	    /// the read, write and handshake paths are no-ops. Each close step has its own try so that
	    /// one failure does not skip the others.
	    /// </summary>
	    private void shutdown(SocketError errorCode, string message)
	    {
	        if (Interlocked.Exchange(ref isConnected, 0) == 0)
	            return;

		    if (IsDebugEnabled) LogDebug("Connection from " + remoteEndPoint + " was closed. Errorcode: " + errorCode + ", message: " + message);

			// the server might / most likely closed the connection before us so we might end up here with disconnect exceptions.
		    if(!socketIsClosed)
		    {
			    try { stream.Close(); } catch { }
			    try { socket.Disconnect(false); } catch { }
			    try { socket.Close(); } catch { }
		    }

		    Bandwidth.Closed();
			
		    // Disconnected runs last and at most once; exceptions it throws are swallowed.
		    try { Disconnected(errorCode, message); } catch {  }
	    }
		
	    public void SendBytes(byte[] bytes)
	    {
		    SendBytes(bytes, 0, bytes.Length);
	    }

	    public void SendBytes(byte[] bytes, int start, int count)
	    {
		    // prevent memory overflow when not enough bandwidth available. This mechanism probably could be improved.
		    if (sendQueue.Count >= MaxOutstandingPackets)
		    {
			    shutdown(SocketError.IOPending, "connection was dropped because there were too many outstanding packets");
			    return;
		    }

            if (IsDebugEnabled) LogDebug("SendBytes count = " + count);

            lock (sendQueue)
            {
                sendQueue.Enqueue(new MessageImpl.BufferSegment(bytes, start, count));
            }
            sendFromQueue();
        }

        /// <summary>
        /// The batch is taken under the lock, and isSendPaused is set so that concurrent callers
        /// return early. In synchronous mode this method writes and then calls itself until the
        /// queue drains; in async mode sentCallback clears the pause and calls it again.
        /// </summary>
        private void sendFromQueue()
        {
            if (!IsConnected)
            return;

            try
            {
                List<MessageImpl.BufferSegment> packagesToSend = new List<MessageImpl.BufferSegment>();
                int packagesTotalCount = 0; //The total amounts of bytes in the current package batch.

                lock (sendQueue)
                {
                    if (isSendPaused || sendQueue.Count == 0)
                        return;

                    isSendPaused = true;

                    do
                    {
                        // The null marker is peeked and left in the queue, so data before it is
                        // sent first and a later pass finds it at the head.
                        MessageImpl.BufferSegment package = sendQueue.Peek();

                        // a null entry marks a requested disconnect
                        if (package == null)
                            break;

                        packagesToSend.Add(sendQueue.Dequeue());
                        packagesTotalCount += package.Count;

                        //  This breaks the sendQueue batch cycle after more than 1MB of data has gathered,
                        //  even if more packages are waiting a new buffer is used to avoid
                        //  1. clients on slow connections never getting a packet, forever.
                        //  2. The possibility of allocating a buffer the size of the queue
                        if (sendQueue.Count <= 0 || packagesTotalCount >= 1024 * 1024)
                            break;
                    } while (true);
                }

                MessageImpl.BufferSegment packageToSend = null;

                // A single segment is written as is, while several are copied into one buffer so
                // that they go out in a single write.
                if (packagesToSend.Count == 1)
                {
                    //  Simple case only one item on the list
                    packageToSend = packagesToSend[0];
                }
                else if (packagesToSend.Count > 1)
                {
                    byte[] largeBuffer = new byte[packagesTotalCount];

                    int sendIndex = 0;
                    foreach (var package in packagesToSend)
                    {
                        Buffer.BlockCopy(package.Array, package.Start, largeBuffer, sendIndex, package.Count);
                        sendIndex += package.Count;
                    }

                    packageToSend = new MessageImpl.BufferSegment(largeBuffer);
                }


                // The batch is empty only when the null marker was at the head, since an empty
                // queue returned earlier.
                if (packageToSend == null)
                {
                    shutdown(SocketError.Disconnecting, "Disconnect");
                }
                else if (!IsMainPlayerLoopThread)
                {
                    stream.Write(packageToSend.Array, packageToSend.Start, packageToSend.Count);
                    Bandwidth.Sent(packageToSend.Count, 0);

                    // The pause is cleared only after the blocking write finishes, then the next
                    // pass sends whatever was queued meanwhile.
                    isSendPaused = false;
                    sendFromQueue();
                }
                else
                {
                    // isSendPaused stays true until sentCallback runs.
                    stream.BeginWrite(packageToSend.Array, packageToSend.Start, packageToSend.Count, sentCallback, packageToSend);
                }
            }
            catch (Exception e)
            {
                shutdown(GetSocketError(e), "BeginWrite failed. " + e.GetType().Name + ' ' + e.Message);
            }
        }

        /// <summary>
        /// A failed EndWrite closes the connection, and sending resumes only if the connection is
        /// still open.
        /// </summary>
        private void sentCallback(IAsyncResult ar)
        {
            try
            {
                var package = (MessageImpl.BufferSegment) ar.AsyncState;

                try
                {
                    stream.EndWrite(ar);
                    Bandwidth.Sent(package.Count, 0);
                }
                catch (Exception e)
                {
                    shutdown(GetSocketError(e), "EndWrite failed. " + e.GetType().Name + ' ' + e.Message);
                }

                if (IsConnected)
				{
					isSendPaused = false;
					sendFromQueue();
				}
            }
            catch (Exception e)
            {
                shutdown(GetSocketError(e), "error in sentCallback. " + e.GetType().Name + ' ' + e.Message);
            }
        }

        /// <summary>
        /// Called with a slice of receiveBuffer, or with the initial bytes from Setup; exceptions
        /// are reported by saveError and do not close the connection.
        /// </summary>
        public abstract void ReceivedBytes(byte[] buffer, int start, int count);

        /// <summary>
        /// Invoked from shutdown at most once, after the stream and socket are closed.
        /// </summary>
        public abstract void Disconnected(SocketError error, string message);

        public NetworkMeasureBase Bandwidth
        {
            // Created on first use with a one-second span.
            get { return _bandwidth ?? (_bandwidth = new NetworkMeasure(TimeSpan.FromSeconds(1))); }
        }

        /// <summary>
        /// The stream is replaced by the TLS stream only after EndAuthenticateAsClient succeeds,
        /// and only then does communication start.
        /// </summary>
        private void authenticateAsClientComplete(IAsyncResult ar)
        {
            try
            {
                var secureStream = (SslStream) ar.AsyncState;
                secureStream.EndAuthenticateAsClient(ar);
                stream = secureStream;

                LogDebug("client ssl handshake completed");

                startCommunicatingWithServerPostSslHandshake();
            }
            catch (Exception e)
            {
                shutdown(SocketError.SocketError, "client ssl handshake failed. " + e.GetType().Name + ' ' + e.Message);
            }
        }

        /// <summary>
        /// Returns if the connection was shut down during the handshake. Clearing the pause set in
        /// Setup lets data queued by SendBytes before this point go out.
        /// </summary>
        private void startCommunicatingWithServerPostSslHandshake()
        {
            if (!IsConnected)
                return;

            isSendPaused = false;

            if (IsMainPlayerLoopThread)
            {
                // in unity we don't have threads
                startNextReceive();
                sendFromQueue();
            }
            else
            {
                new Thread(delegate()
                {
                    while (IsConnected)
                    {
                        startNextReceive();
                    }
                })
                {
                    // As a background thread, the read loop does not keep the process alive.
                    IsBackground = true
                }.Start();

                sendFromQueue();
            }
        }

        /// <summary>
        /// Checks the exception and then its inner exception. For example, an IOException wrapping
        /// a SocketException with ConnectionReset yields ConnectionReset; anything else yields the
        /// generic SocketError.
        /// </summary>
        private static SocketError GetSocketError(Exception e)
        {
            // a SocketException can result from DNS lookups or as an aggregate exception, InnerException is always null for the latter (4.0.30319.1)
            var se = e as SocketException ?? e.InnerException as SocketException;

            return se != null ? se.SocketErrorCode : SocketError.SocketError;
        }
	}
}
