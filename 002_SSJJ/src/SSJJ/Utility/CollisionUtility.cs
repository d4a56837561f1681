/*
 * Moves a 90-wide, 170-tall box through the Unity physics scene by raycasting from sample points
 * on the box. Positions are converted between the game's coordinates and Unity's axes by swapping
 * Y and Z. TraceWorld calls Trace, which builds sample points at the start and end positions,
 * raycasts each pair through traceVertex and keeps the earliest hit. TraceWorld then turns that
 * hit into an end point and a surface normal. HasHitTheWallInIos separately checks a Unity raycast
 * hit against a BSP bullet trace on iOS and pulls the hit back to the wall point.
 */
using System;
using SSJJ.Manager;
using SSJJ.Model;
using UnityEngine;
using BSPLib.Math;
using BSPLib.Trace;
using Vector3 = UnityEngine.Vector3;

namespace SSJJ.Utility
{
	public class CollisionUtility
	{
		/// <summary>
		/// The box footprint is a BoxWidth square centred on the position, rising BoxHeight from it
		/// along game Z.
		/// </summary>
		public const float BoxWidth = 90;
		public const float BoxHeight = 170;
		/// <summary>
		/// Subtracted from each hit distance so that the box stops just short of the surface
		/// instead of touching it.
		/// </summary>
		public const float SurfaceClipEpsilon = 0.08f;

		//碰撞检测用点
		private static Vector3D temp = new Vector3D();

		/// <summary>
		/// EndPoint is position + (endPosition - position) * fraction. Example: moving from (0,0,0)
		/// to (100,0,0) with fraction 0.5 gives (50,0,0). With no hit, the result reports fraction
		/// 1 and the requested end.
		/// </summary>
		public static Trace TraceWorld(Vector3D position, Vector3D endPosition)
		{
			Trace result = new Trace ();
			VertexHitInfo vertexHit = Trace (position, endPosition);
			if (vertexHit != null) {
				//设置trace碰撞信息
				result.Collision = true;
				result.Fraction = vertexHit.Fraction;
				// Every sample point moves by the same offset, so one vertex's fraction also
				// applies to the box position.
				Math3D.Vector3DSubstract (endPosition, position, result.EndPoint);
				result.EndPoint.Scale (vertexHit.Fraction);
				result.EndPoint.Add (position);
				// The normal is mapped back from Unity axes by swapping Y and Z.
				result.PlaneNormal.Set (vertexHit.HitInfo.normal.x, vertexHit.HitInfo.normal.z, vertexHit.HitInfo.normal.y);
			} else {
				result.Collision = false;
				result.EndPoint = endPosition;
				result.Fraction = 1;
			}
			return result;
		}

		//目前暂定了Box的顶点为(90.0,90.0,170.0)
		public static VertexHitInfo Trace(Vector3D position, Vector3D endPosition)
		{
			// Both arrays share one ordering, so index i pairs the same box point at the start and
			// at the end.
			Vector3D[] vertexArray = getBoundingBoxVertex (position);
			Vector3D[] vertexEndArray = getBoundingBoxVertex (endPosition);
			VertexHitInfo[] vertexHitInfoArray = new VertexHitInfo[vertexArray.Length];
			for(int i = 0; i < vertexArray.Length ; i++)
				vertexHitInfoArray[i] = traceVertex (vertexArray[i], vertexEndArray[i]);
			float fraction = 0;
			int index = -1;
			//取碰撞比例最小并且较大的
			for (int i = 0; i < vertexHitInfoArray.Length; i++) {
				VertexHitInfo vertexHitInfo = vertexHitInfoArray [i];
				if (vertexHitInfo.Hit) {
					// Keeps the smallest fraction among the hits. The first hit seeds the minimum,
					// so on a tie the lower index wins.
					if (index == -1 || vertexHitInfo.Fraction < fraction) {
						fraction = vertexHitInfo.Fraction;
						index = i;
					}
				}
			}
			// Returns null when no sample point hit anything.
			return index != -1 ? vertexHitInfoArray [index] : null;
		}

