using UnityEngine;
using System.Collections.Generic;

#if UNITY_EDITOR
#endif

namespace SSJJ.Model
{
	public class TplActivityScript : ScriptableObject
	{
		
		public int id = 0;
		public string name;
		public int type;
		public string comment;
		public int priceType;
		public int price;
		public int onShelf;
		public string startTime;
		public string endTime;
		public int buyTimes;
		public int charLv;
		public List<int> packId = new List<int>();
		public int pool;
		//已挂载的任务id列表
		public List<int> missionId = new List<int>();
	}
}
