// Stand-in for NodeCanvas's FSMOwner: holds no graph (graphs are engine assets); events sent to it are kept in its EventLog and Graph.EventLog and handed to Graph.EventSent's subscribers.
using System.Collections.Generic;
using NodeCanvas.Framework;
using UnityEngine;

namespace NodeCanvas.StateMachines
{
    /// <summary>
    /// Driver: <c>EventLog</c> holds the events sent to this owner, in order; <c>isRunning</c> turns true once
    /// StartBehaviour was called.
    /// </summary>
    public class FSMOwner : MonoBehaviour
    {
        public readonly List<GraphEvent> EventLog = new List<GraphEvent>();

        private bool _isRunning;

        public bool isRunning
        {
            get { return _isRunning; }
        }

        public void StartBehaviour()
        {
            _isRunning = true;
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
