using UnityEngine;
using SSJJ.Utility;

namespace SSJJ.UI
{
    /// <summary>
    /// The UI event listener under its SSJJ.UI name: the same pointer callbacks (onClick, onDown,
    /// onUp, ...) as SSJJ.Utility.UGUIEventListener, one per GameObject.
    /// </summary>
    public class UIEventListener : UGUIEventListener
    {
        public static new UIEventListener Get(GameObject go)
        {
            UIEventListener listener = go.GetComponent<UIEventListener>();
            if (listener == null)
                listener = go.AddComponent<UIEventListener>();
            return listener;
        }
    }
}
