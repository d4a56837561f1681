/*
 * Swaps a renderer's main texture through a list of textures taken from an SSJJParams component's
 * TextAnimationObject, at that object's speed, either endlessly or once. OnEnable resolves the
 * object and the renderer material the first time and starts Play. OnDisable stops Play, and the
 * next enable starts again from the first texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Loader;

namespace SSJJ.Animation
{
    public class TextureAnimation : MonoBehaviour
    {
        private TextAnimationObject animationObject;
        private Material mat;

        private IEnumerator Play()
        {
            if (animationObject == null || mat == null)
                yield break;

            int index = 0;
            
            // Each step waits 1 / speed seconds before swapping (a speed of 4 gives 0.25 s), so
            // the current texture stays until the first wait ends; taking index modulo Count wraps
            // the list.
            while (animationObject.isLoop)
            {
                yield return new WaitForSeconds(1f / animationObject.speed);
                mat.mainTexture = animationObject.texturs[index % (animationObject.texturs.Count)];
                index++;
            }

            // For a non-looping object, each texture is set once and the last one stays. If isLoop
            // turns false during the loop above, this loop continues only while index is still
            // below Count.
            while (!animationObject.isLoop && index < animationObject.texturs.Count)
            {
                yield return new WaitForSeconds(1f / animationObject.speed);
                mat.mainTexture = animationObject.texturs[index % (animationObject.texturs.Count)];
                index++;
            }
       }

        void OnEnable()
        {
            // The lookup runs only while mat is null, so if any step fails it is retried on the
            // next enable; once found, the values are reused.
            if (mat == null)
            {
                SSJJParams ssjjParams = GetComponent<SSJJParams>();

                if (ssjjParams != null)
                {
                    if (ssjjParams.ssjjParams != null)
                    {
                        animationObject = ssjjParams.ssjjParams as TextAnimationObject;
                        if (animationObject != null)
                        {
                            Renderer render = GetComponent<Renderer>();
                            if (render != null)
                            {
                                mat = render.material;
                            }
                        }
                    }
                }
            }
            
            if (mat != null)
                StartCoroutine(Play());
        }

        void OnDisable()
        {
            // Stops the running Play enumerator; OnEnable starts a new one.
            StopAllCoroutines();
        }
    }
}
