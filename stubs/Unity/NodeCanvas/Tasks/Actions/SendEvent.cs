// Stand-in for NodeCanvas's stock "Send Event" action (the game's scripts import NodeCanvas.Tasks.Actions): sends its event to the graph's owner, or to every graph when global.
using NodeCanvas.Framework;

namespace NodeCanvas.Tasks.Actions
{
    public class SendEvent : ActionTask
    {
        public BBParameter<string> eventName = new BBParameter<string>();
        public bool sendGlobal;

        protected override void OnExecute()
        {
            if (sendGlobal)
            {
                Graph.SendGlobalEvent(eventName.value);
            }
            else
            {
                fsm.SendEvent(eventName.value);
            }
            EndAction(true);
        }
    }
}
