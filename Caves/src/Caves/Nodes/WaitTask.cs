/*
 * Task that completes once the given number of seconds of UTC clock time has passed since Start.
 */
using System;
using Caves.System.TaskSystem;

namespace Caves.Nodes
{
    public class WaitTask : IMiniTask
    {
        private readonly float _waitTime;
        private DateTime _startedTime;

        public WaitTask(float waitTime)
        {
            _waitTime = waitTime;
        }

        public void Start()
        {
            _startedTime = DateTime.UtcNow;
        }

        public bool IsCompleted
        {
            // Before Start the start time is DateTime.MinValue, so this reads as completed; a wait
            // of 0 completes at once.
            get { return (DateTime.UtcNow-_startedTime).TotalSeconds >= _waitTime; }
        }
    }
}
