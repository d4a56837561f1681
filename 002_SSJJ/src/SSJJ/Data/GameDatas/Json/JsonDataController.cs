/*
 * Loads a named JSON table as string rows keyed by int, then turns those rows into typed records;
 * a failed load is logged and gives an empty dictionary.
 */
using LitJson;
using SSJJ.Data;
using SSJJ.Json;
using System.Collections.Generic;

namespace SSJJ.Data.GameDatas.Json
{
	internal class JsonDataController
	{
		static JsonDataController m_instance;

		public Dictionary<int, T> FormatJsonData<T>(string fileName)
		{
			Dictionary<int, Dictionary<string, string>> dataMap = new Dictionary<int, Dictionary<string, string>>();
			if (!JsonParser.LoadIntMap(fileName, out dataMap))
			{
                UnityEngine.Debug.logger.LogError("GameData", "Load Failed");
				return new Dictionary<int, T>();
			}
			return DataUtil.ParserStringDict2ClassDict<T>(dataMap);
		}

	}

}
