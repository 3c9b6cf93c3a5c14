namespace PlayerIOClient.Internal
{
    /// <summary>
    /// A client connection to a game server: received messages come out as IPlayerIOMessage.
    /// Setup, SendProtocolSelection, Send and Disconnect come from NetworkClient and SocketWorker.
    /// </summary>
    abstract class PlayerIOConnection : NetworkClient
    {
        public override void GotMessage(Message message)
        {
            GotMessage((IPlayerIOMessage)message);
        }

        public abstract void GotMessage(IPlayerIOMessage message);
    }
}
