/*
 * Server-request state that sends the blackboard Message with no arguments over the registry
 * connection. Its subclasses reuse Message as the message type and add arguments.
 */
using Caves.src;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Caves.Nodes
{	
	[Category("Caves State")]
	public class RequestServerState : RequestServerStateBase {
        public BBParameter<string> Message;

        protected override void SendToServer()
        {
            Caves.src.Registry.I.connection.Send(Message.value);
        }
    }
}
