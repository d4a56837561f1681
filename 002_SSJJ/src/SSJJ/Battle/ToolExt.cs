/*
 * Starts a DoMove local-Y move on a transform at most once: the static list records every
 * transform already moved, and nothing here removes entries.
 */
using UnityEngine;

namespace SSJJ.Battle
{
    public static class ToolExt  {

        public static void MoveToLocalY(this Transform trans,float endValue,float duration)//扩展方法
        {
            if (!list.Contains(trans))
            {
                list.Add(trans);
                trans.gameObject.AddComponent<DoMove>().MoveToLocalY(endValue,  duration);
            }
        }

        static System.Collections.Generic.List<Transform> list = new System.Collections.Generic.List<Transform>();
    }
}
