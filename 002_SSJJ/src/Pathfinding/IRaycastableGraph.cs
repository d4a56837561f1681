using UnityEngine;
using System.Collections.Generic;

namespace Pathfinding {
	/// <summary>
	/// Interface for graphs which support raycasting.
	/// </summary>
	public interface IRaycastableGraph {
		/// <summary>
		/// Linecast from start to end and return true if the path between them is blocked.
		///
		/// Returns: True if any obstacles block the way from start to end.
		/// </summary>
		bool Linecast (Vector3 start, Vector3 end);

		/// <summary>
		/// Linecast from start to end and return true if the path between them is blocked.
		/// The hint node can speed up the raycast. It should be the first node that is searched in the search for the node that contains the end point.
		///
		/// Returns: True if any obstacles block the way from start to end.
		/// </summary>
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint);

		/// <summary>
		/// Linecast from start to end and return true if the path between them is blocked.
		///
		/// Returns: True if any obstacles block the way from start to end.
		/// </summary>
		/// <param name="hint">The hint node can speed up the raycast. It should be the first node that is searched in the search for the node that contains the end point.</param>
		/// <param name="hit">Contains info on what was hit, see #Pathfinding.GraphHitInfo</param>
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit);

		/// <summary>
		/// Linecast from start to end and return true if the path between them is blocked.
		///
		/// Returns: True if any obstacles block the way from start to end.
		/// </summary>
		/// <param name="hint">The hint node can speed up the raycast. It should be the first node that is searched in the search for the node that contains the end point.</param>
		/// <param name="hit">Contains info on what was hit, see #Pathfinding.GraphHitInfo</param>
		/// <param name="trace">If not null, information about the nodes the linecast moved through will be output to this list</param>
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit, List<GraphNode> trace);
	}

	/// <summary>
	/// Which direction to cast a ray/line in.
	/// </summary>
	public enum RayDirection {
		/// <summary>
		/// Cast the ray upwards.
		/// For example in an isometric 2D game you would want to use this
		/// </summary>
		Up,
		/// <summary>
		/// Cast the ray downwards.
		/// For example in a 3D RTS game you would want to use this
		/// </summary>
		Down,
		/// <summary>Cast the ray in both directions</summary>
		Both
	}

	/// <summary>
	/// Specifies from how many directions adjacency checks are done for grid graphs.
	/// </summary>
	public enum NumNeighbours {
		/// <summary>
		/// Four directions. Up, Right, Left, Down.
		/// </summary>
		Four,

		/// <summary>
		/// Eight directions.
		/// Those are Up, Up right, Right, Right down, Down, Down Left, Left and Left Up.
		/// </summary>
		Eight,

		/// <summary>
		/// Six neighbours for use with hexagonal graphs.
		/// </summary>
		Six
	}
}
