// Stand-in for the game's room server and the lobby server's room calls: the channels (getRoomChannel,
// channelAvaliable), the rooms of each channel kept for the run (roomList, searchRoomListAllChannel,
// SearchRoomByDisplayId, refreshRoomStatus), a room's life (createRoom, joinRoom, updateRoom, changeTeam,
// kickUser, inviteJoinRoom, leaveRoom) and its battle (startGame hands the client the battle server; the
// battle's end comes back as the room's result, callBackBattleEnd, whose GP and exp go to each player's
// character). A stand-in player sits in one room of each channel so that the lists are not empty. Answers
// are the client's beans (bean.ChannelInfo, bean.ClientRoom, bean.RoomInfo, bean.ClientRoomUser,
// bean.ClientBattleReport) built from this state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using common.net;
using SSJJ.Packet.AmfData;

namespace GameServer
{
    public class ChannelInfoData
    {
        public int id;
        public string name = "";
        public string ip = "";
        public string serverDomain = "";
        public int port;
        public int number;
        public int maxClient = 200;
        public int limitMinLV;
        public int limitMaxLV = 100;
        public int ranklimitMinLV;
        public int ranklimitMaxLV;
        public bool moreServerFlag;
        public int position;
        public bool promiseToFightFlag;
        public bool countryToFightFlag;
        public int maxRoom = 100;
        public int session;
        public int allowedRoomTypeId = 1;
    }

    /// <summary>bean.RoomInfo: a room as the client creates, changes and joins it.</summary>
    public class RoomInfoData
    {
        public string roomName = "";
        public double roomDisplayId;
        public double roomId;
        public int raceType;
        public int subRaceType;
        public int limitNumber;
        public int accessNumber;
        public int battleNumber;
        public string password = "";
        public int sceneId;
        public int ruleType;
        public int ruleValue;
        public double createCharacterId;
        public string createCharName = "";
        public int reLiveTime = 3;
        public bool isJoin = true;
        public bool observerFlag;
        public bool quickStartFlag = true;
        public bool mateBoomHurtInvalid = true;
        public int gameLimitNumber;
        public string battleTeamName = "";
        public int status;
        public int gameStatus;
        public int botLevel = 1;
        public int botWeapon = 7;
    }

    /// <summary>bean.ClientRoom: a room as the lists show it.</summary>
    public class ClientRoomData
    {
        public string roomName = "";
        public double roomId;
        public double roomDisplayId;
        public int raceType;
        public int subRaceType;
        public int limitNumber;
        public int accessNumber;
        public int sceneId;
        public int status;
        public bool isJoin = true;
        public bool isEncrypt;
        public int ruleType;
        public int ruleValue;
        public string createCharName = "";
        public int gameStatus;
        public int gameLimitNumber;
        public string battleTeamName = "";
        public int battleNumber;
    }

    public class ClientRoomUserData
    {
        public int dId = 1;
        public string playerName = "";
        public double characterId;
        public int readyGame;
        public bool inGameServer;
        public int team = 1;
        public int lv = 1;
        public string teamName = "";
        public int teamId;
    }

    /// <summary>bean.ClientGlobalMatchResp: the answer to a match request.</summary>
    public class GlobalMatchRespData
    {
        public int ret;
        public int channelId;
        public double roomId;
        public int need;
    }

    public class RoomDataBean
    {
        public double roomId;
        public int sceneId;
        public int winCondition = 1;
        public int winScore;
        public int raceType;
        public int subRaceType;
        public int sectionTime;
        public int reLiveTime = 3;
    }

    public class ClientUserReportData
    {
        public int dId = 1;
        public double characterId;
        public string playerName = "";
        public int team;
        public int killNum;
        public int beKillNum;
        public int duration;
        public int lv = 1;
        public int baseExp;
        public int baseGp;
        public int score;
        public string career = "tezhongbing";
        public ArrayList sectionBestKill = new ArrayList();
        public ArrayList multiCampaigns = new ArrayList();
    }

    public class ClientBattleReportData
    {
        public int type;
        public RoomDataBean roomData;
        public double roomId;
        public int winTeam;
        public int team1Score;
        public int team2Score;
        public ArrayList userReportList = new ArrayList();
        public ArrayList botReportList = new ArrayList();
        public ArrayList heavenGoodsBeansList = new ArrayList();
    }

