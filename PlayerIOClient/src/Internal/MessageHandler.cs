using System;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// This class provides the mechanism to actually send a message
    /// over a connection without having to bother with all the byte[]
    /// logic. This can be used either from a socket server or a socket
    /// client.
    /// </summary>

    abstract class MessageHandler : SafeWriter
    {
        /// <summary>
        /// This is a callback where you can react to eg. a remote peer 
        /// sending you a Message.
        /// </summary>
        /// <param name="message">
        /// The message that was sent.
        /// </param>
        
        public abstract void GotMessage(Message message);

        /// <summary>
        /// The receive counter is bumped before the handler runs. Exceptions from GotMessage are
        /// logged and swallowed so they never escape into the receive path.
        /// </summary>
        internal void SafeFireGotMessage(global::PlayerIOClient.Message message)
        {
            PerfMon.Received(0,1);

            try
            {
                this.GotMessage(message);
            }
            catch (Exception e)
            {
                this.LogWarn("Unhandled exception in GotMessage()", e);
            }
        }
    }
}
