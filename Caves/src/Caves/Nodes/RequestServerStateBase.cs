/*
 * Base for states that show a processing indicator while a server message is sent. Entry resets a
 * flag and shows the indicator, the first update sends once, and exit hides the indicator.
 */
using NodeCanvas.StateMachines;

namespace Caves.Nodes
{
	public abstract class RequestServerStateBase : FSMState
    {
        /// <summary>
        /// Reset on each entry, so each visit sends one request.
        /// </summary>
        private bool _requestSent;

        protected abstract void SendToServer();

        protected override void OnEnter()
        {
            _requestSent = false;
            AnimationUtils.I.showProcessing();
        }

        protected override void OnUpdate()
        {
            if (!_requestSent)
            {
                _requestSent = true;
                SendToServer();
            }
        }

        protected override void OnExit()
        {
            AnimationUtils.I.hideProcessing();
        }
    }
}
