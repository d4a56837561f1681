/*
 * Wraps one TCP message in either of two framings and builds outgoing ones. TcpPacketFactory
 * passes each complete frame to FromFinalData or FromAMFFinalData. FromFinalData strips a 4-byte
 * big-endian length prefix and deserializes the protobuf body into APC. FromAMFFinalData hands the
 * whole frame to CAmf3Helper and keeps the result in lobbyAPC. Both first check for the Flash
 * policy request and response texts and keep those raw bytes as Data. Outgoing packets come from
 * CreateTcpPacket, whose pack step writes the length prefix.
 */
using System;
using System.Linq;
using SSJJ.Data;
using System.Text;
using SSJJ.Packet.AmfData;
using SSJJ.Server;
using SSJJ.Utility;
using LitJson;
using common.net;

namespace SSJJ.Packet
{
    /// <summary>
    /// Tcp数据包。
    /// </summary>
    public class TcpPacket : PacketBase
    {
        /// <summary>
        /// 当前发送数据包的玩家客户端。
        /// </summary>
        public BaseClient Client;

        /// <summary>
        /// 当前数据包对应的协议。
        /// </summary>
        public SSJJ.Data.APC APC;

        /// <summary>
        /// Set only by AMFunpack, so it stays null for protobuf frames, while APC stays null for
        /// AMF frames; FunctionName and ID therefore each answer for one decoding path.
        /// </summary>
        public common.net.APC lobbyAPC;

        /// <summary>
        /// 数据包ID，用于标识是那种数据交互的数据包。
        /// </summary>
        public override int ID
        {
            get
            {
                // 0 stands in for "no APC", which covers policy packets, AMF frames and every
                // packet built by CreateTcpPacket, since that method never sets APC.
                if(APC != null)
                {
                    return APC.Id;
                }
                return 0;
            }
        }

        public override string FunctionName
        {
            get
            {
                // Null unless the packet came through FromAMFFinalData and the AMF reader produced
                // a common.net.APC.
                if (lobbyAPC != null)
                {
                    return lobbyAPC.functionName;
                }

                return null;
            }
        }

