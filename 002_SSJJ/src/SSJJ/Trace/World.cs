/*
 * Answers collision and environment queries for one map through an IEngine made by EngineProxy
 * plus a BSPClipMap. The trace methods share one pattern. Each borrows a MoveClip from ObjectPool,
 * box-traces world geometry and copies the result into the clip. It sets entityNum to -2 on a
 * world hit or -1 on a clear path, and stops if fully blocked. The engine then clips the move
 * against an entity list, or player hit boxes for bullets. Other methods sample the map's light
 * grid, filter entities near a shot line and forward area lookups to VirtualObjectsTrace. Several
 * Vector3 and array fields are scratch buffers reused by every call.
 */
using System;
using System.Collections.Generic;

using SSJJ.WizzardEngineLibraryCommon;
using SSJJ.Model.Entity;
using SSJJ.Model.Move;
using BSPLib.Math;
using SSJJ.Trace;
using BSPLib.Trace;
using BSPLib.Trace.Mark;
using BSPLib.Model;
using SSJJ.Utility;

namespace SSJJ.Trace
{
	using Trace = BSPLib.Trace.Trace;

	public class World
	{
		/// <summary>
		/// Compared with the sum of the three scaled channels. Each channel tops out at 255 *
		/// 0.003921 = 0.999855, so all three at 255 give 2.999565 and count as lit. A single
		/// channel at 254 drops the sum to 2.995644, which reads as shadow.
		/// </summary>
		private const float INSHADOWAREA_AMBIENTLIGHTCOLOR = 2.999f;
		private BSPTrace bspTrace;
		public BSPClipMap mp
		{
			get
			{
				return bspTrace.CM;
			}
		}
		private Marks marks;
		private VirtualObjectsTrace virtualObjectsTrace;
		private IEngine engine;

		private Vector3 selfPos = new Vector3 ();
		private BSPBrush entityBrush = null;
		private Vector3 entityPos = new Vector3();
		private Trace traceData = null;
		private Vector3 length3D = new Vector3();
		private Vector3 distance3D = new Vector3();
		private Vector3 normalize = new Vector3();
		private int boundRadius = BoundBoxConfig.getBoundRadiusForNormalPlayer();
		/// <summary>
		/// Squared radius for cullEntity's perpendicular-distance test, avoiding a square root.
		/// </summary>
		private int boundRadiusSqr = BoundBoxConfig.getBoundRadiusForNormalPlayer()* BoundBoxConfig.getBoundRadiusForNormalPlayer();
		public static int TraceCount = 0;
  		public static int TreeCount = 0;

		private Vector3 offset = new Vector3();
		private Vector3 targetCenter = new Vector3();
		private Vector3 closestPoint = new Vector3();

		/// <summary>
		/// getUnityAmbientLight returns this field itself, so a value from getAmbientLightColor is
		/// overwritten by the next call.
		/// </summary>
		private Vector3 ambientLight = new Vector3();
		private Vector3 directedLight = new Vector3();
		private const float lightScale = 0.6F;
		/// <summary>
		/// About 1/255: maps a 0-255 light value to roughly 0-1.
		/// </summary>
		private const float lightRGB = 0.003921F;
		private float[] lightOrigin = new float[3];

		/// <summary>
		/// Engine id 1 is initialised from the parsed clip map, any other from the raw map bytes
		/// plus optional extra data. bspTrace gets the clip map in both cases, and mp, the light
		/// grid and the area lookups depend on it.
		/// </summary>
		public World(BSPClipMap map, byte[] mapdata, byte[] map_ext_data = null, string format = "BSP")
		{
			engine = EngineProxy.createGameEngine();
			if( EngineProxy.EG_ID == 1 )
				engine.Init( map, format );
			else 
				engine.Init( new object[]{ mapdata, map_ext_data }, format );
			bspTrace = new BSPTrace();
			bspTrace.CM = map;
			marks = new Marks();
			virtualObjectsTrace = new VirtualObjectsTrace ();
		}

