/*
 * Slants each glyph of a UI graphic by shearing its mesh. ModifyMesh reads the triangle vertex
 * stream, moves vertices 0, 1 and 5 of every six-vertex quad sideways one way and 2, 3 and 4 the
 * other, then writes the stream back.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace SSJJ.UI {
    [AddComponentMenu("UI/Effects/TextItalic")]
    public class TextItalic : BaseMeshEffect
    {

        /// <summary>
        /// At 90, each vertex moves by the full measured height; negative values slant the other
        /// way.
        /// </summary>
        [Range(-90, 90)]
        public float Slope = 10;

        private Vector2 xy;




        /// <summary>
        /// Marking vertices dirty makes the graphic rebuild and call ModifyMesh with the current
        /// Slope.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            if (graphic != null)
                graphic.SetVerticesDirty();
            xy = GetComponent<RectTransform>().sizeDelta;
        }

        protected void ApplyGhostDouble(List<UIVertex> verts, int start, int end, float x1)
        {
            UIVertex vt;
            var count = verts.Count * 2;
            if (verts.Capacity < count)
                verts.Capacity = count;

            // Empty text has no vertices, and verts[0] below would fail, so the mesh is left as it
            // is.
            if (end <= 0)
            {
                return;
            }

            // One shift is used for all quads, taken from the first quad's vertex 0 minus vertex 4
            // y: Slope 10 with a height of 36 gives 10 / 90 * 36 = 4 units.
            float skewAmount = x1 / 90 * (verts[0].position.y - verts[4].position.y);
            for (int i = start; i < end; ++i)
            {
                vt = verts[i];

                Vector3 v = vt.position;
                switch (i % 6)
                {
                    case 0:
                    case 1:
                    case 5:
                        v.x += skewAmount;
                        break;
                    case 2:
                    case 3:
                    case 4:
                        v.x -= skewAmount;
                        break;
                }
                vt.position = v;
                verts[i] = vt;
            }
        }

        protected void ApplyGhost(List<UIVertex> verts, int start, int end)
        {
            ApplyGhostDouble(verts, start, end, Slope);
        }
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;
            xy = GetComponent<RectTransform>().sizeDelta;
            List<UIVertex> verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);

            ApplyGhost(verts, 0, verts.Count);


            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }
}
