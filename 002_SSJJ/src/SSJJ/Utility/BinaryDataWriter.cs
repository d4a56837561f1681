/*
 * Builds a byte buffer in memory. Ints and shorts are written in big-endian order by reversing the
 * platform's little-endian bytes, and the whole buffer is returned on request.
 */
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine;

namespace SSJJ.Utility
{
	public class BinaryDataWriter
	{
		private MemoryStream stream = new MemoryStream();

		public int Position
		{
			get
			{
				return (int)stream.Position;
			}
			set
			{
				stream.Position = (long)value;
			}
		}

		public void WriteByte(byte v)
		{
			stream.WriteByte(v);
		}
		public void WriteInt(int v)
		{
			byte[] bytes = BitConverter.GetBytes(v);

			// Example: BitConverter gives 01 00 00 00 for the value 1, and the reversal turns this
			// into 00 00 00 01.
			if (BitConverter.IsLittleEndian)
			{
				ReverseArray(bytes, 0, bytes.Length - 1);
			}
			stream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Reverses arr[begin..end] in place, with end inclusive, by pushing the range onto a stack
		/// and popping it back. begin must be non-negative and end must be positive.
		/// </summary>
		public static void ReverseArray(byte[] arr, int begin, int end)
		{
			if(null == arr)
			{
				//抛出参数为空异常
				throw new ArgumentNullException("arr", "array cannot be null");
			}
			if(begin < 0 || end <= 0)
			{
				//抛出输入索引超出范围异常
				throw new ArgumentOutOfRangeException("begin index is wrong");
			}
			if(end > arr.Length)
			{
				throw new ArgumentOutOfRangeException("end", "out of the index");
			}
			Stack<byte> tempStack = new Stack<byte>();
			int headIndex = begin;
			for(; begin <= end; begin++)
			{
				tempStack.Push(arr[begin]);
			}
			for(; headIndex <= end; headIndex++)
			{
				arr[headIndex] = tempStack.Pop();
			}
		}

		public void WriteShort(short v)
		{
			byte[] bytes = BitConverter.GetBytes(v);

			if (BitConverter.IsLittleEndian)
				ReverseArray(bytes, 0, bytes.Length - 1);
			stream.Write(bytes, 0, bytes.Length);
		}

		public byte[] GetBytes()
		{
			// Reads from the start whatever the current write position is. Afterwards Position
			// sits at the end, so later writes append.
			stream.Position = 0;
			byte[] content = new byte[stream.Length];
			stream.Read(content, 0, (int)stream.Length);
			return content;
		}

		public void Close()
		{
			stream.Close();
		}
	}
}
