/*
 * Assigns a new value through a ref parameter only when it differs from the current one, returning
 * true only when an assignment happened.
 */
using UnityEngine;
using System;

namespace SSJJ.UI
{
    /// <summary>
    /// 通用化的属性设置判断方法
    /// </summary>
    static class SetPropertyUtilityExt
    {
        public static bool SetColor(ref Color currentValue, Color newValue)
        {
            // Compares the four channels exactly, so a difference of any size in one channel
            // counts as a change.
            if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
        {
            if (currentValue.Equals(newValue))
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
        {
            // Two nulls count as equal. A null current value with a non-null new one is assigned
            // and returns true, while a non-null current value defers to its Equals.
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
                return false;

            currentValue = newValue;
            return true;
        }
    }
}
