using System;
using System.Collections.Generic;

namespace Caves.System.TaskSystem
{
    /// <summary>
    /// Group mini task that are executed simultaneously.
    /// Used to combine result of several tasks into one.
    /// </summary>
    public class TaskGroup
    {
        private List<IMiniTask> _tasks;
        private bool _started;

        public TaskGroup()
        {
            _tasks = new List<IMiniTask>();
        }

        public void Add(IMiniTask task)
        {
            // The list is fixed once started, so IsCompleted always judges the same tasks that
            // were started.
            if (_started) throw new InvalidOperationException("Can't modify task list if group already started");
            _tasks.Add(task);
        }

        public void Start()
        {
            if (_started) throw new InvalidOperationException("Can't start already started group");
            _started = true;

            foreach (var task in _tasks)
            {
                task.Start();
            }
        }

        /// <summary>
        /// An empty group counts as completed, since TrueForAll is true on an empty list.
        /// </summary>
        public bool IsCompleted => _tasks.TrueForAll(t => t.IsCompleted);
    }
}
