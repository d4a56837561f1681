/*
 * Shared integer constants for plane types, surface types and lightmaps, plus two tests on surface
 * flags. Both tests exclude any flags that Decals.isDecals reports as a decal.
 */
using BSPLib.Trace;

namespace BSPLib.Model
{
    public class BSPConstant
    {
        public const int MAX_QPATH = 64;

        public const int BOX_BRUSHES = 1;

        public const int PLANE_X = 0;
        public const int PLANE_Y = 1;
        public const int PLANE_Z = 2;
        public const int PLANE_NON_AXIAL = 3;

        public const int MST_PLANAR = 1;
        public const int MST_PATCH = 2;
        public const int MST_TRIANGLE_SOUP = 3;
        public const int MST_FLARE = 4;

        public const int SMP_FRAMES = 2;

        public const int VERTEXCOLOR = 4;

        public const int VERTEXSIZE = 7;

        public const int LIGHTMAP_BY_VERTEX = -3;

        public const int CONTENTS_NODE = -1;

        public const int LIGHTMAP_SIZE = 128;

        public const int SURF_NOIMPACT = 0x10;  // don't make missile explosions

        /// <summary>
        /// 是碰撞材质
        /// </summary>
        /// <param name="surfaceFlags">材质的flags</param>
        /// <returns></returns>
        public static bool isQuake3Sharder(int surfaceFlags)
        {
            // Only a positive flags value can pass, so 0 and negative values always return false.
            if (surfaceFlags > 0 && !Decals.isDecals(surfaceFlags)) return true;
            return false;
        }

        public static bool noImpact(int surfaceFlags)
        {
            // True only when the 0x10 bit is set, for example with flags 0x11, and the flags are
            // not a decal.
            if ((surfaceFlags & SURF_NOIMPACT) != 0 && !Decals.isDecals(surfaceFlags)) return true;
            return false;
        }
    }
}
