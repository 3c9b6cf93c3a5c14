namespace PlayerIOClient.Internal
{
    partial class ServiceChannel
    {
        /// <summary>
        /// The protocol buffer messages of the service API. Declared inside ServiceChannel so that
        /// the name Message in the message classes, the Call constraints and the WebChannel binds
        /// here and not to the public socket PlayerIOClient.Message.
        /// </summary>
        public interface Message : IBinarySerializable
        {
        }
    }
}
