/*
 * Serializable wrapper that holds an array of BuffJsonData in a field named buff.
 */
using System;

namespace SCELib.Parse {
	[Serializable]
	public class BuffJsonDatas {
		public BuffJsonData[] buff;
	}
}
