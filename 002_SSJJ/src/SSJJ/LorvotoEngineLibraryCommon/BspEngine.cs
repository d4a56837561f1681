/*
 * Implements the engine interface with BSPLib brush traces. Init hands a BSPClipMap to the shared
 * BSPTrace. clipMoveToEntities and clipMoveToHitBoxes sweep a MoveClip's box against each listed
 * entity's brush or hit boxes and fold the nearest qualifying hit into clip.trace. The getBoxTrace
 * variants return one trace against a single brush. Movement calls go straight back to
 * PMove.stepSlideMove.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BSPLib;
using BSPLib.Trace;
using BSPLib.Math;
using SSJJ.Model.Entity;
using SSJJ.Model.Move;
using SSJJ.Manager;
using BSPLib.Model;
using UnityEngine;

namespace SSJJ.WizzardEngineLibraryCommon
{
    using Trace = BSPLib.Trace.Trace;
    public class BspEngine : IEngine
    {
        /// <summary>
        /// Runs every sweep in this class; Init assigns its clip map.
        /// </summary>
        private BSPTrace bspTrace;
        /// <summary>
        /// Scratch values shared by the clip and cull methods. Each call overwrites them instead of
        /// allocating, so none keeps meaning between calls.
        /// </summary>
        BSPLib.Math.Vector3 selfPos = new BSPLib.Math.Vector3();
        BSPBrush entityBrush = null;
        BSPLib.Math.Vector3 entityPos = new BSPLib.Math.Vector3();
        Trace traceData = null;
        BSPLib.Math.Vector3 length3D = new BSPLib.Math.Vector3();
        BSPLib.Math.Vector3 distance3D = new BSPLib.Math.Vector3();
        BSPLib.Math.Vector3 normalize = new BSPLib.Math.Vector3();
        /// <summary>
        /// Read once at construction. cullEntity compares a gap against twice this radius and a
        /// squared perpendicular distance against boundRadiusSqr.
        /// </summary>
        int boundRadius = BoundBoxConfig.getBoundRadiusForNormalPlayer();
        int boundRadiusSqr = BoundBoxConfig.getBoundRadiusForNormalPlayer() * BoundBoxConfig.getBoundRadiusForNormalPlayer();

        public BspEngine()
        {
            bspTrace = new BSPTrace();
        }

        public void Init(object egData, string format)
        {
            // The as cast leaves the clip map null when egData is not a BSPClipMap; format is
            // ignored.
            bspTrace.CM = egData as BSPClipMap; 
        }

        /// <summary>
        /// Keeps the nearest entity hit in clip.trace, so the caller must set clip.trace.fraction
        /// first: only a smaller fraction replaces it. isDetectorTrace selects the detector brush
        /// instead of getBrush().
        /// </summary>
        public void clipMoveToEntities(MoveClip clip, IList<ClipMoveEntity> clipMoveEntityList, bool isDetectorTrace, bool traceDeadPlayer)
        {
            selfPos.x = clip.start.x;
            selfPos.y = clip.start.y;
            string career = MyPlayerManager.Instance.MyEntity != null ? MyPlayerManager.Instance.MyEntity.Career : "";
            // Raising the start by half the local player's box height puts selfPos at the box
            // centre, matching the target lifted by centerToBottom below.
            selfPos.z = clip.start.z + (BoundBoxConfig.getBoundsMaxForNormalPlayer(career).z - BoundBoxConfig.getBoundsMinForNormalPlayer(career).z) * 0.5f;
            PlayerEntity entity = MyPlayerManager.Instance.MyEntity;
            
            foreach (ClipMoveEntity item in clipMoveEntityList)
            {
                // While the local player has SkipHit, teammates moving at a 2D velocity of 150 or
                // more are passed through.
                if (entity != null && (entity.PlayerStateFlag & EnumEntityState.SkipHit) != 0 && entity.Team == item.playerTeam && item.velocity2D >= 150)
                {
                    continue;
                }
                if (isDetectorTrace)
                {
                    entityBrush = item.detectorBrush;
                }
                else
                {
                    entityBrush = item.getBrush();
                }
                entityPos.copyFrom(item.entityPos);
                // The lift is only for the cull test; it is undone before updateBrushSide, which
                // gets the unshifted position.
                entityPos.z += item.centerToBottom;
                if (item._isPlayer && cullEntity(selfPos, entityPos, clip.start, clip.end))
                {
                    continue;
                }
                
                entityPos.z -= item.centerToBottom;
                entityBrush.updateBrushSide(entityPos);
                traceData = bspTrace.getTraces(clip.start, clip.end, clip.mins, clip.maxs, entityBrush, clip.contentmask);
                // Traces that start solid are ignored, and on equal fractions the earlier entity
                // keeps the result.
                if (!traceData.startsolid && traceData.fraction < clip.trace.fraction)
                {
                    clip.trace.allsolid = traceData.allsolid;
                    clip.trace.startsolid = traceData.startsolid;
                    clip.trace.fraction = traceData.fraction;
                    clip.trace.endpos.copyFrom(traceData.endpos);
                    clip.trace.plane.Normal.copyFrom(traceData.plane.Normal);
                    clip.trace.surfaceFlags = traceData.surfaceFlags;
                    clip.trace.contents = traceData.contents;
                    clip.trace.entityNum = item.entityID;
                }
            }
        }

        /// <summary>
        /// Returns true when the move cannot reach the target. First test: with the target 100
        /// units away and a 50-unit move straight at it, the gap is 100 - 50 = 50, culled if above
        /// 2 * boundRadius. Second test: with the move along x and the target 30 along y, the
        /// squared perpendicular distance is 900 - 0 = 900, culled if above boundRadiusSqr.
        /// </summary>
        public bool cullEntity(BSPLib.Math.Vector3 selfEntityPos, BSPLib.Math.Vector3 targetEntityPos, BSPLib.Math.Vector3 start, BSPLib.Math.Vector3 end)
        {
            float distanceSqr = 0;
            float distance = 0;
            float target2NormDot = 0;
            distance3D.copyFrom(targetEntityPos);
            distance3D.Sub(selfEntityPos);
            distanceSqr = distance3D.lengthSquared;
            normalize.copyFrom(distance3D);
            distance = normalize.normalize();
            length3D.copyFrom(end);
            length3D.Sub(start);
            // length3D is not normalized, so this is how far the move advances toward the target.
            target2NormDot = normalize.DotProduct(length3D);
            if ((distance - target2NormDot) > (boundRadius * 2))
            {
                return true;
            }
            normalize.copyFrom(length3D);
            normalize.normalize();
            target2NormDot = normalize.DotProduct(distance3D);
            if ((distanceSqr - target2NormDot * target2NormDot) > boundRadiusSqr)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike clipMoveToEntities, an allsolid trace wins even when it is not nearer. A trace
        /// that only starts solid sets just the startsolid flag. The winner's entity and bone name
        /// are recorded.
        /// </summary>
        public void clipMoveToHitBoxes(MoveClip clip, IList<ClipMoveEntity>  clipMoveEntityList)
        {
            foreach (ClipMoveEntity moveEntity in clipMoveEntityList)
            {
                foreach (HitBoxBrush hitBox in moveEntity.hitBoxBrushList)
                {
                    traceData = bspTrace.getTraces(clip.start, clip.end, clip.mins, clip.maxs, hitBox, clip.contentmask);
                    if (traceData.allsolid || traceData.fraction < clip.trace.fraction)
                    {
                        HitBoxBrush bone = hitBox as HitBoxBrush;
                        clip.trace.allsolid = traceData.allsolid;
                        clip.trace.startsolid = traceData.startsolid;
                        clip.trace.fraction = traceData.fraction;
                        clip.trace.endpos.copyFrom(traceData.endpos);
                        clip.trace.plane.normal.copyFrom(traceData.plane.normal);
                        clip.trace.surfaceFlags = traceData.surfaceFlags;
                        clip.trace.contents = traceData.contents;
                        clip.trace.entityNum = moveEntity.entityID;
                        clip.trace.boneName = bone.boneName;
                    }else if(traceData.startsolid){
                        clip.trace.startsolid = true;
                    }
                    // Skips this entity's remaining hit boxes; the outer loop still visits later
                    // entities, which can overwrite the result.
                    if (clip.trace.allsolid)
                    {
                        break;
                    }
                }
            }
        }

        public Trace getBoxTrace(BSPLib.Math.Vector3 start, BSPLib.Math.Vector3 end, BSPLib.Math.Vector3 mins, BSPLib.Math.Vector3 maxs, BSPBrush brush, int brushmask)
        {
            return bspTrace.getTraces(start, end, mins, maxs, brush, brushmask);
        }

        /// <summary>
        /// Runs the same trace as getBoxTrace.
        /// </summary>
        public Trace getBoxTraceWithOverlapRecovery(BSPLib.Math.Vector3 start, BSPLib.Math.Vector3 end, BSPLib.Math.Vector3 mins, BSPLib.Math.Vector3 maxs, BSPBrush brush, int brushmask)
        {
            return bspTrace.getTraces(start,end,mins,maxs,brush,brushmask);
        }

        public Trace getBoxTraceWithFlag(BSPLib.Math.Vector3 start, BSPLib.Math.Vector3 end, BSPLib.Math.Vector3 mins, BSPLib.Math.Vector3 maxs, BSPBrush brush, int brushmask, int entityId, int flag)
        {
            return bspTrace.getTraces(start, end, mins, maxs, brush, brushmask);
        }

        public void dispose()
        {
        }

        public string getNameForEntityShape(int entityId, int shapeId)
        {
            return "";
        }

        public void updateDynamicEntityHitBrush(int opCode, int id, ClipMoveEntity moveEntity)
        {
        }

        public void updateDynamicEntity(int opCode, int id, ClipMoveEntity moveEntity)
        {
        }

        public void updateMoveEntity(int opCode, Entity entity, BSPLib.Math.Vector3 currentPos, BSPLib.Math.Vector3 mins, BSPLib.Math.Vector3 maxs)
        {
        }

        /// <summary>
        /// Walk and ladder moves pass false to stepSlideMove, air moves pass true.
        /// </summary>
        public void walkMove(PMove pmove)
        {
            pmove.stepSlideMove(false);
        }

        public void airMove(PMove pmove)
        {
            pmove.stepSlideMove(true);
        }

        public void ladderMove(PMove pmove)
        {
            pmove.stepSlideMove(false);
        }

        public int[] getWalkMoveTraceFilterEntityIdList(Entity selfEntity, bool traceDeadPlayer)
        {
            return null;
        }
    }
}
