namespace PlayerIOClient.Internal
{
    /// <summary>
    /// The byte sink the socket MessageSerializer writes a message into.
    /// </summary>
    abstract class MessageStreamWriterBase
    {
        public abstract void Write(byte value);

        public abstract void Write(byte[] bytes, int offset, int count);
    }
}
