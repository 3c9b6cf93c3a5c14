/*
 * Sends Message with two int arguments over the registry connection in place of the inherited
 * no-argument send.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Caves.Nodes
{
	[Category("Caves State")]
	public class RequestServerWithIntInt : RequestServerState {
		public BBParameter<int> Param1;
		public BBParameter<int> Param2;
		
		protected override void SendToServer()
		{
			Caves.src.Registry.I.connection.Send(Message.value, Param1.value, Param2.value);
		}
	}
}
