/*
 * update stores the brush and appends the normals of its sides whose texture Flags equal 27824.
 * The normal list is never cleared, so repeated calls add duplicates.
 */
using System.Collections.Generic;
using BSPLib.Math;

namespace BSPLib.Model
{
    public class BSPLadders
    {
        public BSPBrush brush;
        public void update(BSPBrush bru)
        {
            brush = bru;
            for (int i = 0; i < brush.NumBrushSide; i++)
            {
                var brushSide = brush.BrushSides[i];
                if (brushSide.Texture.Flags == 27824) this.normal.Add(brushSide.Plane.Normal);
            }
        }
        public IList<Vector3> normal = new List<Vector3>();
    }
}
