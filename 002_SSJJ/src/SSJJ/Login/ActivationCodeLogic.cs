/*
 * Runs the activation-code panel on the login screen. Awake finds every widget by path under
 * ActivationCodeUI, wires the buttons and hides the panel. OnEnable shows the get-code button only
 * when online config allows it. Requesting or confirming a code sends an HTTP request and turns on
 * the loading overlay. The two HTTP handlers only queue each result. Update takes them off the
 * queue one at a time and passes them to HandleResult, which parses the JSON reply and either
 * fills in the code, shows a tip, or opens the create-name step. The isShow flag set by
 * ShowLoading blocks closing and confirming while a request is pending.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Scene;
using SSJJ.Manager;
using SSJJ.Animation;
using SSJJ.Utility;
using SSJJ.Channel;
using Loader;
using Loader.Model;
using SSJJ.Login;
using LitJson;

namespace SSJJ.Login
{
    public class ActivationCodeLogic : MonoBehaviour
    {
        public LoginScene loginScene;

        /// <summary>
        /// Root of the panel, found by name. All other widgets except loginScene are looked up as
        /// children of it, so renaming any child in the hierarchy breaks Awake.
        /// </summary>
        private GameObject activationCodeUI;

        private Image closeBtn;
        private GameObject activationCode;
        private Text title;
        private Text inputName;
        private InputField inputText;
        private Text inputDisplay;
        private Button confirmActivationBtn;
        private Button getActivationCodeBtn;
        private Text confirmActivationBtnText;
        private Text tip;

        private Text tipText;

        private GameObject tipUI;
        private Text tipUITitle;
        private Text tipUIContent;
        private Button confirmTipBtn;
        private Text confirmTipBtnText;

        /// <summary>
        /// True while a request is pending. It always matches the loading overlay's visibility,
        /// because only ShowLoading writes it.
        /// </summary>
        private bool isShow = false;

        private GameObject loading;

        /// <summary>
        /// Seconds left before tipText is cleared. ShowTipUI(string) resets it to 3 and Update
        /// counts it down to 0.
        /// </summary>
        private float tipShowTime = 3.0f;

        private void Awake()
        {
            // GameObject.Find only returns active objects, so ActivationCodeUI must be active in
            // the scene when Awake runs. That is why the panel is deactivated only at the end of
            // this method.
            loginScene = GameObject.Find("LoginScene").GetComponent<LoginScene>();
            activationCodeUI = GameObject.Find("ActivationCodeUI");

            closeBtn = activationCodeUI.transform.Find("CloseBtn").GetComponent<Image>();

            activationCode = activationCodeUI.transform.Find("ActivationCode").gameObject;

            title = activationCode.transform.Find("Title").GetComponent<Text>();
            inputName = activationCode.transform.Find("ActivationCodeNumber").GetComponent<Text>();
            inputText = activationCode.transform.Find("ActivationCodeNumber/InputField").GetComponent<InputField>();
            inputDisplay = inputText.transform.Find("Placeholder").GetComponent<Text>();
            confirmActivationBtn = activationCode.transform.Find("ConfirmBtn").GetComponent<Button>();
            confirmActivationBtnText = confirmActivationBtn.transform.Find("Text").GetComponent<Text>();

            getActivationCodeBtn = activationCode.transform.Find("GetActivationCodeBtn").GetComponent<Button>();

            getActivationCodeBtn.onClick.AddListener(() =>
            {
                // Channel ID and account are read when the button is clicked, not when the
                // listener is added.
                GetActivationCode(ChannelManager.CurrentChannel.ChannelID, ChannelManager.CurrentChannel.Account);
                ShowLoading(true);
            });
            // Hidden by default. OnEnable decides visibility each time this component is enabled.
            getActivationCodeBtn.gameObject.SetActive(false);

            tip = activationCode.transform.Find("Tip").GetComponent<Text>();

            tipUI = activationCodeUI.transform.Find("Tip").gameObject;
            tipUITitle = tipUI.transform.Find("Title").GetComponent<Text>();
            tipUIContent = tipUI.transform.Find("Content").GetComponent<Text>();
            confirmTipBtn = tipUI.transform.Find("ComfirmBtn").GetComponent<Button>();
            confirmTipBtnText = confirmTipBtn.transform.Find("Text").GetComponent<Text>();
            
            tipText = activationCodeUI.transform.Find("TipText").GetComponent<Text>();
            
            loading = activationCodeUI.transform.Find("Loading").gameObject;

            UGUIEventListener.Get(closeBtn.gameObject).onClick = CloseClick;
            confirmActivationBtn.onClick.AddListener(ComfirmActivationClick);
            confirmTipBtn.onClick.AddListener(ComfirmTipClick);

            // Text is filled in before the panels are hidden, so every widget has its localized
            // string before it is first shown.
            SetText();
            tipUI.SetActive(false);
            activationCodeUI.SetActive(false);
            tipText.text = "";
            ShowLoading(false);
        }

        private void OnEnable()
        {
            // The key is checked with Contains before GetBool, so a missing config entry is
            // treated the same as false.
            if (OnlineConfigManager.Contains("activation_code_get", "activation") && OnlineConfigManager.GetBool("activation_code_get", "activation")  )
            {
                if (this.getActivationCodeBtn != null)
                getActivationCodeBtn.gameObject.SetActive(true);
            }
            else
            {
                if (this.getActivationCodeBtn != null)
                    getActivationCodeBtn.gameObject.SetActive(false);
            }
        }

        private void SetText()
        {
            title.text = LanguageManager.GetString(2114);
            inputName.text = LanguageManager.GetString(2115);
            inputDisplay.text = LanguageManager.GetString(2116);
            // Clearing the input here means each SetText call also drops any code the user has
            // typed.
            inputText.text = "";
            confirmActivationBtnText.text = LanguageManager.GetString(2117);
            tip.text = LanguageManager.GetString(2118);
            tipUITitle.text = LanguageManager.GetString(2119);
            tipUIContent.text = LanguageManager.GetString(2120);
            confirmTipBtnText.text = LanguageManager.GetString(1747);
        }

        private void CloseClick(GameObject go)
        {
            Debug.Log("CloseClick");
            // Closing is ignored while a request is pending, so the panel cannot be left
            // mid-request.
            if(isShow == true)
            {
                return;
            }
            // Closing disconnects the lobby and room servers, clears announcements and reloads the
            // Login scene. The coroutine runs on ChannelManager.CurrentScript rather than on this
            // component.
            LobbyManager.Instance.Server.Disconnect();
            LobbyManager.Instance.RoomServer.Disconnect();
            AnnounceManager.Instance.ClearAll();
            ChannelManager.CurrentScript.StartCoroutine(SceneManager.LoadingToScene("Login", SceneResource.LoginSceneBundleList, ChannelManager.CurrentScript, "Loading"));
            loginScene.ChangeState(LoginState.Idle);
            ShowLoading(false);
            inputText.text = "";
            activationCodeUI.SetActive(false);
        }

        private void ComfirmActivationClick()
        {
            Debug.Log("ComfirmActivationClick");
            if (isShow == true)
            {
                return;
            }

            // An empty code is rejected locally with state 8 and no request is sent.
            if(inputText.text == "")
            {
                ShowTipUI(8);
                return;
            }
            ConfirmActivation(ChannelManager.CurrentChannel.ChannelID, inputText.text, ChannelManager.CurrentChannel.Account);
            ShowLoading(true);
        }

        private void ComfirmTipClick()
        {
            closeBtn.gameObject.SetActive(true);
            tipUI.SetActive(false);
            activationCode.SetActive(true);
        }

        /// <summary>
        /// Swaps the confirm panel for the tip panel and hides the close button until
        /// ComfirmTipClick restores them. Only state 3 shows the server's own message (msgStr).
        /// Every other state maps to a localized string, and any unlisted state, such as the 10
        /// used by HandleResult, falls to default.
        /// </summary>
        private void ShowTipUI(int state, string msgStr = null)
        {
            closeBtn.gameObject.SetActive(false);
            tipUI.SetActive(true);
            activationCode.SetActive(false);

            string msg = "";
            switch (state)
            {
                //请检查二维码无误
                case 0:
                    msg = LanguageManager.GetString(2130);
                    break;
                //请检查渠道无误
                case 1:
                    msg = LanguageManager.GetString(2130);
                    break;
                //请检查sign无误
                case 2:
                    msg = LanguageManager.GetString(2130);
                    break;
                //返回服务器接口错误信息
                case 3:
                    msg = msgStr;
                    break;
                //此激活码已被激活
                case 4:
                    msg = LanguageManager.GetString(2131);
                    break;
                //二维码需要激活
                case 5:
                    msg = LanguageManager.GetString(2130);
                    break;
                //服务器已收到此登录账户的激活请求
                case 6:
                    msg = LanguageManager.GetString(2131);
                    break;
                //渠道号为空
                case 7:
                    msg = LanguageManager.GetString(2142);
                    break;
                case 8:
                    msg = LanguageManager.GetString(2142);
                    break;
                default:
                    msg = LanguageManager.GetString(2130);
                    break;
            }
            tipUIContent.text = msg;
        }

        /// <summary>
        /// This overload is separate from the modal tip panel. It writes to the small tipText line,
        /// which Update clears after 3 seconds.
        /// </summary>
        private void ShowTipUI(string msg)
        {
            tipText.text = msg;
            tipShowTime = 3;
        }

        private void ShowLoading(bool isShow)
        {
            // The parameter shadows the field, so "this." is needed to update the pending flag.
            this.isShow = isShow;
            if (isShow)
            {
                loading.SetActive(true);
            }
            else
            {
                loading.SetActive(false);
            }
        }
        /// <summary>
        /// 获取激活码
        /// </summary>
        public static int TimeOut = 10000;
        /// <summary>
        /// The device summary is encoded once, on first use, and the same byte array is then sent
        /// as the body of every request.
        /// </summary>
        private static byte[] post = null;
        public static byte[] Post
        {
            get
            {
                if (post == null)
                    post = System.Text.Encoding.UTF8.GetBytes(DeviceManager.Device.DeviceInfoSummaryJson);
                return post;
            }
        }
        
        public void GetActivationCode(int channelid, string account)
        {
            string url = OnlineConfigManager.GetString("activation_code_url", "activation");
            if (!url.StartsWith("http://"))
            {
                url = "http://" + url;
            }
            url = url + "account=" + account;
            url += "&channel=" + channelid;
            Debug.Log(url);
            HttpUtility.Request(url, handleGetActivationCode, null, TimeOut, Post);
        }

        /// <summary>
        /// 确认激活
        /// </summary>
        public void ConfirmActivation(int channelid, string code, string account)
        {
            // The sign is MathUtility.stringToMd5 applied to the same three values that go into
            // the query string. It is sent as the sign parameter.
            Hashtable hashMD = new Hashtable();
            hashMD.Add("code", code);
            hashMD.Add("channel", channelid);
            hashMD.Add("account", account);
            string signAccount = MathUtility.stringToMd5(hashMD);

            string url = "http://" + ConfigManager.ConfigFile.Server + "/app/activation";
            // Values are concatenated into the URL as they are, with no escaping.
            url = url + "?code=" + code;
            url = url + "&channel=" + channelid;
            url = url + "&account=" + account;
            url = url + "&sign=" + signAccount;
            Debug.Log(url);
            HttpUtility.Request(url, handleConfirmActivation, null, TimeOut, Post);
        }

        /// <summary>
        /// Both handlers append to this one list. Update handles entries first in, first out, one
        /// per frame, so parsing and UI changes happen in the frame loop rather than inside the
        /// HTTP callback.
        /// </summary>
        List<HttpResult> callBackResultsList = new List<HttpResult>();
        private void handleConfirmActivation(HttpResult result)
        {   
            Debug.Log("handleConfirmActivation");
            callBackResultsList.Add(result);
            
        }

        private void handleGetActivationCode(HttpResult result)
        {
            callBackResultsList.Add(result);
        }

        /// <summary>
        /// Handles one queued reply. It first hides the loading overlay, so the buttons are
        /// unblocked whatever the outcome.
        /// </summary>
        void HandleResult(HttpResult result)
        {
            ShowLoading(false);
            // A nonzero error code shows the short tip, but the response string is still inspected
            // below.
            if(result.ErrorCode != 0)
            {
                ShowTipUI("操作失败！");
            }
            string response = result.ResponseString;
            Debug.Log(response);
            // Any reply that is not a JSON object ends handling here, with the overlay already
            // hidden.
            if(response.StartsWith("{") == false)
            {
                return;
            }

            var jo = JsonMapper.ToObject(response);
            // A gift_code key marks a reply to the get-code request. A non-null value is copied
            // into the input so the user can confirm it; a null value means no code was handed
            // out.
            if (jo.Keys.Contains("gift_code") == true)
            {
                if(jo["gift_code"] != null)
                {
                    inputText.text = jo["gift_code"].ToString();
                    ShowTipUI("领取激活码成功！");
                }
                else
                {
                    ShowTipUI("激活码已经被抢完了！");
                }
            }
            else if (jo.Keys.Contains("code") == true)
            {
                if ((int)jo["code"] == 0)
                {
                    loginScene.ShowCreateNameUI();
                    activationCodeUI.SetActive(false);
                }
                else
                {
                    string msg = (string)jo["msg"];
                    Debug.Log(msg);
                    // State starts at 10 so that a blank state field reaches ShowTipUI's default
                    // branch. For example, state 3 shows msg from the server, while an empty state
                    // gives 10 and the default string.
                    int state = 10;
                    if (string.IsNullOrEmpty(jo["state"].ToString()) == true)
                    {
                        state = 10;
                    }
                    else
                    {
                        state = (int)jo["state"];
                    }
                    ShowTipUI(state, msg);
                }

            }
        }

        void Update()
        {
            // Only one queued result is handled per frame. With two replies waiting, the second is
            // handled on the next frame.
            if (callBackResultsList.Count > 0)
            {
                HandleResult(callBackResultsList[0]);
                callBackResultsList.RemoveAt(0);
            }

            // Counts the tip display time down by frame time. At 60 fps, 3 seconds lasts about 180
            // frames, after which the text is cleared and the timer is clamped to 0 so it stops
            // counting.
            if (tipShowTime > 0)
            {
                tipShowTime -= Time.deltaTime;
                if (tipShowTime <= 0)
                {
                    tipText.text = "";
                    tipShowTime = 0;
                }
            }
        }
    }
}
