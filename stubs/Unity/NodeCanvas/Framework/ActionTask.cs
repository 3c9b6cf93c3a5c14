// Stand-in for NodeCanvas's ActionTask: an action node; its OnExecute runs when a test or the start drives it (Execute(fsm)) and it ends with EndAction.
using NodeCanvas.StateMachines;

namespace NodeCanvas.Framework
{
    /// <summary>
    /// Driver: <c>action.Execute(new FSM(owner))</c> runs OnExecute; <c>IsEnded</c> and <c>Succeeded</c> tell
    /// how it ended.
    /// </summary>
    public abstract class ActionTask
    {
        private FSM _fsm;
        private bool _isEnded;
        private bool _succeeded;

        protected FSM fsm
        {
            get { return _fsm; }
        }

        public bool IsEnded
        {
            get { return _isEnded; }
        }

        public bool Succeeded
        {
            get { return _succeeded; }
        }

        public void Execute(FSM fsm)
        {
            _fsm = fsm;
            _isEnded = false;
            _succeeded = false;
            OnExecute();
        }

        protected abstract void OnExecute();

        protected void EndAction(bool success)
        {
            _isEnded = true;
            _succeeded = success;
        }
    }
}
