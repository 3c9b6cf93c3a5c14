/*
 * Address and port pair whose values are fixed in the constructor, since both setters are private.
 */
using System;

namespace PlayerIOClient
{
    public sealed class ServerEndpoint
    {
        public ServerEndpoint(String address, int port)
        {
            Address = address;
            Port = port;
        }

        public String Address { get; private set; }

        public int Port { get; private set; }
    }
}
