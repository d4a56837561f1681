namespace Pathfinding {
	/// <summary>
	/// Interface for graphs which supports dynamic updates after start, e.g recast graphs.
	/// </summary>
	public interface IUpdatableGraph {
		/// <summary>Called for every GraphUpdateObject</summary>
		void UpdateArea (GraphUpdateObject o);
		/// <summary>First step to update a graph, prepare it for updating</summary>
		void UpdateAreaInit (GraphUpdateObject o);
		/// <summary>
		/// Tells the updater whether this graph update may run off the main thread, so it is asked
		/// before UpdateAreaInit and UpdateArea are scheduled.
		/// </summary>
		GraphUpdateThreading CanUpdateAsync (GraphUpdateObject o);
	}
}
