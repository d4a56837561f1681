using Pathfinding.Util;

namespace Pathfinding.Voxels {
	/// <summary>
	/// Information about a voxel contour.
	///
	/// A contour represents the outline of a region.
	/// </summary>
	public struct VoxelContour {
		/// <summary>Number of vertices in the contour</summary>
	    public int nverts;

	    /// <summary>Vertices in the contour. Each vertex is 4 ints</summary>
	    public int[] verts;

	    /// <summary>Raw vertices in the contour. Each vertex is 4 ints. This is not locked to the region like <see cref="verts"/> are</summary>
	    public int[] rverts;

	    /// <summary>Region ID of the contour</summary>
	    public int reg;

	    /// <summary>Area ID of the contour</summary>
		public int area;
	}
}
