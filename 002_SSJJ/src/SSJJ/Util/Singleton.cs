///
/// 单例模板
/// 
namespace SSJJ.Util
{
    /// <summary>
    /// Creates one T on first read through its public parameterless constructor, then calls Init
    /// once on it. Instance is assigned before Init runs, so Init can read instance without
    /// recursing.
    /// </summary>
    public abstract class Singleton<T> where T :  Singleton<T>, new()
    {
        private static T Instance = null;
        public static T instance
        {
            get
            {
                if (Instance == null)
                {
                    Instance = typeof(T).GetConstructor(new System.Type[] { }).Invoke(new object[] { }) as T;
                    Instance.Init();
                }
                return Instance;
            }
        }
        public virtual void Init()
        {

        }
    }
}
