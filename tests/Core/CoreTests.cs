/*
 * Runs the client's lobby codec, battle connection and event dispatcher against tiny servers
 * started inside each test. Each socket test opens a loopback listener on a port the OS picks and
 * runs one background thread that plays the server side once. It then pumps the client's Update
 * until a condition holds or five seconds pass. Cleanup comes before the asserts, so a failed
 * assert still leaves no listener open. The frame helpers read a four-byte big-endian length and
 * then that many body bytes; the AMF and event tests use no socket.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Packet.AmfData;
using SSJJ.Utility;
using Xunit;

namespace Tests.Core
{
    /// <summary>
    /// The lobby's AMF3 codec and handler table, the battle connection, and the event hub, run through
    /// the client's own classes against small servers in the test that speak the real framing.
    /// </summary>
    public class CoreTests
    {
        /// <summary>
        /// Runs once, before the first test in this class builds an instance, so the assemblies are
        /// loaded before any test serializes.
        /// </summary>
        static CoreTests()
        {
            // The host loads every game assembly at start; ProtoBufUtility finds them among the loaded ones.
            foreach (var name in new[] { "SSJJ.Data3", "SSJJ.Serializer3" })
                if (!AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == name))
                    Assembly.Load(new AssemblyName(name));
        }

        /// <summary>
        /// Calls update and sleeps 10 ms until done returns true or 5000 ms pass; a timeout is not
        /// an error here, so the asserts that follow are what catch a stalled wait.
        /// </summary>
        static void Pump(Func<bool> done, Action update)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                update();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// NetworkStream.Read may return fewer bytes than asked, so this loops, advancing r, until
        /// count bytes are in; a read of 0 means the peer closed and throws rather than spinning.
        /// </summary>
        static byte[] ReadExactly(NetworkStream s, int count)
        {
            var b = new byte[count];
            for (int r = 0; r < count; )
            {
                int n = s.Read(b, r, count - r);
                if (n <= 0) throw new Exception("connection closed");
                r += n;
            }
            return b;
        }

        static byte[] ReadFrame(NetworkStream s)
        {
            var header = ReadExactly(s, 4);
            // Big-endian length: a header of 0,0,1,2 gives 258 body bytes.
            int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
            // The returned frame keeps its header, because CAmf3Helper.Read is given the whole
            // frame, header included.
            var frame = new byte[length + 4];
            Buffer.BlockCopy(header, 0, frame, 0, 4);
            Buffer.BlockCopy(ReadExactly(s, length), 0, frame, 4, length);
            return frame;
        }

        // Job: a lobby call and its answer through CAmf3Helper and the handler table.
        [Fact]
        public void LobbyCallIsAnsweredThroughTheHandlerTable()
        {
            // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            string called = null;
            var server = new Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var call = new CAmf3Helper().Read(ReadFrame(stream)) as common.net.APC;
                    called = call.functionName;
                    // The time goes out as a double, and the test expects it to arrive in
                    // LobbyManager.sysTime as the long 1500000000123.
                    var answer = new common.net.APC { functionName = "callBackSyncServerTime", parameters = new ArrayList { 1500000000123.0, 0 } };
                    var bytes = CAmf3Helper.apctoAMF3(answer);
                    stream.Write(bytes, 0, bytes.Length);
                    // Keeps the socket open long enough for the client to read the answer before
                    // the using block closes it.
                    Thread.Sleep(500);
                }
            }) { IsBackground = true };
            server.Start();

            var lobby = new SSJJ.Server.LobbyServer("CoreTest");
            lobby.Connect("127.0.0.1", port);
            // Nothing is sent until the connection is up.
            Pump(() => lobby.State == SSJJ.Server.LobbyServerState.Connected, lobby.Update);
            lobby.SendTcpData("syncServerTime", null);
            // sysTime is static, so this waits for the exact value the server sent rather than for
            // any change.
            Pump(() => LobbyManager.sysTime == 1500000000123L, lobby.Update);
            lobby.Disconnect();
            listener.Stop();

            Assert.Equal("syncServerTime", called);
            Assert.Equal(1500000000123L, LobbyManager.sysTime);
        }

        // Job: the battle connection - Login, TcpConnectionID, CallbackLogin, then the UDP P2P echo.
        [Fact]
        public void BattleLoginGetsConnectionIdAndP2PEcho()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int tcpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            int udpPort = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            int loginId = -1;
            var server = new Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var frame = ReadFrame(stream);
                    var body = new byte[frame.Length - 4];
                    Buffer.BlockCopy(frame, 4, body, 0, body.Length);
                    // The first frame's body, past the four length bytes, is a protobuf APC whose
                    // Id names the login method.
                    loginId = ((SSJJ.Data.APC)ProtoBufUtility.Deserialize(body, "APC")).Id;
                    // Connection id 7 and then a successful login callback; together they move the
                    // client to WaitingP2P.
                    Send(stream, SSJJ.Packet.ClientTcpMethod.TcpConnectionID, ProtoBufUtility.Serialize(new SSJJ.Data.TcpConnectionIDData { Id = 7 }));
                    Send(stream, SSJJ.Packet.ClientTcpMethod.CallbackLogin, ProtoBufUtility.Serialize(new SSJJ.Data.CallBackLoginData { Res = true }));
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    // Blocks until the client's UDP probe, sent below by SendUdpP2PData, arrives;
                    // its bytes 9 and 10 are copied into the echo.
                    var probe = udp.Receive(ref from);
                    // length, method 0, then splice, compress and the datagram size (600).
                    var echo = new byte[] { 0, 0, 0, 7, 0, probe[9], probe[10], 0, 0, 2, 88 };
                    udp.Send(echo, echo.Length, from);
                    Thread.Sleep(500);
                }
            }) { IsBackground = true };
            server.Start();

            // The login scene sets this up before any battle.
            InstantiateHelper.Initialize();
            var battle = BattleGameManager.Instance.Server;
            battle.Connect("127.0.0.1", tcpPort, udpPort, 0);
            Pump(() => BattleGameManager.Instance.State == BattleGameState.WaitingP2P, battle.Update);
            // Read before Disconnect, which may reset it.
            int connectionId = battle.ConnectionID;
            battle.SendUdpP2PData(false, false);
            // Only the echo moves the state on to WaitingSnapshot.
            Pump(() => BattleGameManager.Instance.State == BattleGameState.WaitingSnapshot, battle.Update);
            var state = BattleGameManager.Instance.State;
            int udpSize = battle.UdpSize;
            battle.Disconnect();
            listener.Stop();
            udp.Close();

            // Either login method id is accepted.
            Assert.True(loginId == SSJJ.Packet.ServerTcpMethod.TestLogin || loginId == SSJJ.Packet.ServerTcpMethod.Login);
            Assert.Equal(7, connectionId);
            Assert.Equal(BattleGameState.WaitingSnapshot, state);
            Assert.Equal(600, udpSize);
        }

        static void Send(NetworkStream stream, int id, byte[] content)
        {
            // The id and content are wrapped as an APC and framed by TcpPacket; only the first
            // FinalLength bytes of FinalData are written.
            var packet = SSJJ.Packet.TcpPacket.CreateTcpPacket(new SSJJ.Data.APC { Id = id, Content = content });
            stream.Write(packet.FinalData, 0, packet.FinalLength);
        }

        // The alias tables: a typed bean arrives as its local class, integers stay ints (the
        // handlers cast them with (int)), and a class name nobody aliased arrives as a Hashtable.
        [Fact]
        public void AmfKeepsAliasedClassesAndIntegers()
        {
            // Constructed only for what its constructor does; the object itself is never used.
            new SSJJ.Server.LobbyServer("CoreTestAliases");
            // 12345678901 is beyond the int range, so this checks that a 64-bit field survives the
            // round trip.
            var bag = new BagBean { id = 3, masterWeapon = 12345678901L };
            var apc = new common.net.APC { functionName = "f", parameters = new ArrayList { 42, bag, new Hashtable { { "k", "v" } } } };
            var framed = CAmf3Helper.apctoAMF3(apc);
            int length = (framed[0] << 24) | (framed[1] << 16) | (framed[2] << 8) | framed[3];

            var back = new CAmf3Helper().Read(framed) as common.net.APC;

            // The header's length counts the body only, not its own four bytes.
            Assert.Equal(framed.Length - 4, length);
            Assert.Equal(42, (int)back.parameters[0]);
            var bagBack = Assert.IsType<BagBean>(back.parameters[1]);
            Assert.Equal(12345678901L, bagBack.masterWeapon);
            Assert.Equal("v", ((Hashtable)back.parameters[2])["k"]);
        }

        /// <summary>
        /// Counts OnEvent calls; the attribute names the event that GenEvent binds the method to.
        /// </summary>
        class Listener
        {
            public int calls;
            [GenEventable("CoreTestEvent")]
            public void OnEvent(object args) { calls++; }
        }

        // A tagged trigger reaches only the object it names, and ClearEvent unbinds that object.
        [Fact]
        public void TaggedEventReachesOnlyItsObjectUntilCleared()
        {
            var a = new Listener();
            var b = new Listener();
            EventBehavior.GenEvent(a);
            EventBehavior.GenEvent(b);

            // Trace: the tagged trigger reaches a only (a 1, b 0); after ClearEvent(a) the untyped
            // trigger reaches only b (b 1), so both end at 1.
            EventDispatcher.TriggerEventWithTag("CoreTestEvent", a);
            EventBehavior.ClearEvent(a);
            EventDispatcher.TriggerEvent("CoreTestEvent", null);
            EventBehavior.ClearEvent(b);

            Assert.Equal(1, a.calls);
            Assert.Equal(1, b.calls);
        }

        // CommonHandler sends a lobby answer's ArrayList with the untyped TriggerEvent; a typed
        // listener (LobbyManager.callRemoteAndWaitForResponse) must receive it.
        [Fact]
        public void UntypedTriggerReachesTypedListener()
        {
            ArrayList got = null;
            Action<ArrayList> listener = list => got = list;
            EventDispatcher.AddEventListener<ArrayList>("CoreTestList", listener);
            var sent = new ArrayList { 1 };
            // The object cast selects the untyped TriggerEvent overload.
            EventDispatcher.TriggerEvent("CoreTestList", (object)sent);
            EventDispatcher.RemoveEventListener<ArrayList>("CoreTestList", listener);

            // Same, not Equal: the listener must get the very instance sent, not a copy.
            Assert.Same(sent, got);
        }
    }
}
