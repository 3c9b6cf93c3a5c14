/*
 * Task that registers a handler for the response message, sends the request, and marks itself
 * completed when the response arrives, removing its handler so later messages of that type no
 * longer reach it.
 */
using Caves.System.TaskSystem;
using PlayerIOClient;

namespace Caves.Nodes
{
    public class ServerPing : IMiniTask
    {
        private readonly string _request;
        private readonly string _response;

        public ServerPing(string request, string response)
        {
            _request = request;
            _response = response;
        }

        public void Start()
        {
            // Registering before sending means the handler is already in place when the reply
            // comes back.
            Caves.src.Registry.I.connection.addMessageHandler(_response, HandleResponse);
            Caves.src.Registry.I.connection.Send(_request);
        }

        public bool IsCompleted { get; private set; }

        public void HandleResponse(Message m)
        {
            Caves.src.Registry.I.connection.removeMessageHandler(_response, HandleResponse);
            IsCompleted = true;
        }
    }
}
