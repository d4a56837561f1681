// Stand-in for UnityEngine.Screen and Resolution: a 1280x720 window (the size can be changed by SetResolution).
namespace UnityEngine
{
    public partial struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }

    public sealed partial class Screen
    {
        static int w = 1280, h = 720;
        public static int width { get { return w; } }
        public static int height { get { return h; } }
        /// <summary>
        /// The refresh rate is fixed at 60 Hz and the size is the window's, while Unity reports the
        /// display's actual mode.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = w, height = h, refreshRate = 60 }; } }
        public static bool fullScreen { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen, 0); }
        /// <summary>
        /// The preferred refresh rate is ignored here.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            if (width > 0 && height > 0) { w = width; h = height; }
            fullScreen = fullscreen;
        }
    }

}
