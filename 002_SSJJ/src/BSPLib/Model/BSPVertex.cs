/*
 * Vertex with a position, a normal, texture coordinates and lightmap coordinates. The coordinates
 * can be remapped into a 1024-square atlas, either as 128-pixel lightmap tiles or as 512-pixel
 * texture quadrants.
 */
using BSPLib.Math;
using Vector2 = UnityEngine.Vector2;

namespace BSPLib.Model
{
    public class BSPVertex
    {
        public const int DataSize = 44;
        public Vector3 Position;
        public Vector3 Normal;
        public Vector2 TexCoord;
        public Vector2 LightMapCoord;

        /// <summary>
        /// A negative lightmapIndex gives (0,0), and a negative coordinate c becomes 1 - c. For
        /// index 10 and coordinate (0.5,0.25), X = (256 + 64) / 1024 = 0.3125 and Y = (128 + 32) /
        /// 1024 = 0.15625.
        /// </summary>
        public Vector2 GetAllInOneLightMapCoord(int lightmapIndex,int totalLightmaps)
        {
            if (lightmapIndex < 0) return new Vector2(0, 0);
            float LocalX = LightMapCoord.x < 0 ? 1 - LightMapCoord.x : LightMapCoord.x;
            float LocalY = LightMapCoord.y < 0 ? 1 - LightMapCoord.y : LightMapCoord.y;
            float X = (lightmapIndex % 8 * 128 + LocalX * 128) / 1024;
            float Y = (lightmapIndex / 8 * 128 + LocalY * 128) / 1024;
            return new Vector2(X, Y);
        }

        /// <summary>
        /// Wraps the coordinates into 0 to 1 by whole steps, then places them in a quadrant. Odd
        /// positions go right, and positions 0 and 1 are shifted by 512 vertically. Heights 128 and
        /// 256 add 384 or 256 more. For example, position 2, width 256, height 128 and coordinate
        /// (0.5,0.5) give (0.125, 0.4375).
        /// </summary>
        public Vector2 GetMergedTexCoord(int width, int height,bool merged,int position)
        {
            if (!merged) return TexCoord;

            float LocalX = TexCoord.x;
            float LocalY = TexCoord.y;

            while (LocalX < 0) LocalX++;
            while (LocalY < 0) LocalY++;
            while (LocalX > 1) LocalX--;
            while (LocalY > 1) LocalY--;

            int Ypos = position < 2 ? 0 : 1;
            int Xpos = position % 2 == 0 ? 0 : 1;
            float X = (Xpos * 512 + LocalX * width) / 1024;
            float Y;
            if (height == 128)
                Y = (LocalY * height + 128 + 256 + (Ypos + 1) % 2 * 512) / (1024.0f);
            else if (height == 256)
                Y = (LocalY * height + 256 + (Ypos + 1) % 2 * 512) / (1024.0f);
            else
                Y = (LocalY * height + (Ypos + 1) % 2 * 512) / (1024.0f);
            return new Vector2(X, Y);
        }
    }
}
