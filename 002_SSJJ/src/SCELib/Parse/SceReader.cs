/*
 * Parses an SCE byte array into a BSPClipMap. It reads the header, publishes lump offsets and
 * lengths through SceWorld, then seeks to each lump that has a registered parser and passes it the
 * record count. Only the unique lump is registered, so it is the only lump parsed.
 */
using System;
using System.IO;
using System.Collections.Generic;
 
 

using BSPLib.Trace;

namespace SCELib.Parse {
	public class SceReader {
		private static SceHeader header_ = null;

		/// <summary>
		/// A new parser entry also needs a lump_size_ entry, or the dictionary lookup in Read
		/// throws KeyNotFoundException.
		/// </summary>
		private static Dictionary<int, Action<BinaryReader, int, BSPClipMap>> parser_
		= new Dictionary<int, Action<BinaryReader, int, BSPClipMap>> {
		  { SceConsts.kLumpUnique, SceUnique.Parse }
		};

		private static Dictionary<int, int> lump_size_
		= new Dictionary<int, int> {
		{ SceConsts.kLumpShader, SceConsts.kShaderSize }, 
		  { SceConsts.kLumpVertex, SceConsts.kVertexSize }, 
		  { SceConsts.kLumpPolygon, SceConsts.kPolygonSize }, 
		  { SceConsts.kLumpMesh, SceConsts.kMeshSize}, 
		  { SceConsts.kLumpUnique, SceConsts.kUniqueSize}
		};

		public static void Read(byte[] bspFile, BSPClipMap map) {
			MemoryStream stream = new MemoryStream(bspFile); 
			if (stream != null) {
				using (BinaryReader reader = new BinaryReader(stream)) {
					SceWorld.SourceFileLength = (int)stream.Length;

					header_ = new SceHeader();

					header_.Read(reader);

					SceWorld.lumpOffset = header_.Offset();
					SceWorld.lumpLength = header_.Length();

					int offset;
					int length;
					foreach (KeyValuePair<int, Action<BinaryReader, int, BSPClipMap>> t
					in parser_) {
						header_.GetOffsetAndLength(t.Key, out offset, out length);
						if (0 == length) {
							continue;
						}

						stream.Position = offset;
						// The record count is the byte length divided by the record size, so 56
						// bytes of unique data / 28 = 2 records. Any remainder is dropped.
						t.Value(reader, length / lump_size_[t.Key], map);
					}
				}
				stream.Close();
			}
		}
	}
}