		/// <summary>
		/// 用在子彈.電磁波的Trace。
		/// </summary>
		/// <returns>The trace.</returns>
		/// <param name="start">Start.</param>
		/// <param name="mins">Mins.</param>
		/// <param name="maxs">Max.</param>
		/// <param name="end">End.</param>
		/// <param name="passEntityNum">Pass entity number.</param>
		/// <param name="contentmask">內容.</param>
		/// <param name="clipMoveEntityList">需要Trace的實體列表.</param>
		public Trace getTrace(Vector3 start, Vector3 mins, Vector3 maxs, Vector3 end, int passEntityNum, int contentmask, IList<ClipMoveEntity> clipMoveEntityList)
		{
			// Runs the world pass, then the entity pass; TraceCount counts every call, including
			// ones that stop early.
			TraceCount++;
			
			DateTime t1 = DateTime.Now;
			
			// The pool may hand back null, in which case a new MoveClip is made.
			MoveClip clip = ObjectPool<Type>.getPool(typeof(MoveClip)).borrowObject() as MoveClip;
			if (clip == null)
				clip = new MoveClip();
			// World geometry only: no brush, entity id -1, flag 0.
			Trace trace = getBoxTrace(start, end, mins, maxs, null, contentmask);
			clip.trace.copyTrace(trace);
			// E.g. fraction 0.4 means the world blocked the box 40% along the path, so entityNum
			// becomes -2; fraction 1.0 means nothing was hit, giving -1.
			clip.trace.entityNum = clip.trace.fraction != 1.0F ? -2 : -1;
			//程式效率優化。如果某一物件未擊中任一實體物件，則此物件所留下彈孔將不會被實體物件檢查到。因此繼續檢查實體物件是否有遮住。
			if (clip.trace.fraction == 0)
				return clip.trace;
			clip.contentmask = contentmask;
			clip.start = start;
			clip.mins.copyFrom(mins);
			clip.maxs.copyFrom(maxs);
			clip.end.copyFrom(end);
			
			clip.passEntityNum = passEntityNum;
			if (clipMoveEntityList != null)
			{
				clipMoveToEntities(clip, clipMoveEntityList, false, false);
			}

			ObjectPool<Type>.getPool(typeof(MoveClip)).returnObject(clip);
			
			TimeSpan ts1 = DateTime.Now - t1;
			
			if (ts1.TotalMilliseconds > 20 && clipMoveEntityList != null)
				UnityEngine.Debug.Log("world trace : " + ts1.TotalMilliseconds + ", count : " + clipMoveEntityList.Count);
			
			return clip.trace;
		}

		/// <summary>
		/// Same as getTrace except that entityId and flag reach the world pass through
		/// getBoxTraceWithFlag.
		/// </summary>
		public Trace getTraceWithFlag(Vector3 start, Vector3 mins, Vector3 maxs, Vector3 end, int passEntityNum, int contentmask, IList<ClipMoveEntity> clipMoveEntityList , int entityId, int flag)
		{
			TraceCount++;
			DateTime t1 = DateTime.Now;
			
			MoveClip clip = ObjectPool<Type>.getPool(typeof(MoveClip)).borrowObject() as MoveClip;
			if (clip == null)
				clip = new MoveClip();
			Trace trace = getBoxTraceWithFlag(start, end, mins, maxs, null, contentmask, entityId, flag);
			clip.trace.copyTrace(trace);
			clip.trace.entityNum = clip.trace.fraction != 1.0F ? -2 : -1;
			//程式效率優化。如果某一物件未擊中任一實體物件，則此物件所留下彈孔將不會被實體物件檢查到。因此繼續檢查實體物件是否有遮住。
			if (clip.trace.fraction == 0)
				return clip.trace;
			clip.contentmask = contentmask;
			clip.start = start;
			clip.mins.copyFrom(mins);
			clip.maxs.copyFrom(maxs);
			clip.end.copyFrom(end);
			
			clip.passEntityNum = passEntityNum;
			if (clipMoveEntityList != null)
			{
				clipMoveToEntities(clip, clipMoveEntityList, false,false);
			}

			ObjectPool<Type>.getPool(typeof(MoveClip)).returnObject(clip);

			TimeSpan ts1 = DateTime.Now - t1;

			if (ts1.TotalMilliseconds > 20 && clipMoveEntityList != null)
				UnityEngine.Debug.Log("world trace : " + ts1.TotalMilliseconds + ", count : " + clipMoveEntityList.Count);

			return clip.trace;
		}
		
