using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.UI.View
{
    /// <summary>
    /// 静态视图代码生成器生成的 View 层代码, 该类不可直接修改.
    /// 该类用于访问静态 UI 元素.
    /// </summary>
    public class RoomUIView : UIView
    {
    }
}
