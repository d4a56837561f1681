using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.UI
{
    /// <summary>
    /// Vertical colour gradient over a UI graphic (mostly text): the top vertices take topColor and
    /// the bottom ones bottomColor, blended by height, each multiplied with the vertex's own colour.
    /// </summary>
    public class Gradient : BaseMeshEffect
    {
        public Color topColor = Color.white;
        public Color bottomColor = Color.black;

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;
            List<UIVertex> verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            if (verts.Count == 0)
                return;

            float bottom = verts[0].position.y;
            float top = verts[0].position.y;
            for (int i = 1; i < verts.Count; i++)
            {
                float y = verts[i].position.y;
                if (y > top) top = y;
                if (y < bottom) bottom = y;
            }
            float height = top - bottom;
            for (int i = 0; i < verts.Count; i++)
            {
                UIVertex v = verts[i];
                float t = height > 0 ? (v.position.y - bottom) / height : 1f;
                Color c = Color.Lerp(bottomColor, topColor, t);
                Color own = v.color;
                v.color = new Color(c.r * own.r, c.g * own.g, c.b * own.b, c.a * own.a);
                verts[i] = v;
            }
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }
}
