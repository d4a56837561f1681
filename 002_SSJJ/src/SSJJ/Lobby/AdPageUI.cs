/*
 * Shows a lobby advertisement popup that pages through the ad list held by AdPageProxy.Ins, one
 * item per right-button press, loading each image through WWWImageManger and unloading the
 * previous one. The left button appears only when the current item has a gotoUI target. Pressing
 * it routes to the shop, room selection, activity, training or race screen using the item's paras,
 * then destroys the popup. A toggle writes TodayDontShowAgain on the proxy, which ends paging on
 * the next step.
 */
using UnityEngine;
using System.Collections;
using SSJJ.Model;
using Loader;
using SSJJ.Sound;
using UnityEngine.UI;
using SSJJ.Manager;

namespace SSJJ.Lobby
{
    public class AdPageUI : MonoBehaviour
    {
        private RawImage AdImage;
        private Image TogSelect;
        private Button LeftBtn;
        /// <summary>
        /// nowItem is the ad on screen; index points at the next ad, so after the first ad is shown
        /// index is 1.
        /// </summary>
        AdItem nowItem = null;
        int index = 0;
        string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }
        public void Awake()
        {
            Button rightBtn = ObjectUtility.FindComponentInChild<Button>(transform, "RightBtn");
            rightBtn.onClick.AddListener(showOneImage);

             LeftBtn = ObjectUtility.FindComponentInChild<Button>(transform, "LeftBtn");
            LeftBtn.onClick.AddListener(onGotoSeeSeeClick);

            // 이미지 불러오기.

            AdImage = transform.GetChild(0).Find("AD").GetComponent<RawImage>();
            Button tog = transform.GetChild(0).Find("TogToday").GetComponent<Button>();
            TogSelect =tog.transform.GetChild(0).GetComponent<Image>();
           tog.onClick.AddListener(ToggleClick);
            
            EventManager.Instance.Event += this.eventHandler;
        }





        /// <summary>
        /// With an empty or null ad list, the first call destroys the popup before anything is
        /// drawn.
        /// </summary>
        public void Start()
        {
            // 이미지들 끌어오기.
            showOneImage();
        }
        void showOneImage()
        {
            
            // Each of these checks closes the popup instead of paging: no ads, all ads seen (index
            // equal to Count), or the don't-show-today flag set by the toggle.
            if (AdPageProxy.Ins.adlist == null || AdPageProxy.Ins.adlist.Count == 0)
            {
                Exit();
                return;
            }
            if(index >= AdPageProxy.Ins.adlist.Count)
            {
                Exit();
                return;  // 다봤음.
            }
            if (AdPageProxy.Ins.TodayDontShowAgain == true)
            {
                Exit();
                return;
            }

            // The previous image is released before switching, so only the current item's texture
            // stays loaded.
            if (nowItem != null) WWWImageManger.UnLoadImage(nowItem.url);
            nowItem = AdPageProxy.Ins.adlist[index];
            index++;

            StartCoroutine(loadTexture(nowItem));
            if (nowItem.gotoUI == null)
                LeftBtn.gameObject.SetActive(false);
            else
                LeftBtn.gameObject.SetActive(true);
        }

        IEnumerator loadTexture(AdItem it)
        {
            // The image stays transparent until a texture arrives; if none is available it remains
            // invisible.
            AdImage.color = Color.clear;

            CommonManager.Instance.openLoading(10);
            yield return WWWImageManger.LoadImage(it.url, null);
            CommonManager.Instance.closeLoading();
            Texture2D text = WWWImageManger.getTexture2D(it.url);
            if (text == null)
            {
               //텍스쳐가 없을 수도 있음.
                yield break;
            }

                AdImage.texture = text;
                AdImage.color = Color.white;
        }



        void onIKonwThisClick()
        {
            showOneImage();
        }
        void Exit()
        {
            if (nowItem != null) WWWImageManger.UnLoadImage(nowItem.url);


            Destroy(gameObject);
        }


        /// <summary>
        /// Any gotoUI value not matched below still falls through to Exit, so the popup always
        /// closes after this button.
        /// </summary>
        void onGotoSeeSeeClick()
        {
            if (nowItem == null) return;
            if(nowItem.gotoUI == "shop")

            {
                // paras is read as shopid, kind, tid in positions 0, 1, 2, so a shop item needs at
                // least three entries.
                onShowDetailClick(nowItem.paras[1], nowItem.paras[2], nowItem.paras[0]);

            }


            else if (nowItem.gotoUI == "battle")
            {
                GotoSelectRoom();
            }
          else  if (nowItem.gotoUI == "activity")
                GotoActivity();
          else  if(nowItem.gotoUI == "training")
            {
                GotoTraining();
            }
            else  if(nowItem.gotoUI == "race")
            {
                GotoRace();
            }

            Exit();
        }



        // 상점으로 가자
        void onShowDetailClick(int kind, int tid, int shopid)
        {
            LobbyManager.Instance.shopProxy.clearRecord();

            LobbyManager.Instance.shopProxy.shopType = FirstButton.common;
            LobbyManager.Instance.shopProxy.LastFirstButton = FirstButton.other;
            ArrayList ar = new ArrayList();
            ar.Add(shopid);
            ar.Add(kind);
            ar.Add(tid);
            // The shop detail record receives the list in the order shopid, kind, tid.
            LobbyManager.Instance.shopProxy.PushRecord(FirstButton.none, SecondButton.none, ThirdButton.detial, ar);
            LobbyManager.Instance.Scene.GotoUISync(LobbyState.WeaponShop2, 0, false);
        }




        // 모드로 바로 가기
        void GotoSelectRoom()
        {

            LobbyManager.Instance.clearRoomInfo();
            // paras[0] is passed on as the mode type the room screen opens with.
            LobbyManager.Instance.TaskGotoModelType = nowItem.paras[0];
            LobbyManager.Instance.Scene.GotoUISync(LobbyState.RoomSelecting, 0, false);
        }

        void GotoActivity()
        {
            // Only an item with exactly two paras switches to the activity screen; otherwise
            // nothing happens, though the popup still exits.
            if (nowItem.paras.Length != 2) return;
            LobbyManager.Instance.activityProxy.UIFirstShowType = nowItem.paras[0];
            LobbyManager.Instance.activityProxy.UIFirstShow = nowItem.paras[1];
            LobbyManager.Instance.State = LobbyState.Activity;
            LobbyManager.Instance.Scene.setGotoScene(false);
        }
        void GotoTraining()
        {
            CommonManager.Instance.openLoading(2);
            LobbyManager.Instance.State = LobbyState.TrainField;
            LobbyManager.Instance.Scene.gotoScenePara = nowItem.paras;

            LobbyManager.Instance.Scene.setGotoScene(false);
        }
        void GotoRace()
        {

            LobbyManager.Instance.Scene.playBtnSound(BtnSounds.Model);
            CommonManager.Instance.openLoading(1.5f);

            // Race entry is requested by the remote call only; this popup is destroyed right after
            // by Exit.
            LobbyManager.Instance.callRemote("enterRace", null);


        }


        /// <summary>
        /// 토글 클릭.
        /// </summary>
        void ToggleClick()
        {
        // The checkmark image's enabled state is the toggle's value, so a second press clears the
        // flag again.
        TogSelect.enabled = !TogSelect.enabled;
            AdPageProxy.Ins.TodayDontShowAgain = TogSelect.enabled;
        }


        public void OnDestroy()
        {
            // Removes the handler added in Awake so the event no longer references a destroyed
            // object.
            EventManager.Instance.Event -= this.eventHandler;
        }
        private void eventHandler(string name, object args)
        {



        }
    }
}
