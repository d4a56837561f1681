/*
 * Scales sizes from a 960x640 reference to the current screen; x and y are fractions of the screen
 * size.
 */
using UnityEngine;

namespace SSJJ.Utility
{
    public partial class UIUtility
    {
        public static Rect GetRect(int width, int height, float x, float y)
        {
			int baseWidth = 960;
			int baseHeight= 640;
			// Integer division truncates before the float conversion: width 100 on a 1366-wide
			// screen gives 136600/960 = 142, not 142.29.
			float w = width * Screen.width / baseWidth;
			float h = height * Screen.height / baseHeight;
			float _x = x * Screen.width;
			float _y = y * Screen.height;

            return new Rect(_x, _y, w, h);
        }
        public static int GetFontSize(int size)
        {
            int baseWidth = 960;

            int  s = size * Screen.width / baseWidth;

            return s;
        }
    }
}
