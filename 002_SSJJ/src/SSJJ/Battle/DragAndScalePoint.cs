/*
 * Per-pointer record of the press position, the latest position and the UI object hit at the
 * press.
 */
using UnityEngine;

namespace SSJJ.Battle
{
    //拖拽和缩放点存储类型
    public class DragAndScalePoint
    {
        public int PointID;
        public Vector2 BeginPosition;
        public Vector2 LastPosition;
        public bool TouchUI;      //是否触摸UI
        public GameObject TouchObj;  //触摸的物体
    }
}
