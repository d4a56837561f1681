using System;
using System.Runtime.InteropServices;
using UnityEngine;
using BSPLib.Math;
using BSPLib;

namespace SSJJ.WizzardEngineLibraryCommon {
    public class UnityDebugTools : MonoBehaviour
    {
        /// <summary>
        /// The native side calls back with cdecl, so the delegate has to match that convention.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void MyDelegate(string str);

        [DllImport("LorvotoEngine")]
        public static extern void SetDebugFunction(IntPtr fp);

        private static MyDelegate callBackDelegate;

        void Awake()
        {
            // The delegate is kept in a static field so it stays reachable after Awake while the
            // native side still holds the raw function pointer.
            callBackDelegate = new MyDelegate(CallBackFunction);
            IntPtr intptrDelegate = Marshal.GetFunctionPointerForDelegate(callBackDelegate);
            SetDebugFunction(intptrDelegate);
        }

        static void CallBackFunction(string str)
        {
            Debug.Log(str);
        }
    }
}
