/*
 * State that sends a named request and stays active, with a processing indicator visible, until
 * the named response message arrives; it polls for completion each update and finishes the state
 * then.
 */
using NodeCanvas.StateMachines;
using ParadoxNotion.Design;

namespace Caves.Nodes
{
    [Category("Caves State/Request")]
    public class RequestWithResponse : FSMState
    {
        public string Request;
        public string Response;
        private ServerPing _serverPing;

        protected override void OnEnter()
        {
            AnimationUtils.I.showProcessing();
            _serverPing = new ServerPing(Request, Response);
            _serverPing.Start();

        }

        protected override void OnUpdate()
        {
            if (_serverPing.IsCompleted)
            {
                Finish();
            }
        }

        protected override void OnExit()
        {
            AnimationUtils.I.hideProcessing();
            // A new ServerPing is built on every entry, so the reference is only needed while the
            // state runs.
            _serverPing = null;
        }

    }
}
