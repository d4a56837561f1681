/*
 * Turns pointer events on this panel into moving and pinch-scaling of a UI object picked by touch.
 * Each press registers a point in a shared DragTouchGroup and each release removes it. A press
 * also announces the touched object, and the press that makes two fingers records the starting
 * finger distance and scale. Drags then move the object with one finger or rescale it with two,
 * reporting each new scale through EventManager.
 */
using System;
using UnityEngine;
using SSJJ.Manager;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace SSJJ.Battle
{
    public class DragAndScalePanel : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
    {
        //拖拽和缩放多点触摸组
        DragTouchGroup touchGroup = new DragTouchGroup();
        //触摸两点开始位置距离，缩放的时候使用
        float beginDistance = 0f;
        //两点触摸时对象初始缩放
        float beginScale = 1f;

        public void OnDrag(PointerEventData data)
        {
            Debug.Log("touch count : " + touchGroup.Count + ", ui count : " + touchGroup.TouchUICount);
            DragAndScalePoint point = touchGroup.GetPoint(data);
            // Moves the object only when exactly one finger is down and it started on a UI target;
            // a lone finger that missed UI does nothing.
            if (touchGroup.TouchUICount == 1 && touchGroup.Count == 1)
            {
                touchGroup.TouchObj.transform.position = new Vector3(data.position.x, data.position.y);
            }
            else if (touchGroup.Count == 2 && touchGroup.TouchUICount >= 1)
            {
                //计算缩放比例
                float newDistance = touchGroup.Distance;
                float distanceDelta = newDistance - beginDistance;
                // Scale changes by 2 for each screen width of extra finger spread: with
                // Screen.width 1000, beginScale 1 and the distance up 250 px, 1 + 0.1*250*20/1000
                // = 1.5, then clamped to 0.5..3.
                float newScale = beginScale + 0.1f * distanceDelta * 20 / Screen.width;
                //限制缩放大小
                newScale = System.Math.Min(newScale, 3);
                newScale = System.Math.Max(newScale, 0.5f);
                //执行缩放
                touchGroup.TouchObj.transform.localScale = new Vector3(newScale, newScale, 1);
                // 获取触摸目标名字
                string[] args = new string[2];
                args[0] = touchGroup.TouchObj.transform.name;
                args[1] = newScale.ToString();
                // Sends the object's name and the new scale as a string on every two-finger drag
                // event.
                EventManager.Instance.RaiseEvent("currentSelectButtonscale", args, null, true);
            }
        }

        public void OnPointerDown(PointerEventData data)
        {
            print("on touch down, id : " + data.pointerId);
            DragAndScalePoint point = touchGroup.GetPoint(data);
            // 当拖拽已经点击的按钮的时候，用于记录当前的这个按钮
            if (touchGroup.TouchObj != null)
                EventManager.Instance.RaiseEvent("currentSelectButton", touchGroup.TouchObj.transform.name, null, true);
            if (touchGroup.Count == 2 && touchGroup.TouchUICount >= 1)
            {
                // Baseline for pinch scaling, captured when the second finger lands; OnDrag
                // measures the change in distance against it.
                beginDistance = touchGroup.Distance;
                beginScale = touchGroup.TouchObj.transform.localScale.x;
            }
        }

        public void OnPointerUp(PointerEventData data)
        {
            touchGroup.RemovePoint(data);
        }
    }
}
