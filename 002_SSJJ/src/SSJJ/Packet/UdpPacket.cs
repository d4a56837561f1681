/*
 * Represents one UDP message and converts it to and from bytes. CreateUdpPacket builds a frame
 * from four parts in order: a 4-byte big-endian length, a 4-byte big-endian connection ID, a
 * one-byte method ID, and the payload. ReverseArray does the byte swap. ParseUdpPacket takes the
 * method ID from offset 4 and the rest as payload, with no connection ID field. That is the layout
 * UdpPacketFactory assembles before calling it.
 */
using System;

namespace SSJJ.Packet
{
    /// <summary>
    /// Udp数据包。
    /// </summary>
    public class UdpPacket
        : PacketBase
    {
        /// <summary>
        /// 连接ID占4位。消息ID占1位。数据包长度占4位（数据包长度不包含包长字段）。
        /// </summary>
        public const int ConnectionIDSize = 4; // 连接ID占4个字节
        public const int MethodIDSize = 1; // 消息ID占1个字节
        /// <summary>
        /// 当前数据包的连接ID，连接ID为数据包发送方连接的玩家的房间索引号，全局唯一。
        /// </summary>
        public int ConnectionID;
        /// <summary>
        /// 当前数据包的消息ID，消息ID为消息的唯一标识。
        /// </summary>
        public int MethodID;
        /// <summary>
        /// 数据包ID，用于标识是那种数据交互的数据包。
        /// </summary>
        public override int ID
        {
            get
            {
                return MethodID;
            }
        }
        /// <summary>
        /// 构造方法。
        /// </summary>
        private UdpPacket()
        { }

        public override string ToString()
        {
            return "MethodID：" + MethodID + "，长度为：" + FinalLength;
        }
        /// <summary>
        ///  测试数据包字段使用的toStirng方法。
        /// </summary>
        /// <returns>转化为字符串类型的数据包。</returns>
        public string ToClientString() 
        {
            string id = "";
            // Only IDs 0 and 1 have labels; any other ID gives a string that starts with the
            // comma.
            switch(MethodID)
            {
                case 0:
                    id = "P2P探测消息";
                  break;
                case 1:
                    id = "场景快照消息";
                    break;
            }
            return id + "，长度：" + FinalLength;
        }
        /// <summary>
        /// 通过连接ID、附加字节和数据数组构造数据包。
        /// </summary>
        /// <param name="connectionID">连接ID。</param>
        /// <param name="methodID">附加字节。</param>
        /// <param name="data">数据数组。</param>
        /// <returns>已经赋值好的数据包。</returns>
        public static UdpPacket CreateUdpPacket(int connectionID, int methodID, byte[] data)
        {
            UdpPacket packet = new UdpPacket();
            packet.ConnectionID = connectionID;
            packet.MethodID = methodID;
            packet.Data = data;
            // A null payload is allowed and yields a 9-byte frame with no body.
            packet.DataLen = data == null ? 0 : data.Length;
            packet.pack();
            return packet;
        }
        /// <summary>
        /// 通过完整数据流数组解析成数据包并返回。
        /// </summary>
        /// <param name="finalData">需要解析的完整数据流数组</param>
        /// <returns>已经赋值好的数据包。</returns>
        public static UdpPacket ParseUdpPacket(byte[] finalData)
        {
            UdpPacket packet = new UdpPacket();
            packet.FinalData = finalData;
            packet.FinalLength = finalData.Length;
            packet.unpack();
            return packet;
        }

        /// <summary>
        /// Reverses arr[begin..end] in place, with end inclusive, by pushing the range onto a stack
        /// and popping it back; for example, begin 0 and end 3 on {1,2,3,4} gives {4,3,2,1}.
        /// </summary>
        public static void ReverseArray(byte[] arr, int begin, int end)
        {
            if (null == arr)
            {
                throw new ArgumentNullException("arr", "array cannot be null");
            }
            // end must be positive, so a one-element range at index 0 is rejected; callers pass
            // Length - 1 for end.
            if (begin < 0 || end <= 0)
            {
                throw new ArgumentOutOfRangeException("begin index is wrong");
            }
            if (end > arr.Length)
            {
                throw new ArgumentOutOfRangeException("end", "out of the index");
            }
            System.Collections.Generic.Stack<byte> s = new System.Collections.Generic.Stack<byte>();
            int _begin = begin;
            for (; begin <= end; begin++)
            {
                s.Push(arr[begin]);
            }
            for (; _begin <= end; _begin++)
            {
                arr[_begin] = s.Pop();
            }
        }
        /// <summary>
        /// 内部打包方法。
        /// </summary>
        private void pack()
        {
            // The length counts the 4-byte connection ID, the method byte and the payload but not
            // itself; for example, a 10-byte payload gives a length of 15 in a 19-byte frame.
            byte[] length = BitConverter.GetBytes(5 + DataLen);
            byte[] connectionID = BitConverter.GetBytes(ConnectionID);
            byte methodid = (byte)MethodID;
            // Both int fields are swapped so they go out most significant byte first.
            if (BitConverter.IsLittleEndian)
            {
                ReverseArray(length, 0, length.Length - 1);
                ReverseArray(connectionID, 0, connectionID.Length - 1);
            }
            // 4 length bytes, 4 connection ID bytes and 1 method byte come before the payload.
            FinalLength = 8 + 1 + DataLen;
            FinalData = new byte[FinalLength];
            Array.Copy(length, 0, FinalData, 0, 4);
            Array.Copy(connectionID, 0, FinalData, 4, 4);
            FinalData[8] = methodid;
            // Pairs with the DataLen of 0 set for a null payload.
            if (Data != null)
                Array.Copy(Data, 0, FinalData, 9, DataLen);
        }
        /// <summary>
        /// 内部解包方法。
        /// </summary>
        private void unpack()
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream(FinalData);
            byte[] tmp = new byte[4];
            byte[] tmp1 = new byte[1];
            // Everything after the 4 length bytes and the method byte is payload, so a 19-byte
            // frame gives 14 payload bytes; the length field's value is read but not used.
            DataLen = FinalLength - 4 - 1;
            Data = new byte[DataLen];
            stream.Read(tmp, 0, 4);
            stream.Read(tmp1, 0, 1);
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(tmp);
                Array.Reverse(tmp1);
            }
            // ConnectionID is not read here and keeps its default of 0.
            MethodID = tmp1[0];
            stream.Read(Data, 0, DataLen);
            stream.Close();
            stream.Dispose();
        }
    }
}
