using Pathfinding.Util;
using System.Collections.Generic;
using Pathfinding;

namespace Pathfinding {
	public static class GraphUpdateUtilities {
		/** Updates graphs and floodfill afterwards IF nessesary.
		 * \returns True if all updated nodes are still traversable (and thus paths which passed through these nodes are guaranteed to still be traversable), false if any node was set to unwalkable.
		 *
		 * Call this only inside SafeUpdateGraphs calls */
		public static bool UpdateGraphsNoBlock (GraphUpdateObject guo, GraphNode node1, GraphNode node2, bool alwaysRevert = false) {
			var nodes = Pathfinding.Util.ListPool<GraphNode>.Claim();
			nodes.Add(node1);
			nodes.Add(node2);
			bool worked = UpdateGraphsNoBlock(guo, nodes, alwaysRevert);
			Pathfinding.Util.ListPool<GraphNode>.Release(nodes);
			return worked;
		}

		/** Updates graphs and floodfill afterwards IF nessesary.
		 * \returns True if all updated nodes are still traversable (and thus paths which passed through these nodes are guaranteed to still be traversable), false if any node was set to unwalkable.
		 *
		 * Call this only inside SafeUpdateGraphs calls */
		public static bool UpdateGraphsNoBlock (GraphUpdateObject guo, List<GraphNode> nodes, bool alwaysRevert = false) {
			// If any node is already unwalkable, this returns false without applying the update.
			for (int i = 0; i < nodes.Count; i++) if (!nodes[i].Walkable) return false;

			// Tracking must be on so RevertFromBackup can undo exactly the nodes this update
			// changed.
			guo.trackChangedNodes = true;
			bool worked = true;

			AstarPath.RegisterSafeUpdate(() => {
				AstarPath.active.UpdateGraphs(guo);
				AstarPath.active.FlushGraphUpdates();

				worked = worked && PathUtilities.IsPathPossible(nodes);

				// Reverting when alwaysRevert is set lets a caller test whether paths stay
				// possible without keeping the change. FloodFill then restores the area data.
				if (!worked || alwaysRevert) {
					guo.RevertFromBackup();
					AstarPath.active.FloodFill();
				}
			});

			// Runs the registered callback now, so worked holds its result before it is returned.
			AstarPath.active.FlushThreadSafeCallbacks();

			guo.trackChangedNodes = false;

			return worked;
		}
	}
}