    /// <summary>The rooms of every channel, kept while the servers run (shared by the lobby, room and battle servers).</summary>
    public static class Rooms
    {
        /// <summary>The channel in the room's id: id = channel * 2^38 + display id (ClientRoom.getRoomChannelId).</summary>
        public const long ChannelShift = 1L << 38;
        public const long StandInId = 100000000L + 9001;

        public class User
        {
            public long Id;
            public string Name;
            public int Team = 1;
            public int Ready;
            public bool InGame;
            internal object Session;
        }

        public class Room
        {
            public int Channel;
            public long DisplayId;
            public long Id { get { return Channel * ChannelShift + DisplayId; } }
            public string Name = "";
            public string Password = "";
            public int RaceType, SubRaceType, SceneId, RuleType, RuleValue, GameLimit, Status, BotLevel = 1, BotWeapon = 7;
            public bool QuickStart = true, Observer;
            public long CreatorId;
            public string CreatorName = "";
            public readonly List<User> Users = new List<User>();
        }

        public static readonly object Gate = new object();
        static readonly List<Room> all = new List<Room>();
        static long nextDisplayId = 1001;

        /// <summary>The channels: a normal one and a country one (allowedRoomTypeId 1), and a PVE one (2, the PVE room's
        /// ChannelType), on the room server.</summary>
        public static List<ChannelInfoData> Channels()
        {
            var list = new List<ChannelInfoData>();
            foreach (var c in new[] { new ChannelInfoData { id = 1, name = "休闲频道" }, new ChannelInfoData { id = 2, name = "国战频道", countryToFightFlag = true },
                new ChannelInfoData { id = 3, name = "副本频道", allowedRoomTypeId = 2 } })
            {
                c.ip = c.serverDomain = "127.0.0.1";
                c.port = GameServerHost.RoomPort;
                lock (Gate)
                {
                    if (c.allowedRoomTypeId == 1) EnsureStandIn(c.id);
                    foreach (var r in all) if (r.Channel == c.id) c.number += r.Users.Count;
                }
                list.Add(c);
            }
            return list;
        }

        static void EnsureStandIn(int channel)
        {
            foreach (var r in all) if (r.Channel == channel) return;
            var room = new Room { Channel = channel, DisplayId = nextDisplayId++, Name = "团队死斗", RaceType = 12, SceneId = 45, RuleType = 2, RuleValue = 10,
                GameLimit = 16, CreatorId = StandInId, CreatorName = "路人甲" };
            room.Users.Add(new User { Id = StandInId, Name = "路人甲", Team = 2, Ready = 1 });
            // a country battle needs two players a side: the country channel's room has three stand-ins
            if (channel == 2)
            {
                room.Users.Add(new User { Id = StandInId + 1, Name = "路人乙", Team = 1, Ready = 1 });
                room.Users.Add(new User { Id = StandInId + 2, Name = "路人丙", Team = 2, Ready = 1 });
            }
            all.Add(room);
        }

        public static Room Find(long roomId)
        {
            lock (Gate) return all.Find(r => r.Id == roomId);
        }

        public static Room FindByDisplayId(int channel, long displayId)
        {
            lock (Gate) return all.Find(r => r.Channel == channel && r.DisplayId == displayId);
        }

        /// <summary>The rooms of a channel (0: every channel) of a race type (0: every type).</summary>
        public static List<Room> List(int channel, int raceType, int subRaceType)
        {
            lock (Gate)
            {
                EnsureStandIn(1);
                return all.FindAll(r => (channel == 0 || r.Channel == channel) && (raceType == 0 || r.RaceType == raceType)
                    && (subRaceType == 0 || r.SubRaceType == subRaceType));
            }
        }

        /// <summary>A new room in the channel from the client's RoomInfo; its creator is in it.</summary>
        public static Room Create(int channel, Hashtable info, User creator)
        {
            var room = new Room { Channel = channel, CreatorId = creator.Id, CreatorName = creator.Name };
            Apply(room, info);
            lock (Gate)
            {
                room.DisplayId = nextDisplayId++;
                room.Users.Add(creator);
                all.Add(room);
            }
            return room;
        }

