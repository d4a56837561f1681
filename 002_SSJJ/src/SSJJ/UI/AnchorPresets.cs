/*
 * Pins a RectTransform to one of nine anchor points of its parent. Both anchor corners are set to
 * that same point, so the rect keeps its own size rather than stretching with the parent, and the
 * offsets become its position measured from that point.
 */
using UnityEngine;

namespace SSJJ.UI
{
    /// <summary>Where a RectTransform is anchored in its parent.</summary>
    public enum AnchorPresets
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottonCenter,
        BottomRight,
    }

    public static class RectTransformAnchorExtensions
    {
        /// <summary>Anchors the rect at the preset point of its parent and places it at (offsetX, offsetY) from there.</summary>
        public static void SetAnchor(this RectTransform source, AnchorPresets align, int offsetX = 0, int offsetY = 0)
        {
            // The offset is relative to the anchor point. For example, TopRight with (-10, -20)
            // puts the pivot 10 units left of and 20 units below the parent's top-right corner.
            source.anchoredPosition = new Vector3(offsetX, offsetY, 0);
            // Any value outside the nine presets keeps this centre point.
            float x = 0.5f, y = 0.5f;
            switch (align)
            {
                case AnchorPresets.TopLeft: x = 0; y = 1; break;
                case AnchorPresets.TopCenter: x = 0.5f; y = 1; break;
                case AnchorPresets.TopRight: x = 1; y = 1; break;
                case AnchorPresets.MiddleLeft: x = 0; y = 0.5f; break;
                case AnchorPresets.MiddleCenter: x = 0.5f; y = 0.5f; break;
                case AnchorPresets.MiddleRight: x = 1; y = 0.5f; break;
                case AnchorPresets.BottomLeft: x = 0; y = 0; break;
                case AnchorPresets.BottonCenter: x = 0.5f; y = 0; break;
                case AnchorPresets.BottomRight: x = 1; y = 0; break;
            }
            // With min and max equal, sizeDelta is the rect's actual width and height.
            source.anchorMin = new Vector2(x, y);
            source.anchorMax = new Vector2(x, y);
        }
    }
}
