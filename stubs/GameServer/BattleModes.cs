// Stand-in for the game's battle server, its room and mode half: after the login it tells the client
// the room (RoomData: race type, scene, section time), the game's bundles (OnGameinitData) and the
// server setup (GameServerSetupData); when the client reports its loading done (LoadingSuccess) it
// starts the section (TimeData) and sends the mode's own message, as the mode's UI waits for it.
// The race type is the room's (by the login's test path GAMESERVER_RACE_TYPE, default 12: team death match).
// The player's user commands (UDP) move it, switch its weapon and fire; the snapshots send that back (place, weapon, clip, the fire event).
// The data classes are the client's (SSJJ.Data in SSJJ.Data3) and are written with the client's own
// serializer (SSJJ.Data.ProtobufSerializer in SSJJ.Serializer3), both taken from the loaded assemblies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;

namespace GameServer
{
    public partial class BattleServer
    {
        // Client message ids (ServerTcpMethod / ClientTcpMethod).
        public const int LoadingSuccess = 3;
        public const int OnGameInit = 3;
        public const int RoomDataId = 12;
        public const int StartNewSection = 13;
        public const int GameServerSetup = 44;

        public static int RaceType = Env("GAMESERVER_RACE_TYPE", 12);
        public static int SectionTime = Env("GAMESERVER_SECTION_TIME", 300000);

        partial void OnBattleMessage(NetworkStream stream, int id, byte[] content);

        partial void OnBattleMessage(NetworkStream stream, int id, byte[] content)
        {
            OnFightMessage(id, content);
            if (id == Login || id == TestLogin)
            {
                int sceneId = 0, raceType = RaceType;
                SelfName = "player";
                var login = Decode(id == Login ? "LoginData" : "TestLoginData", content);
                if (login != null && id == TestLogin) sceneId = (int)Get(login, "SceneId");
                if (login != null && id == Login) JoinRoom(stream, (long)Get(login, "RoomId"), (long)Get(login, "UserId"), ref raceType, ref sceneId);
                LastCmd = Buttons = 0; CurrentWeapon = 1; X = Z = 0f; Clips = new[] { 0, 30, 12, 0, 0, 0 };
                StartFight(stream);
                StartPve(stream);
                foreach (var m in JoinMessages(raceType, sceneId))
                    Send(stream, m.Key, m.Value);
            }
            else if (id == LoadingSuccess)
            {
                // the snapshots (UDP, every 100 ms while the client stays) start the game; the section and the
                // mode's message follow the first one, as the mode's UI reads the player it brings
                var u = udp;
                new System.Threading.Thread(() =>
                {
                    try
                    {
                        for (int seq = 0; stream.CanWrite; seq++)
                        {
                            var d = SnapshotDatagram(seq);
                            u.Send(d, d.Length, ClientEndPoint ?? new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, ClientUdpPort));
                            System.Threading.Thread.Sleep(100);
                            if (seq == 2)
                                foreach (var m in StartMessages(BattleRaceType(stream)))
                                    Send(stream, m.Key, m.Value);
                            FightTick(stream, seq);
                            if (BattleOver(stream, seq)) return;
                        }
                    }
                    catch (Exception) { }
                    BattleLeft(stream);
                }) { IsBackground = true, Name = "GameServer.Battle.Snapshots" }.Start();
            }
        }

        // ---- the player's user commands (UDP OnUserCmd) and what the next snapshot makes of them ----
        public const int UdpUserCmd = 1;
        public static int LastCmd, Buttons, CurrentWeapon = 1;
        public static float X, Z;
        static readonly string[] WeaponNames = { "", "ak47", "usp45", "dagger", "grenade", "c4" };
        public static int[] Clips = { 0, 30, 12, 0, 0, 0 };

        partial void OnUserCmd(byte[] data);

        /// <summary>The client's datagram (length 4, connection id 4, method 1) with its commands as UserCmdManager writes
        /// them: latency (1), seq, client time, render time, snapshot seq (4 each), then per command a header of
        /// CmdFieldMask bits and the fields it flags. Each new command moves the player by its move, and sets the weapon and buttons it reports.</summary>
        partial void OnUserCmd(byte[] data)
        {
            OnClientPing(data);
            try { ApplyUserCmds(data, 9, Log); }
            catch (Exception e) { Log("bad user cmd: " + e.Message); }
        }

