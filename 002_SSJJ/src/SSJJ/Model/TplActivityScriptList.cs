using UnityEngine;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace SSJJ.Model
{
	public class TplActivityScriptList : ScriptableObject
	{
		public List<TplActivityScript> tplActivityList;
	}
}