		/// <summary>
		/// Entity-only variant: skips the world pass and runs the clip against clipMoveEntityList
		/// alone, with no timing log or TraceCount.
		/// </summary>
		public Trace getEntityTraceWithFlag(Vector3 start, Vector3 mins, Vector3 maxs, Vector3 end, int passEntityNum, int contentmask, IList<ClipMoveEntity> clipMoveEntityList , int entityId, int flag)
		{
			MoveClip clip = ObjectPool<Type>.getPool(typeof(MoveClip)).borrowObject() as MoveClip;
			if (clip == null)
				clip = new MoveClip();
			// No world trace runs here, so the clip's trace is reset to an unobstructed result
			// before the entity pass.
			clip.trace.init();
			clip.trace.entityNum = clip.trace.fraction != 1.0F ? -2 : -1;
			//程式效率優化。如果某一物件未擊中任一實體物件，則此物件所留下彈孔將不會被實體物件檢查到。因此繼續檢查實體物件是否有遮住。
			if (clip.trace.fraction == 0)
				return clip.trace;
			clip.contentmask = contentmask;
			clip.start = start;
			clip.mins.copyFrom(mins);
			clip.maxs.copyFrom(maxs);
			clip.end.copyFrom(end);
			
			clip.passEntityNum = passEntityNum;
			if (clipMoveEntityList != null)
			{
				clipMoveToEntities(clip, clipMoveEntityList, false,false);
			}
			ObjectPool<Type>.getPool(typeof(MoveClip)).returnObject(clip);
			return clip.trace;
		}

		/// <summary>
		/// Bullet variant: world pass, then player hit boxes instead of the general entity clip;
		/// the finally block returns the clip to the pool on every exit path.
		/// </summary>
		public Trace getBulletTrace( Vector3 start, Vector3 mins, Vector3 maxs, Vector3 end, int contentmask, IList<ClipMoveEntity> clipMoveEntityList)
		{
			MoveClip clip = ObjectPool<Type>.getPool(typeof(MoveClip)).borrowObject() as MoveClip;
			if (clip == null)
				clip = new MoveClip();
			
			try
			{
				Trace trace = getBoxTrace(start, end, mins, maxs, null, contentmask);
				clip.trace.copyTrace(trace);
				clip.trace.entityNum = clip.trace.fraction != 1.0F ? -2 : -1;
				//程式效率優化。如果某一物件未擊中任一實體物件，則此物件所留下彈孔將不會被實體物件檢查到。因此繼續檢查實體物件是否有遮住。
				if (clip.trace.fraction == 0)
					return clip.trace;
				
				bool isKnifeWeapon = false;
				
				// Only mins.x is checked: any box whose mins.x is non-zero counts as a knife.
				if(mins.x != 0) isKnifeWeapon = true;
				
				//這個檢查是防止range過短造成的
				if(clip.trace.startsolid && isKnifeWeapon)
				{
					// Zeroes the caller's own mins and maxs in place, retries as a point trace and
					// returns it without the hit-box check.
					mins.setTo(0,0,0);
					maxs.setTo(0,0,0);
					
					clip.trace = getBoxTrace(start, end, mins, maxs, null, contentmask);
					
				
					clip.trace.entityNum = clip.trace.fraction != 1.0F ? -2 : -1;
					return clip.trace;
				}
				
				clip.contentmask = contentmask;
				clip.start = start;
				clip.mins.copyFrom(mins);
				clip.maxs.copyFrom(maxs);
				clip.end.copyFrom(end);
				
				if (clipMoveEntityList != null)
				{
					// 子彈Trace檢查PLAYER只需要檢查每個PLAYER的BV框就好
					clipMoveToHitBoxes(clip, clipMoveEntityList);
				}
			}
			finally
			{
				ObjectPool<Type>.getPool(typeof(MoveClip)).returnObject(clip);
			}
			return clip.trace;
		}

