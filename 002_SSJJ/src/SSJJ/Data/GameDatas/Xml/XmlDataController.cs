/*
 * Loads a named XML table as string rows keyed by int and turns each row into a typed record of T;
 * a failed load is logged and gives an empty dictionary.
 */
using SSJJ.Data;
using System.Collections.Generic;
using SSJJ.Util;

namespace SSJJ.Data.GameDatas.Xml
{
	/// <summary>
	/// 配置表数据控制器
	/// </summary>
	internal class XmlDataController
	{
		static XmlDataController m_instance;
		public Dictionary<int, T> FormatXMLData<T>(string fileName)
		{
			Dictionary<int,Dictionary<string, string>> dataMap = new Dictionary<int,Dictionary<string, string>>();
			if (!XMLParser.LoadIntMap(fileName, out dataMap))
			{
                UnityEngine.Debug.logger.LogError("GameData", "数据加载失败！");
				return new Dictionary<int,T>();
			}
			return DataUtil.ParserStringDict2ClassDict<T>(dataMap);
		}
	}
}
