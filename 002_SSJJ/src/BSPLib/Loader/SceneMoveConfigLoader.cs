/*
 * Reads scene movement settings from an XML string. Each method parses the whole text again and
 * walks the root element's children, keeping those with a given name whose sceneid equals the
 * requested id. LoadSceneMoveData returns the first match's data attribute, or null if none; the
 * other two collect every match, handing its XML to parse.
 */
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using BSPLib.Model;

namespace BSPLib.Loader
{
	public class SceneMoveConfigLoader
	{

		public static string LoadSceneMoveData(string text, int sceneID)
		{

			XmlDocument root=new XmlDocument();
			// A null resolver stops the parser from loading external resources the text
			// references.
			root.XmlResolver = null;
			root.LoadXml (text);
			
			// Only the direct children of the document's root element are scanned; an XML
			// declaration placed before the root element does not change which node that is.
			foreach (XmlNode rootXmlNode in root.DocumentElement) {
				
				if(rootXmlNode.Name=="SceneData")
				{
					// Exact string match: scene 7 matches "7" but not "07"; a named element
					// lacking sceneid throws NullReferenceException.
					if(rootXmlNode.Attributes["sceneid"].Value==sceneID.ToString())
					{


					  	return rootXmlNode.Attributes["data"].Value;
					}
				}
				
			}
			return null;
		}



		public static IList<CThrustArea> LoadThrustArea(string text, int sceneID)
		{
			IList<CThrustArea> list=new	List<CThrustArea>();
			
			XmlDocument root=new XmlDocument();
			root.XmlResolver = null;
			root.LoadXml (text);
			
			foreach (XmlNode rootXmlNode in root.DocumentElement) {
				
				if(rootXmlNode.Name=="sceneThrustAreaData")
				{
					if(rootXmlNode.Attributes["sceneid"].Value==sceneID.ToString())
					{
						CThrustArea ta=new CThrustArea();
						ta.parse(rootXmlNode.OuterXml);
						list.Add(ta);
					}
				}
				
			}
			// No match gives an empty list, not null.
			return list;
		}

		public static IList<CMoveLadders> LoadMoveLadders(string text, int sceneID)
		{
			IList<CMoveLadders> list=new	List<CMoveLadders>();
			
			XmlDocument root=new XmlDocument();
			root.XmlResolver = null;
			root.LoadXml (text);
			
			foreach (XmlNode rootXmlNode in root.DocumentElement) {
				
				if(rootXmlNode.Name=="sceneMoveLadderData")
				{
					if(rootXmlNode.Attributes["sceneid"].Value==sceneID.ToString())
					{
						CMoveLadders ta=new CMoveLadders();
						ta.parse(rootXmlNode.OuterXml);
						list.Add(ta);
					}
				}
				
			}
			return list;
		}


	}
}
