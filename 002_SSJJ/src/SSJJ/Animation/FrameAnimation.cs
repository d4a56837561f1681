/*
 * Animates a sprite-sheet texture on this object's renderer by stepping the main texture offset
 * through a grid of cells read from the material's _Cloumn, _Row and _Speed values. OnEnable
 * starts the UpdateOffset coroutine, which builds the cell list once and then cycles through it
 * while play is true; OnDisable stops it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SSJJ.Animation
{
    public class FrameAnimation : MonoBehaviour
    {
        public bool play = true;                            //是否播放

        private Material material;                          //材质
        private int Cloumn;                                 //列数
        private int Row;                                    //行数
        private int Speed;                                  //速度
        private List<Vector2> UVPositionList;               //偏移列表
        private Coroutine updateRoutine;                    //偏移协程

        void Start()
        {
        }

        void OnDisable()
        {
            // StopCoroutine is handed the routine that was started in OnEnable.
            if (updateRoutine != null)
                StopCoroutine(updateRoutine);
        }

        void OnEnable()
        {
            updateRoutine = StartCoroutine(UpdateOffset());
        }
        IEnumerator UpdateOffset()
        {
            // play is read only when the coroutine starts and between full cycles; if it is false
            // at enable time, nothing runs until the component is enabled again.
            if (!play)
                yield break;
            // The grid is built only on the first run; later enables reuse the cached material and
            // offsets.
            if (UVPositionList == null)
            {
                UVPositionList = new List<Vector2>();
                material = GetComponent<Renderer>().material;
                Cloumn = material.GetInt("_Cloumn");
                Row = material.GetInt("_Row");
                Speed = material.GetInt("_Speed");
                material.SetTextureScale("_MainTex", new Vector2(1f / Cloumn, 1f / Row));//修改纹理缩放,从一个纹理变成Cloumn * Row纹理
                // Cells are listed column by column with rows inner; for example, 2 columns and 2
                // rows give offsets (0,0), (0,0.5), (0.5,0), (0.5,0.5).
                for (int cloumn = 0; cloumn < Cloumn; cloumn++)
                    for (int row = 0; row < Row; row++)
                    {
                        UVPositionList.Add(new Vector2(cloumn * 1.0f / Cloumn, row * 1.0f / Row));//将偏移存储在List中
                    }
            }
			while(play)
			{
				foreach (Vector2 uvOffset in UVPositionList)
				{
					material.SetTextureOffset("_MainTex", uvOffset);//计算纹理偏移
					// Each cell stays for 10 / Speed seconds, so a Speed of 20 shows a new cell
					// every 0.5 s.
					yield return new WaitForSeconds(10.0f / Speed);
				}
			}
        }

        void Update()
        {
        }
    }
}
