/*
 * Wraps an Animator for a third-person body and keeps a per-key cache of the last values applied,
 * so callers can skip setting a value that has not changed. GetKeyCondition and SetKeyCondition
 * work as a pair on PropertyDic, and ChangeBody swaps the Animator and empties the cache.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SSJJ.Animation
{
    public class ThirdPeronAnimationState
    {
        public const int UnHuman = 10000;             // 无人的 对应的层
        public const int Human = 11000;               // 士兵 对应的层
        public const int Yaw = 12000;                 // Yaw  对应的参数
        public const int Pitch = 12100;               // Pitch  对应的参数

        public Animator animator;
        public Dictionary<int, object> PropertyDic = new Dictionary<int, object>();

        object dicValue = null;

        public ThirdPeronAnimationState(Animator animator)
        {
            this.animator = animator;
        }

        /// <summary>
        /// 更换人体
        /// </summary>
        /// <param name="animator"></param>
        public void ChangeBody(Animator animator)
        {
            this.animator = animator;
            // With the cache empty, GetKeyCondition returns true for every key, so all values get
            // applied again to the new Animator.
            PropertyDic.Clear();
        }


        public void SetBool(int key, int animParams, bool value)
        {
            animator.SetBool(animParams, value);
        }

        public void SetFloat(int key,int animParams,float value)
        {
            animator.SetFloat(animParams, value);
        }

        public void SetUnHumanLayerWeight(int layerIndex, int value)
        {
            // The int weight converts to float, so only whole weights such as 0 or 1 can be
            // passed.
            animator.SetLayerWeight(layerIndex, value);
        }

        public void SetHumanLayerWeight(int layerIndex, int value)
        {
            animator.SetLayerWeight(layerIndex, value);
        }

        public bool GetKeyCondition(int key,object value)
        {
            if(PropertyDic.ContainsKey(key))
                dicValue = PropertyDic[key];
            else
                dicValue = null;
            // The comparison uses the stored object's Equals, so types matter: a stored boxed int
            // 1 checked against 1 returns false, but checked against 1f returns true.
            if (dicValue == null || !dicValue.Equals(value))
            {
                return true;
            }
            return false;
        }

        public void SetKeyCondition(int key, object value)
        {
            if(PropertyDic.ContainsKey(key))
                PropertyDic[key] = value;
            else
                PropertyDic.Add(key, value);
        }
    }
}
