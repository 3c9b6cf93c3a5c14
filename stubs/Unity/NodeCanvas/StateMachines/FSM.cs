// Stand-in for NodeCanvas's FSM graph: holds no states or transitions (graphs are engine assets); it is what a driven FSMState sends its events through, into its owner's log.
using NodeCanvas.Framework;

namespace NodeCanvas.StateMachines
{
    /// <summary>
    /// Driver: <c>new FSM(owner)</c> (owner may be null) is passed to <c>FSMState.Enter</c>; events the state
    /// sends land in <c>owner.EventLog</c> and <c>Graph.EventLog</c> and reach <c>Graph.EventSent</c>.
    /// </summary>
    public class FSM : Graph
    {
        private readonly FSMOwner _owner;

        public FSM(FSMOwner owner)
        {
            _owner = owner;
        }

        public void SendEvent(string name)
        {
            Post(new GraphEvent(name, null, _owner, false));
        }
    }
}