		public Trace getBoxTrace(Vector3 start, Vector3 end, Vector3 mins, Vector3 maxs, BSPBrush brush, int brushmask)
		{
			return engine.getBoxTraceWithFlag(start, end, mins, maxs, brush, brushmask, -1, 0);
		}

		public Trace getBoxTraceWithFlag(Vector3 start, Vector3 end, Vector3 mins, Vector3 maxs, BSPBrush brush, int brushmask, int entityId, int flag)
		{
			return engine.getBoxTraceWithFlag(start, end, mins, maxs, brush, brushmask, entityId, flag);
		}

		/// <summary>
		/// 子彈, 電磁波等子彈系物件的跟實體檢查
		/// </summary>
		/// <param name="clip">Clip.</param>
		private void clipMoveToEntities(MoveClip clip, IList<ClipMoveEntity> clipMoveEntityList, bool isDetectorTrace, bool traceDeadPlayer)
		{
			engine.clipMoveToEntities(clip, clipMoveEntityList,isDetectorTrace,traceDeadPlayer);
		}

		/// <summary>
		/// Returns true when the target can be skipped. The first test subtracts how far the trace
		/// reaches toward the target from the distance to it. With boundRadius 16, a target 100
		/// away and 50 units of reach leave 50 &gt; 32, so the target is culled. The second test
		/// compares the squared distance from the target to the trace line, |d|² - (d·u)², with
		/// boundRadius squared.
		/// </summary>
		private bool cullEntity(Vector3 selfEntityPos, Vector3 targetEntityPos, Vector3 start, Vector3 end)
		{
			float distanceLen = 0.0f;
			float normalizeLen = 0.0f;
			float dotProduct = 0.0f;

			distance3D.copyFrom(targetEntityPos);
			distance3D.Sub(selfEntityPos);
			distanceLen = distance3D.lengthSquared;

			normalize.copyFrom(distance3D);
			normalizeLen = normalize.normalize(); // 同時算出distance的長度
			length3D.copyFrom(end);
			length3D.Sub(start);
			dotProduct = normalize.DotProduct(length3D);
			if (normalizeLen - dotProduct > boundRadius*2)
				return true;
			normalize.copyFrom(length3D);
			normalize.normalize();
			dotProduct = normalize.DotProduct(distance3D);
			if (distanceLen - dotProduct*dotProduct > boundRadiusSqr)
				return true;
			return false;
		}

		private void clipMoveToHitBoxes(MoveClip clip, IList<ClipMoveEntity> clipMoveEntityList)
		{
			engine.clipMoveToHitBoxes(clip, clipMoveEntityList);
		}

		public CThrustArea traceThrustAreaMove(Vector3 pos)
		{
			return virtualObjectsTrace.traceThrustAreaMove(pos, this.mp);
		}

		public CMoveLadders traceMoveLadder(Vector3 pos)
		{
			return virtualObjectsTrace.traceMoveLadder(pos, this.mp);
		}

