/*
 * Converts chat messages between an XML wire form and display text. The string constructor reads a
 * "message" element, URL-decodes its attributes and body, and keeps the body in content as a JSON
 * string. toXML goes the other way: it wraps content in a one-element "arr" JSON array,
 * URL-encodes it and writes it as the body. getContent parses content as JSON and builds the text
 * to show. That text is either the first array entry's text, or a localized sentence for the
 * "weaponStorage" and "artifact" system events, built from template lookups.
 */
using System.Text;
using BSPLib.Math;
using System.Xml;
using LitJson;
using UnityEngine;
using Loader;

namespace SSJJ.Model
{
	/**
 * 聊天记录类
 */
	public class Message
	{

		public string toUser;

		public string fromUser;

		public string type;

		public string content;

		public int fromDId = 0;

		public int fromCid = 0;

		public int toCid = 0;

		public int fromLv = 0;

		public Message(ClientChatMessageBean ccb)
		{
			content = ccb.content;
			fromUser = ccb.sendCharName;
		}

		public Message()
		{
		}

		/// <summary>
		/// Needs a root element named "message". GetAttribute returns an empty string for a missing
		/// attribute, so if "from" is non-empty but "fromCid" is absent, int.Parse throws a
		/// FormatException. The same holds for "to" and "toCid". An empty "from" leaves fromCid at
		/// 0.
		/// </summary>
		public Message(string xmldata)
		{
			var xd = new XmlDocument();
			xd.LoadXml(xmldata);
			var mainnode = xd.SelectSingleNode("message");
			var mainele = (XmlElement)mainnode;
			fromUser = WWW.UnEscapeURL(mainele.GetAttribute("from"), Encoding.UTF8);
			toUser = WWW.UnEscapeURL(mainele.GetAttribute("to"), Encoding.UTF8);
			type = mainele.GetAttribute("type");
			if (fromUser.Length != 0)
				fromCid = int.Parse(mainele.GetAttribute("fromCid"));
			if (toUser.Length != 0)
				toCid = int.Parse(mainele.GetAttribute("toCid"));
			if (mainele.HasAttribute("fromLv"))
				fromLv = int.Parse(mainele.GetAttribute("fromLv"));
			XmlNode bodynode;
			// For a type that none of these branches match, content stays null.
			if (type == MessageType.current.ToString() || type == MessageType.room.ToString())
			{
				bodynode = mainnode.FirstChild;
				content = WWW.UnEscapeURL(bodynode.InnerText, Encoding.UTF8);
			}
			
			if (type == MessageType.personal.ToString())
			{
				bodynode = mainnode.FirstChild;
				content = WWW.UnEscapeURL(bodynode.InnerText, Encoding.UTF8);
			}
			else if (type == MessageType.team.ToString())
			{
				bodynode = mainnode.FirstChild;
				content = WWW.UnEscapeURL(bodynode.InnerText, Encoding.UTF8);
			}
			else if (type == MessageType.system.ToString())
			{
				// In a system message the body is taken from the first child, or from the second
				// child when the first is not named "body".
				bodynode = mainnode.ChildNodes[0];
				if (bodynode.Name != "body")
					bodynode = mainnode.ChildNodes[1];
				content = WWW.UnEscapeURL(bodynode.InnerText, Encoding.UTF8);
			}
		}