        public static void Apply(Room room, Hashtable info)
        {
            room.Name = Str(info, "roomName", room.Name);
            room.Password = Str(info, "password", room.Password);
            room.RaceType = Int(info, "raceType", room.RaceType);
            room.SubRaceType = Int(info, "subRaceType", room.SubRaceType);
            room.SceneId = Int(info, "sceneId", room.SceneId);
            room.RuleType = Int(info, "ruleType", room.RuleType);
            room.RuleValue = Int(info, "ruleValue", room.RuleValue);
            room.GameLimit = Math.Max(2, Int(info, "gameLimitNumber", room.GameLimit));
            room.BotLevel = Int(info, "botLevel", room.BotLevel);
            room.BotWeapon = Int(info, "botWeapon", room.BotWeapon);
            if (info.ContainsKey("quickStartFlag")) room.QuickStart = Convert.ToBoolean(info["quickStartFlag"]);
            if (info.ContainsKey("observerFlag")) room.Observer = Convert.ToBoolean(info["observerFlag"]);
        }

        /// <summary>0 when the user may join: -2 full (the client's message 2082, as InRoomUI's for a full room), -4 wrong
        /// password, -5 no such room.</summary>
        public static int Join(Room room, string password, User user)
        {
            if (room == null) return -5;
            lock (Gate)
            {
                if (room.Password != "" && room.Password != (password ?? "")) return -4;
                if (room.Users.Count >= room.GameLimit) return -2;
                room.Users.RemoveAll(u => u.Id == user.Id);
                int t1 = room.Users.FindAll(u => u.Team == 1).Count;
                user.Team = t1 <= room.Users.Count - t1 ? 1 : 2;
                user.Ready = 0;
                room.Users.Add(user);
            }
            return 0;
        }

        /// <summary>Takes the user out of the room; a room that only the stand-in is left in stays, an empty one goes.</summary>
        public static void Leave(Room room, long userId)
        {
            lock (Gate)
            {
                room.Users.RemoveAll(u => u.Id == userId);
                if (room.Users.Count == 0) all.Remove(room);
                else if (room.CreatorId == userId)
                {
                    room.CreatorId = room.Users[0].Id;
                    room.CreatorName = room.Users[0].Name;
                }
            }
        }

        public static ClientRoomData Listed(Room r)
        {
            return new ClientRoomData
            {
                roomName = r.Name, roomId = r.Id, roomDisplayId = r.DisplayId, raceType = r.RaceType, subRaceType = r.SubRaceType,
                limitNumber = r.GameLimit, accessNumber = r.Users.Count, sceneId = r.SceneId, status = r.Status, gameStatus = r.Status == 2 ? 1 : 0,
                isEncrypt = r.Password != "", ruleType = r.RuleType, ruleValue = r.RuleValue, createCharName = r.CreatorName,
                gameLimitNumber = r.GameLimit, battleNumber = r.Users.Count,
            };
        }

        public static RoomInfoData Info(Room r)
        {
            return new RoomInfoData
            {
                roomName = r.Name, roomDisplayId = r.DisplayId, roomId = r.Id, raceType = r.RaceType, subRaceType = r.SubRaceType,
                limitNumber = r.GameLimit, accessNumber = r.Users.Count, battleNumber = r.Users.Count, password = r.Password, sceneId = r.SceneId,
                ruleType = r.RuleType, ruleValue = r.RuleValue, createCharacterId = r.CreatorId, createCharName = r.CreatorName,
                observerFlag = r.Observer, quickStartFlag = r.QuickStart, gameLimitNumber = r.GameLimit, status = r.Status,
                gameStatus = r.Status == 2 ? 1 : 0, botLevel = r.BotLevel, botWeapon = r.BotWeapon,
                battleTeamName = r.Channel == 2 ? "country" : "",
            };
        }

        public static ArrayList UserList(Room r)
        {
            var list = new ArrayList();
            lock (Gate)
                foreach (var u in r.Users)
                    list.Add(new ClientRoomUserData { playerName = u.Name, characterId = u.Id, readyGame = u.Ready, inGameServer = u.InGame, team = u.Team });
            return list;
        }

