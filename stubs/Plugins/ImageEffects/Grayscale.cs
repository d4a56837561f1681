// Stand-in for the grayscale camera effect of the Unity standard assets (not served by any package
// registry). PVEUI finds it by its full name UnitySampleAssets.ImageEffects.Grayscale on the UI
// camera and switches it on while the player is dead; the stand-in is a component that only keeps
// its enabled flag, it draws nothing.
using UnityEngine;

namespace UnitySampleAssets.ImageEffects
{
    public class Grayscale : MonoBehaviour
    {
    }
}
