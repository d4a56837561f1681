using UnityEngine;
using UnityEngine.Events;

namespace SSJJ.Battle
{
	/// <summary>
	/// 按钮按下的事件
	/// </summary>
	public class PressDownEvent:UnityEvent
	{
	}
}
