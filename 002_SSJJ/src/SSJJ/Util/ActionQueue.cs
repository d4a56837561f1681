/*
 * Runs actions one at a time, each starting only after the previous one reports it has finished.
 * An action either takes a completion callback, and the queue waits until it is called, or is a
 * plain Action that counts as finished on return; coroutines and timed waits are wrapped into the
 * callback form through CoroutineTaskManager. The isLoading flag and m_queue hold the state: an
 * action added while idle runs at once, later ones wait as closures, and TryDequeue either starts
 * the next one or clears the flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SSJJ.Util
{
    public class ActionQueue
    {
        /// <summary>
        /// True from when an action starts until TryDequeue finds the queue empty; while true, new
        /// actions are queued instead of run.
        /// </summary>
        bool isLoading = false;
        Queue<Action> m_queue = new Queue<Action>();

        public ActionQueue()
        {
            isLoading = false;
        }

        /// <summary>
        /// The action receives TryDequeue as its callback and must call it when done, or isLoading
        /// stays true and every later action waits. Example: add async A, then B; A runs at once, B
        /// is queued, A's callback starts B, and B's callback finds the queue empty and clears the
        /// flag.
        /// </summary>
        public ActionQueue AddAction(Action<System.Action> actionCB)
        {
            if (isLoading==false)
            {
                isLoading = true;
                WaitAndDo(actionCB);
            }
            else
            {
                m_queue.Enqueue(()=> WaitAndDo(actionCB));
            }
            return this;
        }
        void WaitAndDo(Action<System.Action> actionCB)
        {
            actionCB.Invoke(TryDequeue);
        }
        void TryDequeue()
        {
            if (m_queue.Count > 0)
            {
                var temp = m_queue.Dequeue();
                temp.Invoke();
            }
            else
            {
                isLoading = false;
            }
        }
        /// <summary>
        /// A plain Action runs synchronously and TryDequeue follows at once, so a run of queued
        /// plain actions executes as nested calls, one stack level deeper per action.
        /// </summary>
        public ActionQueue AddAction(System.Action actionCB)
        {
            if (isLoading == false)
            {
                isLoading = true;
                WaitAndDo(actionCB,m_queue);
            }
            else
            {
                m_queue.Enqueue(()=>WaitAndDo(actionCB,m_queue));
            }
            return this;
        }
        void WaitAndDo(System.Action actionCB, Queue<Action> q)
        {
            actionCB.Invoke();
            TryDequeue();
        }

        /// <summary>
        /// The bool passed to the completion lambda is ignored; the queue advances whenever AddTask
        /// calls that lambda.
        /// </summary>
        public ActionQueue AddAction(IEnumerator actionCB)
        {
            return AddAction(obj =>
            {
                MonoSingleton<CoroutineTaskManager>.Instance.AddTask(actionCB, bo=>obj(), null, true);
            });
        }
        /// <summary>
        /// Hands the queue's callback to WaitSecondTodo with the given seconds, so actions added
        /// after Wait start only once that callback fires.
        /// </summary>
        public ActionQueue Wait(float second)
        {
            return AddAction(actionCB =>
            {
                MonoSingleton<CoroutineTaskManager>.Instance.WaitSecondTodo(actionCB, second, null);
            });
        }

        /// <summary>
        /// Drops pending closures and resets the flag so the next AddAction runs at once; an action
        /// already running is not stopped, and if it calls its callback later, TryDequeue works on
        /// the new queue.
        /// </summary>
        public void Clean()
        {
            m_queue.Clear();
            m_queue = new Queue<Action>();
            isLoading = false;
        }
    }
}
