// Stand-in for UnityEngine.AndroidJavaClass/AndroidJavaObject: the device's Java side, which answers every call
// with an empty value. Its movie player ("StartMoviePlayer") has no movie: it ends at once and, as the device
// does through UnitySendMessage, reports "MovieOver" with "0" to the scripts that listen for it.
using System;

namespace UnityEngine
{
    public partial class AndroidJavaObject : IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "StartMoviePlayer")
                EngineLoop.RunOnMainThread(() => SendToScripts("MovieOver", "0"));
        }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Empty<ReturnType>(); }
        public FieldType GetStatic<FieldType>(string fieldName) { return Empty<FieldType>(); }
        public void Dispose() { }

        static T Empty<T>()
        {
            if (typeof(T) == typeof(string)) return (T)(object)"";
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
            if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass("java.lang.Object");
            return default(T);
        }

        /// <summary>UnitySendMessage to every active script that has the method.</summary>
        static void SendToScripts(string method, string arg)
        {
            foreach (var mb in EngineLoop.LiveScripts())
                if (mb && mb.gameObject.activeInHierarchy && EngineLoop.FindMethod(mb.GetType(), method, 1) != null)
                    EngineLoop.InvokeMessage(mb, method, arg, false);
        }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
