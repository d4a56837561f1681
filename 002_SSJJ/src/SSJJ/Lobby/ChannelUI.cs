/*
 * Shows a lobby panel listing room channels and lets the player pick one. Start and the refresh
 * button request the list from the lobby server; the reply arrives as an "onCallChannelList"
 * event, and refreshRollRect rebuilds one clickable card per channel from a hidden template.
 * Clicking a card moves the highlight and records that channel's id, which JoinButtonClick later
 * uses to look up the channel's server address. An "onEnterChannel" event moves the scene on to
 * room selection.
 */
using UnityEngine;
using UnityEngine.UI;
using Loader;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Manager;
using SSJJ.Login;
using SSJJ.Model;
namespace SSJJ.Lobby
{
	public class ChannelUI : MonoBehaviour
	{
        /// <summary>
        /// 场景
        /// </summary>
        public LobbyScene Scene;

        private Button exitButton;
        private Button refreshBtn;
        private Button JoinBtn;
        private Text ChName;
        private List<GameObject> rolesItems;
        private GameObject rolesList;
        private GameObject roleItem;
        private GameObject panelgrid;
        /// <summary>
        /// Holds a ChannelInfo.id, not a list position; it is set only when a card is clicked.
        /// </summary>
        private int seleceChannelIndex;
        private ArrayList channleInfoList;
        /// <summary>
        /// Position in rolesItems of the highlighted card; 0 marks the first card after each list
        /// refresh.
        /// </summary>
        private int touchItemID = 0;

        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }
        public void Awake()
        {
            exitButton = ObjectUtility.FindComponent<Button>("exitBtn");
            exitButton.onClick.RemoveAllListeners();
            exitButton.onClick.AddListener(onExitButtonClick);
            refreshBtn = ObjectUtility.FindComponent<Button>("refreshBtn");
            JoinBtn = ObjectUtility.FindComponent<Button>("JoinBtn");
            refreshBtn.onClick.AddListener(refreshButtonClick);
            JoinBtn.onClick.AddListener(JoinButtonClick);
            rolesItems = new List<GameObject>();
            rolesList = ObjectUtility.FindObject("RollRect");
            panelgrid = rolesList.transform.Find("grid").gameObject;
            roleItem = rolesList.transform.Find("grid/item").gameObject;
            ChName = ObjectUtility.FindComponent<Text>("ChName");
            // The handler stays subscribed until OnDestroy removes it.
            EventManager.Instance.Event += new EventDelegate(eventHandler);
        }
        private void eventHandler(string name, object args)
        {
            if (name == "onCallChannelList")
            {
                // Resets the highlight so the rebuilt list starts with its first card selected.
                touchItemID = 0;
                ArrayList data = args as ArrayList;
                this.refreshRollRect(data);
            }
            if (name == "onEnterChannel")
            {
                Scene.GotoUISync(LobbyState.RoomSelecting, 0.4f);
            }
        }
        public void Update()
        {

        }
        /// <summary>
        /// Replaces every card with new copies of the template, laid out in a row 295 units apart.
        /// </summary>
        public void refreshRollRect(ArrayList para)
        {
            channleInfoList = para;
            clearRolesItems();
            int i = 0;
            int interval = 295;
            // The grid width grows with the channel count, e.g. 3 channels give 3 * 295 + 40 =
            // 925.
            panelgrid.GetComponent<RectTransform>().sizeDelta = new Vector2(para.Count * interval + 40, 550);
            // The template is enabled while it is cloned so the copies come out active, then
            // hidden again at the end.
            roleItem.SetActive(true);
            foreach (ChannelInfo chInfo in para)
            {
                GameObject itemCopy = GameObject.Instantiate(roleItem) as GameObject;
                itemCopy.transform.Find("ChName").GetComponent<Text>().text = chInfo.name;
                // Fill ratio of the channel, e.g. 30 of 100 gives 0.3 and the label 闲, 100 of 100
                // gives 1 and 满, 60 of 100 gives 忙.
                var busy = (float)chInfo.number / (float)chInfo.maxClient;
                if (busy < 0.5)
                {
                    itemCopy.transform.Find("Busy").GetComponent<Text>().text = "闲";
                }
                else if (busy == 1)
                {
                    itemCopy.transform.Find("Busy").GetComponent<Text>().text = "满";
                }
                else
                    itemCopy.transform.Find("Busy").GetComponent<Text>().text = "忙";
                itemCopy.transform.Find("fillBar").GetComponent<Image>().fillAmount = busy;
                rolesItems.Add(itemCopy);
                itemCopy.transform.SetParent(panelgrid.transform);
                itemCopy.transform.localScale = Vector3.one;
                // The third card (i = 2) sits at x = 20 + 590 = 610.
                itemCopy.transform.localPosition = new Vector3(20 + interval * i, -35, 0);
                itemCopy.name = "roleItem" + i;
                // Copies the counter so each click handler keeps its own card index instead of the
                // loop's final value.
                int tempid = i;
                itemCopy.transform.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        selectRoleItem(tempid);
                        seleceChannelIndex = chInfo.id;
                    });
                if (i != touchItemID)
                {
                    // The fifth child serves as the highlight and stays visible only on the card
                    // at touchItemID.
                    itemCopy.transform.GetChild(4).gameObject.SetActive(false);
                }
                i++;
            }
            roleItem.SetActive(false);
        }
        /// <summary>
        /// Expects touchItemID and id to be valid indexes into rolesItems; it hides the old
        /// highlight before showing the new one.
        /// </summary>
        public void selectRoleItem(int id)
        {
            rolesItems[touchItemID].transform.GetChild(4).gameObject.SetActive(false);
            touchItemID = id;
            rolesItems[touchItemID].transform.GetChild(4).gameObject.SetActive(true);
        }
        public void clearRolesItems()
        {
            foreach (GameObject item in rolesItems)
            {
                GameObject.Destroy(item as GameObject);
            }
            rolesItems.Clear();
        }
        public void Start()
        {
            Manager.LobbyManager.Instance.callRemote("getRoomChannel", null);
        }
        public void OnDestroy()
        {
            // A new delegate for the same method and instance compares equal, so this removes the
            // subscription made in Awake.
            EventManager.Instance.Event -= new EventDelegate(eventHandler);
        }
        void refreshButtonClick()
        {
            Manager.LobbyManager.Instance.callRemote("getRoomChannel", null);
        }
        void JoinButtonClick()
        {
            // Finds the channel whose id was recorded on click and stores its server domain and
            // port on LoginManager.
            foreach (ChannelInfo chInfo in channleInfoList)
            {
                if (chInfo.id == seleceChannelIndex)
                {
                    LoginManager.roomServerIp = chInfo.serverDomain;
                    LoginManager.roomServerPort = chInfo.port;

                    string token = LobbyManager.Instance.userInfo.token;
                    ArrayList parameters = new ArrayList();
                    parameters.Add(token);
                    parameters.Add(chInfo.id);
                    break;
                }
            }
        }
        void onExitButtonClick()
        {
            Scene.GotoUISync(LobbyState.Idle, 0.1f);
        }
	}
}
