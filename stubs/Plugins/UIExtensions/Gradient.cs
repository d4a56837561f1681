// Stand-in for the Gradient text effect of the UnityEngine.UI.Extensions plug-in: blends two colours
// (vertex1 at the top, vertex2 at the bottom) over the graphic's vertices. Only the members the game
// sets (gradientMode, vertex1, vertex2).
using System.Collections.Generic;

namespace UnityEngine.UI.Extensions
{
    public enum GradientMode
    {
        Global,
        Local
    }

    public class Gradient : BaseMeshEffect
    {
        public GradientMode gradientMode = GradientMode.Global;
        public Color vertex1 = Color.white;
        public Color vertex2 = Color.black;

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;
            List<UIVertex> verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            if (verts.Count == 0)
                return;
            float bottom = verts[0].position.y, top = bottom;
            foreach (UIVertex v in verts)
            {
                if (v.position.y > top) top = v.position.y;
                if (v.position.y < bottom) bottom = v.position.y;
            }
            float height = top - bottom;
            for (int i = 0; i < verts.Count; i++)
            {
                UIVertex v = verts[i];
                float t = height > 0 ? (v.position.y - bottom) / height : 1f;
                v.color = Color.Lerp(vertex2, vertex1, t);
                verts[i] = v;
            }
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }
}
