namespace Pathfinding.Util {
	/// <summary>
	/// Interface for poolable objects in the A* Pathfinding Project.
	///
	/// Use this interface to clean data structures when objects
	/// are added to pools.
	/// </summary>
	public interface IAstarPooledObject {
		/// <summary>Called when the object is put in a pool</summary>
		void OnEnterPool();
	}
}