        /// <summary>
        /// 当前数据包是否是flash策略文件xml的请求数据包。
        /// </summary>
        public bool IsPolicyRequest
        {
            get
            {
                // The length is tested first so the UTF-8 decode runs only on candidates: the
                // request text is 22 characters plus a trailing NUL, 23 bytes, exactly what
                // CreatePolicyRequestPacket builds.
                if (FinalLength == 23)
                {
                    // NULs are removed and whitespace is trimmed so a frame that still carries its
                    // terminating NUL matches the bare text.
                    string str = Encoding.UTF8.GetString(FinalData).Replace("\0", "").Trim();
                    if (str == "<policy-file-request/>")
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }
        /// <summary>
        /// 当前数据包是否是flash策略文件xml的应答数据包。
        /// </summary>
        public bool IsPolicyResponse
        {
            get
            {
                // 110 is the 109-character policy XML below plus its trailing NUL, the exact
                // length CreatePolicyResponsePacket produces.
                if (FinalLength == 110)
                {
                    string str = Encoding.UTF8.GetString(FinalData).Replace("\0", "").Trim();
                    if (str == "<?xml version='1.0'?><cross-domain-policy><allow-access-from domain=\"*\" to-ports=\"*\" /></cross-domain-policy>")
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }
        /// <summary>
        /// Reads APC.Content, so it needs a packet whose APC was decoded by FromFinalData; on any
        /// other packet APC is null and this throws NullReferenceException.
        /// </summary>
        public T GetAPCData<T>()
        {
            return ProtoBufUtility.Deserialize<T>(APC.Content);
        }
        /// <summary>
        /// 根据反射拿到传过来的proto序列化类型并反序列化成相应的类型。
        /// </summary>
        /// <param name="typeName">类型名。</param>
        /// <returns>反序列化后的对象。</returns>
        public object GetAPCData(string typeName)
        {
            // Has the same precondition as the generic overload, but the target type is picked at
            // runtime by its name.
            return ProtoBufUtility.Deserialize(APC.Content, typeName);
         }
        /// <summary>
        /// Unlike the other overloads, this returns the AMF-decoded object, which is null for
        /// protobuf frames.
        /// </summary>
        public common.net.APC GetAPCData()
        {
            return lobbyAPC;
        }


        /// <summary>
        /// Packets are made only through the static builders, and each builder fills
        /// FinalData/FinalLength and Data/DataLen together.
        /// </summary>
        private TcpPacket() { }
        /// <summary>
        /// 创建flash策略文件请求数据包方法。
        /// </summary>
        /// <returns>已经赋值好flash策略文件请求数据包。</returns>
        public static TcpPacket CreatePolicyRequestPacket()
        {
            TcpPacket packet = new TcpPacket();
            // The trailing NUL makes the frame 23 bytes, which IsPolicyRequest checks for; no
            // length prefix is added, so Data is the same array as FinalData.
            packet.FinalData = Encoding.UTF8.GetBytes(("<policy-file-request/>" + '\0'));
            packet.FinalLength = packet.FinalData.Length;
            packet.Data = packet.FinalData;
            packet.DataLen = packet.FinalLength;
            return packet;
        }
        /// <summary>
        /// 创建flash策略文件应答数据包方法。
        /// </summary>
        /// <returns>已经赋值好flash策略文件应答数据包。</returns>
        public static TcpPacket CreatePolicyResponsePacket()
        {
            TcpPacket packet = new TcpPacket();
            // With its NUL this is 110 bytes, matching IsPolicyResponse, and it also carries no
            // length prefix.
            packet.FinalData = Encoding.UTF8.GetBytes("<?xml version='1.0'?><cross-domain-policy><allow-access-from domain=\"*\" to-ports=\"*\" /></cross-domain-policy>" + '\0');
            packet.FinalLength = packet.FinalData.Length;
            packet.Data = packet.FinalData;
            packet.DataLen = packet.FinalLength;
            return packet;
        }
        /// <summary>
        /// 通过byte数组给数据包属性赋完整数据包值， 前4位是长度信息 后面是amf序列化信息。
        /// </summary>
        /// <param name="data">完整数据包数组。</param>
        /// <returns>Tcp数据包。</returns>
        public static TcpPacket FromAMFFinalData(byte[] data)
        {
            TcpPacket packet = new TcpPacket();
            packet.FinalLength = data.Length;
            packet.FinalData = data;
            // Policy frames carry no length prefix, so they skip decoding and keep the raw bytes
            // as their payload.
            if (packet.IsPolicyRequest || packet.IsPolicyResponse)
            {
                packet.Data = packet.FinalData;
                packet.DataLen = packet.FinalLength;
            }
            else
            {
                // The whole frame, prefix included, goes to the AMF reader; Data and DataLen stay
                // unset on this path.
                packet.AMFunpack(data);
            }
            return packet;
        }
        /// <summary>
        /// 通过byte数组给数据包属性赋完整数据包值， 前4位是长度信息 后面是protobuf序列化信息。
        /// </summary>
        /// <param name="data">完整数据包数组。</param>
        /// <returns>Tcp数据包。</returns>
        public static TcpPacket FromFinalData(byte[] data)
        {
            TcpPacket packet = new TcpPacket();
            packet.FinalLength = data.Length;
            packet.FinalData = data;
            if (packet.IsPolicyRequest || packet.IsPolicyResponse)
            {
                packet.Data = packet.FinalData;
                packet.DataLen = packet.FinalLength;
            }
            else
            {
                // unpack throws ArgumentOutOfRangeException when the prefix does not fit the
                // frame, and that exception reaches the caller.
                packet.unpack();
            }
            return packet;
        }
        /// <summary>
        /// 通过传过来的APC协议类转化成字节流，再用字节流创建一个数据包。
        /// </summary>
        /// <param name="apc">APC协议类。</param>
        /// <returns>返回通过APC生成数据包。</returns>
        public static TcpPacket CreateTcpPacket(SSJJ.Data.APC apc)
        {
            // Serializes the APC object and frames it like any raw payload; the returned packet's
            // APC field is left null.
            return CreateTcpPacket(ProtoBufUtility.Serialize(apc));
        }

        public static TcpPacket CreateTcpPacket(byte[] data)
        {
            TcpPacket packet = new TcpPacket();
            // The caller's array becomes Data without a copy, and pack then builds a separate
            // prefixed frame from it.
            packet.DataLen = data.Length;
            packet.Data = data;
            packet.pack();
            return packet;
        }
        public override string ToString()
        {
            // The policy checks come first because policy frames carry neither APC nor lobbyAPC.
            if (IsPolicyRequest)
            {
                string policy = Encoding.UTF8.GetString(FinalData).Replace("\0", "").Trim();
                return "Policy请求数据包：" + policy;
            }
            else if (IsPolicyResponse)
            {
                string policy = Encoding.UTF8.GetString(FinalData).Replace("\0", "").Trim();
                return "Policy应答数据包" + policy;
            }
            else if (APC != null)
            {
                return "APC包：MethodID为" + APC.Id;
            }
            else
            {
                return "长度为" + FinalLength + "的数据包";
            }
        }
        /// <summary>
        ///  内置打包方法，直接将完整数据包信息赋值好，通过调用实例的FinalData和FinalLength属性拿到字节流。
        /// </summary>
        private void pack()
        {
            // The frame is a 4-byte big-endian payload length followed by the payload; for
            // example, a 3-byte payload gives a 7-byte frame that starts 00 00 00 03.
            FinalLength = DataLen + 4;
            FinalData = new byte[FinalLength];
            byte[] len = BitConverter.GetBytes(DataLen);
            // BitConverter uses host byte order, so on little-endian machines the bytes are
            // reversed to put the most significant byte first.
            if (BitConverter.IsLittleEndian)
                Array.Reverse(len);
            len.CopyTo(FinalData, 0);
            Data.CopyTo(FinalData, 4);
        }
        /// <summary>
        /// 内部拆包方法，
        /// </summary>
        private void unpack()
        {
            byte[] len = new byte[4];
            // Needs at least 4 bytes; the factory only passes frames of contentLen + 4 bytes.
            Array.Copy(FinalData, 0, len, 0, 4);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(len);
            DataLen = BitConverter.ToInt32(len, 0);
            // A negative or oversized prefix is rejected before allocation; any bytes past DataLen
            // are ignored.
            if (DataLen < 0 || DataLen > FinalData.Length - 4)
                throw new ArgumentOutOfRangeException("DataLen", "packet length does not match data");
            Data = new byte[DataLen];
            Array.Copy(FinalData, 4, Data, 0, DataLen);
            // The result is null if the deserialized object is not an SSJJ.Data.APC.
            APC = ProtoBufUtility.Deserialize(Data, "APC") as SSJJ.Data.APC;
        }

        private void AMFunpack(byte[] packetData)
        {
            CAmf3Helper help = new CAmf3Helper();
            // Null when the AMF reader returns anything other than a common.net.APC.
            lobbyAPC = help.Read(packetData) as common.net.APC;
        }
    }
}
