/*
 * One side of a brush: a plane plus a texture whose Flags become SurfaceFlags, or 0 when no
 * texture is assigned. ToString needs Plane to be set.
 */
using System;

namespace BSPLib.Model
{
    public class BSPBrushSide
    {
        public const int DataSize = 8;
        public int PlaneIndex;
        public int TextureIndex;
        public BSPPlane Plane;
        public BSPTexture Texture = null;

        public int SurfaceFlags
        {
            get
            {
                return Texture != null ? Texture.Flags : 0;
            }
        }

        public int surfaceFlags
        {
            get { return SurfaceFlags; }
        }

        public override string ToString()
        {
            return Plane.ToString();
        }
    }
}