        public static void ApplyUserCmds(byte[] d, int at, Action<string> log)
        {
            at += 1;
            int seq = ReadInt(d, ref at) - 1;
            at += 12;
            int forward = 0, right = 0, buttons = Buttons, weapon = 0;
            for (bool first = true; at < d.Length; first = false)
            {
                int h = d[at++];
                seq++;
                if ((h & 1) != 0) at++;
                if ((h & 2) != 0) { forward = (sbyte)d[at++]; right = (sbyte)d[at++]; }
                if ((h & 4) != 0) { buttons = (short)(d[at] << 8 | d[at + 1]); at += 2; }
                if ((h & 8) != 0) weapon = d[at++] & 7;
                if ((h & 16) != 0) { Yaw = (short)(d[at] << 8 | d[at + 1]) / 100f; at += 2; }
                if ((h & 32) != 0) at += 2;
                if ((h & 64) != 0) at += 1;
                if ((h & 128) != 0 && !first) at += 4; // the first command's render time is the one above
                if (seq <= LastCmd) continue;
                // plainest move: one unit of the reported move per hundred, each command
                X += right / 100f;
                Z += forward / 100f;
                if (weapon >= 1 && weapon < WeaponNames.Length && weapon != CurrentWeapon && (weapon != 4 || Bombs.Count > 0) && (weapon != 5 || HasC4))
                {
                    CurrentWeapon = weapon;
                    log("weapon " + weapon + " (" + WeaponNames[weapon] + ")");
                }
                if ((buttons & 64) != 0 && (Buttons & 64) == 0) { log("fire with " + WeaponNames[CurrentWeapon]); FirePressed = true; }
                if ((forward != 0 || right != 0)) log("move to " + X + "," + Z);
                if ((buttons & SkillButton) != 0 && (Buttons & SkillButton) == 0) SkillPressed = true;
                Buttons = buttons;
                LastCmd = seq;
            }
        }

        static int ReadInt(byte[] d, ref int at)
        {
            int v = d[at] << 24 | d[at + 1] << 16 | d[at + 2] << 8 | d[at + 3];
            at += 4;
            return v;
        }

        public const int SnapshotByTcp = 2;
        public const int UdpSnapshot = 1;
        /// <summary>The client's own UDP port: it binds the one it names when it connects (10000).</summary>
        public static int ClientUdpPort = 10000;

        /// <summary>A snapshot datagram in the client's sliced form: length (4), method (1), sequence (4), slice count (1),
        /// slice index (1), then the snapshot after its five leading bytes.</summary>
        public static byte[] SnapshotDatagram(int seq)
        {
            var snap = Snapshot(seq);
            var ms = new MemoryStream();
            WriteLength(ms, 0);
            ms.WriteByte(UdpSnapshot);
            WriteLength(ms, seq);
            ms.WriteByte(1);
            ms.WriteByte(0);
            ms.Write(new byte[5], 0, 5);
            ms.Write(snap, 0, snap.Length);
            var d = ms.ToArray();
            int n = d.Length - 4;
            d[0] = (byte)(n >> 24); d[1] = (byte)(n >> 16); d[2] = (byte)(n >> 8); d[3] = (byte)n;
            return d;
        }
        public const int SelfId = 1;

