/*
 * Static helpers for the PVE code, with no shared state. SetLayer pushes a Unity layer down a
 * whole object tree. createBrushInternal builds an axis-aligned box brush for the BSP library from
 * two corner points. vectorToAngles turns a direction vector into two angles in degrees.
 */
using SSJJ.Model;
using SSJJ.Model.Constants;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Render;
using System;
using BSPLib.Model;
using BSPLib.Math;
using UnityEngine;

namespace SSJJ.Pve
{
    public class PveUtility
    {
        /// <summary>
        /// Degrees-to-radians factor (pi/180); dividing an Atan2 result in radians by it gives
        /// degrees, e.g. Atan2(1, 1) = 0.7854 rad, and 0.7854 / 0.017453 = 45.
        /// </summary>
        public const float RAD = 0.017453292f;

        /// <summary>
        /// body and its descendants are written only when body's own layer differs, so when body
        /// already has the layer its children are left as they are.
        /// </summary>
        public static void SetLayer(GameObject body, int layer)
        {
            if (body.layer != layer)
            {
                body.layer = layer;
                UpdateChildLayer(body.transform, layer);
            }
        }

        /// <summary>
        /// Depth-first walk: each child is written, then its own subtree, so every descendant at
        /// any depth gets the layer. The root itself is set by SetLayer before this is called.
        /// </summary>
        private static void UpdateChildLayer(Transform root, int layer)
        {
            for (int i = 0; i < root.childCount; i++)
            {
                Transform trans = root.GetChild(i);
                trans.gameObject.layer = layer;
                UpdateChildLayer(trans, layer);
            }
        }

        /// <summary>
        /// Copies min into bounds[0] and max into bounds[1], then adds six axis-aligned sides in
        /// the order -X, -Y, -Z, +X, +Y, +Z. For each plane, only the normal, type and near bits
        /// are set here.
        /// </summary>
        public static BSPBrush createBrushInternal(BSPLib.Math.Vector3 min, BSPLib.Math.Vector3 max)
        {
            BSPBrush brush = null;

            brush = new BSPBrush();

            brush.bounds[0].x = min.x;
            brush.bounds[0].y = min.y;
            brush.bounds[0].z = min.z;

            brush.bounds[1].x = max.x;
            brush.bounds[1].y = max.y;
            brush.bounds[1].z = max.z;

            // Must match the six sides added below; change it if a side is added or removed.
            brush.NumBrushSide = 6;

            BSPBrushSide brushSide = null;

            brushSide = new BSPBrushSide();
            brushSide.Plane = new BSPPlane();
            brushSide.Plane.Normal.x = -1;
            brushSide.Plane.Normal.y = 0;
            brushSide.Plane.Normal.z = 0;
            // type and nearBits are derived from Normal, so they must be computed after all three
            // normal components are assigned.
            brushSide.Plane.type = brushSide.Plane.planeTypeForNormal();
            brushSide.Plane.nearBits = brushSide.Plane.planeNearbitsForNormal();
            brush.BrushSides.Add(brushSide);

            brushSide = new BSPBrushSide();
            brushSide.Plane = new BSPPlane();
            brushSide.Plane.Normal.x = 0;
            brushSide.Plane.Normal.y = -1;
            brushSide.Plane.Normal.z = 0;
            brushSide.Plane.type = brushSide.Plane.planeTypeForNormal();
            brushSide.Plane.nearBits = brushSide.Plane.planeNearbitsForNormal();
            brush.BrushSides.Add(brushSide);

            brushSide = new BSPBrushSide();
            brushSide.Plane = new BSPPlane();
            brushSide.Plane.Normal.x = 0;
            brushSide.Plane.Normal.y = 0;
            brushSide.Plane.Normal.z = -1;
            brushSide.Plane.type = brushSide.Plane.planeTypeForNormal();
            brushSide.Plane.nearBits = brushSide.Plane.planeNearbitsForNormal();
            brush.BrushSides.Add(brushSide);

            // The last three sides mirror the first three with positive normals.
            brushSide = new BSPBrushSide();
            brushSide.Plane = new BSPPlane();
            brushSide.Plane.Normal.x = 1;
            brushSide.Plane.Normal.y = 0;
            brushSide.Plane.Normal.z = 0;
            brushSide.Plane.type = brushSide.Plane.planeTypeForNormal();
            brushSide.Plane.nearBits = brushSide.Plane.planeNearbitsForNormal();
            brush.BrushSides.Add(brushSide);

            brushSide = new BSPBrushSide();
            brushSide.Plane = new BSPPlane();
            brushSide.Plane.Normal.x = 0;
            brushSide.Plane.Normal.y = 1;
            brushSide.Plane.Normal.z = 0;
            brushSide.Plane.type = brushSide.Plane.planeTypeForNormal();
            brushSide.Plane.nearBits = brushSide.Plane.planeNearbitsForNormal();
            brush.BrushSides.Add(brushSide);

            brushSide = new BSPBrushSide();
            brushSide.Plane = new BSPPlane();
            brushSide.Plane.Normal.x = 0;
            brushSide.Plane.Normal.y = 0;
            brushSide.Plane.Normal.z = 1;
            brushSide.Plane.type = brushSide.Plane.planeTypeForNormal();
            brushSide.Plane.nearBits = brushSide.Plane.planeNearbitsForNormal();
            brush.BrushSides.Add(brushSide);

            return brush;
        }

        /// <summary>
        /// Writes into angles instead of returning a value: x is yaw from Atan2(y, x), y is pitch
        /// above the horizontal plane, and the third component is 0. Example: v = (1, 1, 0) gives x
        /// = 45 and forward = 1.414, so y = Atan2(0, 1.414) = 0.
        /// </summary>
        public static void vectorToAngles( Vector3D v, Vector3D angles )
		{
            float x= 0f;
            float y = 0f;
            // Straight up or down has no defined yaw, so yaw is 0 and pitch is ±90; e.g. (0, 0,
            // -5) gives (0, -90, 0). A zero vector gives (0, 0, 0).
            if (v.x == 0 && v.y == 0)
            {
                x = 0f;
                if (v.z > 0)
                    y = 90f;
                else if (v.z < 0)
                    y = -90f;
            }
            else
            {
                if (v.x != 0)
                    x = (float)Math.Atan2(v.y, v.x) / RAD;
                else
                {
                    if (v.y > 0)
                        x = 90f;
                    else
                        x = -90f;
                }
                // Horizontal length; pitch is the angle of z against it, e.g. (3, 4, 5) gives
                // forward 5 and pitch 45.
                float forward = (float)(Math.Sqrt((double)(v.x * v.x + v.y * v.y)));
                y = (float)Math.Atan2((double)v.z, forward) / RAD;
            }
            angles.setTo( x, y, 0);
		}
    }
}
