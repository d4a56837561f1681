using System;
using UnityEngine;

namespace SSJJ.AR
{
    /// <summary>
    /// Passes a GameObject's visibility messages (OnBecameVisible / OnBecameInvisible, sent when its
    /// renderer enters or leaves every camera's view) on to the callbacks set here.
    /// </summary>
    public class GameObjectCallBack : MonoBehaviour
    {
        public Action onBecameVisible;
        public Action onBecameInvisible;

        /// <summary>
        /// The component already on go, or a new one added to it.
        /// </summary>
        public static GameObjectCallBack Get(GameObject go)
        {
            GameObjectCallBack callBack = go.GetComponent<GameObjectCallBack>();
            if (callBack == null)
                callBack = go.AddComponent<GameObjectCallBack>();
            return callBack;
        }

        void OnBecameVisible()
        {
            if (onBecameVisible != null)
                onBecameVisible();
        }

        void OnBecameInvisible()
        {
            if (onBecameInvisible != null)
                onBecameInvisible();
        }
    }
}