        /// <summary>The result of a room's battle from the scores it had: the team with more kills wins (0: a draw).</summary>
        public static ClientBattleReportData Report(Room r, int sectionTime, IDictionary<long, int[]> scores)
        {
            var report = new ClientBattleReportData
            {
                roomId = r.Id,
                roomData = new RoomDataBean { roomId = r.Id, sceneId = r.SceneId, raceType = r.RaceType, subRaceType = r.SubRaceType, sectionTime = sectionTime, winScore = r.RuleValue },
            };
            lock (Gate)
                foreach (var u in r.Users)
                {
                    int[] s;
                    if (!scores.TryGetValue(u.Id, out s)) s = new int[2];
                    if (u.Team == 1) report.team1Score += s[0]; else report.team2Score += s[0];
                    report.userReportList.Add(new ClientUserReportData { dId = (int)(u.Id / 100000000), characterId = u.Id % 100000000, playerName = u.Name, team = u.Team, killNum = s[0], beKillNum = s[1],
                        score = s[0], duration = sectionTime / 1000, baseExp = 10 + 2 * s[0], baseGp = 5 + s[0] });
                }
            report.winTeam = report.team1Score > report.team2Score ? 1 : report.team2Score > report.team1Score ? 2 : 0;
            return report;
        }

        static string Str(Hashtable h, string key, string fallback) { return h.ContainsKey(key) && h[key] != null ? h[key].ToString() : fallback; }
        static int Int(Hashtable h, string key, int fallback) { return h.ContainsKey(key) && h[key] != null ? Convert.ToInt32(h[key]) : fallback; }
    }

    public partial class LobbyServer
    {
        static readonly bool roomBeans = RegisterRoomBeans();
        /// <summary>The room each connection's player is in, and the channel it entered.</summary>
        static readonly ConditionalWeakTable<Session, RoomPlace> places = new ConditionalWeakTable<Session, RoomPlace>();
        /// <summary>The room connections, to tell the players of a room what changes in it.</summary>
        static readonly List<KeyValuePair<LobbyServer, Session>> roomSessions = new List<KeyValuePair<LobbyServer, Session>>();

        class RoomPlace
        {
            public int Channel;
            public Rooms.Room Room;
        }

        static bool RegisterRoomBeans()
        {
            lock (CAmf3Helper.classNameIndex)
            {
                CAmf3Helper.sendClassNameIndex[typeof(ChannelInfoData)] = "bean.ChannelInfo";
                CAmf3Helper.sendClassNameIndex[typeof(RoomInfoData)] = "bean.RoomInfo";
                CAmf3Helper.sendClassNameIndex[typeof(ClientRoomData)] = "bean.ClientRoom";
                CAmf3Helper.sendClassNameIndex[typeof(ClientRoomUserData)] = "bean.ClientRoomUser";
                CAmf3Helper.sendClassNameIndex[typeof(RoomDataBean)] = "netdata.RoomData";
                CAmf3Helper.sendClassNameIndex[typeof(GlobalMatchRespData)] = "bean.ClientGlobalMatchResp";
                CAmf3Helper.sendClassNameIndex[typeof(ClientUserReportData)] = "bean.ClientUserReport";
                CAmf3Helper.sendClassNameIndex[typeof(ClientBattleReportData)] = "bean.ClientBattleReport";
            }
            return true;
        }

        /// <summary>The client's global character id (LobbyManager.globalCharId: 100000000 * loginId + characterId).</summary>
        static long GlobalId(LobbyState.Character c)
        {
            return 100000000L + c.Id;
        }

        static ArrayList RoomList(List<Rooms.Room> rooms)
        {
            var list = new ArrayList();
            foreach (var r in rooms) list.Add(Rooms.Listed(r));
            return list;
        }

        static long LongArg(ArrayList args, int index)
        {
            var v = Arg(args, index);
            return v == null ? 0 : Convert.ToInt64(v);
        }

