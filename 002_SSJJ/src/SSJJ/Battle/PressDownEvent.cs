using UnityEngine;
using UnityEngine.Events;

namespace SSJJ.UI
{
	/// <summary>
	/// 按钮按下的事件
	/// </summary>
	public class PressDownEvent:UnityEvent
	{
	}
}
