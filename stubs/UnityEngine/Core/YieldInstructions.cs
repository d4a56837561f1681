// Stand-in for Unity's coroutine yield types: Coroutine, YieldInstruction, WaitForSeconds,
// WaitForEndOfFrame, WaitForFixedUpdate, WaitUntil, CustomYieldInstruction, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class YieldInstruction { }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float waitUntilTime;
        internal int steppedFrame = -1;
        internal bool done;
        internal bool running;

        internal Coroutine() { }

        internal bool Holds(IEnumerator e)
        {
            foreach (var x in stack) if (ReferenceEquals(x, e)) return true;
            return false;
        }
        internal void Stop()
        {
            done = true;
            stack.Clear();
            owner?.coroutines.Remove(this);
        }
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public sealed partial class WaitForFixedUpdate : YieldInstruction { }

    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed partial class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    /// <summary>An operation the engine finishes over frames (scene loads, asset requests).</summary>
    public partial class AsyncOperation : YieldInstruction
    {
        internal float progressValue;
        internal bool doneFlag;
        internal bool allowActivation = true;

        public bool isDone { get { return doneFlag; } }
        public float progress { get { return progressValue; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get { return allowActivation; } set { allowActivation = value; } }

        /// <summary>
        /// Ignores allowSceneActivation; in Unity a scene load held by false stops at 0.9 and never
        /// reports done.
        /// </summary>
        internal void Complete()
        {
            progressValue = 1f;
            doneFlag = true;
        }
    }
}
