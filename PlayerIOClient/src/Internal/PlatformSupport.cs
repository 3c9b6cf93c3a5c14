namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Socket features that differ between platforms.
    /// </summary>
    internal static class PlatformSupport
    {
        /// <summary>
        /// Whether Connection connects with Socket.ConnectAsync instead of a blocking Connect on a
        /// pool thread.
        /// </summary>
        public static bool UseConnectAsync = true;
    }
}