        /// <summary>A snapshot as the client reads it by TCP: SnapshotData and the player's own entity, each with a
        /// 4-byte big-endian length (the entity after its type byte). The player stands at the origin with a rifle, a pistol and a knife;
        /// a zombie holds the zombie's weapon alone.</summary>
        public static byte[] Snapshot(int seq)
        {
            bool zombie = IsZombie(Self);
            if (zombie) CurrentWeapon = 3;
            // while the fire bit is held each snapshot reports a shot (EV_FIRE_WEAPON) and takes a round from the clip
            bool shot = (Buttons & 64) != 0 || FirePressed;
            FirePressed = false;
            if (shot && (Clips[CurrentWeapon] > 0 || CurrentWeapon == 3)) ClientShot();
            if (shot && Clips[CurrentWeapon] > 0) Clips[CurrentWeapon]--;
            var bag = Make("PlayerBagData", "BagId", 1,
                "FirstWeapon", zombie ? null : Make("BaseWeaponData", "Id", 1, "WeaponName", "ak47", "Clip", Clips[1], "CarryClip", 90),
                "SecondaryWeapon", zombie ? null : Make("BaseWeaponData", "Id", 2, "WeaponName", "usp45", "Clip", Clips[2], "CarryClip", 36),
                "MeleeWeapon", Make("BaseWeaponData", "Id", 3, "WeaponName", zombie ? Self.Weapon : "dagger"), "BombWeapons", BombWeapons());
            var sd = Message(0, "SnapshotData", "ServerTime", (uint)(seq * 100), "Self", SelfId, "Observer", ObservedId, "SeqId", seq, "Base", -1, "LastCmd", LastCmd,
                "BagList", Make("PlayerBagListData", "Bags", new[] { bag }, "C4Weapon", HasC4 ? Make("BaseWeaponData", "Id", 5, "WeaponName", "c4") : null)).Value;
            var pe = Message(0, "PlayerEntityData", "Id", SelfId, "EType", 1, "X", X, "Y", 0f, "Z", Z, "PlayerName", Self.Name,
                "CharacterId", (long)SelfId, "Career", Self.Career, "CurrentWeaponName", zombie ? Self.Weapon : WeaponNames[CurrentWeapon], "CurrentWeapon", CurrentWeapon, "CurrentBagId", 1, "Hp", Self.Hp, "MaxHp", zombie ? ZombieHp : 100, "Team", Self.Team, "IsDead", Self.Dead,
                "TeamId", Self.Team, "HasC4", HasC4, "OnGround", true, "Fov", 75, "Events", shot ? new[] { 1 } : new int[0]).Value;
            var ms = new MemoryStream();
            WriteLength(ms, sd.Length);
            ms.Write(sd, 0, sd.Length);
            ms.WriteByte(1);
            WriteLength(ms, pe.Length);
            ms.Write(pe, 0, pe.Length);
            WriteFightEntities(ms);
            return ms.ToArray();
        }

        static void WriteLength(Stream s, int n)
        {
            s.WriteByte((byte)(n >> 24)); s.WriteByte((byte)(n >> 16)); s.WriteByte((byte)(n >> 8)); s.WriteByte((byte)n);
        }

        /// <summary>What the client needs before it loads the battle: the room, the bundles (PVE: its monsters' bodies; bio: the zombie's body and weapon), the setup.</summary>
        public static List<KeyValuePair<int, byte[]>> JoinMessages(int raceType, int sceneId)
        {
            return new List<KeyValuePair<int, byte[]>>
            {
                // gun king is the personal mode (5) of sub race type 9, as the client's Rule reads it
                Message(RoomDataId, "RoomData", "RaceType", raceType == GunKing ? 5 : raceType, "SubRaceType", raceType == GunKing ? GunKing : 0, "SceneId", sceneId, "WinCondition", 1, "WinScore", BattleWinScore,
                    "SectionTime", SectionTime, "ReLiveTime", 3000, "PlayerNum", 1),
                Message(OnGameInit, "OnGameinitData", "SceneId", sceneId, "PlayerList", raceType == 1001 || raceType == 1002
                    ? new[] { "tezhongbing", "huiselv", "mercenary", "mercenary_1", "mercenary_2", "researcher", "researcher_1", "pvepetrified", "boss01", "boss02", "boss02_1" }
                    : IsBioMode(raceType) ? new[] { "tezhongbing", "huiselv", "petrified" } : new[] { "tezhongbing", "huiselv" },
                    "WeaponList", IsBioMode(raceType) ? new[] { "ak47", "usp45", "dagger", "grenade", "petrified" } : new[] { "ak47", "usp45", "dagger", "grenade" }, "Team", 1),
                Message(GameServerSetup, "GameServerSetupData", "HitPlayerInfo", true),
            };
        }

