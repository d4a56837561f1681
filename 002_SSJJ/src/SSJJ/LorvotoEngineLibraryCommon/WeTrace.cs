/*
 * Runs collision traces for movement and hit detection. It fills one reused WeQueryDesc, passes it
 * to WizzardEngine.weQuery against the current scene, and copies the reused WeQueryResult into a
 * Trace. init must run first, because it takes the scene and entity manager from the engine and
 * creates both query objects. Every trace then writes into the same descriptor, and fields a
 * method does not set keep the values the previous call left. World traces return a new Trace,
 * while the two clipMove methods update clip.trace in place only when their hit qualifies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SSJJ.Model.Entity;
using SSJJ.WizzardEngineLibrary;
using BSPLib.Trace;
using BSPLib.Math;
using BSPLib.Model;
using SSJJ.Utility;
using SSJJ.Manager;
using UnityEngine;
using Vector3 = BSPLib.Math.Vector3;

namespace SSJJ.WizzardEngineLibraryCommon
{
    using Trace = BSPLib.Trace.Trace;
    class WeTrace : IEngineTrace, IEDisposable
    {
        /// <summary>
        /// Shared by every query; it is created in init and released in dispose, and it is null
        /// before init runs.
        /// </summary>
        private WeQueryDesc _sceneQueryDesc;
        private WeQueryResult _sceneQueryRes;
        private SWIGTYPE_p_void _scene;
        private WeEntityManager _entityManager;
        /// <summary>
        /// Reused buffer that is cleared on each call; callers receive a new array copied from it.
        /// </summary>
        private List<int> filterIdList = new List<int>();

        public WeTrace()
        {
            this._sceneQueryDesc = null;
            this._sceneQueryRes = null;
        }

        /// <summary>
        /// Binds the scene and entity manager and creates the descriptor and result objects that
        /// all later queries reuse.
        /// </summary>
        public void init(WeEngine eg)
        {
            _scene = eg.Scene;
            _entityManager = eg.EntityManager;
            _sceneQueryDesc = new WeQueryDesc();
            _sceneQueryRes = new WeQueryResult();
            int nQueryid = 0;
            // Seeds queryIds with the scene resource fetched for id 0. The clipMove methods
            // overwrite this pointer with their own id arrays, and the world traces never restore
            // it.
            _sceneQueryDesc.queryIds = WizzardEngine.weVoidPtr2IntPtr(WizzardEngine.weGetResource(_scene, nQueryid));
        }

        public void setScene(SWIGTYPE_p_void scene)
        {
            _scene = scene;
        }

        private void copyQueryInfo(WeQueryDesc sceneQueryDesc, Vector3 start, Vector3 end, Vector3 mins, Vector3 maxs)
        {
            sceneQueryDesc.start = start.Vector32FloatPtr();
            sceneQueryDesc.end = end.Vector32FloatPtr();
            sceneQueryDesc.min = mins.Vector32FloatPtr();
            sceneQueryDesc.max = maxs.Vector32FloatPtr();
        }

        /// <summary>
        /// Only x and y are compared. For example, mins (0,0,-36) with maxs (0,0,36) still gives
        /// QUERY_RAYCAST, while mins (-16,-16,0) with maxs (16,16,72) gives QUERY_SWEEP.
        /// </summary>
        private WeQueryType.Enum getQueryType(Vector3 mins, Vector3 maxs)
        {
            if (mins.x == maxs.x && mins.y == maxs.y)
            {
                return WeQueryType.Enum.QUERY_RAYCAST;
            }
            else
            {
                return WeQueryType.Enum.QUERY_SWEEP;
            }
        }


        /// <summary>
        /// Bit 0 marks start-solid, and all-solid below needs bits 0 and 1. So flag 3 sets both,
        /// flag 1 sets only start-solid, and flag 2 sets neither.
        /// </summary>
        private bool isStartSolid(WeQueryResult sceneQueryRes)
        {
            return (sceneQueryRes.flag & 1) == 1;
        }
        private bool isAllSolid(WeQueryResult sceneQueryRes)
        {
            return (sceneQueryRes.flag & 3) == 3;
        }

        /// <summary>
        /// endpos and the plane normal are filled through copyFrom on the trace's own vectors, so
        /// those vectors must already exist.
        /// </summary>
        private void copyQueryResult(WeQueryResult sceneQueryRes, BSPLib.Trace.Trace tr)
        {
            tr.allsolid = isAllSolid(sceneQueryRes);
            tr.startsolid = isStartSolid(sceneQueryRes);
            tr.fraction = sceneQueryRes.fraction;
            tr.endpos.copyFrom(sceneQueryRes.end.FloatPtr2Vector3());
            tr.plane.Normal.copyFrom(sceneQueryRes.hitNormal.FloatPtr2Vector3());
            tr.entityNum = sceneQueryRes.eid;
            tr.surfaceFlags = sceneQueryRes.surfaceFlag ;
            tr.contents = sceneQueryRes.contents;
        }

        /*
         *  获得行走移动射线需要排除的玩家 ClipMoveEntityList
         *   这里会排除死亡的玩家
         */
        public int[] getWalkMoveTraceFilterEntityIdList(Entity selfEntity,bool traceDeadPlayer)
        {
            // An entity is added only when traceDeadPlayer is false and that entity is dead, so
            // with traceDeadPlayer true the returned array is empty. The caller's own entity and
            // id -1 are never added, and null entries are skipped.
            filterIdList.Clear();
            foreach (ClipMoveEntity clipMoveEntity in ClientEntityManager.Instance._clipMoveEntityList)
            {
                if (clipMoveEntity != null)
                {
                    if ( traceDeadPlayer == false && clipMoveEntity.isDead)
                    {
                        if (clipMoveEntity._entityID == selfEntity.ID || clipMoveEntity._entityID == -1)
                        {
                            continue;
                        }
                        filterIdList.Add(clipMoveEntity._entityID);
                    }
                }
            }
            return filterIdList.ToArray();
        }

        /// <summary>
        /// Id buffer shared by both clipMove methods. Each clears it first, and a new array is
        /// copied from it for the query.
        /// </summary>
        private List<int> _entityIds = new List<int>();


        


        /// <summary>
        /// Dead entities are skipped unless traceDeadPlayer is true. Detector traces also skip
        /// entities without a detector brush, and any entity without a brush is skipped. nQueryId
        /// ends up equal to _entityIds.Count.
        /// </summary>
        public void clipMoveToEntities(MoveClip clip, IList<ClipMoveEntity> clipMoveEntityList, bool isDetectorTrace, bool traceDeadPlayer)
        {
            _entityIds.Clear();
            int nQueryId = 0;
            foreach (ClipMoveEntity clipMoveEntity in clipMoveEntityList)
            {
                if (traceDeadPlayer == false && clipMoveEntity.isDead)
                {
                    continue;
                }
                if (isDetectorTrace == true && clipMoveEntity.detectorBrush == null)
                    continue;
                if (clipMoveEntity.getBrush() == null)
                    continue;
                _entityIds.Add(clipMoveEntity.entityID);
                nQueryId++;
            }
            // With nothing left, the engine is not queried and clip.trace stays as it was.
            if (nQueryId == 0)
                return;

            // Past 128 ids only a log line is written, and the query still runs with the full
            // list.
            if (_entityIds.Count > 128)
            {
                Debug.Log("Max Body Num Error");
            }
            _sceneQueryDesc.flag = 2;
            copyQueryInfo(_sceneQueryDesc, clip.start, clip.end, clip.mins, clip.maxs);
            //表示查询Hash表记录的所有物体
            _sceneQueryDesc.selCond = 1;
            _sceneQueryDesc.queryIds = SwigTools.IntArray2IntPtr(_entityIds.ToArray()); //将队列指针传入QueryDesc中
            _sceneQueryDesc.nQueryId = nQueryId;
            if (!isDetectorTrace)
                _sceneQueryDesc.fdInfo = 256u;
            else
                _sceneQueryDesc.fdInfo = 512u;
            WeQueryType.Enum queryType = getQueryType(clip.mins, clip.maxs);
            WizzardEngine.weQuery(_scene, queryType, _sceneQueryDesc, _sceneQueryRes);
            // A hit replaces clip.trace only if it did not start solid and is nearer than the
            // stored result, so repeated calls keep the closest hit. For example, a stored
            // fraction of 0.6 is replaced by 0.4 but kept against 0.8.
            if (!isStartSolid(_sceneQueryRes) && _sceneQueryRes.fraction < clip.trace.fraction)
            {
                copyQueryResult(_sceneQueryRes, clip.trace);
            }
        }

        /// <summary>
        /// Every listed entity is queried with no filtering, so only an empty list skips the engine
        /// call.
        /// </summary>
        public void clipMoveToHitBoxes(MoveClip clip, IList<ClipMoveEntity> clipMoveEntityList)
        {

            _entityIds.Clear();
            int nQueryId = 0;
            foreach (ClipMoveEntity clipMoveEntity in clipMoveEntityList)
            {
                _entityIds.Add(clipMoveEntity.entityID);
                nQueryId++;
            }

            if (nQueryId == 0)
                return;

            if (_entityIds.Count > 128)
            {
                Debug.Log("Max Body Num Error");
            }
            _sceneQueryDesc.flag = 3;
            copyQueryInfo(_sceneQueryDesc, clip.start, clip.end, clip.mins, clip.maxs);
            _sceneQueryDesc.selCond = 2;
            _sceneQueryDesc.fdInfo = 1024u;

            _sceneQueryDesc.queryIds = SwigTools.IntArray2IntPtr(_entityIds.ToArray()); //将队列指针传入QueryDesc中
            _sceneQueryDesc.nQueryId = nQueryId;
            WeQueryType.Enum queryType = getQueryType(clip.mins, clip.maxs);
            WizzardEngine.weQuery(_scene, queryType, _sceneQueryDesc, _sceneQueryRes);
            // A start-solid result is accepted even when its fraction is not smaller, so a trace
            // beginning inside a hit box always overwrites clip.trace.
            if (isStartSolid(_sceneQueryRes) || _sceneQueryRes.fraction < clip.trace.fraction)
            {
                copyQueryResult(_sceneQueryRes, clip.trace);
                // The bone name is looked up through the entity manager from init, using the hit
                // entity id and shape id from the same result.
                clip.trace.boneName = _entityManager.getNameForEntityShape(_sceneQueryRes.eid, _sceneQueryRes.sid);
            }

        }

        /// <summary>
        /// Traces only against the scene. The brush argument plays no part, and brushmask becomes
        /// the query's fdInfo.
        /// </summary>
        public Trace getBoxTrace(Vector3 start, Vector3 end, Vector3 mins, Vector3 maxs, BSPBrush brush, int brushmask)
        {
            return worldTrace(start, end, mins, maxs, brushmask);
        }

        /// <summary>
        /// Releases the two objects made in init; the fields still reference them afterwards.
        /// </summary>
        public void dispose()
        {
            if (_sceneQueryDesc != null)
            {
                _sceneQueryDesc.Dispose();
            }

            if (_sceneQueryRes != null)
            {
                _sceneQueryRes.Dispose();
            }
        }

        private Trace worldTrace(Vector3 start, Vector3 end, Vector3 mins, Vector3 maxs,int brushmask)
        {
            return worldTrace(start, end, mins, maxs,brushmask, false);
        }

        /// <summary>
        /// Sets flag to 1, or to 257 with overlapRecovery. entityId, queryIds, nQueryId and selCond
        /// are not touched here and keep earlier values.
        /// </summary>
        private Trace worldTrace(Vector3 start, Vector3 end, Vector3 mins, Vector3 maxs, int brushmask, bool overlapRecovery)
        {
            _sceneQueryDesc.flag = 1;
			if (overlapRecovery)
            {
                _sceneQueryDesc.flag |= 256;
            }

            copyQueryInfo(_sceneQueryDesc, start, end, mins, maxs);


            _sceneQueryDesc.fdInfo = (uint)brushmask;

            WeQueryType.Enum queryType = getQueryType(mins, maxs);

            Trace tr = new Trace();

            WizzardEngine.weQuery(_scene, queryType, _sceneQueryDesc, _sceneQueryRes);
            copyQueryResult(_sceneQueryRes, tr);
            return tr;
        }

        /// <summary>
        /// Maps the caller's bits onto the scene flag: bit 0 adds 256 and bit 1 adds 15872 to a
        /// base of 1. So flag 0 gives 1, flag 1 gives 257, and flag 3 gives 16129. entityId stays
        /// in the descriptor for later traces.
        /// </summary>
        private Trace worldTrace(Vector3 start, Vector3 end, Vector3 mins, Vector3 maxs,  int brushmask, int entityId, int flag)
        {
            _sceneQueryDesc.entityId = entityId;
            int sceneFlag = 1;
            if ((flag & 1) > 0)    //        查询要忽略掉自身
            {
                sceneFlag |= 256;
            }

            if ((flag & 2) > 0)    //        物体要完整
            {
                sceneFlag |= 15872;
            }
            _sceneQueryDesc.flag = sceneFlag;
            copyQueryInfo(_sceneQueryDesc, start, end, mins, maxs);


            _sceneQueryDesc.fdInfo = (uint)brushmask;

            WeQueryType.Enum queryType = getQueryType(mins, maxs);

            Trace tr = new Trace();

            WizzardEngine.weQuery(_scene, queryType, _sceneQueryDesc, _sceneQueryRes);
            copyQueryResult(_sceneQueryRes, tr);
            return tr;
        }

		/// <summary>
		/// Same as getBoxTrace but with overlap recovery on; brush is again unused.
		/// </summary>
		public Trace getBoxTraceWithOverlapRecovery (Vector3 start, Vector3 end, Vector3 mins, Vector3 maxs,
            BSPBrush brush, int brushmask)
		{
			return worldTrace (start, end, mins, maxs, brushmask, true);
		}

		/// <summary>
		/// brush is unused here; entityId and flag are passed on to the flagged world trace.
		/// </summary>
		public Trace getBoxTraceWithFlag(Vector3 start, Vector3 end, Vector3 mins, Vector3 maxs, BSPBrush brush, int brushmask, int entityId, int flag)
        {
            return worldTrace(start, end, mins, maxs,  brushmask, entityId, flag);
        }
    }
}
