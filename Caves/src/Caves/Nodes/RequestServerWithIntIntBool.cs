/*
 * Sends Message with two int arguments followed by a bool over the registry connection, overriding
 * the inherited no-argument send.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Caves.Nodes
{
	[Category("Caves State")]
	public class RequestServerWithIntIntBool : RequestServerState {
		public BBParameter<int> Param1;
		public BBParameter<int> Param2;
        public BBParameter<bool> Param3;
		
		protected override void SendToServer()
		{
            Caves.src.Registry.I.connection.Send(Message.value, Param1.value, Param2.value, Param3.value);
		}
	}
}
