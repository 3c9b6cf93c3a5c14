namespace PlayerIOClient.Internal
{
    /// <summary>
    /// A message as a connection hands it on. Every received message is an MessageImpl, so
    /// receivers cast it to PlayerIOClient.Message.
    /// </summary>
    internal interface IPlayerIOMessage
    {
    }
}
