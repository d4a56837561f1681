using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SSJJ.Data.GameDatas.Xml;
using SSJJ.Util;
using UnityEngine;

namespace SSJJ.Data
{
    /// <summary>
    /// Game data files (the tpl_* tables and the json rules) are read from
    /// StreamingAssets/GameData. Rows arrive as name → text maps and become objects of the row
    /// class: every public field or writable property whose name is a key gets the text converted
    /// to its type (StringEx.GetValue); members marked IgnoreData are skipped.
    /// </summary>
    public static class DataUtil
    {
        public static string DataFolder
        {
            get { return Path.Combine(Application.streamingAssetsPath, "GameData"); }
        }

        /// <summary>The file's text, or null when there is no such file.</summary>
        public static string LoadFile(string fileName)
        {
            string path = Path.Combine(DataFolder, fileName);
            if (!File.Exists(path))
            {
                Debug.LogWarning("DataUtil.LoadFile: no file " + path);
                return null;
            }
            return File.ReadAllText(path);
        }

        public static Dictionary<int, T> ParserStringDict2ClassDict<T>(Dictionary<int, Dictionary<string, string>> dataMap)
        {
            var result = new Dictionary<int, T>();
            if (dataMap == null)
                return result;
            foreach (var row in dataMap)
            {
                object item = ParserStringDict2Class(typeof(T), row.Value);
                var xmlRow = item as XmlData;
                if (xmlRow != null && !row.Value.ContainsKey("id"))
                    xmlRow.id = row.Key;
                result[row.Key] = (T)item;
            }
            return result;
        }

        public static object ParserStringDict2Class(Type type, Dictionary<string, string> row)
        {
            object item = Activator.CreateInstance(type, true);
            foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                string text;
                if (!property.CanWrite || property.IsDefined(typeof(IgnoreData), true) || !row.TryGetValue(property.Name, out text))
                    continue;
                property.SetValue(item, text.GetValue(property.PropertyType), null);
            }
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                string text;
                if (field.IsDefined(typeof(IgnoreData), true) || !row.TryGetValue(field.Name, out text))
                    continue;
                field.SetValue(item, text.GetValue(field.FieldType));
            }
            return item;
        }

        /// <summary>
        /// Loads every xml table (each XmlData row class) now, so that later reads don't stall,
        /// then calls done.
        /// </summary>
        public static void Preload(Action done)
        {
            foreach (var type in typeof(XmlData).Assembly.GetTypes())
            {
                if (type.IsAbstract || !typeof(XmlData).IsAssignableFrom(type))
                    continue;
                var generic = type.BaseType;
                while (generic != null && !(generic.IsGenericType && generic.GetGenericTypeDefinition() == typeof(XmlData<>)))
                    generic = generic.BaseType;
                if (generic == null)
                    continue;
                var map = generic.GetProperty("dataMap", BindingFlags.Static | BindingFlags.Public);
                if (map != null)
                    map.GetValue(null, null);
            }
            if (done != null)
                done();
        }
    }
}
