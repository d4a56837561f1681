using System;
using UnityEngine;
using Pathfinding.Util;

namespace Pathfinding {
	/** Add a reference to a game object through a unique guid.
	 *
	 * It is possible to save references to objects in scene in graph settings (for example by setting the target field in the PointGraph to the game object of your choice).
	 * However when loading, these references are by the design of Unity cleared.
	 * If you reference the game object by a unique generated guid, the reference can be resolved on Deserialization and the reference will be restored.
	 *
	 * This component is useful for scripting for example reachability trees where first you create a number of target nodes and then link them up when the
	 * scripts are all loaded up (note that this may be done in Awake as the script always executes before serialization).
	 *
	 *
	 * \see PathInterpolator.target
	 * \see PointGraph.root
	 * \see LinkGraph.root
	 * \see GraphUpdateObject.referenceObject
	 * \see AstarPathEditor.astarReference
	 */
	[ExecuteInEditMode]
	public class UnityReferenceHelper : MonoBehaviour {
		[UnityEngine.SerializeField][UnityEngine.HideInInspector]
		private string guid;

		public string GetGUID() {
			return guid;
		}

		/// <summary>
		/// This also runs in edit mode, so every helper has a guid before graph references to it
		/// are resolved.
		/// </summary>
		public void Awake () {
			Reset();
		}

		public void Reset () {
			// A null or empty guid always gets a new one.
			if (string.IsNullOrEmpty(guid)) {
				guid = Pathfinding.Util.Guid.NewGuid().ToString();
				Debug.Log("Created new GUID - " + guid);
			} else {
				// A duplicated object carries the same serialized guid. Only this instance is
				// given a new one, on the first clash found, and the scan covers every helper in
				// the scene.
				var helpers = FindObjectsOfType(typeof(UnityReferenceHelper)) as UnityReferenceHelper[];

				for (int i = 0; i < helpers.Length; i++) {
					if (helpers[i] != this && guid == helpers[i].guid) {
						guid = Pathfinding.Util.Guid.NewGuid().ToString();
						Debug.Log("Created new GUID - " + guid);
						break;
					}
				}
			}
		}
	}
}
