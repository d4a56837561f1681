using UnityEngine;
using System.Collections.Generic;

#if UNITY_EDITOR
#endif

namespace SSJJ.Model
{
	public class TplActivityScriptList : ScriptableObject
	{
		public List<TplActivityScript> tplActivityList;
	}
}
