// Stand-in for the camera blur image effect (a Unity standard-assets script, not present here).
// The stand-in draws nothing: it is a component with the shader the callers set and the enabled flag they toggle.
using UnityEngine;

namespace SSJJ.ImageEffects
{
    public class Blur : MonoBehaviour
    {
        public Shader blurShader;
    }
}
