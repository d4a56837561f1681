/*
 * Keeps one lazily filled dictionary of records for each subclass T, keyed by int, and returns the
 * first record that matches a predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SSJJ.Data.GameDatas.Json
{
	public abstract class JsonData<T> : JsonData where T : JsonData<T>
	{
		private static Dictionary<int, T> m_dataMap;

		public static Dictionary<int, T> dataMap
		{
			get
			{
				// The map is fetched on the first read and reused after that; assigning null
				// through the setter makes the next read fetch it again.
				if (m_dataMap == null)
				{
					m_dataMap = JsonData.GetDataMap<T>();
				}
				return m_dataMap;
			}
			set { m_dataMap = value; }
		}

		public static T Select(Func<T, bool> condition)
		{
			// Returns null when no record matches, because T is a class type.
			return dataMap.Values.FirstOrDefault(data => condition(data));
		}
	}
}
