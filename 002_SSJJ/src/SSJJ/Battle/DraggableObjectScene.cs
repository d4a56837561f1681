/*
 * Drags an object by the pointer's offset from where it was pressed, added to the object's
 * position at that press.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace SSJJ.Battle
{
    public class DraggableObjectScene : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
    {
        public Button DragButton;
        public Vector2 lastPosition;
        public Vector3 firstPosition;

        public void OnDrag(PointerEventData eventData)
        {
            Vector3 newPosition = new Vector3();
            // An object named RoomCanvas moves only along x, with x held between -600 and 0; any
            // other object follows the pointer on both axes.
            if (name == "RoomCanvas")
            {
                newPosition.x = eventData.position.x - lastPosition.x;
                newPosition.y = 0;
                newPosition.z = 0;

                if (firstPosition.x + newPosition.x > 0)
                {
                    newPosition.x = -firstPosition.x;
                }
                if (firstPosition.x + newPosition.x < -600)
                {
                    newPosition.x = -600 - firstPosition.x;
                }
            }
            else
            {
                newPosition.x = eventData.position.x - lastPosition.x;
                newPosition.y = eventData.position.y - lastPosition.y;
                newPosition.z = 0;
            }
            transform.position = firstPosition + newPosition;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Both positions are fixed at press time, so each drag event sets an absolute position
            // instead of adding up steps.
            lastPosition = eventData.position;
            firstPosition = transform.position;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
        }
    }
}
