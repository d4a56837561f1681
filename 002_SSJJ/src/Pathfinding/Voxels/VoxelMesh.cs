using Pathfinding.Voxels;

namespace Pathfinding.Voxels {
	/// <summary>
	/// Representation of a mesh.
	/// Used as an intermediate when generating the polygon mesh
	/// </summary>
	public struct VoxelMesh {
		/// <summary>Vertices of the mesh. 3 values per vertex</summary>
		public Int3[] verts;

		/// <summary>Triangles of the mesh. 3 values per triangle</summary>
		public int[] tris;
	}
}
