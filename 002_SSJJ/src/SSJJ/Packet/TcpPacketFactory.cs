/*
 * Turns a TCP byte stream into whole packets. Each call appends the received bytes to a buffer
 * kept between calls. It then cuts length-prefixed frames off the front while the buffer holds a
 * complete one, and leaves any partial frame for the next call. ReceiveData decodes frames as
 * protobuf and ReceiveAmfData decodes them as AMF, both through TcpPacket. The two share one
 * buffer, so a single stream has to go through only one of them, and Reset discards a partial
 * frame.
 */
using System;
using System.Collections;

namespace SSJJ.Packet
{
	/// <summary>
    /// tcp数据包工厂类，用于通过接收到的网络数据包信息转化成TcpPacket实例ReceiveData方法。
	/// </summary>
    public class TcpPacketFactory
    {
        /// <summary>
        /// Holds bytes not yet consumed by earlier calls; since frames are removed only from the
        /// front, it always begins at the length prefix of the next frame.
        /// </summary>
        private byte[] packetBuffer = new byte[0];
        /// <summary>
        /// 通过接收到的protobuf序列化字符流解析成数据包实例放到集合中返回。
        /// </summary>
        /// <param name="len">包长</param>
        /// <param name="data">数据流</param>
        /// <returns>以ArrayList返回。</returns>
        public ArrayList ReceiveData(int len, byte[] data)
        {
            ArrayList packets = new ArrayList();
            byte[] newPacketBuffer;
            // Only the first len bytes of data are used, so a reused receive buffer can be passed
            // in directly; each call allocates a new combined array.
            newPacketBuffer = new byte[packetBuffer.Length + len];
            Array.Copy(packetBuffer, newPacketBuffer, packetBuffer.Length);
            Array.Copy(data, 0, newPacketBuffer, packetBuffer.Length, len);
            packetBuffer = newPacketBuffer;
            bool needParse = false;
            do
			{
                // For example, a 10-byte buffer whose prefix says 3 yields a 7-byte frame and
                // keeps 3 bytes for the next pass or call.
                int contentLen = PacketBase.ParseLength(packetBuffer);
                // A negative length, or too few bytes after the 4-byte prefix, ends the loop until
                // more data arrives.
                if (contentLen >= 0 && packetBuffer.Length - 4 >= contentLen)
                {
                    needParse = true;
                }
                else
                {
                    needParse = false;
                }
                if (needParse)
                {
                    byte[] finalDataArray = new byte[contentLen + 4];
                    Array.Copy(packetBuffer, finalDataArray, finalDataArray.Length);
                    byte[] leftArray = new byte[packetBuffer.Length - finalDataArray.Length];
                    Array.Copy(packetBuffer, finalDataArray.Length, leftArray, 0, leftArray.Length);
                    packetBuffer = leftArray;
                    // The frame handed over still includes its prefix, which FromFinalData
                    // expects.
                    TcpPacket packet = TcpPacket.FromFinalData(finalDataArray);
                    packets.Add(packet);
                }
            }
            while (needParse);
            return packets;
        }
        public ArrayList ReceiveAmfData(int len, byte[] data)
        {
            ArrayList packets = new ArrayList();
            byte[] newPacketBuffer;
            newPacketBuffer = new byte[packetBuffer.Length + len];
            Array.Copy(packetBuffer, newPacketBuffer, packetBuffer.Length);
            Array.Copy(data, 0, newPacketBuffer, packetBuffer.Length, len);
            packetBuffer = newPacketBuffer;
            bool needParse = false;
            do
            {
                // Uses the same framing and buffer as ReceiveData; only the decoder differs.
                int contentLen = PacketBase.ParseLength(packetBuffer);
                if (contentLen >= 0 && packetBuffer.Length - 4 >= contentLen)
                {
                    needParse = true;
                }
                else
                {
                    needParse = false;
                }
                if (needParse)
                {
                    byte[] finalDataArray = new byte[contentLen + 4];
                    Array.Copy(packetBuffer, finalDataArray, finalDataArray.Length);
                    byte[] leftArray = new byte[packetBuffer.Length - finalDataArray.Length];
                    Array.Copy(packetBuffer, finalDataArray.Length, leftArray, 0, leftArray.Length);
                    packetBuffer = leftArray;
                    TcpPacket packet = TcpPacket.FromAMFFinalData(finalDataArray);
                    packets.Add(packet);
                }
            }
            while (needParse);
            return packets;
        }

        public void Reset()
        {
            // Drops any partial frame so the next call starts at a frame boundary.
            packetBuffer = new byte[0];
        }
	}
}
