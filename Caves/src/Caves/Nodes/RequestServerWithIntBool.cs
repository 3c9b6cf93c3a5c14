/*
 * Sends Message with one int and one bool argument over the registry connection, replacing the
 * no-argument send of RequestServerState.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Caves.Nodes
{
    [Category("Caves State")]
	public class RequestServerWithIntBool : RequestServerState {
        public BBParameter<int> Param1;
        public BBParameter<bool> Param2;

        protected override void SendToServer()
        {
            Caves.src.Registry.I.connection.Send(Message.value, Param1.value, Param2.value);
        }
    }
}
