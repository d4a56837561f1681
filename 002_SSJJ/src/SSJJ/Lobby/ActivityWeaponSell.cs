/*
 * Drives one pack purchase button for the first activity of the list entry ActID. Start resolves
 * the activity template and Show disables the button when the user already owns every pack item
 * permanently. A buy click sends getActReward, and each onGetActReward event runs Show again.
 */
using System.Collections;
using Loader;
using SSJJ.Manager;
using SSJJ.Model;
using UnityEngine;
using UnityEngine.UI;

namespace SSJJ.Lobby
{
    public class ActivityWeaponSell : MonoBehaviour
    {
        public int ActID = 0;
        private Button buyBtn;
        private TplActivity actInfo;
        private float time = 0;

        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }
        public void Awake()
        {
            buyBtn = transform.Find("belowBG/buyButton").GetComponent<Button>();
            buyBtn.onClick.AddListener(buyClick);

            EventManager.Instance.Event += eventHandler;
        }

        void buyClick()
        {
            // Clicks within one second of the last accepted click are dropped; because time starts
            // at 0, clicks in the first second after launch are dropped too.
            if (time + 1 > Time.time)
            {
                Debug.Log("延迟购买");
                return;
            }
            time = Time.time;
            // Only priceType 5 is checked locally against the user's money before the request is
            // sent.
            if (actInfo.priceType == 5 && actInfo.price > LobbyManager.Instance.userInfo.money) //加个买不起的东西 
            {
                LobbyManager.Instance.Scene.dontHavaEnoughMoney();
                return;
            }
            ArrayList cmd = new ArrayList();
            cmd.Add(actInfo.id);
            cmd.Add("");

            LobbyManager.Instance.callRemote("getActReward", cmd);
        }

        void Show()
        {
            ShopPackInfo pack = TplManager.Instance.getShopPackByID(actInfo.packId[0]);
            int num = 0;
            // Any pack item whose type is not 2 ends the check and leaves the button as it is.
            for (int i = 0; i < pack.type.Length; i++)
            {
                if (pack.type[i] == 2)
                {
                    if (TplManager.Instance.getShopAvatar()[pack.tid[i]].type == 1)
                    {
                        foreach (var pair in LobbyManager.Instance.userInfo.avatars)
                        {
                            // For items whose shop avatar type is 1, counts owned avatars with
                            // this tid and expiredTime 0.
                            if (pair.Value.tid == pack.tid[i] && pair.Value.expiredTime == 0)
                            {
                                num++;
                            }
                        }
                    }

                }
                else return;
            }
            // When the count equals the number of pack items, the button is disabled and child 1
            // replaces child 0.
            if (num == pack.type.Length)
            {
                buyBtn.interactable = false;
                buyBtn.transform.GetChild(0).gameObject.SetActive(false);
                buyBtn.transform.GetChild(1).gameObject.SetActive(true);
            }
        }

        public void Start()
        {
            TplActivityList templist = TplManager.Instance.getActivityListByID(ActID);
            actInfo = TplManager.Instance.getActivityInfo()[templist.activity[0]];

            Show();
        }

        public void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
        }

        void eventHandler(string name, object args)
        {
            if (name == "onGetActReward")
            {
                Show();
            }
        }
    }
}
