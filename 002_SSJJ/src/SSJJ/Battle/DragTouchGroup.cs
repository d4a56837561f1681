/*
 * Tracks active pointers by id for multi-touch drag and pinch. A point is created the first time
 * its pointer id is seen, and at that moment a UI raycast decides whether it touches a target on
 * the UITouch layer; later lookups only refresh its latest position. The properties derive the
 * counts, the two-finger distance and the touched object from the list in insertion order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace SSJJ.Battle
{
    //拖拽和缩放点的一群点
    public class DragTouchGroup
    {
        /// <summary>
        /// Insertion order matters, because Distance and TouchObj read the earliest points first.
        /// </summary>
        public IList<DragAndScalePoint> Points = new List<DragAndScalePoint>();
        //触摸的点个数
        public int Count
        {
            get
            {
                return Points.Count;
            }
        }
        //触摸到UI的点个数
        public int TouchUICount
        {
            get
            {
                int count = 0;
                foreach (DragAndScalePoint point in Points)
                {
                    if (point.TouchUI) count++;
                }
                return count;
            }
        }
        //两个点触摸的距离
        public float Distance
        {
            get
            {
                // Uses only the first two points in list order and their latest positions, so a
                // third finger is ignored.
                if (Points.Count > 1)
                {
                    DragAndScalePoint p0 = Points[0];
                    DragAndScalePoint p1 = Points[1];
                    float dx = p0.LastPosition.x - p1.LastPosition.x;
                    float dy = p0.LastPosition.y - p1.LastPosition.y;
                    return (float)Math.Sqrt(dx * dx + dy * dy);
                }
                else
                {
                    return 0;
                }
            }
        }
        //触摸到UI的物体
        public GameObject TouchObj
        {
            get
            {
                // Returns the object of the first point, in list order, that hit UI, or null when
                // no point did.
                foreach (DragAndScalePoint point in Points)
                {
                    if (point.TouchUI) return point.TouchObj;
                }
                return null;
            }
        }


        //获取触摸点，如果没有就创建
        public DragAndScalePoint GetPoint(PointerEventData data)
        {
            foreach (DragAndScalePoint point in Points)
            {
                if (point.PointID == data.pointerId)
                {
                    point.LastPosition = data.position;
                    return point;
                }
            }
            //创建新的触摸点
            DragAndScalePoint newPoint = new DragAndScalePoint();
            newPoint.PointID = data.pointerId;
            newPoint.BeginPosition = data.position;
            newPoint.LastPosition = data.position;
            checkTouchUI(data, newPoint);
            lock (Points)
            {
                Points.Add(newPoint);
            }
            return newPoint;
        }

        //删除点
        public void RemovePoint(PointerEventData data)
        {
            // GetPoint on an unknown id creates and adds a point before it is removed here, so the
            // list ends unchanged.
            DragAndScalePoint point = GetPoint(data);
            lock (Points)
            {
                Points.Remove(point);
            }
        }


        //检查点击UI
        private void checkTouchUI(PointerEventData data, DragAndScalePoint point)
        {
            //使用射线检测是否点击到UI
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(data, results);
            bool isFind = false;
            GameObject findObj = null; //发现的游戏物体
            float findDistance = 0; //UI离相机距离
            foreach (RaycastResult result in results)
            {
                // 图层遮罩
                if (result.gameObject.layer == LayerMask.NameToLayer("UITouch"))
                {
                    // Keeps the closest UITouch hit; on equal distance the earlier result wins.
                    // Hits on other layers are skipped.
                    if (!isFind || result.distance < findDistance)
                    {
                        isFind = true;
                        findObj = result.gameObject;
                        findDistance = result.distance;
                    }
                }
            }
            //如果点到UI 设置为contorl
            if (isFind)
            {
                // Without a hit the point keeps TouchUI false and TouchObj null. It never gains
                // them later, because this check runs only when the point is created.
                point.TouchUI = true;
                point.TouchObj = findObj;
            }
        }

    }
}
