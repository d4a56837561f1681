// Stand-in for PostEffectsBase, the base class of the Unity standard-assets image effects (not
// served by any package registry). Written from its one user, SSJJ.AR.Mirrot: on Start the effect
// checks its resources, and CheckShaderAndCreateMaterial gives a material for a shader, reusing the
// one passed in when it already uses that shader. The stand-in renders nothing itself.
using UnityEngine;

public class PostEffectsBase : MonoBehaviour
{
    public virtual bool CheckResources()
    {
        return true;
    }

    protected Material CheckShaderAndCreateMaterial(Shader s, Material m2Create)
    {
        if (s == null)
            return null;
        if (m2Create != null && m2Create.shader == s)
            return m2Create;
        return new Material(s);
    }

    protected void Start()
    {
        if (!CheckResources())
            enabled = false;
    }
}
