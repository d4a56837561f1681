using UnityEngine;
using UnityEngine.UI;
using Loader;
using SSJJ.Login;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Scene;
using SSJJ.Server;

namespace SSJJ.Map
{
    public class MapSceneUI : MonoBehaviour
    {
        public MapScene Scene = null;

        private Text        versionText         = null;
        private Button      loginButton         = null;
        private Button      loginButton2        = null;
        private Button      loginButton3        = null;
        private Button      loginButton4        = null;
        private Button      loginButton5        = null;
        private Button      loginButton6        = null;
        private Button      loginButton7        = null;
        private Button      loginButton8        = null;
        private Button      loginButton9        = null;
        private Button      loginButton10       = null;
        private Button      loginButton11       = null;
        private Button      loginButton12       = null;
        private Button      loginButton13       = null;
        private Button      loginButton14       = null;
        private Button      loginButton15       = null;
        private Button      loginButton16       = null;
        private Button      loginButton17       = null;
        private Button      loginButton18       = null;
        private Button      clearButton         = null;
        private Button      exitButton          = null;
        private Canvas      RoomCanvas          = null;
        private Image       leftArrow           = null;
        private Image       rightArrow          = null;
        private ScrollRect  scrollRect          = null;

        private float positonX = 1f;
        private bool serverConnected = false;
        public static bool isLocalNet = false;

        public void Awake()
        {
            isLocalNet = true;

            loginButton   = ObjectUtility.FindComponent<Button>("LoginButton");
            loginButton2  = ObjectUtility.FindComponent<Button>("LoginButton2");
            loginButton3  = ObjectUtility.FindComponent<Button>("LoginButton3");
            loginButton4  = ObjectUtility.FindComponent<Button>("LoginButton4");
            loginButton5  = ObjectUtility.FindComponent<Button>("LoginButton5");
            loginButton6  = ObjectUtility.FindComponent<Button>("LoginButton6");
            loginButton7  = ObjectUtility.FindComponent<Button>("LoginButton7");
            loginButton8  = ObjectUtility.FindComponent<Button>("LoginButton8");
            loginButton9  = ObjectUtility.FindComponent<Button>("LoginButton9");
            loginButton10 = ObjectUtility.FindComponent<Button>("LoginButton10");
            loginButton11 = ObjectUtility.FindComponent<Button>("LoginButton11");
            loginButton12 = ObjectUtility.FindComponent<Button>("LoginButton12");
            loginButton13 = ObjectUtility.FindComponent<Button>("LoginButton13");
            loginButton14 = ObjectUtility.FindComponent<Button>("LoginButton14");
            loginButton15 = ObjectUtility.FindComponent<Button>("LoginButton15");
            loginButton16 = ObjectUtility.FindComponent<Button>("LoginButton16");
            loginButton17 = ObjectUtility.FindComponent<Button>("LoginButton17");
            loginButton18 = ObjectUtility.FindComponent<Button>("LoginButton18");
            exitButton    = ObjectUtility.FindComponent<Button>("ExitButton");
            scrollRect    = ObjectUtility.FindComponent<ScrollRect>("RoomCanvas");

            loginButton.onClick.AddListener(onLoginButtonClick);
            loginButton2.onClick.AddListener(onLoginButtonClick2);
            loginButton3.onClick.AddListener(onLoginButtonClick3);
            loginButton4.onClick.AddListener(onLoginButtonClick4);
            loginButton5.onClick.AddListener(onLoginButtonClick5);
            loginButton6.onClick.AddListener(onLoginButtonClick6);
            loginButton7.onClick.AddListener(onLoginButtonClick7);
            loginButton8.onClick.AddListener(onLoginButtonClick8);
            loginButton9.onClick.AddListener(onLoginButtonClick9);
            loginButton10.onClick.AddListener(onLoginButtonClick10);
            loginButton11.onClick.AddListener(onLoginButtonClick11);
            loginButton12.onClick.AddListener(onLoginButtonClick12);
            loginButton13.onClick.AddListener(onLoginButtonClick13);
            loginButton14.onClick.AddListener(onLoginButtonClick14);
            loginButton15.onClick.AddListener(onLoginButtonClick15);
            loginButton16.onClick.AddListener(onLoginButtonClick16);
            loginButton17.onClick.AddListener(onLoginButtonClick17);
            loginButton18.onClick.AddListener(onLoginButtonClick18);
            exitButton.onClick.AddListener(onExitButtonClick);

            RoomCanvas = ObjectUtility.FindComponent<Canvas>("RoomCanvas");
            leftArrow = ObjectUtility.FindComponent<Image>("LeftArrow");
            rightArrow = ObjectUtility.FindComponent<Image>("RightArrow");
        }

