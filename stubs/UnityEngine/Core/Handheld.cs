// Stand-in for UnityEngine.Handheld: the device's full-screen movie player (no movie: it ends at once) and vibration.
namespace UnityEngine
{
    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
    public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }

    public sealed partial class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("Handheld.PlayFullScreenMovie " + path + " (no movie player: ends at once)");
            return true;
        }
    }
}
