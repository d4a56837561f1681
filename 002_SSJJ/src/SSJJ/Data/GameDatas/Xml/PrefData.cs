/*
 * Loads one shared instance of each configuration type on demand. On the first read of
 * PrefData<T>.instance, GetInstance reads T's public static "fileName" field by reflection. It
 * then has PrefDataController.instance.FormatXMLData build the object from that name. If T has no
 * such field, the result is default(T), instance stays null, and the lookup runs again on the next
 * read.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using SSJJ.Util;

namespace SSJJ.Data.GameDatas.Xml
{
    public class PrefData
    {
        public static readonly string nameSpace = "SSJJ.Data.GameDatas.Xml";
        public static readonly string m_fileExtention = ".xml";
        protected static T GetInstance<T>()
        {
            var type = typeof(T);
            var field = type.GetField("fileName");
            if (field != null)
            {
                // GetValue(null) works only for a static field.
                var name = field.GetValue(null) as string;
                return (T)PrefDataController.instance.FormatXMLData(name, type);
            }
            else
            {
                return default(T);
            }
        }

    }

    /// <summary>
    /// The constraint T : PrefData&lt;T&gt; gives each concrete type its own m_Instance.
    /// </summary>
    public abstract class PrefData<T> : PrefData where T : PrefData<T>
    {
        private static T m_Instance;
        public static T instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = GetInstance<T>();
                }
                return m_Instance;
            }
            set
            {
                m_Instance = value;
            }
        }


    }
}