        partial void HandleRooms(Session session, string function, ArrayList args)
        {
            RoomPlace place = places.GetOrCreateValue(session);
            switch (function)
            {
                // ---- the lobby server's calls ----
                case "getRoomChannel":
                    Send(session, "callChannelList", new ArrayList(Rooms.Channels()));
                    break;
                case "channelAvaliable":
                    // 1: the channel may be entered; -1: no such channel
                    int channelId = IntArg(args, 0);
                    Send(session, "onChannelAvaliable", channelId, Rooms.Channels().Exists(c => c.id == channelId) ? 1 : -1);
                    break;
                case "searchRoomListAllChannel":
                    Send(session, "onSearchRoomListAllChannel", RoomList(Rooms.List(0, IntArg(args, 0), IntArg(args, 1))));
                    break;
                case "SearchRoomByDisplayId":
                {
                    // the room of that channel and number, or an empty list
                    var room = Rooms.FindByDisplayId(IntArg(args, 0), LongArg(args, 1));
                    Send(session, "onSearchRoomListAllChannel", RoomList(room != null ? new List<Rooms.Room> { room } : new List<Rooms.Room>()));
                    break;
                }
                case "refreshRoomStatus":
                {
                    var found = new List<Rooms.Room>();
                    foreach (var id in (Arg(args, 0) as string ?? "").Split('|'))
                    {
                        long roomId;
                        var room = long.TryParse(id, out roomId) ? Rooms.Find(roomId) : null;
                        if (room != null) found.Add(room);
                    }
                    Send(session, "onRefreshRoomStatus", RoomList(found));
                    break;
                }

                case "matchGlobalRoom":
                {
                    // a room of that race type (and sub type) with a free seat (3: join it), else none (5: the client makes one)
                    int raceType = IntArg(args, 0), subRaceType = IntArg(args, 1);
                    var room = Rooms.List(0, raceType, 0).Find(r => (subRaceType == 0 || r.SubRaceType == subRaceType || r.RaceType == subRaceType)
                        && r.Status == 0 && r.Password == "" && r.Users.Count < r.GameLimit);
                    Send(session, "onMatchGlobalRoom", new GlobalMatchRespData { ret = room != null ? 3 : 5, channelId = room != null ? room.Channel : 0,
                        roomId = room != null ? room.Id : 0 });
                    break;
                }
                case "enterRace":
                    // the race is open all day: state 0, lowest level 1, open 0:00 to 24:00, no race under way
                    Send(session, "callbackEnterRace", 0, 1, 0, 0, 24, 0, "", false);
                    break;

                // ---- the room server's calls ----
                case "enterChannel":
                {
                    var c = state.ByToken(Arg(args, 0) as string);
                    int channel = IntArg(args, 1);
                    if (c == null || !Rooms.Channels().Exists(ch => ch.id == channel))
                    {
                        Send(session, "callEnterChannelSuccess", -1, channel);
                        break;
                    }
                    session.Character = c;
                    place.Channel = channel;
                    lock (roomSessions) roomSessions.Add(new KeyValuePair<LobbyServer, Session>(this, session));
                    Send(session, "callEnterChannelSuccess", 1, channel);
                    break;
                }
                case "showCountryBattleReport":
                    // the player's country battle reports: none yet
                    Send(session, "callBackShowCountryBattleReport", new ArrayList());
                    break;
                case "roomList":
                    Send(session, "callBackShowRoomList", RoomList(Rooms.List(place.Channel, 0, 0)));
                    break;
                case "createRoom":
                {
                    if (session.Character == null || place.Channel == 0) break;
                    var info = Arg(args, 0) as Hashtable ?? new Hashtable();
                    LeaveRoom(session, place, false);
                    place.Room = Rooms.Create(place.Channel, info, NewUser(session));
                    Log("room " + place.Room.Id + " created: race type " + place.Room.RaceType + ", scene " + place.Room.SceneId);
                    Send(session, "callBackJoinRoom", 1, Rooms.Info(place.Room), Rooms.UserList(place.Room));
                    break;
                }
                case "joinRoom":
                {
                    if (session.Character == null) break;
                    var room = Rooms.Find(LongArg(args, 0));
                    var user = NewUser(session);
                    int result = Rooms.Join(room, Arg(args, 1) as string, user);
                    if (result < 0)
                    {
                        Log("join refused: " + result);
                        Send(session, "callBackJoinRoom", result);
                        break;
                    }
                    place.Room = room;
                    Send(session, "callBackJoinRoom", 1, Rooms.Info(room), Rooms.UserList(room));
                    ToOthers(session, room, "callBackUserJoin", Rooms.UserList(room)[room.Users.IndexOf(user)]);
                    break;
                }
                case "updateRoom":
                {
                    var room = place.Room;
                    if (room == null) break;
                    if (room.CreatorId != GlobalId(session.Character) || room.Status != 0)
                    {
                        Send(session, "callBackUpdateRoomFail", -1);
                        break;
                    }
                    Rooms.Apply(room, Arg(args, 0) as Hashtable ?? new Hashtable());
                    ToRoom(room, "callBackRefreshCurrentRoom", Rooms.Info(room));
                    break;
                }
                case "changeTeam":
                {
                    var room = place.Room;
                    if (room == null) break;
                    var me = room.Users.Find(u => u.Id == GlobalId(session.Character));
                    if (me == null) break;
                    me.Team = me.Team == 1 ? 2 : 1;
                    ToRoom(room, "callBackChangeTeam", (double)me.Id, me.Team, false);
                    break;
                }
                case "kickUser":
                {
                    var room = place.Room;
                    if (room == null || room.CreatorId != GlobalId(session.Character)) break;
                    long kicked = LongArg(args, 0);
                    Rooms.Leave(room, kicked);
                    ToRoom(room, "callBackUserLeave", (double)kicked, (double)room.Id);
                    break;
                }
                case "inviteJoinRoom":
                {
                    // an online stand-in friend of the social server (no connection of its own) takes the invite and joins
                    var room = place.Room;
                    SocialState.Player friend;
                    lock (SocialState.World.Gate) SocialState.World.Players.TryGetValue(IntArg(args, 0), out friend);
                    if (room == null || friend == null || !friend.Online) break;
                    var guest = new Rooms.User { Id = 100000000L + friend.Id, Name = friend.Name };
                    if (Rooms.Join(room, room.Password, guest) < 0) break;
                    // the friend plays on the inviter's side (in a bot room the other side is the bots')
                    var inviter = room.Users.Find(u => u.Id == GlobalId(session.Character));
                    if (inviter != null) guest.Team = inviter.Team;
                    guest.Ready = 1;
                    Log("invited friend " + friend.Name + " joins room " + room.Id);
                    ToRoom(room, "callBackUserJoin", Rooms.UserList(room)[room.Users.IndexOf(guest)]);
                    break;
                }
                case "leaveRoom":
                    LeaveRoom(session, place, true);
                    break;
                case "startGame":
                    StartGame(session, place);
                    break;
                default:
                    HandleRace(session, function, args);
                    break;
            }
        }

