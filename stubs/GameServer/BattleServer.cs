// Stand-in for the game's battle server on 127.0.0.1: TCP messages are a 4-byte big-endian length
// and a protobuf APC {1: id, 2: content}; the UDP socket is at the TCP port + 51. It answers the
// login (Login or TestLogin) with the connection id (TcpConnectionID), the battle's join messages
// (OnBattleMessage) and then CallbackLogin: the client handles its TCP messages in order and sends its
// P2P probe only after CallbackLogin, so it has the join messages before the probe's answer. It echoes
// the UDP P2P probe with the client's splice and compress flags and the datagram size it uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public partial class BattleServer : GameServerTcp
    {
        // Message ids (the client's ServerTcpMethod / ClientTcpMethod / ClientUdpMethod).
        public const int TestLogin = 0;
        public const int Login = 2;
        public const int CallbackLogin = 1;
        public const int TcpConnectionID = 1000;
        public const int UdpP2P = 0;
        public const int UdpSize = 500;

        UdpClient udp;
        int nextConnectionId = 1;

        public BattleServer(int port) : base("Battle", port)
        {
        }

        public int UdpPort { get { return Port + 51; } }

        public override void Start()
        {
            base.Start();
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, UdpPort));
            Log("udp on 127.0.0.1:" + UdpPort);
            var u = udp;
            new Thread(() => UdpLoop(u)) { IsBackground = true, Name = "GameServer.Battle.Udp" }.Start();
        }

        public override void Stop()
        {
            var u = udp;
            udp = null;
            if (u != null)
            {
                try { u.Close(); } catch (Exception) { }
            }
            base.Stop();
        }

        protected override void Serve(NetworkStream stream)
        {
            int connectionId = Interlocked.Increment(ref nextConnectionId);
            while (true)
            {
                byte[] header;
                var body = ReadFrame(stream, out header);
                if (body == null)
                    return;
                int id;
                byte[] content;
                ReadApc(body, out id, out content);
                Log("message " + id + " (" + (content != null ? content.Length : 0) + " bytes)");
                if (id == Login || id == TestLogin)
                    Send(stream, TcpConnectionID, Field(1, connectionId));
                OnBattleMessage(stream, id, content);
                // CallBackLoginData { res = true }, after the join messages
                if (id == Login || id == TestLogin)
                    Send(stream, CallbackLogin, Field(1, 1));
            }
        }

        void UdpLoop(UdpClient u)
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try { data = u.Receive(ref from); }
                catch (Exception) { return; }
                // Client datagram: length (4), connection id (4), method (1), data.
                if (data.Length < 9)
                    continue;
                int method = data[8];
                ClientEndPoint = from;
                if (method == UdpUserCmd) OnUserCmd(data);
                if (method != UdpP2P)
                    continue;
                bool splice = data.Length > 9 && data[9] != 0;
                bool compress = data.Length > 10 && data[10] != 0;
                var payload = new byte[] { (byte)(splice ? 1 : 0), (byte)(compress ? 1 : 0),
                    (byte)(UdpSize >> 24), (byte)(UdpSize >> 16), (byte)(UdpSize >> 8), unchecked((byte)UdpSize) };
                // Server datagram: length (4), method (1), data.
                int length = 1 + payload.Length;
                var reply = new byte[4 + length];
                reply[0] = (byte)(length >> 24);
                reply[1] = (byte)(length >> 16);
                reply[2] = (byte)(length >> 8);
                reply[3] = (byte)length;
                reply[4] = (byte)UdpP2P;
                Buffer.BlockCopy(payload, 0, reply, 5, payload.Length);
                try { u.Send(reply, reply.Length, from); }
                catch (Exception) { }
            }
        }

        void Send(NetworkStream stream, int id, byte[] content)
        {
            var apc = new MemoryStream();
            WriteTag(apc, 1, 0);
            WriteVarint(apc, (ulong)(long)id);
            WriteTag(apc, 2, 2);
            WriteVarint(apc, (ulong)content.Length);
            apc.Write(content, 0, content.Length);
            var framed = Frame(apc.ToArray());
            lock (stream)
                stream.Write(framed, 0, framed.Length);
            Log("sent " + id);
        }

        /// <summary>One varint field.</summary>
        static byte[] Field(int number, long value)
        {
            var ms = new MemoryStream();
            WriteTag(ms, number, 0);
            WriteVarint(ms, (ulong)value);
            return ms.ToArray();
        }

        static void WriteTag(Stream s, int number, int wireType)
        {
            WriteVarint(s, (ulong)((number << 3) | wireType));
        }

        static void WriteVarint(Stream s, ulong v)
        {
            while (v >= 0x80)
            {
                s.WriteByte((byte)(v | 0x80));
                v >>= 7;
            }
            s.WriteByte((byte)v);
        }

        /// <summary>Reads the APC's id (field 1) and content (field 2), skipping other fields.</summary>
        public static void ReadApc(byte[] body, out int id, out byte[] content)
        {
            id = 0;
            content = null;
            int p = 0;
            while (p < body.Length)
            {
                ulong tag = ReadVarint(body, ref p);
                int number = (int)(tag >> 3), wire = (int)(tag & 7);
                switch (wire)
                {
                    case 0:
                        ulong v = ReadVarint(body, ref p);
                        if (number == 1) id = (int)(long)v;
                        break;
                    case 2:
                        int len = (int)ReadVarint(body, ref p);
                        if (len < 0 || p + len > body.Length) throw new IOException("bad APC");
                        if (number == 2)
                        {
                            content = new byte[len];
                            Buffer.BlockCopy(body, p, content, 0, len);
                        }
                        p += len;
                        break;
                    case 1: p += 8; break;
                    case 5: p += 4; break;
                    // Wire types 3 and 4 (protobuf's start-group and end-group) make this stub
                    // throw, whereas standard protobuf parsers skip group fields they do not know.
                    default: throw new IOException("bad APC wire type " + wire);
                }
            }
        }

        static ulong ReadVarint(byte[] b, ref int p)
        {
            ulong result = 0;
            for (int shift = 0; shift < 64; shift += 7)
            {
                if (p >= b.Length) throw new IOException("bad varint");
                byte x = b[p++];
                result |= (ulong)(x & 0x7F) << shift;
                if ((x & 0x80) == 0) return result;
            }
            throw new IOException("bad varint");
        }
    }
}
