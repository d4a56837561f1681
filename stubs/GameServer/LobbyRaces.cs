// Stand-in for the lobby server's race calls (RaceUI): the player's race team (createRaceRoom, readyRaceMatch,
// leaveRaceRoom) and its match (startRaceMatch: the stand-in finds the match at once, a blast room of the race with a
// stand-in opponent, and hands the client the battle server: startRaceGame; startRaceMatch while matching cancels it).
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using common.net;
using SSJJ.Packet.AmfData;

namespace GameServer
{
    /// <summary>bean.ClientRaceRoom: the player's race team.</summary>
    public class ClientRaceRoomData
    {
        public int capacity = 5;
        public double id;
        public int creatorId;
        public int status;
    }

    /// <summary>bean.LoginRaceUser: a member of a race team.</summary>
    public class LoginRaceUserData
    {
        public int cId;
        public double raceRoomId = -1;
        public bool isReady;
        public RankUserBeanData rankBean = new RankUserBeanData();
        public string cName = "";
        public int lv = 1;
        public string teamName = "";
        public int defaultAvatar = 1;
    }

    public partial class LobbyServer
    {
        static readonly bool raceBeans = RegisterRaceBeans();
        static readonly ConditionalWeakTable<Session, RaceTeam> raceTeams = new ConditionalWeakTable<Session, RaceTeam>();
        static long nextRaceTeamId = 1;

        class RaceTeam
        {
            public long Id;
            public bool Ready, Matching;
        }

        static bool RegisterRaceBeans()
        {
            lock (CAmf3Helper.classNameIndex)
            {
                CAmf3Helper.sendClassNameIndex[typeof(ClientRaceRoomData)] = "bean.ClientRaceRoom";
                CAmf3Helper.sendClassNameIndex[typeof(LoginRaceUserData)] = "bean.LoginRaceUser";
            }
            return true;
        }

        void HandleRace(Session session, string function, ArrayList args)
        {
            if (session.Character == null) return;
            var c = session.Character;
            RaceTeam team;
            raceTeams.TryGetValue(session, out team);
            switch (function)
            {
                case "createRaceRoom":
                    if (team == null) raceTeams.Add(session, team = new RaceTeam { Id = System.Threading.Interlocked.Increment(ref nextRaceTeamId) });
                    Send(session, "callbackCreateRaceRoom", new ClientRaceRoomData { id = team.Id, creatorId = (int)c.Id },
                        new ArrayList { new LoginRaceUserData { cId = (int)c.Id, raceRoomId = team.Id, isReady = team.Ready, cName = c.Name } });
                    break;
                case "readyRaceMatch":
                    if (team == null) break;
                    team.Ready = !team.Ready;
                    Send(session, "callbackRefreshRaceUserStatus", (int)c.Id, team.Ready);
                    break;
                case "leaveRaceRoom":
                    if (team == null) break;
                    raceTeams.Remove(session);
                    // no ban time after leaving
                    Send(session, "callbackLeaveRaceRoom", 0);
                    break;
                case "startRaceMatch":
                {
                    if (team == null) break;
                    team.Matching = !team.Matching;
                    Send(session, "callbackRefreshRaceRoomMatchStatus", team.Matching ? 1 : 0);
                    if (!team.Matching) break;
                    // the match is found: the player against a stand-in, in a blast room of the race rule asked for
                    Send(session, "updateMatchNum", 2, 2);
                    var room = Rooms.Create(1, new Hashtable { { "roomName", "排位赛" }, { "raceType", 2 }, { "subRaceType", IntArg(args, 0) },
                        { "sceneId", 45 }, { "ruleType", 3 }, { "ruleValue", 5 }, { "gameLimitNumber", 2 } },
                        new Rooms.User { Id = Rooms.StandInId + 3, Name = "路人丁", Team = 2, Ready = 1 });
                    var me = NewUser(session);
                    Rooms.Join(room, "", me);
                    me.InGame = true;
                    room.Status = 2;
                    team.Matching = false;
                    Log("race match found: room " + room.Id + " (race rule " + IntArg(args, 0) + ")");
                    Send(session, "callbackRefreshRaceRoomMatchStatus", 2);
                    Send(session, "startRaceGame", "127.0.0.1", GameServerHost.BattlePort, (double)room.Id, (double)me.Id,
                        DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(), c.Token, room.SceneId);
                    break;
                }
            }
        }
    }
}
