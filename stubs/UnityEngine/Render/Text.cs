// Stand-in for the Unity engine's text measuring and 3D text: TextGenerator, TextGenerationSettings, TextMesh; no glyphs are measured, every string fits on one line.
using System;

namespace UnityEngine
{
    public partial struct TextGenerationSettings
    {
        public Font font;
        public int fontSize;
        public float scaleFactor;
    }

    public partial class TextGenerator
    {
        int m_Count;
        public bool Populate(string str, TextGenerationSettings settings)
        {
            // One end-of-text character more than the visible ones, as in the engine when all of it fits.
            m_Count = (str ?? "").Length + 1;
            return true;
        }
        public int characterCount { get { return m_Count; } }
        public int characterCountVisible { get { return Math.Max(0, m_Count - 1); } }
        public float GetPreferredHeight(string str, TextGenerationSettings settings) { return settings.fontSize; }
    }

    public partial class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }
}

namespace UnityEngine.UI
{
    public partial class Text
    {
        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings { font = font, fontSize = fontSize, scaleFactor = 1f };
        }
    }
}
