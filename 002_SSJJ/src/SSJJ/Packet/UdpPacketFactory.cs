/*
 * Rebuilds UDP messages from received datagrams, some of which carry one slice of a larger
 * message. ReceiveDataNew parses unsliced datagrams directly and passes slices to
 * ReceiveSliceDataNew. That method files each slice by sequence number and index in
 * snapShotBuffers. Once every slice is in, PopUdpPacket joins the payloads behind a new length and
 * method header. ReceiveSliceData handles another slice header, rebuilding through
 * ReArrangePacketData and CopyData, and ReceiveData splits length-prefixed frames as the TCP
 * factory does. All paths share the dictionaries, hash table and packetBuffer, which Reset clears.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using SSJJ.Data;
using System.Collections;
using System.IO;
using UnityEngine;

namespace SSJJ.Packet
{
    /// <summary>
    /// Udp数据包工厂类，可以通过网络包数据解析成数据包实例。
    /// </summary>
    public class UdpPacketFactory
    {
        /// <summary>
        /// 消息的唯一标识的索引号。
        /// </summary>
        public const int MethoIDIndex = 6;
        /// <summary>
        /// 分片总数所占的字节数。
        /// </summary>
        public const int SpliceNumSize = 1;

        public static Stack<string> LogStack = new Stack<string>();

        /// <summary>
        /// Maps each sequence number to its slices, keyed by slice index; an entry is removed once
        /// its sequence is rebuilt, so incomplete sequences stay until Reset.
        /// </summary>
        private Dictionary<int, Dictionary<int, byte[]>> snapShotBuffers = new Dictionary<int, Dictionary<int, byte[]>>();
        /// <summary>
        /// 数据包数据的缓存集合。
        /// </summary>
        private byte[] packetBuffer = new byte[0];
        /// <summary>
        /// 取出应答数据包的缓存集合。
        /// </summary>
        Dictionary<int, byte[]> packetBuffers = new Dictionary<int, byte[]>();
        /// <summary>
        /// 将一次请求分片重组的分片数量与唯一序列绑定放到哈希表中。
        /// </summary>
        Hashtable packetSliceNumTable = new Hashtable();

        /// <summary>
        /// 重置工厂类，缓存清空。
        /// </summary>
        public void Reset()
        {
             // Drops every incomplete sequence as well as any partial stream frame.
             packetBuffer = new byte[0];
             snapShotBuffers.Clear();
             packetBuffers.Clear();
             packetSliceNumTable.Clear();
        }
        /// <summary>
        /// 通过接收到的protobuf序列化字符流解析成数据包实例放到集合中返回。
        /// </summary>
        /// <param name="len">包长</param>
        /// <param name="data">数据流</param>
        /// <param name="slice">包数据是不是分片数据</param>
        /// <returns>以ArrayList返回。</returns>
        public ArrayList ReceiveDataNew(int len, byte[] dt, bool slice)
        {
            ArrayList packets = new ArrayList();

            // Copies only the received length, so a stored slice never shares the caller's receive
            // buffer.
            byte[] data = new byte[len];
            System.Array.Copy(dt, 0, data, 0, len);

            int packetLen = PacketBase.ParseLength(data);

            // The method ID sits at byte 4, right after the 4-byte length.
            int methodID = ReadByte(data, 4);

            // Method ID 0 is always parsed as a whole packet, even when slice is true.
            if (methodID == 0 || slice == false)
            {
                UdpPacket packet = UdpPacket.ParseUdpPacket(data);
                packets.Add(packet);
            }
            else
            {
                packets = ReceiveSliceDataNew(methodID, len, data);
            }
            return packets;
        }

        public ArrayList ReceiveSliceDataNew(int methodID, int len, byte[] data)
        {
            ArrayList packets = new ArrayList();

            // Slice header: the sequence number is big-endian at bytes 5-8, the slice count is at
            // byte 9, this slice's index is at byte 10, and the payload starts at byte 11.
            int seqence = ReadInt(data, 5, 4);
            int spliceNum = ReadByte(data, 9);
            int spliceIndex = ReadByte(data, 10);

        // Each slice overwrites the count, so the last slice received decides it.
        packetSliceNumTable[seqence ] = spliceNum;
        // This reassigns the packetBuffers field to the map for this sequence, creating an empty
        // map on first sight.
        if (!snapShotBuffers.TryGetValue(seqence, out packetBuffers))
		{
                        snapShotBuffers.Add(seqence , new Dictionary<int, byte[]>());
		}
		packetBuffers = snapShotBuffers[seqence];

        // A repeated index replaces the earlier copy, so duplicates do not count twice toward
        // completion.
        packetBuffers[spliceIndex] = data;

        // Completion is judged only by the number of distinct indices; for example, a count of 3
        // with indices 0, 1 and 2 triggers the rebuild.
        if (packetBuffers.Keys.Count == spliceNum)
        {
            UdpPacket udpPacket = PopUdpPacket(methodID, seqence, spliceNum, packetBuffers);
            if (udpPacket != null)
                packets.Add(udpPacket);
        }
            return packets;
        }

        public UdpPacket PopUdpPacket(int methodID, int seq, int sliceNum, Dictionary<int, byte[]> packetBuffers)
        {
            MemoryStream ms = new MemoryStream();
            // Starts from the 4 length bytes plus the method byte.
            int totalByte = 5;

            // Writes 4 zero bytes as a placeholder that is overwritten once the total size is
            // known.
            WriteInt(ms, 0);
            ms.WriteByte((byte)methodID);
            // Slices are joined in index order 0 to sliceNum - 1, so each of those indices must be
            // present; a missing one makes the dictionary indexer throw KeyNotFoundException.
            for (int i = 0; i < sliceNum; i++)
            {
                byte[] buffer = packetBuffers[i];
                // Skips each slice's 11-byte header.
                ms.Write(buffer, 11, buffer.Length - 11);
                packetBuffers.Remove(i);

                totalByte += buffer.Length - 11;
            }
            byte[] b = new byte[ms.Length];
            ms.Seek(0, SeekOrigin.Begin);

            ms.Read(b, 0, b.Length);

            ms.Close();
            ms.Dispose();

            // Removing the sequence lets a later reuse of the same number start from an empty map.
            packetSliceNumTable.Remove(seq);
            snapShotBuffers.Remove(seq);

            // The length excludes its own 4 bytes; for example, payloads of 100 and 50 bytes give
            // totalByte 155, a length of 151 and a 155-byte frame.
            byte[] lenBytes = BitConverter.GetBytes(totalByte - 4);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(lenBytes);
            Array.Copy(lenBytes, 0, b, 0, 4);
            // The result has the layout ParseUdpPacket reads: length, method ID, then payload.
            return UdpPacket.ParseUdpPacket(b);
        }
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
            newPacketBuffer = new byte[packetBuffer.Length + len];
            Array.Copy(packetBuffer, newPacketBuffer, packetBuffer.Length);
            Array.Copy(data, 0, newPacketBuffer, packetBuffer.Length, len);
            packetBuffer = newPacketBuffer;
            bool needParse = false;
        do
        {
			
                // A frame is cut only when the buffer holds the prefix value plus 4 bytes, as in
                // the TCP factory.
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
                    UdpPacket packet = UdpPacket.ParseUdpPacket(finalDataArray);
                    packets.Add(packet);
                }
            }
            while (needParse);
            return packets;
        }
        /// <summary>
        /// 收发分片数据包集合方法
        /// </summary>
        /// <param name="len"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public ArrayList ReceiveSliceData(int len, byte[] data)
        {
            ArrayList packets = new ArrayList();
            int seqence = -1;
            int sliceIndex = -1;
            int sliceNum = -1;

            // Only datagrams longer than 11 bytes whose byte 6 is 1 are treated as slices;
            // anything else replaces packetBuffer and drops any leftover bytes.
            if (len > 11)
            {
                if (data[6] == 1)
                {
                    // In this layout the sequence number is bytes 0-3, the slice index is byte 4
                    // and the slice count is byte 5.
                    seqence = ReadInt(data, 0, 4);
                    sliceIndex = ReadByte(data, 4);
                    sliceNum = ReadByte(data, 5);

                    packetSliceNumTable[seqence] = sliceNum;
                    if (!snapShotBuffers.TryGetValue(seqence, out packetBuffers))
                    {
                        snapShotBuffers.Add(seqence, new Dictionary<int, byte[]>());
                    }
                    packetBuffers = snapShotBuffers[seqence];
                    // packetBuffer is repurposed to hold the bytes stored so far for this slice
                    // index, and the new datagram is appended to them below.
                    if (!packetBuffers.TryGetValue(sliceIndex, out packetBuffer))
                    {
                        packetBuffers.Add(sliceIndex, new byte[0]);
                    }
                    packetBuffer = packetBuffers[sliceIndex];


                }
                else
                {
                    packetBuffer = new byte[0];
                }
            }
            else
            {
                packetBuffer = new byte[0];
            }

            byte[] newPacketBuffer;
            newPacketBuffer = new byte[packetBuffer.Length + len];
            Array.Copy(packetBuffer, newPacketBuffer, packetBuffer.Length);
            Array.Copy(data, 0, newPacketBuffer, packetBuffer.Length, len);
            packetBuffer = newPacketBuffer;

            if (seqence != -1 && sliceIndex != -1)
            {
                packetBuffers[sliceIndex] = packetBuffer;
                // Stores the grown slice back so the completeness check below sees it.
                snapShotBuffers[seqence] = packetBuffers;
            }

            bool needParse = false;
            int totalByte = 0;
            do
            {
                // An 11-byte buffer with byte 4 equal to 0 is read as a 5-byte packet cut from its
                // start; the other 6 bytes stay in packetBuffer until the next call replaces it.
                if (packetBuffer.Length == 11 && packetBuffer[4] == 0) 
                {
                    needParse = true;
                    totalByte = 5;
                }
                else if (packetBuffer.Length > 11 && packetBuffer[6] == 1) 
                {
                    int sliceNum1 = (int)packetSliceNumTable[seqence];
                    // The sequence counts as complete when the number of stored slice indices
                    // equals the slice count recorded for it.
                    if (snapShotBuffers.ContainsKey(seqence ) && snapShotBuffers[seqence ].Count == sliceNum1)
                    {
                        needParse = true;

                        // Slices are joined in ascending index order; for example, slices 0 and 1
                        // of 20 and 30 bytes give a 50-byte buffer.
                        List<KeyValuePair<int, byte[]>> temp = snapShotBuffers[seqence].OrderBy(c => c.Key).ToList();
                        foreach (var item in temp)
                        {
                            totalByte += item.Value.Length;
                        }

                        int index = 0;
                        packetBuffer = new byte[totalByte];
                        foreach (var item in temp)
                        {
                            Array.Copy(item.Value, 0, packetBuffer, index, item.Value.Length);
                            index += item.Value.Length;
                        }
                    }
                    else
                    {
                        needParse = false;
                    }
                }
                else
                {
                    needParse = false;
                }

                if (needParse)
                {
                    byte[] finalDataArray = new byte[totalByte];
                    Array.Copy(packetBuffer, finalDataArray, finalDataArray.Length);
                    byte[] leftArray = new byte[packetBuffer.Length - finalDataArray.Length];
                    Array.Copy(packetBuffer, finalDataArray.Length, leftArray, 0, leftArray.Length);
                    packetBuffer = leftArray;
                    // The joined buffer still contains every slice's header, so it is rebuilt into
                    // a single packet before parsing.
                    if (finalDataArray.Length > 11 && finalDataArray[6] == 1)
                    {
                        snapShotBuffers.Remove(seqence);
                        packetSliceNumTable.Remove(seqence);
                        finalDataArray = ReArrangePacketData(finalDataArray);
                        // continue jumps to the loop test; packetBuffer is empty by then, so the
                        // next pass ends the loop without adding a packet.
                        if (finalDataArray == null)
                            continue;
                    }

                    UdpPacket packet = UdpPacket.ParseUdpPacket(finalDataArray);
                    packets.Add(packet);
                }
            }
            while (needParse);
            return packets;
        }
        /// <summary>
        /// 根据包数量 重排序数据包
        /// </summary>
        /// <param name="data">原数据包</param>
        /// <returns>排序后的数据包</returns>
        public static byte[] ReArrangePacketData(byte[] data)
        {
            // Returned as is, still empty, when an exception is caught below.
            byte[] arrangeData = new byte[0];
            try
            {
                bool IsReArrangeSucced = true;
                // The slice count comes from byte 5 of the first slice.
                int spliceNum = ReadByte(data, 5);
                byte[][] spliceDatas = new byte[spliceNum][];
                int readIndex = 0;
                for (int spliceIndex = 0; spliceIndex < spliceNum; spliceIndex++)
                {
                    #region  获取某分片数据
                    // Within each slice, the index sits at offset 4, a 4-byte big-endian payload
                    // length at offsets 7-10, and the payload from offset 11; readIndex ends at
                    // the start of the next slice.
                    readIndex += 4;
                    int sliceIdx = ReadByte(data, readIndex);
                    if (sliceIdx == -1)
                    {
                        IsReArrangeSucced = false;
                        break;
                    }
                    readIndex += 3; //读取3个空字节
                    //len
                    int sliceLen = ReadInt(data, readIndex, 4);
                    if (sliceIdx == -1)
                    {
                        IsReArrangeSucced = false;
                        break;
                    }
                    readIndex += 4;
                    // Each slice's own index places its payload, so input order does not matter;
                    // an index of spliceNum or more throws and is caught below.
                    spliceDatas[sliceIdx] = ReadDataArray(data, readIndex, sliceLen);
                    if (spliceDatas[sliceIdx] == null)
                    {
                        IsReArrangeSucced = false;
                        break;
                    }
                    readIndex += sliceLen;
                    #endregion
                }
                // Null means an index or payload could not be read, and ReceiveSliceData then
                // skips the packet.
                if (!IsReArrangeSucced)
                {
                    return null;
                }

                CopyData(spliceDatas, ref arrangeData);

            }
            catch (Exception ex)
            {
                // Any exception ends up here, including the one CopyData raises for a slot never
                // filled, and the empty array is returned.
                UnityEngine.Debug.LogError("ReArrangePacketData Failed");
                UnityEngine.Debug.LogException(ex);
            }
            return arrangeData;
        }


        /// <summary>
        /// Writes in host byte order, without the swap that ReadInt applies.
        /// </summary>
        public  static void WriteInt(byte[] data, int idx, int va)
        {
            byte[] b = BitConverter.GetBytes(va);
            for (int i = 0; i < 4; i++)
                data[idx + i] = b[i];
        }

        /// <summary>
        /// Also uses host order; here only the placeholder 0 is written, where byte order makes no
        /// difference.
        /// </summary>
        public static void WriteInt(Stream stream, int va)
        {
            byte[] b = BitConverter.GetBytes(va);
                stream.Write(b, 0, 4);
        }

        public static int ReadInt(byte[] data, int index, int length)
        {
            // Returns -1 when the array is shorter than length bytes.
            if (data.Length < length)
                return -1;

            byte[] tmp = new byte[4];
            // Bytes are read as big-endian, so 00 00 01 00 gives 256.
            System.Array.Copy(data, index, tmp, 0, length);
            ///处理大小端问题
            if (BitConverter.IsLittleEndian)
                Array.Reverse(tmp);

            return BitConverter.ToInt32(tmp, 0);
        }
        public static int ReadByte(byte[] data, int index)
        {
            // -1 marks an index past the end, and ReArrangePacketData tests for it.
            if (data.Length < index + 1)
                return -1;

            return (int)data[index];
        }
        public static bool ReadBool(byte[] data, int index)
        {
            int i = ReadByte(data, index);
            // Only the value 1 is true; 0, any other value and the -1 for out of range all give
            // false.
            if (i == 1)
                return true;
            else
                return false;
        }
        public static byte[] ReadDataArray(byte[] data, int index, int length)
        {
            // Null only when the whole array is shorter than length; if index plus length runs
            // past the end, the exception is logged and the zero-filled array is returned.
            if (data.Length < length)
                return null;

            byte[] tmp = new byte[length];
            try
            {
                System.Array.Copy(data, index, tmp, 0, length);
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError("ReArrangePacketData Failed");
                UnityEngine.Debug.LogException(ex);
            }
            return tmp;
        }
        public static void CopyData(byte[][] spliceDatas, ref byte[] arrangeData)
        {
            int sourceLen = 0;
            for (int i = 0; i < spliceDatas.Length; i++)
            {
                sourceLen += spliceDatas[i].Length;
            }
            // Output is a 4-byte big-endian value of payload total plus 1, then the byte 1, then
            // the slice payloads in order; for example, payloads of 100 and 50 bytes give a value
            // of 151 and a 155-byte array.
            arrangeData = new byte[5];

            byte[] len = BitConverter.GetBytes(sourceLen + 1);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(len);

            Array.Copy(len, 0, arrangeData, 0, 4);
            
            // This byte sits where ParseUdpPacket reads the method ID, so every rebuilt packet
            // gets method ID 1.
            arrangeData[4] = 1;

            int dataIndex = 0;
            byte[] data = new byte[sourceLen];
            for (int i = 0; i < spliceDatas.Length; i++)
            {
                Array.Copy(spliceDatas[i], 0, data, dataIndex, spliceDatas[i].Length);
                dataIndex += spliceDatas[i].Length;
            }

            byte[] finalData = new byte[arrangeData.Length + data.Length];
            Array.Copy(arrangeData, finalData, arrangeData.Length);
            Array.Copy(data, 0, finalData, arrangeData.Length, data.Length);

            arrangeData = finalData;
        }
    }
}
