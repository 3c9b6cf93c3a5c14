namespace PlayerIOClient.Internal
{
    /// <summary>
    /// The layer between the socket worker and the message handlers: handlers log through the
    /// worker's LogWarn and name the connection by IdAsString.
    /// </summary>
    abstract class SafeWriter : SocketWorker
    {
        /// <summary>
        /// The remote end point as text, for log lines; "unknown" before Setup.
        /// </summary>
        public string IdAsString
        {
            get { return RemoteEndPoint != null ? RemoteEndPoint.ToString() : "unknown"; }
        }
    }
}
