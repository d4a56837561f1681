/*
 * Runs a lobby information panel with four tabs, each opening a web page in WebViewManager. Awake
 * replaces each default tab URL with the value from the online config's "webview" section when
 * that key exists. It then builds the tab buttons and wires the bottom bar's back, forward,
 * refresh and exit buttons to the web view. Awake ends by selecting tab 0. Picking a tab restyles
 * all tabs, opens the URL with a usercode query, and clears the cache and cookies. If no embedded
 * web view is available, it shows a tip that opens the URL in an external browser.
 * ReflashOperation keeps the back and forward buttons in step with the web view's history. It runs
 * after each action and on the web view's onComplete event, which is subscribed in Awake and
 * removed in OnDestroy.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Loader;
using SSJJ.Utility;
using SSJJ.Sound;
using SSJJ.Login;
using SSJJ.Model;
using SSJJ.Manager;

namespace SSJJ.Lobby
{
	public class InformationUI : MonoBehaviour
	{		
		/// <summary>
		/// Used by onExitButtonClick to play the back sound and return the lobby to Idle.
		/// </summary>
		public LobbyScene Scene;
		
		private AssetBundle assetBundle;
		private string bundleName = "";
        /// <summary>
        /// The slot order matches the name and icon arrays in Awake and the cases in ButtonClick.
        /// </summary>
        private GameObject[] buttons=new GameObject[4];
        /// <summary>
        /// Default URLs, used only when the online config has no matching key.
        /// </summary>
        private string url_activity = "http://tosdf.com";
        private string url_news = "http://baidu.com";
        private string url_notice = "http://taobao.com";
        private string url_raiders = "http://youku.com";


        Button exitButton;
		
		Transform maintTransform;
		
        Button backButton;
		Button forwardButton;
		Button reflashButton;
		Button quitButton;

        RectTransform viewRect;
        GameObject nonWebViewTip;

        private string getString(int id)
        {
            return LanguageManager.GetString(id);
        }

		/// <summary>
		/// For example, ("Hi", "FF0000") returns "&lt;color=#FF0000&gt;Hi&lt;/color&gt;"; the
		/// caller passes the color without a '#'.
		/// </summary>
		private string richText_color(string text, string color)
		{
			text = "<color=#" + color +">"+ text +"</color>";
			return text;
		}
		
		/// <summary>
		/// The success flag from TryParseHtmlString is ignored, so the caller gets whatever the out
		/// parameter holds even when parsing fails.
		/// </summary>
		private Color html2Color(string html)
        {
			Color color;
			ColorUtility.TryParseHtmlString(html,out color);
			return color;
		}

		/// <summary>
		/// Re-enables the exit button that Awake hid, plays the back sound, sets AutoPopLvUp, and
		/// switches the lobby to Idle.
		/// </summary>
		private void onExitButtonClick()
		{
			exitButton.image.enabled = true;
			exitButton.enabled = true;

            Scene.playBtnSound(BtnSounds.Back);

            Scene.AutoPopLvUp = true;

			Scene.GotoUISync(LobbyState.Idle);
		}

        void Awake()
        {
            //初始化 关闭webview
            WebViewManager.Instance.isOpen = false;
            // Each URL is overwritten only when its key exists in the "webview" section, so the
            // defaults survive a missing key.
            if (Loader.OnlineConfigManager.Contains("url_activity", "webview"))
                url_activity= Loader.OnlineConfigManager.GetString("url_activity", "webview");
            if (Loader.OnlineConfigManager.Contains("url_news", "webview"))
                url_news = Loader.OnlineConfigManager.GetString("url_news", "webview");
            if (Loader.OnlineConfigManager.Contains("url_notice", "webview"))
                url_notice = Loader.OnlineConfigManager.GetString("url_notice", "webview");
            if (Loader.OnlineConfigManager.Contains("url_raiders", "webview"))
                url_raiders = Loader.OnlineConfigManager.GetString("url_raiders", "webview");

            
            // The exit button is hidden and disabled while this panel is open; onExitButtonClick
            // turns it back on.
            exitButton = ObjectUtility.FindComponent<Button>("exitBtn");
            exitButton.image.enabled =false;
            exitButton.enabled =false;
		
            LobbyManager.Instance.Scene.setTopTitle(getString(3853),"");

			maintTransform = this.transform.GetChild(0);
           
            // These are parallel arrays. Tab i gets the text id name[i] and the icon icon[i] +
            // "_common"; for example, tab 1 gets id 3851 and the sprite "news_common".
            int[] name = new int[] {1559, 3851, 543, 3852 };
			string[] icon = new string[] {"activity","news","notice","raiders"};
            for (int i=0;i<4;i++)
            {
                // The lambda captures this per-iteration copy. Capturing i directly would make
                // every listener see the loop's final value, 4.
                int index = i;
                buttons[index] = maintTransform.FindChild("TopButton/ButtonList").GetChild(index).gameObject;
                buttons[index].GetComponentInChildren<Text>().text = getString(name[i]);
                Button button = buttons[index].GetComponentInChildren<Button>();
                button.onClick.AddListener(() => ButtonClick(index));
                buttons[index].transform.FindChild("Icon").GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_common_asset", icon[i]+"_common");
			}

            viewRect = maintTransform.FindChild("Panel/Main/viewRT").GetComponent<RectTransform>();
            nonWebViewTip = viewRect.transform.GetChild(0).gameObject;
            // The fallback tip opens the web view's current URL in the external browser.
            nonWebViewTip.GetComponentInChildren<Button>().onClick.AddListener(() => 
            {
                Application.OpenURL(WebViewManager.Instance.url);
            });

            nonWebViewTip.SetActive(false);

            // Places the web view over the area of viewRT.
            WebViewManager.Instance.setViewRectByRectTransform(viewRect);
            Transform bottom = maintTransform.FindChild("Panel/Main/View/OperationButtom");
            backButton = bottom.FindChild("BackBtn").GetComponent<Button>();
            forwardButton = bottom.FindChild("ForwardBtn").GetComponent<Button>();
            // reflashButton is found by the name "ReflashBtn", a separate object from backButton.
            reflashButton = bottom.FindChild("ReflashBtn").GetComponent<Button>();
            quitButton = bottom.FindChild("ExitBtn").GetComponent<Button>();

            // The Button on each bar button's first child is turned off. The first child's Image
            // is what OnDown, OnUp and ReflashOperation restyle.
            backButton.transform.GetChild(0).GetComponent<Button>().enabled = false;
            forwardButton.transform.GetChild(0).GetComponent<Button>().enabled = false;
            reflashButton.transform.GetChild(0).GetComponent<Button>().enabled = false;
            quitButton.transform.GetChild(0).GetComponent<Button>().enabled = false;

            // Each navigation action is followed by ReflashOperation; onComplete runs it again
            // when loading ends.
            backButton.onClick.AddListener(() => 
            {
                WebViewManager.Instance.Back();
                ReflashOperation();
            });

            forwardButton.onClick.AddListener(() =>
            {
                WebViewManager.Instance.Forward();
                ReflashOperation();
            });

            reflashButton.onClick.AddListener(() =>
            {
                WebViewManager.Instance.Reflash();
                ReflashOperation();
            });


            quitButton.onClick.AddListener(()=> 
            {
                WebViewManager.Instance.Close();
                onExitButtonClick();
            });

            // While a bar button is held, its icon swaps to the "_click" sprite, and it swaps back
            // on release.
            UGUIEventListener.Get(backButton.gameObject).onDown = OnDown;
            UGUIEventListener.Get(backButton.gameObject).onUp = OnUp;
            UGUIEventListener.Get(forwardButton.gameObject).onDown = OnDown;
            UGUIEventListener.Get(forwardButton.gameObject).onUp = OnUp;
            UGUIEventListener.Get(reflashButton.gameObject).onDown = OnDown;
            UGUIEventListener.Get(reflashButton.gameObject).onUp = OnUp;
            UGUIEventListener.Get(quitButton.gameObject).onDown = OnDown;
            UGUIEventListener.Get(quitButton.gameObject).onUp = OnUp;

            // Removed again in OnDestroy.
            WebViewManager.Instance.onComplete += ReflashOperation;
            //默认选中第一个菜单
            ButtonClick(0);
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
            {
            }
        }

        /// <summary>
        /// When the web view cannot go back or forward, the matching button is disabled, its
        /// background image is hidden, and its icon turns grey.
        /// </summary>
        void ReflashOperation()
        {
            backButton.enabled = WebViewManager.Instance.canBack();
            backButton.image.enabled = WebViewManager.Instance.canBack();
            backButton.transform.GetChild(0).GetComponent<Image>().color = WebViewManager.Instance.canBack() ? Color.white : Color.grey;

            forwardButton.enabled = WebViewManager.Instance.canForward();
            forwardButton.image.enabled = WebViewManager.Instance.canForward();
            forwardButton.transform.GetChild(0).GetComponent<Image>().color = WebViewManager.Instance.canForward() ? Color.white : Color.grey;
        }


        public void StartUniWebView(string url)
        {
            // The usercode joins the encoded server id modulo 1000 with the encoded character id.
            // For example, a ServerID of 12005 contributes encodeNumber(5).
            string serverId = Constant.encodeNumber(LoginManager.ServerID % 1000) + Constant.encodeNumber((int)LobbyManager.Instance.userInfo.characterId);
            url += "?usercode=" + serverId;
            WebViewManager.Instance.OpenUrl(url);
		}

		public void CloseUniWebView()
		{
            WebViewManager.Instance.Close();
		}


        /// <summary>
        /// Appends "_click" to the current icon name; for example, "back" becomes "back_click".
        /// </summary>
        void OnDown(GameObject go)
        {
            Image image = go.transform.GetChild(0).GetComponent<Image>();
            image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", image.sprite.name + "_click");
        }

        void OnUp(GameObject go)
        {
            Image image = go.transform.GetChild(0).GetComponent<Image>();
            // Drops the last six characters, the length of "_click". For example, "back_click"
            // becomes "back". This relies on OnDown having run first.
            string newName = image.sprite.name.Remove(image.sprite.name.Length-6);
            image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", newName);
        }

        /// <summary>
        /// First resets all four tabs to the normal look, then highlights the chosen one if it is
        /// in the range 0..3.
        /// </summary>
        void DrowButtonClick(int index)
        {
            for (int i = 0; i < 4; i++)
            {
                DrawCommonButtom(buttons[i]);
            }
            if (index>= 0 && index<4)
            {
                DrawSelectedButtom(buttons[index]);
            }
        }

        void DrawCommonButtom(GameObject go)
        {
            go.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "secondbutton_common");
            go.transform.FindChild("buttom").gameObject.SetActive(false);
            go.transform.FindChild("Text").GetComponent<Text>().color = html2Color("#E6F0FAFF");
            go.transform.FindChild("Text").GetComponent<Outline>().enabled = false;
            Image image = go.transform.FindChild("Icon").GetComponent<Image>();
            // The base name is the text before the first '_'. For example, "news_click" becomes
            // "news_common", whatever state the icon was in.
            image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", image.sprite.name.Split('_')[0] + "_common");
            image.SetNativeSize();
        }

        void DrawSelectedButtom(GameObject go)
        {
            go.GetComponent<Image>().sprite = AssetManager.GetSprite("Scenes/scene_lobby_asset", "secondbutton_selected");
            go.transform.FindChild("buttom").gameObject.SetActive(true);
            go.transform.FindChild("Text").GetComponent<Text>().color = html2Color("#FFFFFFFF");
            Outline outline = go.transform.FindChild("Text").GetComponent<Outline>();
            outline.enabled = true;
            outline.effectColor = html2Color("#9D754DFF");
            Image image = go.transform.FindChild("Icon").GetComponent<Image>();
            // Same base-name rule as DrawCommonButtom, with the "_click" suffix for the selected
            // look.
            image.sprite = AssetManager.GetSprite("Scenes/scene_common_asset", image.sprite.name.Split('_')[0] + "_click");
            image.SetNativeSize();
        }

        void ButtonClick(int index)
        {
            DrowButtonClick(index);
            // An index outside 0..3 opens no page, but the cache and cookies are still cleared and
            // the buttons refreshed.
            switch (index)
            {
                case 0:
                    StartUniWebView(url_activity);
                    break;
                case 1:
                    StartUniWebView(url_news);
                    break;
                case 2:
                    StartUniWebView(url_notice);
                    break;
                case 3:
                    StartUniWebView(url_raiders);
                    break;
            }
            // The cache and cookies are cleared after the new URL has been passed to the web view.
            WebViewManager.Instance.CleanCache();
            WebViewManager.Instance.CleanCookie();
            // Nothing in this class hides the tip again once it is shown here; Awake deactivates
            // it only before the first ButtonClick.
            if (!WebViewManager.Instance.IsOpenWithWebView)
            {
                nonWebViewTip.SetActive(true);
            }
            ReflashOperation();
        }

        /// <summary>
        /// Stops the web view's onComplete event from calling ReflashOperation on this destroyed
        /// panel.
        /// </summary>
        void OnDestroy()
        {
            WebViewManager.Instance.onComplete -= ReflashOperation;
        }
    }
}
