/*
 * Static holder for the length of the last SCE file read and its lump offset and length lists.
 */
using System.Collections.Generic;

namespace SCELib.Parse {
	public class SceWorld {
		private static int source_file_length_ = 0;
		private static List<int> offset_ = new List<int>();
		private static List<int> length_ = new List<int>();

		public SceWorld() {
		}

		/// <summary>
		/// SceReader assigns the header's own lists here, so these properties share the header's
		/// data rather than holding a copy.
		/// </summary>
		public static List<int> lumpOffset {
			get { return offset_; }
			set { offset_ = value; }
		}

		public static List<int> lumpLength {
			get { return length_; }
			set { length_ = value; }
		}

		public static int SourceFileLength {
			get { return source_file_length_; }
			set { source_file_length_ = value; }
		}
	}
}
