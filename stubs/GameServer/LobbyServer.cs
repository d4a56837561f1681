// Stand-in for the game's lobby (and room) server on 127.0.0.1: 4-byte big-endian length + one AMF3
// common.net.APC per message, routed by function name. It answers the login calls from what the
// client sent (syncServerTime, login, randomPlayerName, checkPlayerName, createCharacter) and
// leaves calls it has no answer for unanswered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using common.net;
using SSJJ.Packet.AmfData;

namespace GameServer
{
    /// <summary>The client's bean.UserInfo, as far as the login fills it.</summary>
    public partial class UserInfoBean
    {
        public int loginId = 1;
        public int userId;
        public string username = "";
        public long characterId;
        public string playerName = "";
        public int lv = 1;
        public int exp;
        public int gold;
        public int money;
        public int gp;
        public int isadult = 1;
        public long loginTime;
        public long regTime;
        public string token = "";
        public ArrayList bagBeanVec = new ArrayList();
        public Hashtable storageMap = new Hashtable();
        public ArrayList closedActivityIdArr = new ArrayList();
    }

    /// <summary>The client's bean.BagBean: one weapon bag (no weapon in a slot is 0).</summary>
    public class BagBeanData
    {
        public long id;
        public long masterWeapon;
        public long secondaryWeapon;
        public long closedWeapon;
        public long boom1;
        public long boom2;
        public long boom3;
    }

    public partial class LobbyServer : GameServerTcp
    {
        const string PolicyRequest = "<policy-file-request/>";
        const string PolicyAnswer = "<?xml version='1.0'?><cross-domain-policy><allow-access-from domain=\"*\" to-ports=\"*\" /></cross-domain-policy>";

        readonly LobbyState state;

        static LobbyServer()
        {
            lock (CAmf3Helper.classNameIndex)
            {
                CAmf3Helper.classNameIndex["common.net.APC"] = typeof(APC);
                CAmf3Helper.sendClassNameIndex[typeof(APC)] = "common.net.APC";
                CAmf3Helper.sendClassNameIndex[typeof(UserInfoBean)] = "bean.UserInfo";
                CAmf3Helper.sendClassNameIndex[typeof(BagBeanData)] = "bean.BagBean";
            }
        }

        public LobbyServer(string name, int port, LobbyState state) : base(name, port)
        {
            this.state = state;
        }

        class Session
        {
            public NetworkStream Stream;
            public LobbyState.Character Character;
            public string Account;
        }

        protected override void Serve(NetworkStream stream)
        {
            var session = new Session { Stream = stream };
            while (true)
            {
                byte[] header;
                byte[] body;
                var first = ReadExactly(stream, 4);
                if (first == null)
                    return;
                if (Encoding.ASCII.GetString(first) == PolicyRequest.Substring(0, 4))
                {
                    // A flash policy request ends with a NUL; it is answered with the policy.
                    while (true)
                    {
                        int b = stream.ReadByte();
                        if (b <= 0) break;
                    }
                    var answer = Encoding.UTF8.GetBytes(PolicyAnswer + '\0');
                    stream.Write(answer, 0, answer.Length);
                    continue;
                }
                header = first;
                int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
                body = ReadExactly(stream, length);
                if (body == null)
                    return;
                var framed = new byte[length + 4];
                Buffer.BlockCopy(header, 0, framed, 0, 4);
                Buffer.BlockCopy(body, 0, framed, 4, length);
                var apc = new CAmf3Helper().Read(framed) as APC;
                if (apc == null || apc.functionName == null)
                {
                    Log("message without a call");
                    continue;
                }
                // The client's APC starts its parameter list with a 0; the arguments follow it.
                var args = new ArrayList();
                for (int i = 1; i < (apc.parameters != null ? apc.parameters.Count : 0); i++)
                    args.Add(apc.parameters[i]);
                Log("call " + apc.functionName + " (" + args.Count + " args)");
                Handle(session, apc.functionName, args);
            }
        }

        static object Arg(ArrayList args, int index)
        {
            return index < args.Count ? args[index] : null;
        }

        void Handle(Session session, string function, ArrayList args)
        {
            if (HandleGate(session, function, args)) return;
            switch (function)
            {
                case "syncServerTime":
                    // Milliseconds since 1970 on the local clock (LobbyTimeManager compares with
                    // DateTime.Now), and the time zone offset in milliseconds.
                    Send(session, "callBackSyncServerTime", (DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds, 0);
                    break;
                case "login":
                {
                    string account = Arg(args, 0) as string;
                    string sign = Arg(args, 3) as string;
                    if (!state.Verify(account, sign))
                    {
                        Send(session, "callBackLoginFail", -1);
                        break;
                    }
                    session.Account = account;
                    session.Character = state.Login(account);
                    Send(session, "callBackLoginSuccess", UserInfo(session.Character));
                    break;
                }
                case "randomPlayerName":
                    Send(session, "onRandomPlayerName", 1, state.RandomName());
                    break;
                case "checkPlayerName":
                    Send(session, "callBackCheckPlayerName", state.CheckName(Arg(args, 0) as string, session.Account));
                    break;
                case "createCharacter":
                    if (session.Character != null && state.Create(session.Account, Arg(args, 0) as string))
                        Send(session, "callBackCreateCharacter", 1, UserInfo(session.Character));
                    else
                        Send(session, "callBackCreateCharacter", 0);
                    break;
                default:
                    // heartBeat, setDeviceLevel and the lobby's many other calls get no answer here.
                    if (!HandleShop(session, function, args) && !HandleSocial(session, function, args))
                    {
                        HandleRooms(session, function, args);
                        HandleScreens(session, function, args);
                        HandlePve(session, function, args);
                    }
                    break;
            }
        }

        static UserInfoBean UserInfo(LobbyState.Character c)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var info = new UserInfoBean
            {
                userId = (int)c.Id,
                username = c.Account,
                characterId = c.Id,
                playerName = c.Name,
                lv = PlayerLevel,
                token = c.Token,
                loginTime = now,
                regTime = now,
            };
            for (int i = 1; i <= 5; i++)
                info.bagBeanVec.Add(new BagBeanData { id = i });
            FillShop(info, c.Id);
            return info;
        }

        void Send(Session session, string function, params object[] parameters)
        {
            var apc = new APC();
            apc.functionName = function;
            apc.parameters = new ArrayList(parameters);
            var buffer = CAmf3Helper.apctoAMF3(apc);
            lock (session)
                session.Stream.Write(buffer, 0, buffer.Length);
            Log("answer " + function);
        }
    }
}
