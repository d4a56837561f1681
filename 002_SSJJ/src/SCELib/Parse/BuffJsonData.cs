/*
 * Serializable record for one buff entry: a type string, a position, integer yaw and radius, and a
 * custom id.
 */
using System;

namespace SCELib.Parse {
	[Serializable]
	public class BuffJsonData {
		//string名字的类型需要自行对应Buff.cs。
		public string type;
		public float x;
		public float y;
		public float z;
		public int yaw;
		public int radius;
		public int custom_id;
	}
}
