/*
 * Reads fileName plus ".json", takes the array stored under a key equal to fileName, and numbers
 * its row objects from 1.
 */
using System.Collections.Generic;
using LitJson;
using SSJJ.Data;

namespace SSJJ.Json	{
	public class JsonParser
	{
		public static bool LoadIntMap(string fileName, out Dictionary<int, Dictionary<string, string>> dicFromXml) {
			dicFromXml = new Dictionary<int, Dictionary<string, string>> ();
			JsonData data = JsonMapper.ToObject(DataUtil.LoadFile(fileName+ ".json"));
			List<Dictionary<string, string>> list = JsonMapper.ToObject<List<Dictionary<string, string>>>(data[fileName].ToJson());
			for (int i = 0; i < list.Count; i++) {
				// Keys start at 1, so a three-row array gives keys 1, 2 and 3.
				dicFromXml.Add(i + 1,list [i]);
			}
			return true;
		}
	}
}
