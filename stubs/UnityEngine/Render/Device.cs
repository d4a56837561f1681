// Stand-in for the Unity engine's device services: cursor, colour parsing, web cameras, the social platform; the machine has no camera and no signed-in player.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static partial class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static partial class ColorUtility
    {
        // Parses #RGB, #RRGGBB, #RGBA and #RRGGBBAA.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0f, 0f, 0f, 1f);
            if (string.IsNullOrEmpty(htmlString)) return false;
            string s = htmlString.Trim();
            // Only '#' forms are read here, so a colour name such as "red", which Unity accepts,
            // gives false and leaves color opaque black.
            if (s[0] != '#') return false;
            string hex = s.Substring(1);
            uint v;
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return false;
            float r, g, b, a = 1f;
            switch (hex.Length)
            {
                case 3: r = ((v >> 8) & 0xF) * 17; g = ((v >> 4) & 0xF) * 17; b = (v & 0xF) * 17; break;
                case 4: r = ((v >> 12) & 0xF) * 17; g = ((v >> 8) & 0xF) * 17; b = ((v >> 4) & 0xF) * 17; a = (v & 0xF) * 17 / 255f; break;
                case 6: r = (v >> 16) & 0xFF; g = (v >> 8) & 0xFF; b = v & 0xFF; break;
                case 8: r = (v >> 24) & 0xFF; g = (v >> 16) & 0xFF; b = (v >> 8) & 0xFF; a = (v & 0xFF) / 255f; break;
                default: return false;
            }
            color = new Color(r / 255f, g / 255f, b / 255f, a);
            return true;
        }
    }

    public partial struct WebCamDevice
    {
        public string name { get; set; }
        public bool isFrontFacing { get; set; }
    }

    public partial class WebCamTexture : Texture
    {
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS) { width = requestedWidth; height = requestedHeight; }
        public static WebCamDevice[] devices { get { return new WebCamDevice[0]; } }
        public void Play() { }
        public void Stop() { }
    }

    public static partial class Social
    {
        static readonly SocialPlatforms.LocalUser s_User = new SocialPlatforms.LocalUser();
        public static SocialPlatforms.ILocalUser localUser { get { return s_User; } }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public partial interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        string userName { get; }
        string id { get; }
    }

    // No platform to sign in to: authentication always fails.
    public partial class LocalUser : ILocalUser
    {
        public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
        public string userName { get { return ""; } }
        public string id { get { return ""; } }
    }
}

namespace UnityEngine.Sprites
{
    public static partial class DataUtility
    {
        // Blank sprites have no border padding.
        public static Vector4 GetPadding(Sprite sprite) { return Vector4.zero; }
    }
}