        partial void HandleRooms(Session session, string function, ArrayList args);

        Rooms.User NewUser(Session session)
        {
            return new Rooms.User { Id = GlobalId(session.Character), Name = session.Character.Name, Session = session };
        }

        void LeaveRoom(Session session, RoomPlace place, bool answer)
        {
            var room = place.Room;
            place.Room = null;
            if (room == null) return;
            long me = GlobalId(session.Character);
            Rooms.Leave(room, me);
            if (answer) Send(session, "callBackLeaveRoom", (double)me);
            ToRoom(room, "callBackUserLeave", (double)me, (double)room.Id);
        }

        /// <summary>The room's creator starts the battle; a player who is not its creator gets ready (or no longer ready), and
        /// a stand-in creator starts the battle once every player is ready.
        /// The battle server takes the room's race type and map from the room id in the client's login.</summary>
        void StartGame(Session session, RoomPlace place)
        {
            var room = place.Room;
            if (room == null) return;
            long me = GlobalId(session.Character);
            var user = room.Users.Find(u => u.Id == me);
            if (user == null || room.Status == 2) return;
            if (room.CreatorId != me)
            {
                user.Ready = user.Ready == 1 ? 0 : 1;
                ToRoom(room, "callBackRefreshUserStatus", (double)me, user.Ready, false, 0);
                var creator = room.Users.Find(u => u.Id == room.CreatorId);
                if (creator == null || creator.Session != null || room.Users.Exists(u => u.Id != room.CreatorId && u.Ready != 1)) return;
            }
            room.Status = 2;
            Log("room " + room.Id + " starts its battle");
            ToRoom(room, "callBackRefreshRoomStatus", 2);
            List<Rooms.User> users;
            lock (Rooms.Gate) users = new List<Rooms.User>(room.Users);
            foreach (var u in users)
            {
                var s = u.Session as Session;
                if (s == null || s.Character == null) continue;
                u.InGame = true;
                ToUser(u, "callBackStartGame", (double)u.Id, (double)room.Id, "127.0.0.1", GameServerHost.BattlePort,
                    DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(), s.Character.Token);
            }
        }

