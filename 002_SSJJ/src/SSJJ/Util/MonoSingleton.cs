using UnityEngine;

namespace SSJJ.Util
{
    /// <summary>
    /// A component that exists once: Instance creates a GameObject named after the type with the
    /// component on first use and calls Init on it once.
    /// </summary>
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    instance = go.AddComponent<T>();
                    instance.Init();
                }
                return instance;
            }
        }

        public virtual void Init()
        {
        }
    }
}
