namespace Pathfinding {
	/// <summary>
	/// Interface for navmesh-like graphs.
	/// </summary>
	public interface INavmesh {
		/// <summary>
		/// Each node of the graph is passed to the delegate in turn; the delegate's return value
		/// decides whether the walk goes on.
		/// </summary>
		void GetNodes (GraphNodeDelegateCancelable del);
	}
}
