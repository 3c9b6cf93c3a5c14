namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Socket features that differ between platforms.
    /// </summary>
    internal static class PlatformSupport
    {
        /// <summary>
        /// Whether Connection connects with Socket.ConnectAsync instead of a blocking Connect on a
        /// pool thread. Off: ConnectAsync returns false when it completes at once (as it can on
        /// loopback) and then raises no Completed event, which Connection does not handle; the
        /// blocking connect works everywhere.
        /// </summary>
        public static bool UseConnectAsync = false;
    }
}
