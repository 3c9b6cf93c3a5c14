// Stand-in for the engine's coroutines and yield instructions (Coroutine, WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // A running coroutine; yielding it waits until it has finished. Nested enumerators run on its stack.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        int waitFrame;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        // Null or anything unknown waits one frame; WaitForSeconds waits for game time.
        internal bool Ready(bool endOfFrame)
        {
            if (waitingFor is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (waitingFor is Coroutine) return ((Coroutine)waitingFor).done;
            if (waitingFor is AsyncOperation) return ((AsyncOperation)waitingFor).isDone;
            if (Time.frameCount <= waitFrame) return false;
            if (waitingFor is WaitForSeconds) return Time.time >= resumeAt;
            return true;
        }

        internal bool WaitsFor(Coroutine other) { return ReferenceEquals(waitingFor, other); }

        // Runs until the next yield that must wait; a finished nested enumerator resumes its parent at once.
        internal void Step()
        {
            waitingFor = null;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is Coroutine && ((Coroutine)y).done) continue;
                if (y is AsyncOperation && ((AsyncOperation)y).isDone) continue;
                waitingFor = y;
                waitFrame = Time.frameCount;
                if (y is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // Keeps the coroutine waiting, checked once a frame, while keepWaiting is true.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }

    // A scene load started by SceneManager.LoadSceneAsync; done once the scene has been built.
    public class AsyncOperation : YieldInstruction
    {
        bool done;

        public bool isDone { get { return done; } }

        internal void Complete() { done = true; }
    }
}
