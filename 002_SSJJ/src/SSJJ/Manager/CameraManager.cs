/*
 * Computes camera and view end points by tracing through the world from a start position along a
 * yaw/pitch direction, and blends a position between two points over a fixed span of 400. The
 * static mins and maxs vectors are shared by both trace methods, and each method overwrites them
 * before its own trace.
 */
using System.Collections.Generic;
using SSJJ.Model;
using BSPLib.Trace;
using BSPLib.Math;
using SSJJ.Trace;
using SSJJ.Utility;

namespace SSJJ.Manager
{
    public class CameraManager
    {
        private static Vector3 mins = new Vector3();
        private static Vector3 maxs = new Vector3();

        /// <summary>
        /// Reverses the look direction so the end point lies behind start, sweeps a box from -10 to
        /// 10 on each axis from start toward that point, and returns the trace's end position
        /// rather than newEnd.
        /// </summary>
        public static Vector3 calculateCameraEndPos(float yaw, float pitch, Vector3 start, World world, float distance)
        {
            Vector3D forward = new Vector3D();
            Vector3 newEnd = new Vector3();

            mins.setTo(-10, -10, -10);
            maxs.setTo(10, 10, 10);
            Maths.anglesToVector(yaw, pitch, forward);
            forward.Scale(-1);
            Vector3 bspforward = new Vector3(forward.x, forward.y, forward.z);
            Math3D.vector3DMA(start, distance, bspforward, newEnd);

            BSPLib.Trace.Trace trace = world.getBoxTrace(start, newEnd, mins, maxs, null, 33619969);
            return trace.endpos;
        }

        static int transitionTime = 400;

        /// <summary>
        /// delta is time divided by 400, clamped to 0..1, and used as the blend factor on each
        /// axis; for example, time 200 gives 0.5, and any time of 400 or more gives 1.
        /// </summary>
        public static void interpolateCamareDeadEndPos(Vector3 start, Vector3 end, Vector3 vec, float time)
        {
            float delta = time / transitionTime;
            delta = delta > 1 ? 1 : delta;
            delta = delta < 0 ? 0 : delta;
            vec.x = Maths.lerp(start.x, end.x, delta);
            vec.y = Maths.lerp(start.y, end.y, delta);
            vec.z = Maths.lerp(start.z, end.z, delta);
        }

        /// <summary>
        /// Traces along the look direction itself, passes the given entity list to the bullet
        /// trace, and returns the whole trace instead of only its end position.
        /// </summary>
        public static BSPLib.Trace.Trace calculateViewEndEntityID(float yaw, float pitch, Vector3 start, World world, float distance,IList<ClipMoveEntity> clipMoveEntityList)
        {
            Vector3D forward = new Vector3D();
            Vector3 newEnd = new Vector3();

            mins.setTo(1, 1, 1);
            maxs.setTo(1, 1, 1);
            Maths.anglesToVector(yaw, pitch, forward);
            forward.Scale(1);
            Vector3 bspforward = new Vector3(forward.x, forward.y, forward.z);
            Math3D.vector3DMA(start, distance, bspforward, newEnd);

            BSPLib.Trace.Trace trace = world.getBulletTrace(start, mins, maxs, newEnd, 100663297, clipMoveEntityList);
            return trace;
        }
    }
}
