/*
 * Camera post effect that passes each rendered frame through a material made from the
 * Hidden/Mirror shader. CheckResources looks up the shader once and has the base class turn it
 * into that material.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace SSJJ.AR
{
    [ExecuteInEditMode]
    public class Mirrot : PostEffectsBase
    {
        Shader mirrorShader;
        private  Material mirrorMat;

        public override bool CheckResources()
        {
            if (mirrorShader==null) mirrorShader = Shader.Find("Hidden/Mirror");
            if (mirrorShader==null) Debug.LogError("未找到Shader");
            mirrorMat = CheckShaderAndCreateMaterial(mirrorShader, mirrorMat);
            return true;
        }

        public void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
           Graphics.Blit(source, destination, mirrorMat);
        }
    }
}
