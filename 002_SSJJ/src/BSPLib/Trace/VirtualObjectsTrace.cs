/*
 * Answers point-in-volume queries: scene buff entities in the current snapshot are tested as
 * vertical cylinders, and thrust areas, move ladders and buy areas are read from a BSPClipMap.
 * Each method scans its list in order and returns the first match, or null or false.
 * traceThrustAreaMove and traceMoveLadder write into the shared distance and temp fields, so calls
 * on one instance must not overlap.
 */
using BSPLib.Math;
using BSPLib.Model;
using SSJJ.Model.Entity;
using SSJJ.Manager;
using SSJJ.Utility;
using BSPLib.Trace;
using System;

namespace BSPLib.Trace {
	public class VirtualObjectsTrace
    {

        /// <summary>
        /// Tests entities with EType 5. The horizontal distance squared is compared with the radius
        /// squared; an offset of (3,4) gives 25, which passes for radius 5 or more. Then |pos.z -
        /// Z| must not exceed height.
        /// </summary>
        public SceneBuffEntity traceInSceneBuf(Vector3 pos,float height)
        {
            
            foreach( int key in SnapshotManager.Instance.NowSnapshot.Entities.Keys)
            {
                Entity entity= SnapshotManager.Instance.NowSnapshot.Entities[key] as Entity;
                if(5== entity.EType)
                {
                    float x = pos.x - entity.X;
                    float y = pos.y - entity.Y;
                    if ((x * x + y * y) > ((entity)as SceneBuffEntity).radius * ((entity) as SceneBuffEntity).radius)
                    {
                        continue;
                    }

                    if(UnityEngine.Mathf.Abs(pos.z - entity.Z) > height)
                    {
                        continue;
                    }

                    return (entity) as SceneBuffEntity;
                }
            }
            return null;                 
        }

        /// <summary>
        /// Scratch vectors reused by every call to avoid allocation. Their contents mean nothing
        /// outside the call that wrote them.
        /// </summary>
        Vector3 distance = new Vector3();
		Vector3 temp = new Vector3();
		/// <summary>
		/// This is a cylinder test. dot is the distance along the axis and is limited by height.
		/// The along-axis part dot*direction is removed from the offset before the radial test;
		/// the result relies on direction being unit length.
		/// </summary>
		public CThrustArea traceThrustAreaMove(Vector3 pos, BSPClipMap clipMap)
        {
            CThrustArea area = null;
            for (int i = 0; i < clipMap.numThrustArea; i++)
            {
                area = clipMap.thrustAreaList[i];
                // Whichever operand order the helper uses, the sign of distance does not matter,
                // since one test uses |dot| and the other a squared length. Example: direction
                // (0,0,1), height 10, radius 2 and offset (1,1,5) give dot 5 ≤ 10. The radial part
                // (1,1,0) has a squared length of 2 ≤ 4, so it matches.
                Math3D.Vector3Substract(pos, clipMap.thrustAreaList[i].position, distance );
                float dot = distance.dotProduct( area.direction);
                if (System.Math.Abs(dot) > area.height)
                {
                    continue;
                }

                temp.setTo(-dot * area.direction.x, -dot * area.direction.y, -dot * area.direction.z);
                distance.Add(temp);
                if (distance.lengthSquared > area.radius* area.radius)
                {
                    continue;
                }
                return area;
            }
            return null;
        }

        /// <summary>
        /// Treats each ladder as an oriented box around center. length, width and height act as
        /// half-extents along lengthDir, widthDir and heightDir when those directions are unit
        /// length: length 3 accepts projections from -3 to 3.
        /// </summary>
        public CMoveLadders traceMoveLadder(Vector3 pos, BSPClipMap clipMap)
        {
            if (0 == clipMap.numMoveLadders)
            {
                return null;
            }
            float dot = 0.0f;
            CMoveLadders moveLadders = null;
            for (int i = 0; i < clipMap.numMoveLadders; i++)
            {
                moveLadders = clipMap.moveLadderList[i];
                Math3D.subtractVecAFromB(pos, moveLadders.center, distance);
                dot = distance.dotProduct(moveLadders.lengthDir);
                if (System.Math.Abs(dot) > moveLadders.length)
                {
                    continue;
                }
                dot = distance.dotProduct(moveLadders.widthDir);
                if (System.Math.Abs(dot) > moveLadders.width)
                {
                    continue;
                }
                dot = distance.dotProduct(moveLadders.heightDir);
                if (System.Math.Abs(dot) > moveLadders.height)
                {
                    continue;
                }

                return moveLadders;
            }

            return null;
        }

        /// <summary>
        /// Checks only areas whose buyTeam equals team, then tests an inclusive axis-aligned box,
        /// so a point exactly on min or max counts as inside.
        /// </summary>
        public bool traceBuyArea(Vector3 pos, int team, BSPClipMap clipMap)
        {
            if (0 == clipMap.numBuyArea)
            {
                return false;
            }
            Assets.SSJJLib.BSP.Trace.CBuyArea buyArea = null;
            for (int i = 0; i < clipMap.numBuyArea; i++)
            {
                buyArea = clipMap.buyAreaList[i];
                if (team != buyArea.buyTeam)
                {
                    continue;
                }
                if (pos.x < buyArea.min.x || pos.x > buyArea.max.x)
                {
                    continue;
                }
                if (pos.y < buyArea.min.y || pos.y > buyArea.max.y)
                {
                    continue;
                }

                if (pos.z < buyArea.min.z || pos.z > buyArea.max.z)
                {
                    continue;
                }
                return true;
            }
            return false;
        }
    }
}
