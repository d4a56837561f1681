/*
 * Reads XML data tables from the "Scenes/scene_lobby_data" asset bundle through a single shared
 * instance. initXml parses the configured tables, each named tpl_<name>.xml, into hashlist[name],
 * which maps an int id to a Hashtable of child-element text. readXML returns each row as a
 * dictionary of child element name to inner text. readXMLShopNotice reads attributes instead.
 * Every method expects a "root" element whose children are the rows, and no external resolver is
 * used while parsing.
 */
using System;
using System.Xml;
using System.Collections;
using Loader;
using System.Collections.Generic;
using UnityEngine;

namespace SSJJ.Lobby
{
    public class XmlReader
    {
        /// <summary>
        /// Created eagerly when the class is first used; the private constructor means this is the
        /// only instance.
        /// </summary>
        private static XmlReader instance = new XmlReader();

        /// <summary>
        /// 运行时加载的配置文件
        /// </summary>
        public ArrayList templateName;
        public static XmlReader Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// To load another table in initXml, append its base name here; the file must be named
        /// tpl_&lt;name&gt;.xml in the bundle.
        /// </summary>
        private XmlReader()
        {
            ArrayList list = new ArrayList();
            list.Add("weapon_storage");//武器表
            list.Add("taskperday");//每日任务
            list.Add("taskperday_award");
            templateName = list;
        }

        public void initXml(Hashtable hashlist)
        {
            AssetBundle bun = AssetManager.GetBundle("Scenes/scene_lobby_data");

            foreach (string tmep in templateName)
            {
                string fileName = "tpl_" + tmep + ".xml";
                // A missing file still leaves an empty Hashtable stored under the table name.
                TextAsset xmlFile = bun.LoadAsset<TextAsset>(fileName);
                Hashtable hashset = new Hashtable();

                if (xmlFile != null)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(xmlFile.text);
                    XmlNodeList nodelist = doc.SelectSingleNode("root").ChildNodes;
                    foreach (XmlElement item in nodelist)
                    {
                        Hashtable record = new Hashtable();
                        int index = 1;
                        foreach (XmlElement item2 in item.ChildNodes)
                        {
                            record[item2.Name] = item2.InnerText;
                        }

                        if (record["id"] == null)
                        {
                        	Debug.Log("tmp error!!" + tmep);
                        }
                        // All values are strings. Convert.ToInt32 of a missing id gives 0, so such
                        // a row is logged and stored under key 0. A duplicate id overwrites the
                        // earlier row.
                        hashset[Convert.ToInt32(record["id"])] = record;
                    }
                }
                hashlist[tmep] = hashset;
            }
        }

        /// <summary>
        /// Takes the full asset name, including extension, and returns null when the bundle is
        /// missing. Within a row, repeated child names keep the last value.
        /// </summary>
        public List<Dictionary<string, string>> readXML(string fileName)
        {
            string xmlContent = null;
            AssetBundle bun = AssetManager.GetBundle("Scenes/scene_lobby_data");
            if (bun)
            {
                TextAsset xmlFile = bun.LoadAsset<TextAsset>(fileName);
                if (xmlFile == null)
                {
                    Debug.LogError("XML 文件不在bundle中 " + fileName);
                }
                else
                    xmlContent = xmlFile.text;
            }
			else
			{
				Debug.LogError("bundle 不存在");
				return null;
			}

            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlContent);
            XmlNodeList nodelist = doc.SelectSingleNode("root").ChildNodes;
            foreach (XmlElement item in nodelist)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                foreach (XmlElement item2 in item.ChildNodes)
                {
                    dic[item2.Name] = item2.InnerText;
                }
                list.Add(dic);
            }
            return list;
        }

        /// <summary>
        /// Example: &lt;item shopid="3"&gt;&lt;n id="7" name="abc"/&gt;&lt;/item&gt; becomes
        /// {"shopid":"3","id7":"abc"}.
        /// </summary>
        public List<Dictionary<string, string>> readXMLShopNotice(string fileName)
        {
            string xmlContent = null;
            AssetBundle bun = AssetManager.GetBundle("Scenes/scene_lobby_data");
            if (bun)
            {
                TextAsset xmlFile = bun.LoadAsset<TextAsset>(fileName);
                if (xmlFile == null)
                {
                    Debug.LogError("XML 文件不在bundle中 " + fileName);
                }
                else
                    xmlContent = xmlFile.text;
            }

            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlContent);
            XmlNodeList nodelist = doc.SelectSingleNode("root").ChildNodes;
            foreach (XmlElement item in nodelist)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic["shopid"] = item.GetAttribute("shopid");
                foreach (XmlElement item2 in item.ChildNodes)
                {
                    dic["id" + item2.GetAttribute("id")] = item2.GetAttribute("name");
                }

                list.Add(dic);
            }
            return list;
        }
    }
}
