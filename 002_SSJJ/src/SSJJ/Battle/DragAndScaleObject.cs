/*
 * Tracks pointers on an object by pointerId. One active pointer drags the object to the pointer's
 * screen position, and two pointers pinch-scale it between 0.3 and 3. GetPoint finds or creates
 * each pointer's record, OnPointerUp removes it, and beginLength carries the last finger gap from
 * one drag event to the next.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SSJJ.Battle
{
    public class DragAndScaleObject : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        // DragAndScalePoint 点的集合
        public IList<DragAndScalePoint> Points = new List<DragAndScalePoint>();
      
        // 拉伸的初始长度
        public float beginLength = 0.0f;

        // 根据点击事件的点获取该点的信息
        public DragAndScalePoint GetPoint(PointerEventData data)
        {
            foreach (var tp in Points)
            {
                if (tp.PointID == data.pointerId) return tp;
            }

            // An unknown pointer id creates and stores a new record, so any handler can add one,
            // including OnPointerUp just before it removes it.
            var nPoint = new DragAndScalePoint();
            nPoint.PointID = data.pointerId;
            nPoint.BeginPosition = data.position;
            nPoint.LastPosition = data.position;
            lock (Points)
            {
                Points.Add(nPoint);
            }

            return nPoint;
        }

        // 获取拉伸的长度
        public float ScaleLength
        {
            get
            {
                // Returns 0 unless exactly two pointers are tracked. For example, points at (0,0)
                // and (30,40) give 50.
                if (Points.Count != 2) return 0;
                var px = Points[0]; // 取出第一个 DragAndScalePoint
                var py = Points[1]; // 取出第二个 DragAndScalePoint
                var x = px.LastPosition.x - py.LastPosition.x;          // 取最后的点
                var y = px.LastPosition.y - py.LastPosition.y;
                return (float) Math.Sqrt(x * x + y * y);                // 返回两点间的距离
            }
        }

        // 移除点
        public void RemovePoint(DragAndScalePoint point)
        {
            lock (Points)
            {
                Points.Remove(point);
            }
        }

        // 是否为移动
        public bool IsMove
        {
            get
            {
                return Points.Count == 1;
            }
        }

        // 是否为缩放
        public bool IsScale
        {
            get
            {
                return Points.Count == 2;
            }
        }

        // 拖拽响应函数
        public void OnDrag(PointerEventData eventData)
        {
            var nPoint = GetPoint(eventData);
            // The pointer's position is recorded before the mode checks, so ScaleLength sees the
            // new gap.
            nPoint.LastPosition = eventData.position;
            if (IsMove)     // 如果是移动
            {
                // The world position is set straight to the pointer's screen coordinates, with z
                // set to 0.
                transform.position = new Vector3(eventData.position.x, eventData.position.y, 0);
            }
            else
            if (IsScale)    // 如果是缩放
            {
                // The stretch since the last drag event scales the current size by the ratio of
                // the new finger gap to the previous one, so scale tracks the pinch. Example: begin
                // 100, now 150, scale 1 gives 1.5. A zero beginLength divides by zero.
                var dis = ScaleLength - beginLength;
                var scale = transform.localScale.x * (1.0f + dis / beginLength);
                // The baseline moves to the current gap, so the next event scales only by the
                // change since this one.
                beginLength = ScaleLength;
                // Clamps the result, so that 3.6 becomes 3.0 and 0.2 becomes 0.3.
                if (scale > 3.0f)       // 限制最大
                {
                    scale = 3.0f;
                }
                if (scale < 0.3f)       // 限制最小
                {
                    scale = 0.3f;
                }
                transform.localScale = new Vector3(scale, scale, 1.0f); // 设置缩放
                Debug.Log("do scale, scale : " + scale + ", sLength : " + ScaleLength + ", bLength : " + beginLength);
            }
        }

        // 按压响应函数
        public void OnPointerDown(PointerEventData eventData)
        {
            var nPoint = GetPoint(eventData);
            // When a second pointer lands, the starting gap is captured for the first scale step.
            // With three or more pointers, neither IsMove nor IsScale holds.
            if (IsScale)             // 如果是拉伸，获取拉伸的初始长度
            {
                beginLength = ScaleLength;
            }
        }

        // 抬起响应函数
        public void OnPointerUp(PointerEventData eventData)
        {
            var nPoint = GetPoint(eventData);
            RemovePoint(nPoint);    // 移除点
        }
    }
}
