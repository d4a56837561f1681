using UnityEngine;

namespace SSJJ.Manager {
    /// <summary>
    /// Declares a delegate that receives a single log line as a string.
    /// </summary>
    public delegate void LogDelegate(string log);
}
