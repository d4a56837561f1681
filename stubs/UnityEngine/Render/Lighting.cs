// Stand-in for the Unity engine's lightmaps and immediate-mode GUI: LightmapData/LightmapSettings hold their textures; GUI draws nothing and no GUI button is ever pressed; GUIUtility's clipboard is held in memory.
namespace UnityEngine
{
    public partial class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
        public Texture2D lightmapNear { get; set; }
    }

    public static partial class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public partial class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static bool Button(Rect position, string text) { return false; }
        public static void Label(Rect position, string text) { }
    }

    // The system clipboard, held in memory.
    public partial class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
