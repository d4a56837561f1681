/*
 * Runs queued actions on Unity's main loop: any code calls AddAction, and the persistent singleton
 * drains the queue in its next Update.
 */
using UnityEngine;
using System;
using SSJJ.Utility;
using System.Collections.Generic;

namespace SSJJ.Util
{
    public class MonoActionPool : MonoSingleton<MonoActionPool>
    {
        private static Queue<Action> monoActionPool = new Queue<Action>();
        public override void Init()
        {
            base.Init();

            UnityEngine.Object.DontDestroyOnLoad(gameObject);
            gameObject.hideFlags |= HideFlags.HideAndDontSave;
        }
        public static void AddAction(Action act)
        {
            // Create is empty; going through Instance is what reaches the singleton before the
            // action is queued.
            Instance.Create();
            monoActionPool.Enqueue(act);
        }
        private void Create()
        {
            // make sure single tone exist
        }

        void Update()
        {
            // Count is rechecked on each pass, so an action queued by a running action also runs
            // in this pass; null entries are skipped.
            while (monoActionPool.Count > 0)
            {
                var action = monoActionPool.Dequeue();
                if (action != null)
                    action();
            }

            monoActionPool.Clear();
        }
    }
}
