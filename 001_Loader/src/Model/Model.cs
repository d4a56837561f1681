/*
 * Holds the loader's data models. AppVersion parses a dotted version string and compares versions
 * field by field. ConfigFile turns the XML under an <app> root into a table of strings, either
 * from text given to ConfigContent or from the LoadConfigFile coroutine. It then splits the three
 * server entries into lists, each with a cursor that the Next* properties move forward, and
 * WriteToFileContent writes the values back out as XML. GameServer is filled from one JSON object,
 * while Board and AppFile are plain serializable records.
 */
using System;
using System.IO;
using System.Xml;
using System.Security;
using System.Collections;
using System.Collections.Generic;

using LitJson;
using UnityEngine;

using Loader.AssetBundles;

namespace Loader.Model
{
	/// <summary>
	/// A version has three integer parts, and any part that is missing or not a number becomes 0.
	/// For example, "1.2" gives 1.2.0, "1.x.3" gives 1.0.3, and null gives 0.0.0.
	/// </summary>
	public class AppVersion
	{
		public int MajorVersion;
		public int MinorVersion;
		public int Revision;

		public AppVersion(string version)
		{
			string[] s = (version ?? "").Split(new char[] { '.' });
			MajorVersion = s.Length > 0 ? parseInt(s[0]) : 0;
			MinorVersion = s.Length > 1 ? parseInt(s[1]) : 0;
			Revision = s.Length > 2 ? parseInt(s[2]) : 0;
		}

		/// <summary>
		/// Two nulls are equal and one null is not equal to anything; otherwise all three parts
		/// must match.
		/// </summary>
		public static bool operator ==(AppVersion left, AppVersion right)
		{
			if (object.Equals(left, null) || object.Equals(right, null))
				return object.Equals(left, right);
			else if (left.MajorVersion == right.MajorVersion
				&& left.MinorVersion == right.MinorVersion
				&& left.Revision == right.Revision)
				return true;
			else
				return false;
		}

