// Stand-in for the "Loom" Unity threading helper (a plug-in script the game shipped, not present here):
// a main-thread action queue (optionally delayed) and RunAsync on a worker thread. Written from the callers.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace SSJJ.Utility
{
    public class Loom : MonoBehaviour
    {
        private struct DelayedAction
        {
            public float time;
            public Action action;
        }

        private static Loom current;
        private static readonly object gate = new object();
        private static readonly List<Action> actions = new List<Action>();
        private static readonly List<DelayedAction> delayed = new List<DelayedAction>();

        /// <summary>The object that drains the queue each frame; made on first use.</summary>
        public static Loom Current
        {
            get
            {
                if (current == null)
                {
                    var go = new GameObject("Loom");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    current = go.AddComponent<Loom>();
                }
                return current;
            }
        }

        /// <summary>Queues the action to run on the main thread in a later frame.</summary>
        public static void QueueOnMainThread(Action action)
        {
            QueueOnMainThread(action, 0f);
        }

        /// <summary>Queues the action to run on the main thread once the delay (seconds) has passed.</summary>
        public static void QueueOnMainThread(Action action, float time)
        {
            if (current == null)
                lock (gate)
                    if (current == null)
                        current = Current;
            lock (gate)
            {
                if (time != 0f)
                    delayed.Add(new DelayedAction { time = -1f - time, action = action });
                else
                    actions.Add(action);
            }
        }

        /// <summary>Runs the action on a worker thread.</summary>
        public static Thread RunAsync(Action action)
        {
            var thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { Debug.LogException(e); }
            });
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        private void Awake()
        {
            current = this;
        }

        private void Update()
        {
            List<Action> run = new List<Action>();
            float now = Time.time;
            lock (gate)
            {
                run.AddRange(actions);
                actions.Clear();
                for (int i = delayed.Count - 1; i >= 0; i--)
                {
                    var d = delayed[i];
                    // A delay queued from another thread can't read Time: it is stamped here, on its first frame.
                    if (d.time < 0f)
                    {
                        d.time = now + (-d.time - 1f);
                        delayed[i] = d;
                    }
                }
                for (int i = 0; i < delayed.Count; i++)
                {
                    if (delayed[i].time <= now)
                    {
                        run.Add(delayed[i].action);
                        delayed.RemoveAt(i);
                        i--;
                    }
                }
            }
            foreach (var action in run)
                action();
        }
    }
}