		/// <summary>
		/// Broad phase before bullet hit tests: keeps entities whose preliminary sphere lies ahead
		/// of start and within reach of the shot line, in a new list each call. teamMemberOnly
		/// keeps only that team; otherwise teammates are skipped unless hitFriend is set.
		/// </summary>
		public IList<ClipMoveEntity> getPreliminaryBulletEntityNumList(
			Vector3 start,
			Vector3 min,
			Vector3 maxs,
			Model.Vector3Double shotDir, 
			int team,
			IList<ClipMoveEntity> clipMoveEntityList
			,bool hitFriend, bool teamMemberOnly=false
		)
		{
			IList<ClipMoveEntity> list = new List<ClipMoveEntity> ();

			HitPreliminaryGeo hitPreliminaryGeo = null;
			
			// Length of maxs, truncated: e.g. maxs (2, 2, 1) gives 3, widening every sphere by 3.
			int maxBullsBoundLength = (int) Math.Sqrt (maxs.x * maxs.x + maxs.y * maxs.y + maxs.z * maxs.z);

			foreach (ClipMoveEntity clipMoveEntity in clipMoveEntityList)
			{
				if (teamMemberOnly && clipMoveEntity.playerTeam != team)
				{
					continue;
				}


				if (!hitFriend && clipMoveEntity.playerTeam == team && !teamMemberOnly)
				{
					continue;
				}

				hitPreliminaryGeo = clipMoveEntity.hitPreliminaryGeo;
				
				targetCenter.copyFrom (clipMoveEntity.entityPos);
				
				Math3D.addVecAToB (targetCenter, hitPreliminaryGeo.pos, targetCenter);
				
				offset.setTo (targetCenter.x - start.x, targetCenter.y - start.y, targetCenter.z - start.z);
				
				float dotProductValue = shotDir.dotProduct (offset);
				
				if (dotProductValue < 0)
				{
					continue;
				}
				
				// closestPoint = start + t * shotDir; with a unit shotDir this is the point on the
				// ray nearest the target.
				Math3D.vector3DMA (start, dotProductValue, shotDir, closestPoint);
				
				offset.setTo (targetCenter.x - closestPoint.x, targetCenter.y - closestPoint.y, targetCenter.z - closestPoint.z);
				
				// E.g. a sphere of r 20 and a bound of 3 keep targets whose centre lies within 23
				// units of the ray.
				if (offset.lengthSquared <= (hitPreliminaryGeo.r + maxBullsBoundLength) * (hitPreliminaryGeo.r + maxBullsBoundLength))
				{
					list.Add (clipMoveEntity);
				}
			}

			return list;
		}

		public bool inShadowArea(float originX, float originY, float originZ)
		{
			Vector3 ambientLight = getAmbientLightColor(originX, originY, originZ);
			if ((ambientLight.x + ambientLight.y + ambientLight.z) >= INSHADOWAREA_AMBIENTLIGHTCOLOR)
			{
				return false;
			}

			return true;
		}
		
		public Vector3 getAmbientLightColor(float originX, float originY, float originZ)
		{
			lightOrigin[0] = originX;
			lightOrigin[1] = originY;
			lightOrigin[2] = originZ;
			return getUnityAmbientLight(lightOrigin);
		}
		
		/// <summary>
		/// Blends light-grid samples around the point. i runs from 0 to 3, so bit 2 is never set.
		/// The four samples are the x/y corners of one z layer, each weighted by 1 - z fraction.
		/// </summary>
		private Vector3 getUnityAmbientLight(float[] lightOrigin)
		{
			int i, j;
			int[] gridStep = new int[3];
			float[] gridFraction = new float[3];
			int[] gridIndex = new int[3];
			int lightGridIndex = 0;
			float totalFactor = 0;
			
			ambientLight.setTo(0F, 0F, 0F);
			
			for (i = 0; i < 3; i++)
				lightOrigin[i] -= mp.lightGridOrigin[i];
			
			for (i = 0; i < 3; i++)
			{
				// E.g. 200 units past the grid origin with cells of 64 gives v 3.125, index 3 and
				// fraction 0.125; indexes are clamped to the grid, fractions are not.
				float v = lightOrigin[i]*mp.lightGridInverseSize[i];
				gridIndex[i] = (int) Math.Floor(v);
				gridFraction[i] = (float) (v - gridIndex[i]);
				if (gridIndex[i] < 0)
					gridIndex[i] = 0;
				else
				if (gridIndex[i] >= mp.lightGridBounds[i] - 1)
					gridIndex[i] = mp.lightGridBounds[i] - 1;
			}
			
			// The z index is raised by one before sampling, so the lookup reads one grid layer
			// above the computed cell; the top layer has none above and reads itself.
			if (gridIndex[2] < mp.lightGridBounds[2] - 1)
				gridIndex[2]++;
			
			// Each cell holds three values and x varies fastest. With bounds 10 x 8 the steps are
			// 3, 30 and 240, so cell (2, 1, 4) starts at 6 + 30 + 960 = 996.
			gridStep[0] = 3; //numLightGridComponents;
			gridStep[1] = 3*mp.lightGridBounds[0]; //numLightGridComponents*lightGridBounds[0];
			gridStep[2] = 3*mp.lightGridBounds[0]*mp.lightGridBounds[1]; //numLightGridComponents*lightGridBounds[0]*lightGridBounds[1];
			lightGridIndex = gridIndex[0]*gridStep[0] + gridIndex[1]*gridStep[1] + gridIndex[2]*gridStep[2];
			totalFactor = 0;
			
			for (i = 0; i < 4; i++)
			{
				float factor = 0;
				int gridIdx = 0;
				factor = 1.0F;
				gridIdx = lightGridIndex;
				for (j = 0; j < 3; j++)
				{
					// Bit j of i picks the upper neighbour on axis j and weights it by that axis's
					// fraction; a clear bit keeps the lower cell with 1 - fraction.
					if ((i & (1 << j)) > 0)
					{
						factor *= gridFraction[j];
						gridIdx += gridStep[j];
					}
					else
					{
						factor *= 1.0F - gridFraction[j];
					}
				}
				if (mp.lightGridData[gridIdx] + mp.lightGridData[gridIdx + 1] + mp.lightGridData[gridIdx + 2] <= 0)
					continue;
				
				totalFactor += factor;
				
				ambientLight.x += factor*mp.lightGridData[gridIdx + 0];
				ambientLight.y += factor*mp.lightGridData[gridIdx + 1];
				ambientLight.z += factor*mp.lightGridData[gridIdx + 2];
			}
			
			// Makes up for skipped cells: a total of 0.5 doubles the sum. If every cell was
			// skipped, the result stays black.
			if (totalFactor > 0 && totalFactor < 0.99)
			{
				totalFactor = 1.0F/totalFactor;
				ambientLight.scaleBy(totalFactor);
			}
			
			if (ambientLight.x > 255) ambientLight.x = 255;
			if (ambientLight.y > 255) ambientLight.y = 255;
			if (ambientLight.z > 255) ambientLight.z = 255;
			
			ambientLight.scaleBy(lightRGB);
			
			return ambientLight;
		}


