/*
 * Steps a sprite-sheet texture offset through a grid of cells, like the other frame animators, but
 * on the renderer's second material slot, so the renderer needs at least two materials. The
 * coroutine started in OnEnable loops with no flag to end it and runs until OnDisable stops it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SSJJ.Animation
{
    public class FrameAnimationLobby : MonoBehaviour
    {
        private Material material;                          //材质
        private int Cloumn;                                 //列数
        private int Row;                                    //行数
        private int Speed;                                  //速度
        private List<Vector2> UVPositionList;               //偏移列表
        private Coroutine offsetRoutine;

        void Start()
        {
        }

        void OnDisable()
        {
            // Stops the coroutine started in OnEnable.
            if (offsetRoutine != null)
            {
                StopCoroutine(offsetRoutine);
                // Clearing the handle means a second OnDisable without an OnEnable in between does
                // not try to stop the already stopped routine.
                offsetRoutine = null;
            }
        }

        void OnEnable()
        {
            offsetRoutine = StartCoroutine(UpdateOffset());
        }
        IEnumerator UpdateOffset()
        {
            // The cell list and material are set up on the first enable only and kept for later
            // ones.
            if (UVPositionList == null)
            {
                UVPositionList = new List<Vector2>();
                // In Unity, Renderer.materials hands back per-renderer material instances, so the
                // offsets set here affect only this renderer.
                material = GetComponent<Renderer>().materials[1];
                Cloumn = material.GetInt("_Cloumn");
                Row = material.GetInt("_Row");
                Speed = material.GetInt("_Speed");
                material.SetTextureScale("_MainTex", new Vector2(1f / Cloumn, 1f / Row));//修改纹理缩放,从一个纹理变成Cloumn * Row纹理
                // Columns are the outer loop and rows the inner one; for example, 3 columns and 1
                // row give offsets (0,0), (0.333,0), (0.667,0).
                for (int cloumn = 0; cloumn < Cloumn; cloumn++)
                    for (int row = 0; row < Row; row++)
                    {
                        UVPositionList.Add(new Vector2(cloumn * 1.0f / Cloumn, row * 1.0f / Row));//将偏移存储在List中
                    }
            }
            while (true)
            {
                foreach (Vector2 uvOffset in UVPositionList)
                {
                    material.SetTextureOffset("_MainTex", uvOffset);//计算纹理偏移
                    // Each cell lasts 10 / Speed seconds, so a Speed of 10 gives one cell per
                    // second.
                    yield return new WaitForSeconds(10.0f / Speed);
                }
            }
        }

        void Update()
        {
        }
    }
}