        /// <summary>The battle of a room ended (BattleServer): its players are told the result, and the room is ready again.</summary>
        public static void BattleEnded(long roomId, int sectionTime, IDictionary<long, int[]> scores)
        {
            var room = Rooms.Find(roomId);
            if (room == null) return;
            var report = Rooms.Report(room, sectionTime, scores);
            var ended = new ArrayList();
            lock (Rooms.Gate)
            {
                room.Status = 0;
                foreach (var u in room.Users)
                {
                    if (u.Id != room.CreatorId) u.Ready = 0;
                    u.InGame = false;
                    ended.Add((double)u.Id);
                }
            }
            ToRoom(room, "callBackRefreshRoomStatus", 0);
            ToRoom(room, "callBackRefreshUserEndGame", ended);
            ToRoom(room, "callBackBattleEnd", report);
            // each player's reward, as its result shows it, reaches its character: the GP to its wallet, the experience to it
            foreach (ClientUserReportData row in report.userReportList)
            {
                Rooms.User u;
                lock (Rooms.Gate) u = room.Users.Find(x => x.Id % 100000000 == (long)row.characterId);
                var s = u != null ? u.Session as Session : null;
                if (s == null || s.Character == null) continue;
                var w = LobbyShop.Shared.Of(s.Character.Id);
                int gp;
                lock (w) { w.GP += row.baseGp; w.Exp += row.baseExp; gp = w.GP; }
                ToUser(u, "onChangeGp", gp);
                ToUser(u, "onChangeExp", (double)row.baseExp);
            }
        }

        /// <summary>A player quit the room's battle: it is no longer in the game, and the room is ready again once no player is.</summary>
        public static void BattleLeft(long roomId, long userId)
        {
            var room = Rooms.Find(roomId);
            if (room == null) return;
            lock (Rooms.Gate)
            {
                var user = room.Users.Find(u => u.Id == userId);
                if (user != null) { user.InGame = false; if (user.Id != room.CreatorId) user.Ready = 0; }
                if (room.Users.Exists(u => u.InGame)) return;
                room.Status = 0;
            }
            ToRoom(room, "callBackRefreshRoomStatus", 0);
            ToRoom(room, "callBackRefreshUserEndGame", new ArrayList { (double)userId });
        }

        static void ToRoom(Rooms.Room room, string function, params object[] parameters)
        {
            ToOthers(null, room, function, parameters);
        }

        static void ToOthers(Session except, Rooms.Room room, string function, params object[] parameters)
        {
            List<Rooms.User> users;
            lock (Rooms.Gate) users = new List<Rooms.User>(room.Users);
            foreach (var u in users)
                if (except == null || u.Session as Session != except) ToUser(u, function, parameters);
        }

        /// <summary>One player of a room, on its room connection.</summary>
        static void ToUser(Rooms.User u, string function, params object[] parameters)
        {
            var s = u.Session as Session;
            if (s == null) return;
            LobbyServer server = null;
            lock (roomSessions) foreach (var kv in roomSessions) if (kv.Value == s) server = kv.Key;
            if (server == null) return;
            try { server.Send(s, function, parameters); }
            catch (Exception) { }
        }
    }

    public partial class LobbyState
    {
        /// <summary>The character whose lobby login gave it this token (the room server's enterChannel names it).</summary>
        public Character ByToken(string token)
        {
            lock (gate)
                foreach (var c in characters.Values)
                    if (token != null && c.Token == token) return c;
            return null;
        }
    }
}
