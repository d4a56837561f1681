using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.UI
{
    /// <summary>
    /// 基础UI交互定类，之后所有UI交互都集成这个类
    /// </summary>
    public class UIGenerBehavior : MonoBehaviour { }
}
