/*
 * Compares an animator state's short name hash against a precomputed hash.
 */
using UnityEngine;

namespace SSJJ.Render {
	public static class AnimatorStateInfoExtend{
		public static bool IsName(this AnimatorStateInfo info, int hashCode){
			return info.shortNameHash == hashCode;
		}
	}
}
