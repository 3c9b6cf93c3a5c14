using System.IO.Compression;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Objects of this type exists to serialize objects that represents
    /// networked messages.
    /// </summary>
    abstract class MessageDeserializer
    {
        /// <summary>
        /// start and count mark the bytes to read; bytes outside that range in the array are not
        /// part of this call.
        /// </summary>
        public abstract void Deserialize(byte[] bytes, int start, int count, MessageHandler messageHandler);
    }
}
