using System;
using UnityEngine;

namespace SSJJ.Manager
{
    public partial class CommonManager
    {
        /// <summary>The root object the lobby's popup messages are shown under (the shared CommonUI's: this
        /// manager is made with new and has no object of its own).</summary>
        public Transform PopupMessageRoot
        {
            get { return _commonUI.transform; }
        }

        /// <summary>Run once the pack a panel waits for is open (openPack), then cleared.</summary>
        public Action WaitingReconnectCallBack;

        /// <summary>
        /// Opens the resource pack of that type and index. The packs are all on this machine, so it
        /// is open at once and what waited for it (WaitingReconnectCallBack) runs now.
        /// </summary>
        public void openPack(int packType, int index)
        {
            Action waiting = WaitingReconnectCallBack;
            WaitingReconnectCallBack = null;
            if (waiting != null)
                waiting();
        }

        /// <summary>A guiding question with OK (314) and Cancel (312) buttons (open2ButtonPanel).</summary>
        public void openPopGuideWindow(string info, UnityEngine.Events.UnityAction onOk, UnityEngine.Events.UnityAction onCancel)
        {
            open2ButtonPanel(info, Loader.LanguageManager.GetString(314), Loader.LanguageManager.GetString(312), onOk, onCancel);
        }

        /// <summary>Shows the popup layer (the common UI object) again.</summary>
        public void showPopWindow(GameObject popupLayer)
        {
            if (popupLayer != null)
                popupLayer.SetActive(true);
        }
    }
}
