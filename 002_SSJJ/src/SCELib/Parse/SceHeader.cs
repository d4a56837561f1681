/*
 * Reads the SCE header: two 32-bit version values, then an offset/length pair for each of the 10
 * lumps, 88 bytes in all.
 */
using System.IO;
using System.Collections.Generic;

namespace SCELib.Parse {
	public class SceHeader {
		private int version_1_ = 0;
		private int version_2_ = 0;
		private List<int> offset_ = new List<int>();
		private List<int> length_ = new List<int>();

		public SceHeader() {
		}

		public void Read(BinaryReader reader) {
			version_1_ = reader.ReadInt32();
			version_2_ = reader.ReadInt32();

			for (int i = 0; i < SceConsts.kLumpSize; ++i) {
				offset_.Add(reader.ReadInt32());
				length_.Add(reader.ReadInt32());
			}
		}

		public void GetOffsetAndLength(int index, out int offset, out int length) {
			// An index of 10 or more yields offset 0 and length 0, which SceReader treats as an
			// empty lump.
			if (index < SceConsts.kLumpSize) {
				offset = offset_[index];
				length = length_[index];
			} else {
				offset = 0;
				length = 0;
			}
		}

		/// <summary>
		/// Returns the live lists, not copies. SceReader passes them to SceWorld, so both refer to
		/// the same data.
		/// </summary>
		public List<int> Offset() { return offset_; }
		public List<int> Length() { return length_; }
	}
}
