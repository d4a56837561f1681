/*
 * Base for packets that carries payload and framed bytes, with virtual ID and FunctionName
 * overridden by subclasses and a helper that reads the 4-byte length prefix.
 */
namespace SSJJ.Packet
{
	using System;

    public class PacketBase
    {
		public const int HeaderSize = 4;
		
		public int DataLen;
        public byte[] Data;

		public int FinalLength;
		//NOTE: include the packet length
		public byte[] FinalData;

		//NOTE: the packet id need to overwrite
		public virtual int ID {
		  get {
			  return 0;
		  }
		}
		
		public virtual string FunctionName {
		  get {
			  return "";
		  }
		}

        public static int ParseLength(byte[] data)
        {
			if (data.Length < HeaderSize)
				return 0;

			byte[] bs = new byte[HeaderSize];

			Array.Copy(data, 0, bs, 0, HeaderSize);

			// The prefix is big-endian, so bytes 00 00 01 2C give 300 on any host.
			if (BitConverter.IsLittleEndian)
				Array.Reverse(bs);

			return BitConverter.ToInt32(bs, 0);
        }
    }
}
