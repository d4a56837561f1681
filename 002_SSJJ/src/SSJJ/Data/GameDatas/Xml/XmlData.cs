/*
 * Caches a table of T rows keyed by int. It is filled on the first read of dataMap from
 * XmlData.GetDataMap<T>() and kept until the setter replaces it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Schema;
namespace SSJJ.Data.GameDatas.Xml
{
    public abstract class XmlData<T> : XmlData where T : XmlData<T>
    {
        static Dictionary<int, T> m_dataMap;
        public static Dictionary<int, T> dataMap
        {
            get
            {
                if (m_dataMap == null)
                {
                    m_dataMap = XmlData.GetDataMap<T>();
                }
                return m_dataMap;
            }
            set
            {
                m_dataMap = value;
            }
        }
        /// <summary>
        /// Returns the first value that matches, or null when none does. Dictionary order is
        /// unspecified, so with several matches the choice is not fixed.
        /// </summary>
        public static T Select(Func<T, bool> condition)
        {
            return dataMap.Values.FirstOrDefault(dat => condition(dat));
        }
    }
}
