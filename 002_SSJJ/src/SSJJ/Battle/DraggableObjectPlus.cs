/*
 * Lets an object be dragged horizontally with a finger and keeps it sliding after release. A press
 * fixes the starting object and pointer positions. Drags move the object by the pointer's x offset
 * from the press and log each step's x change. Release turns the last steps into a speed that
 * Update spends frame by frame. All moves go through MoveTransform, which keeps x between -600 and
 * 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

namespace SSJJ.Battle
{
    public class DraggableObjectPlus : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
    {
        public Button DragButton;
        public bool DragState;
        public bool IsDrag;
        public Vector2 lastPosition;
        public Vector2 DragPosition;
        public Vector3 firstPosition;
        private float speed = 0.1f;
        private float friction = 0.9f;
        private float speedX;
        private float speedY;
        private Hashtable tableX = new Hashtable();
        public DateTime dragTime;

        public void OnDrag(PointerEventData eventData)
        {
            if (!IsDrag) return;

            if (DragPosition.x != 0)
            {
                // Keys run 0, 1, 2… from the cleared table, so the newest delta sits at Count-1; a
                // DragPosition.x of 0 counts as no previous sample.
                tableX.Add(tableX.Count, eventData.position.x - DragPosition.x);
            }

            DragPosition.x = eventData.position.x;
            Vector3 newPosition = new Vector3();
            newPosition.x = eventData.position.x - lastPosition.x;
            newPosition.y = 0;
            newPosition.z = 0;
            this.MoveTransform(newPosition);
        }

        private void MoveTransform(Vector3 newPosition)
        {
            // Clamps the offset so that firstPosition.x + offset stays in -600..0: starting from x
            // -100, an offset of 250 becomes 100 (x 0) and an offset of -700 becomes -500 (x
            // -600).
            if (firstPosition.x + newPosition.x > 0)
            {
                newPosition.x = -firstPosition.x;
            }
            if (firstPosition.x + newPosition.x < -600)
            {
                newPosition.x = -600 - firstPosition.x;
            }

            transform.position = firstPosition + newPosition;
            return;
        }	

        public void OnPointerDown(PointerEventData eventData)
        {
            IsDrag = true;
            lastPosition = eventData.position;
            firstPosition = transform.position;
            DragState = false;
            speedX = 0;
            tableX.Clear();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            IsDrag = false;
            firstPosition = transform.position;
            DragState = true;
            // Needs at least three samples; otherwise speedX stays 0 from the press and Update
            // ends the glide on its next frame.
            if (tableX.Count > 2)
            {
                speedX = (((float)tableX[tableX.Count - 1]) + ((float)tableX[tableX.Count - 2])) * 0.5f;
            }
        }

        public void Update()
        {
            if (DragState)
            {
                // Each glide step is measured from where the object is now, not from the press
                // position.
                firstPosition = transform.position;

                if (Math.Abs(speedX) < 0.1f)
                {
                    DragState = false;
                }
                else
                {
                    Vector3 newPosition = new Vector3();
                    newPosition.x = speedX;
                    newPosition.y = 0;
                    newPosition.z = 0;
                    this.MoveTransform(newPosition);
                    // Speed falls by 0.1 per frame toward zero: a speedX of 1.0 moves the object
                    // 1.0, 0.9, 0.8… units until it drops under 0.1.
                    if (speedX > speed)
                        speedX -= speed;
                    else if (speedX < -speed)
                        speedX += speed;
                }
            }
        }
    }
}
