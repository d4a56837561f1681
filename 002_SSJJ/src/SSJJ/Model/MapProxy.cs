/*
 * Loads map data from the lobby data bundle into two tables the caller passes in. map.xml gives
 * one MapVO per map, keyed by its int id and read from child element text. map_sort.xml gives, for
 * each sort entry id, a table holding its parent id and a mapList from index to map id. If either
 * file is absent, its table is left untouched.
 */
using System;
using System.Collections;
using SSJJ.Model;
using SSJJ.Manager;
using Loader;
using UnityEngine;

namespace SSJJ.Model {
	public class MapProxy {
		private static MapProxy instance = new MapProxy();

        public static MapProxy Instance { 
			get { return instance; }
		}

		private MapProxy() {
	
		}

		public void parseXML(Hashtable hashlist, Hashtable mapSort) {
			AssetBundle assetBundle = AssetManager.GetBundle("Scenes/scene_lobby_data");
			string defFileName = "map.xml";

			TextAsset defTextAsset = assetBundle.LoadAsset<TextAsset>(defFileName);

			if (defTextAsset != null) {
				System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
				xmlDoc.LoadXml(defTextAsset.text);

				System.Xml.XmlNodeList nodeList = xmlDoc.SelectSingleNode("root").ChildNodes;
				foreach (System.Xml.XmlNode node in nodeList) {
					if (node.LocalName == "#comment") continue;
					System.Xml.XmlElement element = (System.Xml.XmlElement)node;
					MapVO mapData = new MapVO();
					Hashtable propertyList = new Hashtable();
					foreach (System.Xml.XmlElement el in node.ChildNodes) {
						propertyList[el.Name] = el.InnerText;
					}
					// A missing child yields null, which Convert.ToInt16 turns into 0. The name
					// text goes through MapVO's setter, which parses it as a number.
					mapData.id = Convert.ToInt16(propertyList["id"]);
					mapData.name = Convert.ToString(propertyList["name"]);
					mapData.defaultPlayerNum = Convert.ToInt16(propertyList["defaultPlayerNum"]);
					// Keys are boxed ints, so lookups must use int keys, and a repeated id
					// replaces the earlier map.
					hashlist[mapData.id] = mapData;
				}
			}

			string sortFileName = "map_sort.xml";

			TextAsset sortTextAsset = assetBundle.LoadAsset<TextAsset>(sortFileName);

			if (sortTextAsset != null) {
				System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
				xmlDoc.LoadXml(sortTextAsset.text);

				System.Xml.XmlNodeList nodeList = xmlDoc.SelectSingleNode("root").ChildNodes;
				foreach (System.Xml.XmlNode node in nodeList) {
					if (node.LocalName == "#comment") continue;
					System.Xml.XmlElement element = (System.Xml.XmlElement)node;
					MapVO mapData = new MapVO();
					// These values come from attributes. GetAttribute returns an empty string when
					// one is missing, and Convert.ToInt16 then throws.
					int id = Convert.ToInt16(element.GetAttribute("id"));
					int parentId = Convert.ToInt16(element.GetAttribute("parent"));
					Hashtable propertyList = new Hashtable();
					Hashtable mapList = new Hashtable();
					foreach (System.Xml.XmlElement el in node.ChildNodes) {
						// Both the index and the map id stay strings, so readers must parse them.
						mapList[el.GetAttribute("index")] = el.GetAttribute("id");
					}
					propertyList["parent"] = parentId;
					propertyList["mapList"] = mapList;
					mapSort[id] = propertyList;
				}
			}
		}
	}
}