		/// <summary>
		/// Raycasts from one sample point towards its end position and converts any hit into a
		/// clamped fraction of the move.
		/// </summary>
		private static VertexHitInfo traceVertex(Vector3D vertex, Vector3D endVertex)
		{
			Vector3 tempVertex = transVector (vertex);
			Vector3 tempEndVertex = transVector (endVertex);
			Vector3 tempDirect = tempEndVertex - tempVertex;
			Vector3 direction = (tempEndVertex - tempVertex).normalized;
			VertexHitInfo vertexHit = new VertexHitInfo (vertex, tempDirect.magnitude);
			// The ray length equals the move length, so hits beyond the end position are not
			// reported.
			Physics.Raycast (tempVertex, direction, out vertexHit.HitInfo, tempDirect.magnitude);
			if (vertexHit.Hit) {
				//计算碰撞信息
				vertexHit.PlaneNormal = new Vector3D (vertexHit.HitInfo.normal.x, vertexHit.HitInfo.normal.z, vertexHit.HitInfo.normal.y);
				// The hit point is converted to game axes to measure how far the vertex travelled
				// before the hit.
				temp.Set (vertexHit.HitInfo.point.x, vertexHit.HitInfo.point.z, vertexHit.HitInfo.point.y);
				temp.Sub (vertex);
				// The fraction uses full 3D distance, so a purely vertical move gives a finite result.
				float selfDis = Mathf.Sqrt (temp.X * temp.X + temp.Y * temp.Y + temp.Z * temp.Z);
				temp.Copy (endVertex);
				temp.Sub (vertex);
				float totalDis = Mathf.Sqrt (temp.X * temp.X + temp.Y * temp.Y + temp.Z * temp.Z);
				// Example: moving 100 units and hitting at 50 gives (50 - 0.08) / 100 = 0.4992.
				vertexHit.Fraction = (selfDis - SurfaceClipEpsilon ) / totalDis;
				// A hit closer than the epsilon would give a negative fraction, so the value is
				// clamped into 0..1.
				if (vertexHit.Fraction < 0) vertexHit.Fraction = 0;
				if (vertexHit.Fraction > 1) vertexHit.Fraction = 1;
			}
			return vertexHit;
		}

		/// <summary>
		/// Returns 44 sample points. These are the 8 corners, plus points at the centre and at
		/// ±22.5 along each of the four sides, at the bottom, at half height and at the top. Each
		/// 90-wide side is therefore sampled every 22.5 units.
		/// </summary>
		private static Vector3D[] getBoundingBoxVertex(Vector3D position)
		{
			//名称与模型文件匹配的顶点，需要记得调换方向和与unity中坐标轴对应。

			return new[] {new Vector3D(position.X + BoxWidth / 2, position.Y + BoxWidth / 2, position.Z),
				new Vector3D(position.X + BoxWidth / 2, position.Y - BoxWidth / 2, position.Z),
				new Vector3D(position.X - BoxWidth / 2, position.Y + BoxWidth / 2, position.Z),
				new Vector3D(position.X - BoxWidth / 2, position.Y - BoxWidth / 2, position.Z),
				new Vector3D(position.X + BoxWidth / 2, position.Y + BoxWidth / 2, position.Z + BoxHeight),
				new Vector3D(position.X + BoxWidth / 2, position.Y - BoxWidth / 2, position.Z + BoxHeight),
				new Vector3D(position.X - BoxWidth / 2, position.Y + BoxWidth / 2, position.Z + BoxHeight),
				new Vector3D(position.X - BoxWidth / 2, position.Y - BoxWidth / 2, position.Z + BoxHeight),
				new Vector3D(position.X - BoxWidth / 2, position.Y, position.Z + BoxHeight),
				new Vector3D(position.X + BoxWidth / 2, position.Y, position.Z + BoxHeight),
				new Vector3D(position.X, position.Y - BoxWidth / 2, position.Z + BoxHeight),
				new Vector3D(position.X, position.Y + BoxWidth / 2, position.Z + BoxHeight),
				new Vector3D(position.X - BoxWidth / 2, position.Y, position.Z + BoxHeight/2),
				new Vector3D(position.X + BoxWidth / 2, position.Y, position.Z + BoxHeight/2),
				new Vector3D(position.X, position.Y - BoxWidth / 2, position.Z + BoxHeight/2),
				new Vector3D(position.X, position.Y + BoxWidth / 2, position.Z + BoxHeight/2),
				new Vector3D(position.X - BoxWidth / 2, position.Y, position.Z),
				new Vector3D(position.X + BoxWidth / 2, position.Y, position.Z),
				new Vector3D(position.X, position.Y - BoxWidth / 2, position.Z),
				new Vector3D(position.X, position.Y + BoxWidth / 2, position.Z),


				new Vector3D(position.X - BoxWidth / 2, position.Y - 22.5f, position.Z + BoxHeight),
				new Vector3D(position.X - BoxWidth / 2, position.Y + 22.5f, position.Z + BoxHeight),
				new Vector3D(position.X + BoxWidth / 2, position.Y - 22.5f, position.Z + BoxHeight),
				new Vector3D(position.X + BoxWidth / 2, position.Y + 22.5f, position.Z + BoxHeight),
				new Vector3D(position.X - 22.5f, position.Y - BoxWidth / 2, position.Z + BoxHeight),
				new Vector3D(position.X + 22.5f, position.Y - BoxWidth / 2, position.Z + BoxHeight),
				new Vector3D(position.X - 22.5f, position.Y + BoxWidth / 2, position.Z + BoxHeight),
				new Vector3D(position.X + 22.5f, position.Y + BoxWidth / 2, position.Z + BoxHeight),
				new Vector3D(position.X - BoxWidth / 2, position.Y - 22.5f, position.Z + BoxHeight/2),
				new Vector3D(position.X - BoxWidth / 2, position.Y + 22.5f, position.Z + BoxHeight/2),
				new Vector3D(position.X + BoxWidth / 2, position.Y - 22.5f, position.Z + BoxHeight/2),
				new Vector3D(position.X + BoxWidth / 2, position.Y + 22.5f, position.Z + BoxHeight/2),
				new Vector3D(position.X - 22.5f, position.Y - BoxWidth / 2, position.Z + BoxHeight/2),
				new Vector3D(position.X + 22.5f, position.Y - BoxWidth / 2, position.Z + BoxHeight/2),
				new Vector3D(position.X - 22.5f, position.Y + BoxWidth / 2, position.Z + BoxHeight/2),
				new Vector3D(position.X + 22.5f, position.Y + BoxWidth / 2, position.Z + BoxHeight/2),
				new Vector3D(position.X - BoxWidth / 2, position.Y - 22.5f, position.Z),
				new Vector3D(position.X - BoxWidth / 2, position.Y + 22.5f, position.Z),
				new Vector3D(position.X + BoxWidth / 2, position.Y - 22.5f, position.Z),
				new Vector3D(position.X + BoxWidth / 2, position.Y + 22.5f, position.Z),
				new Vector3D(position.X - 22.5f, position.Y - BoxWidth / 2, position.Z),
				new Vector3D(position.X + 22.5f, position.Y - BoxWidth / 2, position.Z),
				new Vector3D(position.X - 22.5f, position.Y + BoxWidth / 2, position.Z),
				new Vector3D(position.X + 22.5f, position.Y + BoxWidth / 2, position.Z)
			};
		}

