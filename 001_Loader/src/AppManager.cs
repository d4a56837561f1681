using System;
using System.Collections;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using LitJson;
using Loader.Model;
using Debug = UnityEngine.Debug;

namespace Loader
{
	/// <summary>
	/// The app's status from the game's HTTP server (config.xml's server): versions and update packs, the game
	/// servers, products, online configs and boards. Request form (see Model/AppStatus.cs):
	/// /app/status?os=ios/android&amp;bundle_ver=XXXX&amp;app_ver=XXXX&amp;compatible_ver=XXXX&amp;_=nonce
	/// </summary>
	public class AppManager
	{
		public enum AppCheckResult
		{
			Success,
			Failed,
			// the status asks for a new bundle, which an iOS client can only get from its store
			MustIOS
		}

		public const string StatusPath = "/app/status";
		public const string BoardPath = "/board/board.php";

		public static AppStatus Status = null;
		public static AppCheckResult CheckResult = AppCheckResult.Failed;

		private static Hashtable pings = Hashtable.Synchronized(new Hashtable());

		public static string StatusUrl(string server)
		{
			string os = PlatformManager.IsIOS ? "ios" : PlatformManager.IsAndroid ? "android" : "pc";
			ConfigFile config = ConfigManager.ConfigFile;
			return "http://" + server + StatusPath
				+ "?os=" + os
				+ "&bundle_ver=" + DeviceManager.BundleVersion
				+ "&app_ver=" + config.Version
				+ "&compatible_ver=" + config.Build
				+ "&_=" + DateTime.Now.Ticks;
		}

		/// <summary>
		/// Asks for the status and fills Status; CheckResult tells how it went (a failed request keeps the last
		/// Status). tryAllServers: after a failure the next server of config.xml's list is asked, until none is
		/// left. pingServers: the game servers of the reply are pinged (GetPing).
		/// </summary>
		public static IEnumerator LoadStatus(bool tryAllServers = false, bool pingServers = false)
		{
			ConfigFile config = ConfigManager.ConfigFile;
			if (config == null || config.Server == null)
			{
				Debug.LogError("app status : no server in config");
				CheckResult = AppCheckResult.Failed;
				yield break;
			}
			while (true)
			{
				HttpResult result = null;
				string url = StatusUrl(config.Server);
				Debug.Log("app status url : " + url);
				HttpUtility.Request(url, new HttpHandler(r => result = r), null, 10000);
				while (result == null) yield return null;

				AppStatus status = result.ErrorCode == 0 ? parseStatus(result.ResponseString) : null;
				if (status != null)
				{
					Status = status;
					break;
				}
				Debug.LogError("app status request " + url + " failed : " + result.ErrorCode + ", " + firstLine(result.ErrorMessage));
				if (!tryAllServers || config.ServerIndex >= config.ServerCount - 1)
				{
					CheckResult = AppCheckResult.Failed;
					yield break;
				}
				Debug.Log("app status : try next server " + config.NextServer);
			}
			CheckResult = PlatformManager.IsIOS && Status.NeedBundleUpgrade ? AppCheckResult.MustIOS : AppCheckResult.Success;
			Debug.Log("app status code : " + Status.code + ", ver : " + Status.ver + ", check : " + CheckResult);
			if (pingServers && Status.servers != null)
			{
				foreach (var server in Status.servers)
					ping(server.address, server.port);
			}
		}

		public static IEnumerator LoadStatus()
		{
			return LoadStatus(false, false);
		}

		private static AppStatus parseStatus(string text)
		{
			try
			{
				return JsonMapper.ToObject<AppStatus>(text);
			}
			catch (Exception e)
			{
				Debug.LogError("app status parse error : " + e.Message + ", " + text);
				return null;
			}
		}

		private static string firstLine(string s)
		{
			if (s == null) return "";
			int i = s.IndexOf('\n');
			return i < 0 ? s : s.Substring(0, i).Trim();
		}

		/// <summary>
		/// Milliseconds of the last connect to the address, -1 while unknown or unreachable.
		/// </summary>
		public static int GetPing(string address)
		{
			if (address == null) return -1;
			object v = pings[address];
			return v != null ? (int)v : -1;
		}

		private static void ping(string address, int port)
		{
			if (string.IsNullOrEmpty(address)) return;
			var thread = new Thread(() =>
			{
				var watch = Stopwatch.StartNew();
				try
				{
					using (var client = new TcpClient())
					{
						if (client.ConnectAsync(address, port).Wait(3000))
							pings[address] = (int)watch.ElapsedMilliseconds;
						else
							pings[address] = -1;
					}
				}
				catch (Exception)
				{
					pings[address] = -1;
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Asks the server for the boards (announcements) and puts them into Status.boards; unless forced, boards
		/// already held are kept.
		/// </summary>
		public static void LoadAnnouncement(bool force)
		{
			if (!force && Status != null && Status.boards != null) return;
			if (ConfigManager.ConfigFile == null || ConfigManager.ConfigFile.Server == null) return;
			string url = "http://" + ConfigManager.ConfigFile.Server + BoardPath;
			Debug.Log("announcement url : " + url);
			HttpUtility.Request(url, new HttpHandler(announcementHandler), null, 10000);
		}

		private static void announcementHandler(HttpResult result)
		{
			if (result.ErrorCode != 0)
			{
				Debug.Log("announcement request failed : " + result.ErrorCode);
				return;
			}
			try
			{
				JsonData data = JsonMapper.ToObject(result.ResponseString);
				if (data.Keys.Contains("boards") && Status != null)
					Status.boards = JsonMapper.ToObject<Board[]>(data["boards"].ToJson());
			}
			catch (Exception e)
			{
				Debug.LogError("announcement parse error : " + e.Message);
			}
		}
	}
}
