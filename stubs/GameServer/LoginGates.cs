// Stand-in for the lobby server's login gates, each asked for by a setting:
// - GAMESERVER_FCM=1, the anti-addiction check: a login that has not given a real name and an ID number
//   (isadult 3) and whose account is not verified gets the notice "DownlineTimeTooShort"; the form's "fcm" call
//   with a name and an ID number verifies the account and is answered 1 (0 when either is missing).
// - GAMESERVER_WAIT_QUEUE=N, the server full: a login waits behind N players; each WaitQueueEnterNumber
//   moves the queue on by one and answers the number called; the login passes when its own number is called.
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameServer
{
    public partial class LobbyServer
    {
        public static bool Fcm = Environment.GetEnvironmentVariable("GAMESERVER_FCM") == "1";
        public static int WaitQueue = int.TryParse(Environment.GetEnvironmentVariable("GAMESERVER_WAIT_QUEUE"), out var n) ? n : 0;
        /// <summary>The milliseconds the queue takes for one place.</summary>
        const int WaitPerPlace = 5000;

        static readonly object queueGate = new object();
        static int calledNumber = 1000;
        readonly Dictionary<Session, KeyValuePair<int, ArrayList>> waiting = new Dictionary<Session, KeyValuePair<int, ArrayList>>();
        readonly HashSet<Session> admitted = new HashSet<Session>();
        static readonly HashSet<string> verified = new HashSet<string>();

        /// <summary>True when the call is answered here (the login held at a gate, or a gate's own call).</summary>
        bool HandleGate(Session session, string function, ArrayList args)
        {
            switch (function)
            {
                case "login":
                    bool isVerified;
                    lock (verified) isVerified = verified.Contains(Arg(args, 0) as string ?? "");
                    if (Fcm && Convert.ToInt32(Arg(args, 1)) != 3 && !isVerified)
                    {
                        Send(session, "callBackFangChenMiNotice", "DownlineTimeTooShort", false);
                        return true;
                    }
                    if (WaitQueue > 0)
                    {
                        int number;
                        lock (queueGate)
                        {
                            if (admitted.Contains(session)) return false;
                            if (waiting.ContainsKey(session)) return true;
                            number = calledNumber + WaitQueue;
                            waiting[session] = new KeyValuePair<int, ArrayList>(number, args);
                        }
                        Send(session, "callBackEnterWaitQueue", WaitQueue, WaitPerPlace, true, number);
                        return true;
                    }
                    return false;
                case "WaitQueueEnterNumber":
                {
                    KeyValuePair<int, ArrayList> entry;
                    int called;
                    lock (queueGate)
                    {
                        called = ++calledNumber;
                        if (!waiting.TryGetValue(session, out entry)) entry = new KeyValuePair<int, ArrayList>(int.MaxValue, null);
                        else if (called >= entry.Key) { waiting.Remove(session); admitted.Add(session); }
                    }
                    Send(session, "onCurrentCallNumber", called);
                    if (called >= entry.Key) Handle(session, "login", entry.Value);
                    return true;
                }
                case "fcm":
                {
                    bool given = !string.IsNullOrEmpty(Arg(args, 0) as string) && !string.IsNullOrEmpty(Arg(args, 1) as string) && session.Account != null;
                    if (given) lock (verified) verified.Add(session.Account);
                    Send(session, "callbackFcm", given ? "1" : "0");
                    return true;
                }
            }
            return false;
        }
    }
}