		/// <summary>
		/// Maps game coordinates to Unity axes: game Z, along which the box height is added,
		/// becomes Unity Y.
		/// </summary>
		private static Vector3 transVector(Vector3D vec)
		{
			return new Vector3 (vec.X, vec.Z, vec.Y);
		}
        /// <summary>
        /// java的新碰撞解决方案
        /// </summary>
        private static BSPLib.Math.Vector3 aim_start = new BSPLib.Math.Vector3();
        private static BSPLib.Math.Vector3 aim_end = new BSPLib.Math.Vector3();
        private static BSPLib.Math.Vector3 aim_directcion = new BSPLib.Math.Vector3();
        /// <summary>
        /// These buffers are reused by every call. Nothing here writes aim_mins or aim_maxs, so the
        /// trace uses the extent they were created with.
        /// </summary>
        private static BSPLib.Math.Vector3 aim_mins = new BSPLib.Math.Vector3();
        private static BSPLib.Math.Vector3 aim_maxs = new BSPLib.Math.Vector3();

        /// <summary>
        /// resize start and hitInfo.vertex to vertex which hit a wall if they are intersected and start don't hit the obstructor
        /// </summary>
        /// <param name="start">point of Start </param>
        /// <param name="direction">direction</param>
        /// <param name="hitInfo">hitInfo</param>
        /// <param name="distance">distance</param>
        /// <returns>return true if start and hitInfo.vertex are intersected and start don't hit the obstructor; otherwise false</returns>
        public static bool HasHitTheWallInIos(Vector3 start, Vector3 direction, ref RaycastHit hitInfo, float distance = 10000) {
            // Off iOS the hit is left untouched and the method returns false.
            if (!Loader.PlatformManager.IsIOS) {
                return false;
            }
            float world_distance = 0;
            float mach_pos_distance = 0;

            // Normalised so that distance is measured in world units along the ray.
            direction = direction.normalized;

            //构建世界空间方向
            aim_directcion.x = direction.x;
            // Swaps Unity Y and Z into BSP space, the reverse of transVector.
            aim_directcion.y = direction.z;
            aim_directcion.z = direction.y;

            // 转换观察者的位置到世界空间
            aim_start.x = start.x;
            aim_start.y = start.z;
            aim_start.z = start.y;

            // Trace over much bigger ranges for some aim types.			

            Math3D.vector3DMA(aim_start, distance * 1.0f, aim_directcion, aim_end);


            // Bullet trace from start to the point that lies distance units along the direction.
            BSPLib.Trace.Trace trace = BattleGameManager.Instance.World.getBulletTrace(aim_start, aim_mins, aim_maxs, aim_end, 67108865 | 0x2000000, null);
            // world_distance stays 0 unless this branch runs, and the check below reads 0 as no
            // wall point.
            if (trace.entityNum == -2) {
                //目标点在墙内
                world_distance = (trace.endpos.x - start.x) * (trace.endpos.x - start.x) +
                               (trace.endpos.z - start.y) * (trace.endpos.z - start.y) +
                               (trace.endpos.y - start.z) * (trace.endpos.y - start.z);
            }
            // Both distances are squared, so they compare directly without square roots.
            // trace.endpos is in BSP axes, so its Y and Z are swapped against start.
            mach_pos_distance = (hitInfo.point.x - start.x) * (hitInfo.point.x - start.x) +
                              (hitInfo.point.y - start.y) * (hitInfo.point.y - start.y) +
                              (hitInfo.point.z - start.z) * (hitInfo.point.z - start.z);
            // Example: a hit 30 units away (900) with the wall 20 away (400) moves the hit to the
            // wall point and returns true.
            if (mach_pos_distance > world_distance && world_distance!=0) {
                //分割
                hitInfo.point = new Vector3 (trace.endpos.x,trace.endpos.z,trace.endpos.y);
                
                return true;
            }
            return false;
        }
	}
}
