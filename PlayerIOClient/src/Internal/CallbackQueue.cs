using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Carries events raised on socket and pool threads over to the engine's main loop: Enqueue
    /// may be called from any thread, and the queue is drained each frame by QueueRunner, so every
    /// callback and handler runs on the main thread.
    /// </summary>
    internal static class CallbackQueue
    {
        public abstract class Event
        {
            public abstract void Execute();
        }

        /// <summary>
        /// Calls Callback with Value.
        /// </summary>
        public class CallbackEvent<T> : Event
        {
            public Callback<T> Callback;
            public T Value;

            public override void Execute()
            {
                Callback(Value);
            }
        }

        static readonly Queue<Event> priorityEvents = new Queue<Event>();
        static readonly Queue<Event> events = new Queue<Event>();

        /// <summary>
        /// Events with priority run before the ordinary events still waiting. A room join's
        /// success callback is queued while the join result is handled; running it first lets the
        /// handlers it attaches see the messages that came in behind the join result.
        /// </summary>
        public static void Enqueue(Event evt, bool priority)
        {
            lock (events)
            {
                (priority ? priorityEvents : events).Enqueue(evt);
            }
            QueueRunner.Ensure();
        }

        /// <summary>
        /// Runs every waiting event, including those queued while draining. An exception from one
        /// event is logged, as the engine logs one from Update, and the rest still run.
        /// </summary>
        internal static void Drain()
        {
            while (true)
            {
                Event evt;
                lock (events)
                {
                    if (priorityEvents.Count > 0)
                        evt = priorityEvents.Dequeue();
                    else if (events.Count > 0)
                        evt = events.Dequeue();
                    else
                        return;
                }

                try
                {
                    evt.Execute();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }
        }
    }

    /// <summary>
    /// Runs the service calls' coroutines (the WWW requests) on the engine's main loop.
    /// </summary>
    internal static class CoroutineQueue
    {
        /// <summary>
        /// Starts the coroutine at once: it runs to its first yield before this returns.
        /// </summary>
        public static void Enqueue(System.Collections.IEnumerator routine)
        {
            QueueRunner.Ensure().StartCoroutine(routine);
        }
    }

    /// <summary>
    /// The hidden component the library creates on first use, kept across scene loads: it drains
    /// CallbackQueue every frame and runs CoroutineQueue's coroutines. If the engine destroys it,
    /// the next use makes a new one.
    /// </summary>
    internal class QueueRunner : MonoBehaviour
    {
        static QueueRunner instance;

        internal static QueueRunner Ensure()
        {
            if (instance == null)
            {
                var gameObject = new GameObject("PlayerIOClient.QueueRunner");
                DontDestroyOnLoad(gameObject);
                instance = gameObject.AddComponent<QueueRunner>();
            }
            return instance;
        }

        void Update()
        {
            CallbackQueue.Drain();
        }
    }
}