        public void Start()
        {

        }

        private void OnDisable()
        {
            isLocalNet = false;
        }

        public void Update()
        {
            if (Input.GetKeyDown(KeyCode.Alpha1)) onLoginButtonClick();
            if (Input.GetKeyDown(KeyCode.Alpha2)) onLoginButtonClick2();
            if (Input.GetKeyDown(KeyCode.Alpha3)) onLoginButtonClick3();
            if (Input.GetKeyDown(KeyCode.Alpha4)) onLoginButtonClick4();
            if (Input.GetKeyDown(KeyCode.Alpha5)) onLoginButtonClick5();
            if (Input.GetKeyDown(KeyCode.Alpha6)) onLoginButtonClick6();
            if (Input.GetKeyDown(KeyCode.Alpha7)) onLoginButtonClick7();
            if (Input.GetKeyDown(KeyCode.Alpha8)) onLoginButtonClick8();
            if (Input.GetKeyDown(KeyCode.Alpha9)) onLoginButtonClick9();

            showArrow();
        }

        private void showArrow()
        {
            if (scrollRect.horizontalNormalizedPosition > 0.01f)
            {
                leftArrow.gameObject.SetActive(true);
            }
            else
            {
                leftArrow.gameObject.SetActive(false);
            }

            if (scrollRect.horizontalNormalizedPosition < 0.99f)
            {
                rightArrow.gameObject.SetActive(true);
            }
            else
            {
                rightArrow.gameObject.SetActive(false);
            }


        }

        private void onLoginButtonClick()
        {
            LoginManager.SceneID = 1;
            StartCoroutine(
                               SceneManager.LoadingToScene("NewBieScen2",
                                                            SceneResource.NewbieSceneBundleList,
                                                            this,
                                                            "NewBieLoading"));
        }

        private void onLoginButtonClick2()
        {
            LoginManager.SceneID = 45;

            serverConnected = false;

            string address = "127.0.0.1";
            int port       = 9000;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick3()
        {
            LoginManager.SceneID = 97;

            serverConnected = false;

            string address = LoginManager.Address;
            int port       = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick4()
        {
            LoginManager.SceneID = 49;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }
        private void onLoginButtonClick5() //1句容界
        {
            LoginManager.SceneID = 1;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick6() //33,昆仑仙境
        {
            LoginManager.SceneID = 33;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick7() //40,东海海面
        {
            LoginManager.SceneID = 40;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick8() //12,平海城
        {
            LoginManager.SceneID = 12;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick9() //41,蓬莱仙岛
        {
            LoginManager.SceneID = 41;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick10() //15,南荒
        {
            LoginManager.SceneID = 15;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick11() //31,建安城
        {
            LoginManager.SceneID = 31;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick12() //5,东海海域
        {
            LoginManager.SceneID = 5;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick13() //14,百花谷
        {
            LoginManager.SceneID = 14;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick14() //9,五须峡
        {
            LoginManager.SceneID = 9;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick15() //39,蓬莱外海
        {
            LoginManager.SceneID = 39;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick16() //102,太初境临时场景，导出地编用的
        {
            LoginManager.SceneID = 102;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick17() //13,不夜城
        {
            LoginManager.SceneID = 13;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onLoginButtonClick18() //2,幻境天池
        {
            LoginManager.SceneID = 2;

            serverConnected = false;

            string address = LoginManager.Address;
            int port = LoginManager.Port;

            EnableButtons(false);

            BattleGameManager.Instance.Server.Connect(address, port, port + 51, 10000, true);
        }

        private void onClearButtonClick()
        {
            FileManager.EmptyPersistentData();
        }

        private void onExitButtonClick()
        {
            Application.Quit();

#if UNITY_ANDROID && !UNITY_EDITOR
			AndroidJavaClass  playerClass	= new AndroidJavaClass("com.unity3d.player.UnityPlayer");// 获得Unity活动的实例
			AndroidJavaObject playerActivity= playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			playerActivity.Call("sendToNative", "1");
#endif
        }

        public void EnableButtons(bool enable)
        {
            loginButton.enabled = enable;
            exitButton.enabled = enable;
        }
    }
}