		public static bool operator !=(AppVersion left, AppVersion right)
		{
			if (object.Equals(left, null) || object.Equals(right, null))
				return !object.Equals(left, right);
			else if (left == right)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Compares major, then minor, then revision, and the first part that differs decides the
		/// result. For 1.2.3 against 1.3.0 the minor parts differ (2 &lt; 3), so the result is
		/// false.
		/// </summary>
		public static bool operator >(AppVersion left, AppVersion right)
		{
			if (left.MajorVersion > right.MajorVersion)
				return true;
			else if (left.MajorVersion < right.MajorVersion)
				return false;
			else if (left.MinorVersion > right.MinorVersion)
				return true;
			else if (left.MinorVersion < right.MinorVersion)
				return false;
			else if (left.Revision > right.Revision)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Defined as neither greater nor equal, so 1.2.3 &lt; 1.3.0 is true and equal versions
		/// give false for both &lt; and &gt;.
		/// </summary>
		public static bool operator <(AppVersion left, AppVersion right)
		{
			if (left > right || left == right)
				return false;
			else
				return true;
		}

		public override string ToString()
		{
			// A zero revision is left out, so 1.2.0 prints as "1.2".
			string s = MajorVersion.ToString() + "." + MinorVersion.ToString();
			if (Revision > 0)
				s += "." + Revision.ToString();
			return s;
		}

		public override bool Equals(object obj)
		{
			// An argument that is not an AppVersion becomes null through "as", which makes the
			// comparison false.
			return this == (obj as AppVersion);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		private int parseInt(string s)
		{
			int v = 0;
			int.TryParse(s, out v);
			return v;
		}
	}

	[Serializable]
	public class Board
	{
		public int id;
		public string name;
		public int type;
		public string title;
		public string description;
		public string tag;
	}

	public partial class ConfigFile
	{
		/// <summary>
		/// Cached once per process, so the Java activity lookup runs only on first use.
		/// </summary>
		static private AndroidJavaObject javaObject = null;

		public static AndroidJavaObject JavaObject
		{
			get
			{
				if (javaObject == null)
				{
					// Unity's UnityPlayer class exposes the running Android activity through its
					// static currentActivity field.
					AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					javaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
				}
				return javaObject;
			}
		}

		public string AppName
		{
			get
			{
				return GetConfigString("name");
			}
			set
			{
				configs["name"] = value;
			}
		}

		public string Bundle
		{
			get
			{
				return GetConfigString("bundle");
			}
			set
			{
				configs["bundle"] = value;
			}
		}

		public int ChannelID
		{
			get
			{
				// On Android, the channel from the app's meta-data wins over the XML value, unless
				// the meta-data is missing, empty, the text "null", or the unreplaced template
				// "{{$channel_id}}".
				if (PlatformManager.IsAndroid)
				{
					string name = GetMetaData("channel_id");

					int ChannelID_TEMP = 0;
					Debug.Log("Config_channel_id_str==name==" + name);
					if (name == "{{$channel_id}}" || name == null || name == "" || name == "null")
					{
						//没取到  走默认的  config配置
						ChannelID_TEMP = GetConfigInt("channel_id");
					}
					else
					{
						// int.Parse throws a FormatException if the meta-data is not a number, and
						// that exception is not caught here.
						ChannelID_TEMP = int.Parse(name);
					}
					Debug.Log("Config_channel_id==name==" + ChannelID_TEMP);
					return ChannelID_TEMP;
				}
				else
					return GetConfigInt("channel_id");
			}
			set
			{
				// Only the stored table changes; on Android the getter can still return the
				// meta-data value instead.
				configs["channel_id"] = value.ToString();
			}
		}

		public string GetMetaData(string name)
		{

			Debug.Log("Loader GetMetaData " + name);
			if (PlatformManager.IsAndroid)
				return JavaObject.Call<string>("getMetaData", name);
			return null;
		}

		public string Tag
		{
			get
			{
				return GetConfigString("tag");
			}
			set
			{
				configs["tag"] = value;
			}
		}

		public string DeviceID
		{
			get
			{
				return GetConfigString("device_id");
			}
			set
			{
				configs["device_id"] = value;
			}
		}

		public AppVersion Version
		{
			get
			{
				return GetConfigAppVersion("version");
			}
			set
			{
				// Stored in the ToString form, so a zero revision is dropped and reads back as 0
				// anyway.
				configs["version"] = value.ToString();
			}
		}

		public int Build
		{
			get
			{
				return GetConfigInt("build");
			}
			set
			{
				configs["build"] = value.ToString();
			}
		}

		public string Language
		{
			get
			{
				return GetConfigString("language");
			}
			set
			{
				configs["language"] = value;
			}
		}

		public string ServerList
		{
			get
			{
				return GetConfigString("server");
			}
			set
			{
				configs["server"] = value;
			}
		}

		public string WDServerList
		{
			get
			{
				return GetConfigString("wd_server");
			}
			set
			{
				configs["wd_server"] = value;
			}
		}

		public string StatServerList
		{
			get
			{
				return GetConfigString("stat_server");
			}
			set
			{
				configs["stat_server"] = value;
			}
		}

		/// <summary>
		/// Starts at -1, meaning no server is selected, until parseServers runs on a non-empty list
		/// and sets it to 0.
		/// </summary>
		private int serverIndex = -1;

		public int ServerIndex
		{
			get
			{
				return serverIndex;
			}
			set
			{
				// The setter ignores any value outside 0 to Count-1, and also any value while no
				// list has been parsed yet.
				if (servers == null)
					return;
				if (value < servers.Count && value >= 0)
					serverIndex = value;
			}
		}

		public int ServerCount
		{
			get
			{
				return servers != null ? servers.Count : 0;
			}
		}

		public string Server
		{
			get
			{
				if (servers == null || servers.Count == 0)
				{
					return null;
				}
				return servers[ServerIndex];
			}
			set
			{
				// Replaces the raw comma- or space-separated entry and rebuilds the list; the
				// cursor goes back to 0 when the new list has servers.
				configs["server"] = value;
				parseServers();
			}
		}

		public string NextServer
		{
			get
			{
				if (servers == null || servers.Count == 0)
				{
					return null;
				}
				// Moves forward one server and stops at the last one. With three servers, repeated
				// calls return index 1, then 2, then 2 again, so callers can use ServerCount to
				// tell when they have run out.
				if (serverIndex < (servers.Count - 1))
					ServerIndex = serverIndex + 1;
				return Server;
			}
		}

		private int wdServerIndex = -1;

		public int WDServerIndex
		{
			get
			{
				return wdServerIndex;
			}
			set
			{
				if (wdServers == null)
					return;
				if (value < wdServers.Count && value >= 0)
					wdServerIndex = value;
			}
		}

		public int WDServerCount
		{
			get
			{
				return wdServers != null ? wdServers.Count : 0;
			}
		}

		/// <summary>
		/// Cursor for the stat server list, with the same -1 start and range rule as serverIndex.
		/// </summary>
		private int statServerIndex = -1;

		public string NextWDServer
		{
			get
			{
				if (wdServers == null || wdServers.Count == 0)
				{
					return null;
				}
				// Moves forward the same way as NextServer and stays on the last WD server once it
				// reaches it.
				if (wdServerIndex < (wdServers.Count - 1))
					WDServerIndex = wdServerIndex + 1;

				return this.WDServer;
			}
		}

		public int StatServerIndex
		{
			get { return statServerIndex; }
			set
			{
				if (statServers == null)
					return;
				if (value < statServers.Count && value >= 0)
					statServerIndex = value;
			}
		}

		public string NextStarServer
		{
			get
			{
				if (statServers == null || statServers.Count == 0)
				{
					return null;
				}
				// Moves forward through the stat servers and stays on the last one.
				if (statServerIndex < (statServers.Count - 1))
					StatServerIndex = statServerIndex + 1;

				return StatServer;
			}
		}

		public int StatServerCount
		{
			get
			{
				return statServers != null ? statServers.Count : 0;
			}
		}

		public string StatServer
		{
			get
			{
				if (statServers == null || statServers.Count == 0)
				{
					return null;
				}
				return statServers[StatServerIndex];
			}
			set
			{
				// Sets the stat entry and rebuilds that list; if the new value is empty,
				// parseStatServers falls back to the main "server" entry.
				configs["stat_server"] = value;
				parseStatServers();
			}
		}

		public string WDServer
		{
			get
			{
				if (wdServers == null || wdServers.Count == 0)
				{
					return null;
				}
				return wdServers[WDServerIndex];
			}
			set
			{
				configs["wd_server"] = value;
				parseWDServers();
			}
		}

		public DateTime LastUpdate
		{
			get
			{
				return GetConfigDateTime("last_update");
			}
			set
			{
				// Kept as text in the same format that WriteToFileContent writes out, so
				// DateTime.TryParse can read it back.
				configs["last_update"] = value.ToString("yyyy-MM-dd HH:mm:ss");
			}
		}

		public string ConfigContent
		{
			get
			{
				return configContent;
			}
			set
			{
				// Keys that are not in the new XML are dropped, and anything set earlier through a
				// property setter is lost.
				configs.Clear();
				configContent = value;
				parseConfig();
			}
		}

		/// <summary>
		/// Maps each element name directly under &lt;app&gt; to its text, or to null when the
		/// element has no child node.
		/// </summary>
		private Hashtable configs = new Hashtable();

		private string configContent = null;

		public string WriteToFileContent
		{
			get
			{
				string Return = System.Environment.NewLine;
				// Builds the file in a fixed field order and escapes the free-text values for XML.
				// ChannelID and Version go through their getters, so on Android the meta-data
				// channel and the shortened version text are what get written.
				string ConfigContentValue = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + Return;
				ConfigContentValue = ConfigContentValue + "<app>" + Return;
				ConfigContentValue = ConfigContentValue + "<name>" + SecurityElement.Escape(AppName) + "</name>" + Return;
				ConfigContentValue = ConfigContentValue + "<bundle>" + SecurityElement.Escape(Bundle) + "</bundle>" + Return;
				ConfigContentValue = ConfigContentValue + "<channel_id>" + ChannelID + "</channel_id>" + Return;
				ConfigContentValue = ConfigContentValue + "<tag>" + SecurityElement.Escape(Tag) + "</tag>" + Return;
				ConfigContentValue = ConfigContentValue + "<device_id>" + SecurityElement.Escape(DeviceID) + "</device_id>" + Return;
				ConfigContentValue = ConfigContentValue + "<version>" + Version + "</version>" + Return;
				ConfigContentValue = ConfigContentValue + "<build>" + Build + "</build>" + Return;
				ConfigContentValue = ConfigContentValue + "<language>" + SecurityElement.Escape(Language) + "</language>" + Return;
				// The raw server strings are written rather than the current selection, so all
				// candidate servers are kept.
				ConfigContentValue = ConfigContentValue + "<server>" + SecurityElement.Escape(this.GetConfigString("server")) + "</server>" + Return;
				ConfigContentValue = ConfigContentValue + "<wd_server>" + SecurityElement.Escape(this.GetConfigString("wd_server")) + "</wd_server>" + Return;
				ConfigContentValue = ConfigContentValue + "<stat_server>" + SecurityElement.Escape(this.GetConfigString("stat_server")) + "</stat_server>" + Return;
				// If last_update was missing or could not be parsed, this writes DateTime's
				// default value, 0001-01-01 00:00:00.
				ConfigContentValue = ConfigContentValue + "<last_update>" + LastUpdate.ToString("yyyy-MM-dd HH:mm:ss") + "</last_update>" + Return;
				ConfigContentValue += "</app>";
				return ConfigContentValue;
			}
		}

		public string Path = null;

		private IList<string> servers = null;

		private IList<string> wdServers = null;

		private IList<string> statServers = null;

		public ConfigFile(string path)
		{
			Path = path;
		}

		/// <summary>
		/// Splits the entry on commas and then on spaces, and drops empty pieces. For example,
		/// "a.com, b.com c.com" splits into "a.com" and " b.com c.com", which then gives the list
		/// [a.com, b.com, c.com].
		/// </summary>
		private void parseServers()
		{
			servers = new List<string>();

			string s = GetConfigString("server");
			if (string.IsNullOrEmpty(s))
				return;
			foreach (var ss in s.Split(new char[] { ',' }))
			{
				foreach (var sss in ss.Split(new char[] { ' ' }))
				{
					if (!string.IsNullOrEmpty(sss.Trim()))
						servers.Add(sss);
				}
			}

			if (servers.Count == 0)
				ServerIndex = -1;
			else
				ServerIndex = 0;
		}

		private void parseWDServers()
		{
			wdServers = new List<string>();

			string s = GetConfigString("wd_server");
			if (string.IsNullOrEmpty(s))
				return;
			foreach (var ss in s.Split(new char[] { ',' }))
			{
				foreach (var sss in ss.Split(new char[] { ' ' }))
				{
					if (!string.IsNullOrEmpty(sss.Trim()))
						wdServers.Add(sss);
				}
			}

			if (wdServers.Count == 0)
				WDServerIndex = -1;
			else
				WDServerIndex = 0;
		}

		private void parseStatServers()
		{
			statServers = new List<string>();

			string s = GetConfigString("stat_server");
			// Stat servers fall back to the main server list when no stat_server entry is set.
			if (string.IsNullOrEmpty(s))
				s = GetConfigString("server");
			if (string.IsNullOrEmpty(s))
				return;
			foreach (var ss in s.Split(new char[] { ',' }))
			{
				foreach (var sss in ss.Split(new char[] { ' ' }))
				{
					if (!string.IsNullOrEmpty(sss.Trim()))
						statServers.Add(sss);
				}
			}

			if (statServers.Count == 0)
				StatServerIndex = -1;
			else
				StatServerIndex = 0;
		}


		public object GetConfig(string name)
		{
			return configs[name];
		}

		public int GetConfigInt(string name)
		{
			string s = GetConfigString(name);
			int i = 0;
			// A missing or non-numeric value gives 0.
			int.TryParse(s, out i);
			return i;
		}

		public string GetConfigString(string name)
		{
			return configs[name] as string;
		}

		public DateTime GetConfigDateTime(string name)
		{
			string s = GetConfigString(name);
			DateTime d = new DateTime();
			DateTime.TryParse(s, out d);
			return d;
		}

		public AppVersion GetConfigAppVersion(string name)
		{
			string s = GetConfigString(name);
			return new AppVersion(s);
		}

		public ConfigFile Clone()
		{
			// The copy is rebuilt from the raw XML text, so changes made through setters, which
			// only touch the table, are not copied, and neither are the server cursors.
			return new ConfigFile(Path)
			{
				ConfigContent = configContent
			};
		}

		/// <summary>
		/// This is a coroutine, so a MonoBehaviour has to run it with StartCoroutine. Path can be a
		/// file path or a URL that WWW accepts.
		/// </summary>
		public IEnumerator LoadConfigFile()
		{
			if (Path == null)
			{
				Debug.LogError("config file " + Path + " not found");
				yield break;
			}
			WWW www = new WWW(Path);
			yield return www;

			// When the read fails, the earlier content and parsed values stay as they were.
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError("read config file " + Path + " error : " + www.error);
			}
			else
			{
				// The setter clears the table and parses the text, so the configuration is filled
				// here.
				ConfigContent = www.text;
				www.Dispose();
			}
		}

		private void parseConfig()
		{
			try
			{
				if (configContent == null)
				{
					Debug.LogError("config content error");
					return;
				}

				XmlDocument doc = new XmlDocument();
				doc.LoadXml(configContent);
				if (doc == null)
				{
					Debug.LogError("xml doc error");
					Debug.LogError(configContent);
					return;
				}

				XmlNode root = null;
				// Looks only at top-level nodes; if there is more than one <app>, the last one is
				// used.
				foreach (XmlNode m in doc.ChildNodes)
				{
					if (m.Name == "app")
						root = m;
				}
				if (root == null)
				{
					Debug.LogError("no app node found in config file " + Path);
					return;
				}

				foreach (XmlNode m in root.ChildNodes)
				{
					// Only the first child's Value is kept. Plain text gives the string, but an
					// element whose first child is another element gives null.
					configs[m.Name] = m.FirstChild != null ? m.FirstChild.Value : null;
				}

				// The table must be filled before these calls, because each one reads its entry
				// from it.
				parseServers();
				parseWDServers();
				parseStatServers();
			}
			catch (Exception e)
			{
				// XML parse errors only get logged. By this point the ConfigContent setter has
				// already cleared the table, so after a bad parse it can be left empty.
				Debug.LogError("read config file " + Path + " error : " + e.Message);
				return;
			}
		}
	}

	[Serializable]
	public class AppFile
	{
		public string download_dir;
		public string dir;
		public string name;
		public long size;

		public string FullName
		{
			get
			{
				// Joins the folder and file name with "/", or returns just the name when there is
				// no folder.
				return string.IsNullOrEmpty(dir) ? name : dir + "/" + name;
			}
		}
	}

	public class GameServer
	{
		public int ID;
		public string SID;
		public string Group;
		public string Name;
		public string Address;
		public int Port;
		public int State;
		public string Message;
		public string Tags;
		public IList<string> TagList = new List<string>();

		public bool TagExist(string tag)
		{
			return TagList.Contains(tag);
		}

		public bool IsNew
		{
			get
			{
				return TagExist("new");
			}
		}

		public bool IsDefault
		{
			get
			{
				return TagExist("default");
			}
		}

		public bool IsRecommand
		{
			get
			{
				return TagExist("recommand");
			}
		}

		public bool IsHot
		{
			get
			{
				return TagExist("hot");
			}
		}

		public bool IsBusy
		{
			get
			{
				return TagExist("busy");
			}
		}



		public bool IsOffline
		{
			get
			{
				// Any non-zero state counts as offline, and a state missing from the JSON counts
				// as 0, which means open.
				return State != 0;
			}
		}

		public bool IsOpen
		{
			get
			{
				return State == 0;
			}
		}

		public GameServer(string json)
		{
			var data = JsonMapper.ToObject(json);
			if (data == null)
				return;

			// A key that is missing or not an integer gives 0, and text fields left unset stay
			// null.
			ID = getValue(data, "id") != null && data["id"].IsInt ? (int)data["id"] : 0;
			SID = getValue(data, "sid") != null ? data["sid"].ToString() : null;
			Group = getValue(data, "group") != null ? data["group"].ToString() : null;
			Name = getValue(data, "name") != null ? data["name"].ToString() : null;
			Address = getValue(data, "address") != null ? data["address"].ToString() : null;
			Port = getValue(data, "port") != null && data["port"].IsInt ? (int)data["port"] : 0;
			State = getValue(data, "state") != null && data["state"].IsInt ? (int)data["state"] : 0;
			Message = getValue(data, "message") != null ? data["message"].ToString() : null;
			Tags = getValue(data, "tags") != null ? data["tags"].ToString() : null;

			TagList.Clear();
			if (Tags != null)
			{
				// Splits on single spaces and trims each piece. Two spaces in a row add an empty
				// tag, and tags are matched exactly, so "Hot" does not match "hot".
				foreach (string s in Tags.Split(new char[] { ' ' }))
					TagList.Add(s.Trim());
			}
		}

		private static JsonData getValue(JsonData data, string key)
		{
			// Checks the key first, because reading an absent key through the JsonData indexer is
			// not used here; the caller gets null instead.
			return ((IDictionary)data).Contains(key) ? data[key] : null;
		}
	}
}
