/*
 * Unity component that reacts to mouse-down events on its object's collider.
 */
using UnityEngine;
using DG.Tweening;
using static SSJJ.Event.EventsConst;
using SSJJ.Manager;

public class ClickObjCallBack : MonoBehaviour
{
    void OnMouseDown()
    {
    }
}
