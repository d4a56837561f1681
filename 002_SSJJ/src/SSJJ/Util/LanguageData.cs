/*
 * Defines three marker attributes for data properties. LanguageData also localizes a string
 * property by treating its current text as an id. DataAttibutes maps the tags "l", "k" and "i" to
 * these attribute types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Loader;
namespace SSJJ.Util
{
    public class LanguageData : Attribute
    {
        public LanguageData()
        {
        }
        public static void HandleProperty(object obj, PropertyInfo info)
        {
            // Properties that are not strings are left unchanged.
            if (info.PropertyType != typeof(string)) return;
            // The property is overwritten with the looked-up text.
            int id = (info.GetValue(obj, null) as string).GetValue<int>();
            info.SetValue(obj, LanguageManager.GetString(id), null);
        }
    }
    public class KeyValueData : Attribute
    {
        public KeyValueData()
        {
        }
    }
    public class IgnoreData : Attribute
    {
        public IgnoreData()
        {

        }
    }

    public class DataAttibutes
    {
        public static Dictionary<string, Type> attributes;
        /// <summary>
        /// The static constructor fills the map once, before first use.
        /// </summary>
        static DataAttibutes()
        {
            Dictionary<string, Type> dic = new Dictionary<string, Type>();
            dic.Add("l", typeof(LanguageData));
            dic.Add("k", typeof(KeyValueData));
            dic.Add("i", typeof(IgnoreData));
            attributes = dic;
        }
    }
}
