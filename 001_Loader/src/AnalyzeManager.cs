/*
 * Sends analytics events to a stat server over HTTP, gating each one by a global switch and by
 * per-category switches stored in user data under "stat". Event 0 is sent at once to the device
 * URL. Other events are queued until the server has accepted event 0 and SaveStatEnabled has
 * stored the category switches; whichever of those two happens last flushes the queue. Each event
 * id gets past the gates at most twice per process, and a server reply with code 0 marks the event
 * in user data so later unforced sends of it are skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Loader.Model;
using LitJson;
namespace Loader
{
	public class AnalyzeManager
	{
		/// <summary>
		/// Cached global switch; the getter reloads it from user data whenever "stat_enabled"
		/// exists, so this default only applies until a value is first saved.
		/// </summary>
		private static bool statEnabled = true;
		/// <summary>
		/// Set when the server accepts event 0; together with stateSaved it decides whether
		/// non-zero events are sent or queued.
		/// </summary>
		private static bool eventNotified = false;
		private static bool stateSaved = false;
		/// <summary>
		/// Each entry holds eventId, args, force, host, device and url; the list is only touched
		/// under a lock on itself.
		/// </summary>
		private static IList<Hashtable> queueEvents = new List<Hashtable> ();
		/// <summary>
		/// Maps event id to the number of send attempts made in this process.
		/// </summary>
		private static Hashtable eventTryCount = new Hashtable ();

		public static AnalyzeEventDelegate Event;

		public static int GetEventTryCount (int id)
		{
			if (eventTryCount.Contains (id))
				return (int)eventTryCount [id];
			else
				return 0;
		}

		/// <summary>
		/// For an unseen id the first call stores 1 and the second 2, after which SendStatEvent
		/// refuses that id.
		/// </summary>
		public static void AddEventTryCount (int id)
		{
			int count = GetEventTryCount (id);
			eventTryCount [id] = count + 1;
		}

		public static bool StatEnabled
		{
			get{
				if (UserDataManager.UserDataExist ("stat", "stat_enabled"))
					statEnabled = UserDataManager.GetUserDataBool ("stat", "stat_enabled");
				return statEnabled;
			}
			set {
				// Comparing through the getter reloads any stored value first, so user data is
				// written and saved only on a real change.
				if (StatEnabled != value) {
					UserDataManager.SetUserData ("stat", "stat_enabled", value);
					UserDataManager.Save ();
					statEnabled = value;
				}
			}
		}

		public static string StatUrl
		{
			get{
				return "http://" + ConfigManager.ConfigFile.StatServer + "/app/event";
			}
		}

		public static string DeviceOpenUrl
		{
			get{ 
				return "http://" + ConfigManager.ConfigFile.StatServer + "/app/device";
			}
		}

		/// <summary>
		/// OpenApp is forced so it goes out even if already acknowledged; EnterLoader is queued
		/// unless both gating flags are already set.
		/// </summary>
		public static IEnumerator Start (MonoBehaviour script)
		{
			SendStatEvent (StatEvent.OpenApp, null, true);
			SendStatEvent (StatEvent.EnterLoader);
			yield break;
		}

		public static void SendStatEvent (int eventId, string args = null, bool force = false, string host = null, string device = null)
		{
			if (!StatEnabled || !EventEnabled (eventId))
				return;
			if (PlatformManager.IsPC || PlatformManager.IsEditor) return;
			// Without force, an event already acknowledged by the server (stored as "event_<id>")
			// is not sent again.
			if (!force && UserDataManager.UserDataExist ("stat", "event_" + eventId)) return;
			int tryCount = GetEventTryCount (eventId);
			// The try count rises even when the event only ends up queued.
			if (tryCount >= 2) {
				return;
			}
			AddEventTryCount (eventId);
			Hashtable param = new Hashtable ();
			param ["args"] = args;
			param ["bundle"] = Application.bundleIdentifier;
			param ["channel"] = ConfigManager.ConfigFile.ChannelID;
			param ["event"] = eventId;
			param ["platform"] = PlatformManager.PlatformID;
			param ["version"] = DeviceManager.BundleVersion;
			String sign = HttpUtility.Sign (param, "YOUR_SIGN_KEY");

			string url = null;
			if (host != null)
				url = eventId == 0 ? host + "/device" : host + "/event";
			else
				url = eventId == 0 ? DeviceOpenUrl : StatUrl;
			url += ("?event=" + eventId);
			// A null args adds an empty value.
			url += ("&args=" + args);
			url += ("&platform=" + PlatformManager.PlatformID);
			url += ("&bundle=" + Application.bundleIdentifier);
			url += ("&version=" + DeviceManager.BundleVersion);
			url += ("&channel=" + ConfigManager.ConfigFile.ChannelID);
			url += ("&sign=" + sign);
			if (device == null)
				device = DeviceManager.Device.DeviceInfoSummaryJson;
			// Event 0 always bypasses the queue because its acknowledgement is one of the two
			// conditions that release the queue.
			if (eventId != 0 && (!eventNotified || !stateSaved)) {
				Debug.Log ("queue event url : " + url);
				addEventToQueue (eventId, args, force, host, device, url);
			} else {
				Debug.Log ("stat event url : " + url + ", data : " + device);
				HttpUtility.Request (url, new HttpHandler (statEventHandler), eventId, 10000, device);
			}
		}

		/// <summary>
		/// Sends a URL that was built earlier; gating and try counting already happened before the
		/// event was queued.
		/// </summary>
		private static void sendStatEvent (int eventId, string url, string device)
		{
			Debug.Log ("stat event url : " + url + ", data : " + device);
			HttpUtility.Request (url, new HttpHandler (statEventHandler), eventId, 10000, device);
		}

		private static void addEventToQueue (int eventId, string args = null, bool force = false, string host = null, string device = null, string url = null)
		{
			Hashtable ht = new Hashtable ();
			ht ["eventId"] = eventId;
			ht ["args"] = args;
			ht ["force"] = force;
			ht ["host"] = host;
			ht ["device"] = device;
			ht ["url"] = url;
			lock (queueEvents) {
				queueEvents.Add (ht);
			}
		}

		/// <summary>
		/// Switches are checked again because SaveStatEnabled may have turned a category off after
		/// the event was queued; the list is cleared whether entries were sent or skipped.
		/// </summary>
		private static void sendQueueEvents ()
		{
			lock (queueEvents) {
				foreach (var ht in queueEvents) {
					int eventId = (int)ht ["eventId"];
					string args = ht ["args"] as string;
					bool force = (bool)ht ["force"];
					string host = ht ["host"] as string;
					string device = ht ["device"] as string;
					string url = ht ["url"] as string;
					if (!StatEnabled || !EventEnabled (eventId)) {
						Debug.Log ("queue event " + eventId + " not enabled");
					} else {
						Debug.Log ("send queue event " + eventId);
						sendStatEvent (eventId, url, device);
					}
				}
				queueEvents.Clear ();
			}
		}

		/// <summary>
		/// Success needs a transport ErrorCode of 0 and a JSON "code" of 0. Args carries the event
		/// id that was given to the request, so success marks "event_&lt;id&gt;"; for event 0 it
		/// also sets eventNotified and flushes the queue if the switches are saved.
		/// </summary>
		private static void statEventHandler (HttpResult result)
		{
						JsonData jsonData;
						Debug.Log ("stat event " + result.Args + " result : " + result.ResponseString);
						if (result.ErrorCode == 0) {
								jsonData = JsonMapper.ToObject (result.ResponseString);
								if (jsonData != null && jsonData ["code"] != null && Convert.ToInt32 (jsonData ["code"].ToString ()) == 0) {
										Debug.Log ("save event stat " + result.Args);
										UserDataManager.SetUserData ("stat", "event_" + result.Args, true);
										UserDataManager.Save ();
										if ((int)result.Args == 0) {
												eventNotified = true;
												if (stateSaved)
														sendQueueEvents ();
												else
														Debug.Log ("event notified, but state not saved");
										}
								} else {
				                        Debug.Log ("parse event " + result.Args + " response failed : " + result.ResponseString);
								}
						} else {
								Debug.Log ("send event "+ result.Args+" response failed : " + result.ResponseString);
                        }

		}

		/// <summary>
		/// Copies each of the three category switches from online config only when no value is
		/// stored yet, so the first stored value persists. It saves once if anything changed, then
		/// sets stateSaved and flushes if event 0 was already accepted.
		/// </summary>
		public static void SaveStatEnabled ()
		{
			bool save = false;
			if (!UserDataManager.UserDataExist ("stat", "main")) {
				if (OnlineConfigManager.GetBool ("main", "stat"))
					UserDataManager.SetUserData ("stat", "main", true);
				else
					UserDataManager.SetUserData ("stat", "main", false);
				save = true;
			}
			if (!UserDataManager.UserDataExist ("stat", "newbie")) {
				if (OnlineConfigManager.GetBool ("newbie", "stat"))
					UserDataManager.SetUserData ("stat", "newbie", true);
				else
					UserDataManager.SetUserData ("stat", "newbie", false);
				save = true;
			}
			if (!UserDataManager.UserDataExist ("stat", "performance")) {
				if (OnlineConfigManager.GetBool ("performance", "stat"))
					UserDataManager.SetUserData ("stat", "performance", true);
				else
					UserDataManager.SetUserData ("stat", "performance", false);
				save = true;
			}
			if (save)
				UserDataManager.Save ();
			stateSaved = true;
			if (eventNotified)
				sendQueueEvents ();
			else
				Debug.Log ("state saved, but event not notified");
		}

		/// <summary>
		/// Ranges: 0 is always enabled; below 100 (negatives included) uses "main"; 100–199 uses
		/// "performance"; 200 and above uses "newbie". A missing key counts as enabled, e.g. id 150
		/// with no "performance" key returns true.
		/// </summary>
		public static bool EventEnabled (int id)
		{
			if (id == 0) return true;
			else if (id < 100) {
				if (!UserDataManager.UserDataExist ("stat", "main"))
					return true;
				else {
					return UserDataManager.GetUserDataBool ("stat", "main");
				}
			} else if (id >= 100 && id < 200) {
				if (!UserDataManager.UserDataExist ("stat", "performance"))
					return true;
				else {
					return UserDataManager.GetUserDataBool ("stat", "performance");
				}
			} else if (id >= 200) {
				if (!UserDataManager.UserDataExist ("stat", "newbie"))
					return true;
				else {
					return UserDataManager.GetUserDataBool ("stat", "newbie");
				}
			}
			return false;
		}
	}
}