		/// <summary>
		/// With length true, the text is shorter and drops the color tags. Any type other than
		/// these five, and any system event other than the two handled, yields an empty string.
		/// </summary>
		public string getContent(bool length = false)
		{
			var jd = JsonMapper.ToObject(content);
			if (type == MessageType.personal.ToString() || type == MessageType.current.ToString() ||
				type == MessageType.team.ToString() || type == MessageType.room.ToString())
			{
				var jd2 = jd["arr"][0];
				return jd2["text"].ToString();
			}
			if (type == MessageType.system.ToString())
			{
				var et = jd["event"].ToString();
				if (et == "weaponStorage")
				{
					JsonData jo = jd["data"];
					string charName = jo["charName"].ToString();
					var tid = int.Parse(jo["weaponStorageTid"].ToString());
					// The template lookups are indexer calls, so an id missing from a template
					// table fails here instead of returning empty text.
					var tp = TplManager.Instance.getWeaponStorage()[tid];
					var sb = new StringBuilder(charName);
					if (length)
					{
						sb.Append(" 获得了");
					}
					else
					{
						sb.Append(" 在<color=#00ccff>");
						sb.Append(tp.getJHKname());
						sb.Append("</color>中获得了");
					}
					// Kind 1 always ends with either "(永久)" or a duration. Kind 3 adds a duration
					// only when time is non-zero. Any other kind ends right after "获得了".
					if (tp.kind == 1)
					{
						sb.Append(TplManager.Instance.getShopWeapon()[tp.itemId].name);
						sb.Append(" ");
						if (tp.time == 0)
							sb.Append("(永久)");
						else
						{
							// This is integer division: a time of 72 gives "3", and 30 gives "1".
							sb.Append((tp.time / 24).ToString());
							sb.Append(LanguageManager.GetString(437));
						}
					}
					else if (tp.kind == 3)
					{
						var item = TplManager.Instance.getShopStuffItem()[tp.itemId];
						sb.Append(item.name);
						if (tp.time != 0)
						{
							sb.Append(" ");
							sb.Append((tp.time / 24).ToString());
							sb.Append(LanguageManager.GetString(437));
						}
					}
					return sb.ToString();
				}
				if (et == "artifact")
				{
					JsonData jo = jd["data"];
					string charName = jo["charName"].ToString();
					var weapontid = int.Parse(jo["weapontid"].ToString());
					var weapon = TplManager.Instance.getShopWeapon()[weapontid];
					var sb = new StringBuilder(charName);
					sb.Append(" ");
					if (length)
						sb.Append(getStr(3170));
					else
					{
						sb.Append(getStr(1791));
						sb.Append("<color=#00ccff>");
						sb.Append(getStr(3309));
						sb.Append("</color>");
						sb.Append(getStr(3171));
					}
					sb.Append(weapon.name);
					sb.Append(" ");
					sb.Append(getStr(3172));
					return sb.ToString();
				}
			}
			return "";
		}

		private string getStr(int id)
		{
			return LanguageManager.GetString(id);
		}

		/// <summary>
		/// toCid is written only for personal messages. A null content becomes an empty text field
		/// in the JSON.
		/// </summary>
		public string toXML()
		{
			var xd = new XmlDocument();
			var md = xd.CreateElement("message");
			setAttri(md, "from", fromUser);
			setAttri(md, "type", type);
			setAttri(md, "fromCid", fromCid);
			if (type == MessageType.personal.ToString())
				setAttri(md, "toCid", toCid);
			setAttri(md, "to", toUser);
			const int TYPE_TEXT = 3;
			// Quotes and backslashes in the content are escaped so getContent can parse it.
			var json = "{\"arr\":[{\"type\":" + TYPE_TEXT + ",\"text\":\"" + (content ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"}]}";
			xd.AppendChild(md);
			// The string constructor reverses this encoding with UnEscapeURL before getContent
			// parses the JSON.
			CreateNode(xd, md, "body", WWW.EscapeURL(json));
			return xd.InnerXml;
		}

		/// <summary>
		/// URL-encodes the value as UTF-8 so that the string constructor's UnEscapeURL restores it
		/// exactly. The int overload below writes plain decimal text.
		/// </summary>
		public void setAttri(XmlElement xe, string key, string value)
		{
			var ss = WWW.EscapeURL(value, Encoding.UTF8);
			xe.SetAttribute(key, ss);
		}

		public void setAttri(XmlElement xe, string key, int value)
		{
			xe.SetAttribute(key, value.ToString());
		}

		public void CreateNode(XmlDocument xmlDoc, XmlNode parentNode, string name, string value)
		{
			var node = xmlDoc.CreateNode(XmlNodeType.Element, name, null);
			node.InnerText = value;
			parentNode.AppendChild(node);
		}

	}
}