        /// <summary>The section's start and the mode's first message, once the client has loaded.</summary>
        public static List<KeyValuePair<int, byte[]>> StartMessages(int raceType)
        {
            // the section's time left: all of it
            var list = new List<KeyValuePair<int, byte[]>> { Message(StartNewSection, "TimeData", "Time", SectionTime) };
            var mode = ModeMessage(raceType);
            if (mode.Value != null) list.Add(mode);
            return list;
        }

        /// <summary>The mode's own message (by the client's Rule race types), or none.</summary>
        public static KeyValuePair<int, byte[]> ModeMessage(int raceType)
        {
            switch (raceType)
            {
                case 2: // blast: the bomb is with a player
                    return Message(16, "C4MessageData", "Type", Enum("C4MessageType", 0), "PlayerName", Self.Name);
                case 6: // bio: the infection count-down
                    return Message(25, "BioMessageData", "Type", Enum("BioMessageType", 0), "Num", 20);
                case 9: // gun king: the king's score
                    return Message(45, "KingOfGunScoreData", "PlayerId", 1, "PlayerName", Self.Name, "Lv", 1, "CurKillNum", 0, "MaxKillNum", 2);
                case 14: // final bio
                    return Message(59, "FinalBioMessageData", "Type", Enum("FinalBioMessageType", 0), "Time", 20, "Num", 1);
                case 26: // blade stronghold
                    return Message(87, "BladeStrongholdMessageData", "Type", 0);
                case 29: // mech warrior: players still awaited
                    return Message(95, "MechWarriorMessageData", "Type", Enum("MechWarriorMessageType", 8), "WaitingPlayerNum", 1, "Time", 20000);
                case 34: // rob chicken
                    return Message(108, "RobChickenData", "Type", Enum("RobChickenMessageType", 1), "ChickenNum", 1, "SectionChickenNum", 0);
                default:
                    return new KeyValuePair<int, byte[]>(0, null);
            }
        }

        // ---- the client's data classes and serializer, from the loaded assemblies ----

        static Assembly FindAssembly(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                if (a.GetName().Name == name) return a;
            return Assembly.Load(name);
        }

        static Type DataType(string name)
        {
            return FindAssembly("SSJJ.Data3").GetType("SSJJ.Data." + name, true);
        }

        static object Enum(string type, int value)
        {
            return System.Enum.ToObject(DataType(type), value);
        }

        static object serializer;

        static object Serializer
        {
            get
            {
                if (serializer == null)
                    serializer = Activator.CreateInstance(FindAssembly("SSJJ.Serializer3").GetType("SSJJ.Data.ProtobufSerializer", true));
                return serializer;
            }
        }

        /// <summary>A data class with the given fields set (name, value pairs); a list field takes an array.</summary>
        public static object Make(string type, params object[] fields)
        {
            var data = Activator.CreateInstance(DataType(type));
            for (int i = 0; i + 1 < fields.Length; i += 2)
            {
                var p = data.GetType().GetProperty((string)fields[i]);
                if (p == null) throw new ArgumentException(type + " has no " + fields[i]);
                if (fields[i + 1] is Array items && p.GetValue(data) is IList list)
                    foreach (var item in items) list.Add(item);
                else
                    p.SetValue(data, fields[i + 1]);
            }
            return data;
        }

        /// <summary>The data class written as the client reads it, with its message id.</summary>
        public static KeyValuePair<int, byte[]> Message(int id, string type, params object[] fields)
        {
            var ms = new MemoryStream();
            Serializer.GetType().GetMethod("Serialize", new[] { typeof(Stream), typeof(object) }).Invoke(Serializer, new object[] { ms, Make(type, fields) });
            return new KeyValuePair<int, byte[]>(id, ms.ToArray());
        }

        static object Decode(string type, byte[] content)
        {
            try
            {
                var t = DataType(type);
                var m = Serializer.GetType().GetMethod("Deserialize", new[] { typeof(Stream), typeof(object), typeof(Type) });
                return m.Invoke(Serializer, new object[] { new MemoryStream(content ?? new byte[0]), null, t });
            }
            catch (Exception) { return null; }
        }

        static object Get(object data, string name)
        {
            return data.GetType().GetProperty(name).GetValue(data);
        }
    }
}
