using UnityEngine;
using DG.Tweening;
using QUASATOR.Event.EventsConst;
using QUASATOR.Manager;

/// <summary>
/// Unity calls OnMouseDown when a collider on this object is clicked.
/// </summary>
public class ClickObjCallBack : MonoBehaviour
{
    void OnMouseDown()
    {
    }
}
