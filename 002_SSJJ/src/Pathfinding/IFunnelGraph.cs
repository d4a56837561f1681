using System.Collections.Generic;

namespace Pathfinding {
	/// <summary>
	/// Interface for a funnel graph.
	/// </summary>
	public interface IFunnelGraph {
		/// <summary>
		/// Build a funnel corridor from a node list.
		/// </summary>
		void BuildFunnelCorridor (List<GraphNode> path, int sIndex, int eIndex, List<UnityEngine.Vector3> left, List<UnityEngine.Vector3> right);

		/// <summary>
		/// Adds a portal between n1 and n2 to the left and right lists.
		/// </summary>
		void AddPortal (GraphNode n1, GraphNode n2, List<UnityEngine.Vector3> left, List<UnityEngine.Vector3> right);
	}
}
