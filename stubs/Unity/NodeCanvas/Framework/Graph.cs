// Stand-in for NodeCanvas's Graph: holds no graph (graphs are engine assets); events sent to graphs are kept in EventLog and handed to EventSent's subscribers, so a test or the start can play the graphs' part.
using System;
using System.Collections.Generic;

namespace NodeCanvas.Framework
{
    public abstract class Graph
    {
        public static readonly List<GraphEvent> EventLog = new List<GraphEvent>();

        public static event Action<GraphEvent> EventSent;

        public static void SendGlobalEvent(string name)
        {
            Post(new GraphEvent(name, null, null, true));
        }

        public static void SendGlobalEvent<T>(string name, T value)
        {
            Post(new GraphEvent(name, value, null, true));
        }

        internal static void Post(GraphEvent graphEvent)
        {
            EventLog.Add(graphEvent);
            var handlers = EventSent;
            if (handlers != null)
            {
                handlers(graphEvent);
            }
        }
    }
}
