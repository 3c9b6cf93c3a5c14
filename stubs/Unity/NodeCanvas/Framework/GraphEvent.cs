// Stand-in for one NodeCanvas graph event as the stand-in keeps it in its log: the name, the value and where it was sent.
using NodeCanvas.StateMachines;

namespace NodeCanvas.Framework
{
    public sealed class GraphEvent
    {
        public readonly string Name;

        /// <summary>The value sent with the event; null when none was sent.</summary>
        public readonly object Value;

        /// <summary>The owner the event was sent to; null for a global event or an FSM without owner.</summary>
        public readonly FSMOwner Owner;

        /// <summary>True for Graph.SendGlobalEvent, which every graph in the scene receives.</summary>
        public readonly bool Global;

        public GraphEvent(string name, object value, FSMOwner owner, bool global)
        {
            Name = name;
            Value = value;
            Owner = owner;
            Global = global;
        }

        public override string ToString()
        {
            return Value == null ? Name : Name + "(" + Value + ")";
        }
    }
}
