// Stand-in for NodeCanvas's FSM graph: holds no states or transitions (graphs are engine assets); it is what a driven FSMState sends its events through (new FSM(owner), owner may be null), into Graph.EventLog.
using NodeCanvas.Framework;

namespace NodeCanvas.StateMachines
{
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
