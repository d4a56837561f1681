/*
 * Brush record linking a brush to its sides and texture, with two corner vectors in bounds that
 * updateBrushSide offsets by an origin to recompute the distances of the side planes. The
 * constructor fills bounds with two zero vectors. contents comes from the texture and is 0 when no
 * texture is assigned.
 */
using System;
using System.Collections.Generic;
using BSPLib.Math;

namespace BSPLib.Model
{
    public class BSPBrush
    {
        public const int DataSize = 12;
        public int BrushSide;
        public int NumBrushSide;
        public int TextureIndex;
        public int checkcount;
        public IList<BSPBrushSide> BrushSides = new List<BSPBrushSide>();
        public BSPTexture Texture = null;

        public IList<Vector3> bounds = new List<Vector3>();
        public BSPLib.Math.Vector3 bound = new BSPLib.Math.Vector3();
        public Vector3 position = new Vector3();
        public UnityEngine.Matrix4x4 rotation = UnityEngine.Matrix4x4.identity;
        public BSPLib.Math.Vector3 mins = new BSPLib.Math.Vector3();
        public BSPLib.Math.Vector3 maxs = new BSPLib.Math.Vector3();



        public int contents
        {
            get
            {
                return Texture != null ? Texture.Contents : 0;
            }
        }

        public BSPBrush()
        {
            for (var i = 0; i < 2; i++) bounds.Add(new Vector3());
        }

        /// <summary>
        /// Needs at least six entries in BrushSides, each with a Plane. Sides 0 to 2 take their
        /// distance from bounds[0] + org, and sides 3 to 5 from bounds[1] + org; only Dist changes
        /// and the normals stay as they are. For example, bounds[0] = (-16,-16,0), org = (100,0,0)
        /// and a side 0 normal of (-1,0,0) give Dist = -84.
        /// </summary>
        public void updateBrushSide(Vector3 org)
        {
            int i = 0;
            // Working on shifted copies leaves bounds itself unchanged, so repeated calls with
            // different origins do not add up.
            IList<Vector3> copyBounds = new List<Vector3>();
            for (i = 0; i < 2; i++)
            {
                copyBounds.Add(new Vector3());
            }
            for (i = 0; i < 2; i++)
            {
                copyBounds[i].x = (bounds[i].x + org.x);
                copyBounds[i].y = (bounds[i].y + org.y);
                copyBounds[i].z = (bounds[i].z + org.z);
            }

            for (i = 0; i < 3; i++)
            {
                BrushSides[i].Plane.Dist = copyBounds[0].DotProduct(BrushSides[i].Plane.Normal);
            }
            for (i = 3; i < 6; i++)
            {
                BrushSides[i].Plane.Dist = copyBounds[1].DotProduct(BrushSides[i].Plane.Normal);
            }
        }
    }
}
