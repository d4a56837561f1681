// Stand-in for the Unity engine's UnityEngine.UI graphics: Graphic, MaskableGraphic, Image, RawImage, Text and the mesh effects; they hold their values, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract partial class Graphic : UIBehaviour
    {
        Color m_Color = Color.white;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        Material m_Material;
        public virtual Material material { get { return m_Material ?? defaultMaterial; } set { m_Material = value; } }
        static Material s_DefaultUI;
        public virtual Material defaultMaterial { get { if (s_DefaultUI == null) s_DefaultUI = new Material(Shader.Find("UI/Default")); return s_DefaultUI; } }
        public virtual bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
        // Every graphic has a CanvasRenderer beside it, as the engine's RequireComponent gives it.
        public virtual Texture mainTexture { get { return null; } }
        public virtual void SetVerticesDirty() { }
        /// <summary>
        /// This does nothing for every graphic here, Image and RawImage included. In Unity those
        /// two resize their RectTransform to the sprite's or texture's own size.
        /// </summary>
        public virtual void SetNativeSize() { }
        /// <summary>
        /// This sets color at once and ignores the duration and time scale. Unity instead tweens
        /// the CanvasRenderer's colour over the duration and leaves color as it was.
        /// </summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { color = targetColor; }
    }

    public abstract partial class MaskableGraphic : Graphic { }

    public partial class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        // An image that no scene sets up shows a blank placeholder sprite (art is not shipped).
        public Sprite sprite { get; set; } = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        Sprite m_OverrideSprite;
        public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; } set { m_OverrideSprite = value; } }
        public bool preserveAspect { get; set; }
        float m_FillAmount = 1f;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        /// <summary>
        /// With no sprite this gives null, where Unity falls back to the material's texture or its
        /// white texture.
        /// </summary>
        public override Texture mainTexture { get { return overrideSprite != null ? overrideSprite.texture : null; } }
    }

    public partial class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public override Texture mainTexture { get { return texture; } }
    }

    public partial class Text : MaskableGraphic
    {
        string m_Text = string.Empty;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        public float lineSpacing { get; set; } = 1f;
        // No glyphs are measured: half a font size per character, one line high.
        public virtual float preferredWidth { get { return m_Text.Length * fontSize * 0.5f; } }
        public virtual float preferredHeight { get { return fontSize; } }
    }

    public abstract partial class BaseMeshEffect : UIBehaviour
    {
        Graphic m_Graphic;
        protected Graphic graphic { get { if (m_Graphic == null) m_Graphic = GetComponent<Graphic>(); return m_Graphic; } }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public partial class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
        /// <summary>
        /// This adds no shadow, so Outline adds none either. Unity's Shadow appends offset copies
        /// of the vertices in effectColor.
        /// </summary>
        public override void ModifyMesh(VertexHelper vh) { }
    }

    public partial class Outline : Shadow { }

    public partial class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
    }

    // Holds the vertices and triangle indices of a UI mesh.
    public partial class VertexHelper : IDisposable
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();
        public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in m_Indices) stream.Add(m_Verts[i]);
        }
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            int start = m_Verts.Count;
            m_Verts.AddRange(verts);
            for (int i = 0; i < verts.Count; i++) m_Indices.Add(start + i);
        }
        public void Dispose() { Clear(); }
    }
}

namespace UnityEngine
{
    public partial struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
}
