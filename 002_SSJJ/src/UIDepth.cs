/*
 * Sets the draw order of a UI element, or of plain renderers, once at Start from order; later
 * changes to order have no effect.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{

    public bool isUI = true;

    public bool hasEvent = false;

    public int order;

    // Use this for initialization
    void Start()
    {
        if (isUI)
        {
            Canvas c = GetComponent<Canvas>();
            if (c == null)
            {
                c = gameObject.AddComponent<Canvas>();
            }
            // overrideSorting lets this Canvas use its own sortingOrder instead of its parent's;
            // hasEvent adds a GraphicRaycaster so it still receives pointer events.
            c.overrideSorting = true;
            c.sortingOrder = order;
            if (hasEvent)
            {
                gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster>();
            }
        }
        else
        {
            Renderer[] rs = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in rs)
            {
                r.sortingOrder = order;
            }
        }
    }


}
