/*
 * Sends Message with a single int argument over the registry connection instead of the inherited
 * no-argument send.
 */
using Caves.src;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Caves.Nodes
{	
	[Category("Caves State")]
	public class RequestServerWithInteger : RequestServerState {
		public BBParameter<int> Param1;
		
		protected override void SendToServer()
		{
			Caves.src.Registry.I.connection.Send(Message.value, Param1.value);
		}
	}
}
