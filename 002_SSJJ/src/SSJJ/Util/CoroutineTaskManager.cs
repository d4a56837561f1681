using System;
using System.Collections;
using UnityEngine;

namespace SSJJ.Util
{
    /// <summary>
    /// Runs coroutines, delayed actions and repeating actions on one object that lives across
    /// scenes. Each returns a CoroutineTask that can be stopped; a task bound to an object ends
    /// when that object is destroyed. The finish callback gets true when the work ran to its end;
    /// a stopped task never calls it.
    /// </summary>
    public class CoroutineTaskManager : MonoSingleton<CoroutineTaskManager>
    {
        public class CoroutineTask
        {
            private readonly IEnumerator routine;
            private readonly Action<bool> onFinish;
            private readonly object bindObject;
            private readonly bool bound;

            public bool IsRunning { get; private set; }

            internal CoroutineTask(IEnumerator routine, Action<bool> onFinish, object bindObject)
            {
                this.routine = routine;
                this.onFinish = onFinish;
                this.bindObject = bindObject;
                this.bound = bindObject != null;
                IsRunning = true;
            }

            public void Stop()
            {
                IsRunning = false;
            }

            private bool BindAlive()
            {
                if (!bound)
                    return true;
                var unityObject = bindObject as UnityEngine.Object;
                return !ReferenceEquals(unityObject, null) ? unityObject != null : true;
            }

            internal IEnumerator Run()
            {
                while (IsRunning && BindAlive())
                {
                    if (!routine.MoveNext())
                    {
                        IsRunning = false;
                        if (onFinish != null)
                            onFinish(true);
                        yield break;
                    }
                    yield return routine.Current;
                }
                IsRunning = false;
            }
        }

        public override void Init()
        {
            base.Init();
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Starts the coroutine. keepAfterBindDestroyed lets the task run on after bindObject is
        /// destroyed.
        /// </summary>
        public CoroutineTask AddTask(IEnumerator routine, Action<bool> onFinish = null, object bindObject = null, bool keepAfterBindDestroyed = false)
        {
            var task = new CoroutineTask(routine, onFinish, keepAfterBindDestroyed ? null : bindObject);
            StartCoroutine(task.Run());
            return task;
        }

        /// <summary>Runs the action once after the given seconds.</summary>
        public CoroutineTask WaitSecondTodo(Action action, float seconds, object bindObject = null)
        {
            return AddTask(WaitRoutine(action, seconds), null, bindObject);
        }

        /// <summary>
        /// Runs the action every interval seconds, times times (a negative count repeats until the
        /// task is stopped or its bound object destroyed). firstDelay, when not negative, is the
        /// wait before the first run (0: at once) instead of one interval.
        /// </summary>
        public CoroutineTask LoopTodoByTime(Action action, float interval, int times = -1, object bindObject = null, float firstDelay = -1f)
        {
            return AddTask(LoopRoutine(action, interval, times, firstDelay), null, bindObject);
        }

        private static IEnumerator WaitRoutine(Action action, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (action != null)
                action();
        }

        private static IEnumerator LoopRoutine(Action action, float interval, int times, float firstDelay)
        {
            for (int i = 0; times < 0 || i < times; i++)
            {
                float wait = i == 0 && firstDelay >= 0 ? firstDelay : interval;
                if (wait > 0)
                    yield return new WaitForSeconds(wait);
                if (action != null)
                    action();
            }
        }
    }
}
