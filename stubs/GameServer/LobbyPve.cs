// Stand-in for the lobby server's PVE training calls: a level's start (PVEEnterBattle) gets a key of its own and the
// start time; the level's end (PVELeaveBattle: its statistics as JSON, signed with MD5(key + "PVE_END_SALT")) is
// checked against that key and level, and answered with whether it counts and the stars it reports (its goals met,
// which the training field keeps: LobbyTrainField.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace GameServer
{
    public partial class LobbyServer
    {
        partial void HandlePve(Session session, string function, ArrayList args);

        readonly Dictionary<Session, string[]> pveLevels = new Dictionary<Session, string[]>();

        partial void HandlePve(Session session, string function, ArrayList args)
        {
            if (HandleTrainField(session, function, args)) return;
            switch (function)
            {
                case "PVEEnterBattle":
                {
                    string key = Guid.NewGuid().ToString("N");
                    string start = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
                    lock (pveLevels) pveLevels[session] = new[] { key, IntArg(args, 0).ToString(), start };
                    Log("PVE level " + IntArg(args, 0) + " started");
                    Send(session, "onPVEEnterBattle", key, start);
                    break;
                }
                case "PVELeaveBattle":
                {
                    string[] level;
                    lock (pveLevels) pveLevels.TryGetValue(session, out level);
                    var info = JsonDocument.Parse(Arg(args, 0) as string ?? "{}").RootElement;
                    string Field(string name) => info.TryGetProperty(name, out var v) ? v.ToString() : "";
                    bool counts = level != null && Field("levelId") == level[1] && Field("startTime") == level[2]
                        && Field("privateKey") == Md5(level[0] + "PVE_END_SALT");
                    // gotStarNum: each goal of the level, met or not ("True|False|True")
                    int stars = Field("gotStarNum").Split('|').Count(g => g.Trim().Equals("true", StringComparison.OrdinalIgnoreCase));
                    if (counts)
                    {
                        lock (pveLevels) pveLevels.Remove(session);
                        var field = TrainFieldOf(session.Character.Id);
                        lock (field) field.Ended(int.Parse(level[1]), Field("gotStarNum"));
                    }
                    Log("PVE level " + Field("levelId") + " ended: kills " + Field("killNum") + ", stars " + stars + (counts ? "" : ", refused"));
                    Send(session, "onPVELeaveBattle", counts ? 1 : 0, counts ? stars : 0);
                    break;
                }
            }
        }

        static string Md5(string text)
        {
            var sb = new StringBuilder();
            foreach (byte b in MD5.HashData(Encoding.ASCII.GetBytes(text))) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }
}
