/*
 * Sets the SCE layout: record byte sizes, lump indices, the number of lump slots in the header,
 * per-record component counts, and a shader flag bit.
 */
namespace SCELib.Parse {
	public class SceConsts {
		public const int kShaderSize = 72;
		public const int kVertexSize = 28;
		public const int kPolygonSize = 12;
		public const int kMeshSize = 36;
		/// <summary>
		/// 28 bytes are 7 four-byte floats, which matches kUniqueComponent. Vertex records have the
		/// same size.
		/// </summary>
		public const int kUniqueSize = 28;

		public const int kLumpShader = 0;
		public const int kLumpVertex = 1;
		public const int kLumpPolygon = 2;
		public const int kLumpMesh = 3;
		public const int kLumpUnique = 4;
		public const int kLumpLightProbe = 5;
		/// <summary>
		/// This is the number of lump slots in the header, not a byte size.
		/// </summary>
		public const int kLumpSize = 10;

		public const int kMaxPath = 64;

		public const int kVertexComponent = 7;
		public const int kUniqueComponent = 7;

		public const int kTranslucentShaderFlag = 0x00000400;
	}
}
