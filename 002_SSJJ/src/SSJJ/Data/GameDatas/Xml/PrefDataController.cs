/*
 * Builds a single object of a given type from one XML config file by copying each public
 * property's value from a name-to-string map, looked up by property name.
 */
using SSJJ.Data;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using System.Security.Cryptography;
using System.Xml;
using SSJJ.Util;
using System.Reflection;
using LitJson;
using SSJJ.Data.GameDatas;
using SSJJ.Json;

namespace SSJJ.Data.GameDatas.Xml
{
	/// <summary>
	/// 配置表数据控制器
	/// </summary>
	public class PrefDataController : Util.Singleton<PrefDataController> {

		//XML 配置表格加载类
		public object FormatXMLData(string fileName, Type type) {
			// The type must have a public parameterless constructor, because the instance is
			// created before anything is loaded.
			object XMLListT = Activator.CreateInstance(type);
			try {
				Dictionary<string, string> dataMap;
				if (!XMLParser.LoadInstance(fileName, out dataMap)){
					UnityEngine.Debug.logger.LogError("GameData", "Load Failed！");
					// On a failed load the caller gets the new instance with all properties left
					// at their defaults.
					return XMLListT;
				}
				PropertyInfo[] members = type.GetProperties();
				foreach (PropertyInfo member in members) {
					// Every property needs a key of the same name in dataMap; a missing key
					// throws, the catch logs it, and later properties stay at their defaults.
					member.SetValue(XMLListT, dataMap[member.Name].GetValue(member.PropertyType), null);
				}
			}catch(Exception e) {
                UnityEngine.Debug.logger.LogException(e);
            }
			return XMLListT;
		}
	}
}
