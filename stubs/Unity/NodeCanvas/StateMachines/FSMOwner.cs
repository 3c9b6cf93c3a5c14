// Stand-in for NodeCanvas's FSMOwner: holds no graph (graphs are engine assets); events sent to it are kept in Graph.EventLog and handed to Graph.EventSent's subscribers.
using NodeCanvas.Framework;
using UnityEngine;

namespace NodeCanvas.StateMachines
{
    public class FSMOwner : MonoBehaviour
    {
        public void StartBehaviour()
        {
        }

        public void SendEvent(string name)
        {
            Graph.Post(new GraphEvent(name, null, this, false));
        }

        public void SendEvent<T>(string name, T value)
        {
            Graph.Post(new GraphEvent(name, value, this, false));
        }
    }
}
