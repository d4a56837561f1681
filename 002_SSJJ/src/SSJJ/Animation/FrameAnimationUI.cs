/*
 * Plays a sprite sheet on a UI Image by giving the Image its own copy of its material and moving
 * the texture offset across the sheet's cells. Awake caches the Image, OnEnable starts a fresh
 * UpdateOffset coroutine, and OnDisable stops it. The coroutine shows every cell once, then either
 * holds on the last cell or, when OnlyOneTime is false, keeps looping. Update copies the Image
 * colour into the copied material each frame, and OnDestroy destroys that copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace SSJJ.Animation
{
    public class FrameAnimationUI : MonoBehaviour
    {
        public bool OnlyOneTime = true;                     //播放一次
        private Material material;                          //材质
        private int Cloumn;                                 //列数
        private int Row;                                    //行数
        private int Speed;                                  //速度
        private List<Vector2> UVPositionList;               //偏移列表
        private Image img;                                  //图片
        private IEnumerator cc;
        public bool mutex = false;                          //多个协程的互斥


        void Awake()
        {
            cc = UpdateOffset();
            img = gameObject.GetComponent<Image>();
        }

        void Start()
        {
        }

        void OnDisable()
        {
            mutex = false;
            StopCoroutine(cc);
        }

        void OnEnable()
        {
            // A new enumerator is made on every enable, so playback restarts from the first cell
            // rather than continuing an enumerator that was already used.
            cc = UpdateOffset();
            StartCoroutine(cc);
        }

        IEnumerator UpdateOffset()
        {
            // Setup runs once. Because StartCoroutine runs the routine up to its first yield
            // straight away, material is set before the first Update reads it.
            if (UVPositionList == null)
            {
                UVPositionList = new List<Vector2>();
                // A copy of the Image's material is edited, so its texture, colour and offset
                // follow this sheet.
                material = new Material(img.material);
                img.material = material;
                material.mainTexture = img.mainTexture;
                material.color = img.color;
                Cloumn = material.GetInt("_Cloumn");
                Row = material.GetInt("_Row");
                Speed = material.GetInt("_Speed");
                material.SetTextureScale("_MainTex", new Vector2(1f / Cloumn, 1f / Row));//修改纹理缩放,从一个纹理变成Cloumn * Row纹理
                // The loop variable Row shadows the field, hence this.Row for the divisor. Rows
                // run from the top down with columns inner; for example, 2 rows and 2 columns give
                // (0,0.5), (0.5,0.5), (0,0), (0.5,0).
                for (int Row = this.Row - 1; Row >= 0; Row--) //反着读取材质贴图
                    for (int cloumn = 0; cloumn < Cloumn; cloumn++)
                    {
                        UVPositionList.Add(new Vector2(cloumn * 1.0f / Cloumn, Row * 1.0f / this.Row));//将偏移存储在List中
                    }
            }
            foreach (Vector2 uvOffset in UVPositionList)
            {
                material.SetTextureOffset("_MainTex", uvOffset);//计算纹理偏移
                yield return new WaitForSeconds(10.0f / Speed);
            }

            while (true)
            {
                // With OnlyOneTime set, the routine idles one frame at a time, leaving the last
                // cell shown. Clearing OnlyOneTime later resumes full cycles from the first cell.
                if (OnlyOneTime)
                {
                    yield return null;
                    continue;
                }
                foreach (Vector2 uvOffset in UVPositionList)
                {
                    material.SetTextureOffset("_MainTex", uvOffset);//计算纹理偏移
                    yield return new WaitForSeconds(10.0f / Speed);
                }
            }
        }

        void Update()
        {
            material.color = img.color;
        }

        void OnDestroy()
        {
            // The material was created with new Material in UpdateOffset, so this component owns
            // it and frees it here.
            if (material != null)
                Destroy(material);
        }
    }
}
