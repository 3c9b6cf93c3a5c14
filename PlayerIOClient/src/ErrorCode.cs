namespace PlayerIOClient
{
    /// <summary>
    /// Error codes carried by PlayerIOError. Codes from the service arrive as int32 and are cast
    /// to this enum unchecked, so the numbers are part of the protocol and must not be changed.
    /// </summary>
    public enum ErrorCode : int
    {
        /// <summary>
        /// An unspecified failure. It is 0, so an error output that carries no code reads as this.
        /// </summary>
        GeneralError = 0,

        /// <summary>
        /// The library could not reach the service or the game server (transport failure,
        /// dropped connection).
        /// </summary>
        NetworkIssue = 1,

        /// <summary>
        /// The name the game matches for the same failure as NetworkIssue.
        /// </summary>
        NetworkError = NetworkIssue,
    }
}
