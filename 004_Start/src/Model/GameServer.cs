/*
 * Parses the server-list JSON into server entries and sorts them so that default servers come
 * first, then recommended ones. GameServerList's constructor runs the parse, which builds one
 * GameServerInfo per element of "serverslist". Lookups then match either a server's own ID or one
 * of its alternate IDs. DefaultGameServer works on the sorted list.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using Loader;

namespace Start.Model
{
	public enum GameServerState { Down, Maintenance, Normal, Hot, Busy, NewServer };

	public enum GameServerListState { Open, Close }

	public class GameServerInfo : System.IComparable {
		public string ID;
		public string Name;
		public string Address;
		public int    Port;

		public IList<string> OtherIDs = new List<string>();

		public GameServerState State;
		public string Message;

		public bool HasCharacter;

		public bool IsRecommand = false;
		public bool IsDefault = false;
		public GameServerInfo(JsonData sv) {
			parse(sv);
		}

		/// <summary>
		/// Ordering is by the default flag first, then the recommended flag, and anything else
		/// ties. For example, default before recommended-only before plain. List.Sort is not
		/// stable, so tied servers may not keep their JSON order.
		/// </summary>
		public int CompareTo(object other) {
			var o = other as GameServerInfo;
			if (IsDefault) {
				if (o.IsDefault) return 0;
				else return -1;
			}
			else {
				if (o.IsDefault) return 1;
			}
			if (IsRecommand) {
				if (o.IsRecommand) return 0;
				else return -1;
			}
			else {
				if (o.IsRecommand) return 1;
			}
			return 0;
		}

		void parse(JsonData sv) {
			ID = sv ["id"].ToString ();
			Name = sv ["name"].ToString ();
			var ss = sv ["status"].ToString ();
			// A status outside "0" to "4" leaves State at its zero value, Down.
			switch(ss) {
				case "0":
					State = GameServerState.Maintenance;
					break;
				case "1":
					State = GameServerState.NewServer;
					break;
				case "2":
					State = GameServerState.Normal;
					break;
				case "3":
					State = GameServerState.Hot;
					break;
				case "4":
					State = GameServerState.Busy;
					break;
			}

			Message = sv ["message"].ToString ();
			var os = sv ["otherid"].ToString ();
			// Comma-separated alternate IDs are trimmed and stored so GetServerByID can match them
			// too.
			foreach (var o in os.Split(',')) {
				OtherIDs.Add (o.Trim());
			}
			var addresss = sv ["address"].ToString ();
			// Address is split as "host:port". With no colon, Port stays 0; a non-numeric port
			// also leaves 0, because TryParse writes 0 on failure.
			var address = addresss.Split (':');
			if (address.Length > 0)
				Address = address[0].Trim ();

			if (address.Length > 1)
				int.TryParse (address [1], out Port);

			IsRecommand = sv ["isrecomand"].ToString () == "1";
			IsDefault = sv ["isdefault"].ToString () == "1";
		}
	}

	public class GameServerList {
		public string Content;

		public GameServerInfo DefaultGameServer {
			get {
				// After sorting, a flagged default sits at the front. With none, the last server
				// in sorted order is used, and an empty list gives null.
				foreach (var server in Servers) {
					if (server.IsDefault) return server;
				}
				if (Servers.Count > 0)
					return Servers [Servers.Count - 1];
				else return null;
			}
		}

		public GameServerListState State = GameServerListState.Open;
		public string Message = "";
		public List<GameServerInfo> Servers = new List<GameServerInfo>();

		public bool RequestSuccess = false;
		public GameServerList(string content) {
			Content = content;
			parse ();
		}

		public GameServerInfo GetServerByID(string id) {
			foreach(var server in Servers) {
				if (server.ID == id || server.OtherIDs.Contains(id))
					return server;
			}
			return null;
		}

		void parse() {
			var jd = JsonMapper.ToObject (Content);
			var st = (int)jd ["state"];
			// Any nonzero "state" value maps to Close, and 0 maps to Open. The cast to int needs
			// "state" to be a JSON integer.
			State = (GameServerListState)(st == 0 ? 0 : 1);
			Message = jd ["message"].ToString ();
			var ds = jd ["serverslist"];
			for (var i = 0; i < ds.Count; ++i) {
				var sv = ds [i];
				var info = new GameServerInfo (sv);
				Servers.Add (info);
			}

			Servers.Sort ();
		}
	}
}
