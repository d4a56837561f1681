/*
 * Keeps user settings in memory as nested dictionaries (group name to key to text), filled by the
 * LoadUserDataFile coroutine and written back whole by Save. The typed getters read text through
 * GetUserData and parse it. The setters change memory only, so a change reaches the file when Save
 * next runs. Every access to the dictionaries takes the sync lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;

namespace Loader
{
	/// <summary>
	/// The user's settings, kept by group and key in persistentDataPath/user_data.xml. A key given without a group
	/// belongs to the default group "". Values are stored as text (numbers in invariant culture).
	/// </summary>
	public class UserDataManager
	{
		public const string UserDataFileName = "user_data.xml";
		private const string DefaultGroup = "";

		private static Dictionary<string, Dictionary<string, string>> groups = new Dictionary<string, Dictionary<string, string>>();
		private static readonly object sync = new object();

		public static IEnumerator LoadUserDataFile()
		{
			// Clearing first means a missing or unreadable file leaves the settings empty rather
			// than holding values from an earlier load.
			lock (sync) groups.Clear();
			if (!FileManager.PersistentDataFileExist(UserDataFileName))
			{
				Debug.Log("no user data file");
				yield break;
			}
			WWW www = new WWW(FileManager.PersistentFileWWWPath(UserDataFileName));
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError("read user data file error : " + www.error);
				yield break;
			}
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(www.text);
				lock (sync)
				{
					foreach (XmlNode g in doc.DocumentElement.ChildNodes)
					{
						// Only "group" children of the root are read, and a group without a name
						// goes to the default group. Repeated groups or keys merge, with the later
						// item winning.
						if (g.Name != "group") continue;
						string group = g.Attributes["name"] != null ? g.Attributes["name"].Value : DefaultGroup;
						foreach (XmlNode item in g.ChildNodes)
						{
							if (item.Name != "item" || item.Attributes["key"] == null) continue;
							// An item with no value attribute is stored as the empty string, which
							// the typed getters read as false or 0.
							getGroup(group, true)[item.Attributes["key"].Value] = item.Attributes["value"] != null ? item.Attributes["value"].Value : "";
						}
					}
				}
				Debug.Log("user data loaded : " + FileManager.PersistentFilePath(UserDataFileName));
			}
			catch (Exception e)
			{
				Debug.LogError("parse user data file error : " + e.Message);
			}
			www.Dispose();
		}

		/// <summary>
		/// Callers must hold sync. A null group maps to the default group, and with create false a
		/// missing group gives null rather than an empty dictionary.
		/// </summary>
		private static Dictionary<string, string> getGroup(string group, bool create)
		{
			Dictionary<string, string> g;
			if (!groups.TryGetValue(group ?? DefaultGroup, out g) && create)
			{
				g = new Dictionary<string, string>();
				groups[group ?? DefaultGroup] = g;
			}
			return g;
		}

		public static bool UserDataExist(string group, string key)
		{
			lock (sync)
			{
				var g = getGroup(group, false);
				return g != null && g.ContainsKey(key);
			}
		}

		public static bool UserDataExist(string key)
		{
			return UserDataExist(DefaultGroup, key);
		}

		public static string GetUserData(string group, string key)
		{
			lock (sync)
			{
				var g = getGroup(group, false);
				string v;
				return g != null && g.TryGetValue(key, out v) ? v : null;
			}
		}

		public static string GetUserData(string key)
		{
			return GetUserData(DefaultGroup, key);
		}

		/// <summary>
		/// A missing key gives null, which TryParse rejects, so a missing setting reads as false.
		/// The int and float getters read it as 0 the same way.
		/// </summary>
		public static bool GetUserDataBool(string group, string key)
		{
			bool v;
			bool.TryParse(GetUserData(group, key), out v);
			return v;
		}

		public static bool GetUserDataBool(string key)
		{
			return GetUserDataBool(DefaultGroup, key);
		}

		public static int GetUserDataInt(string group, string key)
		{
			int v;
			int.TryParse(GetUserData(group, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
			return v;
		}

		public static int GetUserDataInt(string key)
		{
			return GetUserDataInt(DefaultGroup, key);
		}

		public static float GetUserDataFloat(string group, string key)
		{
			float v;
			// Invariant culture makes the format the same on every device: "1.5" reads as 1.5,
			// while "1,5" fails and gives 0.
			float.TryParse(GetUserData(group, key), NumberStyles.Float, CultureInfo.InvariantCulture, out v);
			return v;
		}

		public static float GetUserDataFloat(string key)
		{
			return GetUserDataFloat(DefaultGroup, key);
		}

		public static void SetUserData(string group, string key, object value)
		{
			// Stores text only: 1.5f becomes "1.5" and true becomes "True", which bool.TryParse
			// reads back, and null becomes the empty string.
			lock (sync) getGroup(group, true)[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public static void SetUserData(string key, object value)
		{
			SetUserData(DefaultGroup, key, value);
		}

		/// <summary>
		/// Writes every group to the file; it may be called from an HTTP worker thread.
		/// </summary>
		public static void Save()
		{
			lock (sync)
			{
				try
				{
					XmlDocument doc = new XmlDocument();
					doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
					XmlElement root = doc.CreateElement("user_data");
					doc.AppendChild(root);
					foreach (var g in groups)
					{
						XmlElement ge = doc.CreateElement("group");
						// The default group is written with the name "", which LoadUserDataFile
						// reads back into the same group.
						ge.SetAttribute("name", g.Key);
						foreach (var item in g.Value)
						{
							XmlElement ie = doc.CreateElement("item");
							ie.SetAttribute("key", item.Key);
							ie.SetAttribute("value", item.Value);
							ge.AppendChild(ie);
						}
						root.AppendChild(ge);
					}
					string path = FileManager.PersistentFilePath(UserDataFileName);
					// The directory is created first because doc.Save fails when it is missing.
					// Any failure is logged and leaves the in-memory settings unchanged.
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					doc.Save(path);
					FileManager.ResetPersistentDataFileExist(UserDataFileName);
				}
				catch (Exception e)
				{
					Debug.LogError("save user data file error : " + e.Message);
				}
			}
		}
	}
}