		// 檢查某個坐標點是否在商店
		public bool TraceBuyArea(Vector3 pos, int team)
		{
			return virtualObjectsTrace.traceBuyArea(pos, team, mp);
			
		}

        public SceneBuffEntity traceInSceneBuf(Vector3 pos, float height)
        {
            return virtualObjectsTrace.traceInSceneBuf(pos, height);
        }

		/// <summary>
		/// Steps from startPos along dir by flStepSize until a trace no longer starts inside solid,
		/// and returns that trace. startPos is advanced in place, so the caller's vector ends at
		/// the last step reached.
		/// </summary>
		public Trace traceToExit(Vector3 startPos, Vector3 dir, Vector3 mins, Vector3 maxs, float flStepSize, float flMaxDistance)
		{
			Trace trace = null;
			Vector3 moveTo = null;
            float distance = 0;
			trace = (Trace)ObjectPool<Type>.getPool(typeof(Trace)).borrowObject();
			moveTo = (Vector3)ObjectPool<Type>.getPool(typeof(Vector3)).borrowObject();
			try
			{
				distance = flStepSize;
				// E.g. step 4 and max 10 try steps ending at 4 and 8. distance then reaches 12, so
				// the last trace covers the remaining 10 - (12 - 4) = 2 units.
				for(; ((distance) <= (flMaxDistance)); distance += flStepSize)
				{
					Math3D.vector3DMA(startPos, flStepSize, dir, moveTo);
					trace = getTrace(startPos, mins, maxs, moveTo, 0, 33619969, Manager.ClientEntityManager.Instance._clipMoveEntityList);
					if(!trace.startsolid)
					{
						return trace;
					}
					startPos.copyFrom(moveTo);
					trace.init();
				}
				
				distance = (float)(flMaxDistance - (distance - flStepSize));
				Math3D.vector3DMA(startPos, distance, dir, moveTo);
				
				trace = getTrace(startPos, mins, maxs, moveTo, 0, 33619969, Manager.ClientEntityManager.Instance._clipMoveEntityList);
			}
			finally
			{
				ObjectPool<Type>.getPool(typeof(Trace)).returnObject(trace);
				ObjectPool<Type>.getPool(typeof(Vector3)).returnObject(moveTo);
			}
			return trace;
		}
	}
}
