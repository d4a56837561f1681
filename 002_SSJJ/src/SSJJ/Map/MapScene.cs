/*
 * Runs the map screen. Awake loads the MapUI prefab from the scene_map_asset bundle, adds a
 * MapSceneUI linked back through its Scene field, and subscribes to the shared EventManager.
 * Update pumps BattleGameManager every frame. The battle-server connect and disconnect callbacks
 * stay attached only while the component is enabled, and the first OnUdpP2PReceived event starts
 * loading the Battle scene.
 */
using System;
using UnityEngine;
using Loader;
using SSJJ.Data;
using SSJJ.Util;
using SSJJ.Login;
using System.Collections.Generic;
using SSJJ.Manager;
using SSJJ.Map;
using SSJJ.Scene;
using SSJJ.Server;

namespace SSJJ.Map
{
    public class MapScene : MonoBehaviour
    {
        public GameObject UIObject = null;
        public MapSceneUI UI = null;
        private bool serverConnected = false;
        private bool gotoScene = false;

        public void Awake()
        {
            AssetBundle assetBundle = AssetManager.GetBundle("Scenes/scene_map_asset");

            UIObject = Instantiate(assetBundle.LoadAsset("MapUI")) as GameObject;

            UI = UIObject.AddComponent<MapSceneUI>();
            UI.Scene = this;

            // Paired with the removal in OnDestroy, so the shared EventManager stops calling into
            // this component once it is destroyed.
            EventManager.Instance.Event += eventHandler;
        }

        public void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
        }

        private void eventHandler(string name, System.Object args)
        {
            if (name == "GameSetup") {
                serverConnected = true;
            }

            // Checked separately from GameSetup. The first such event starts the load coroutine
            // toward the battle scene.
            if (name == "OnUdpP2PReceived" && !gotoScene) {
                gotoScene = true;
                List<string> list = SceneResource.GetBundleList();

                StartCoroutine(
                    SceneManager.LoadingToScene("Battle",
                                                list,
                                                this,
                                                "Loading"));
            }
        }

        public void OnEnable()
        {
            BattleGameManager.Instance.Server.ConnectEvent += onBattleServerConnected;
            BattleGameManager.Instance.Server.DisconnectEvent += onBattleServerDisconnected;
        }

        public void OnDisable()
        {
            BattleGameManager.Instance.Server.ConnectEvent -= onBattleServerConnected;
            BattleGameManager.Instance.Server.DisconnectEvent -= onBattleServerDisconnected;
        }

        public void Update()
        {
            BattleGameManager.Instance.Update();
        }

        private void onBattleServerConnected(int code, string message)
        {
            // A nonzero code is treated as a failed connect and turns back on the buttons that the
            // click handlers disabled. With code 0 they stay off.
            if (code != 0) {
                UI.EnableButtons(true);
            }
        }

        private void onBattleServerDisconnected(CloseType type, string message)
        {
            serverConnected = false;
        }
    }
}
