/*
 * Builds and runs the battle scene. The static InitBattleData coroutine loads the map's collision
 * data from a BSP or SCE file into a new World, loads the battle config and effects, and then
 * instantiates the map visuals. Awake starts AwakeAsync, which builds the HUD panels from asset
 * bundles according to race type and observer flag, then places the player at the born point set
 * by LoadMap and tells the server loading succeeded. AwakeAsync ends by setting AwakeOK, which
 * gates Update's per-frame manager calls. Event handlers load extra bundles at runtime, and
 * ClearCache resets the shared managers.
 */
using System.Collections;
using System.Collections.Generic;
using BSPLib.Loader;
using BSPLib.Trace;
using UnityEngine;
using SSJJ.Trace;
using SCELib.Parse;
using SSJJ.Data;
using SCELib;
using LitJson;
using SSJJ;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Login;
using SSJJ.Scene;
using SSJJ.Server;
using SSJJ.Animation;

namespace SSJJ.Battle
{
    public class BattleScene : MonoBehaviour
    {
        /// <summary>
        /// Root that AddUI parents every panel under. It is created in GenerateUI, so AddUI cannot
        /// run before that point.
        /// </summary>
        public GameObject UIPool;
        public GameObject BspObject;
        public Camera UICamera;
        /// <summary>
        /// Located by the name "MyPlayer" in InitPlayerPosition. It is not assigned anywhere else.
        /// </summary>
        Transform Player;
        /// <summary>
        /// bigHeadUI, headUI, middleUI, raderMapUI and smallMapUI are kept so Update can hide them
        /// while scoped. Each stays null when the mode or observer path does not create it, and
        /// Update checks every one for null.
        /// </summary>
        public GameObject bigHeadUI;
        public GameObject headUI;
        public GameObject middleUI;
        public GameObject topRightUI;
        public GameObject raderMapUI;
        public GameObject smallMapUI;
        /// <summary>
        /// Assigned only on the non-observer path of GenerateUI.
        /// </summary>
        public GameObject HeroWeaponBoradcast;
        /// <summary>
        /// Holds the names of bundles whose load is in progress. LoadBundleList adds a name before
        /// loading and removes it afterwards, so it only blocks duplicates while that load is still
        /// running.
        /// </summary>
        public List<string> AlreadyStartLoadedBundleList = new List<string>();
        /// <summary>
        /// Awake returns as soon as the coroutine starts, so Update may run before setup ends.
        /// AwakeOK is what keeps Update idle until then.
        /// </summary>
        public void Awake()
        {
            StartCoroutine(AwakeAsync());
        }

        IEnumerator AwakeAsync()
        {
            Application.targetFrameRate = 45;
            // Registers this component with EventBehavior. OnDisable undoes this with ClearEvent.
            EventBehavior.GenEvent(this);
            // Waits for every frame of GenerateUI, so the player is positioned and loading is
            // reported only after all panels exist.
            yield return StartCoroutine(GenerateUI());
            yield return null;

            InitPlayerPosition();
            PlayerTopUIManager.TopUIFactory();
            // OnDestroy removes a new delegate built from the same method. The removal still
            // matches because C# compares delegates by target and method.
            BattleGameManager.Instance.Server.DisconnectEvent += new BattleServerDisconnectDelegate(onServerDisconnect);
            yield return null;
            // Sent only after the UI is built and the player is placed.
            BattleGameManager.Instance.SendLoadingSuccess();
            // Set last so that Update's manager calls never see half-built UI or an unplaced
            // player.
            AwakeOK = true;
        }

        /// <summary>
        /// Yields a frame between steps to spread the work. LoadMap must come before GenerateWorld,
        /// which uses the same map bundle name. EffectManager.Init must come before GenerateWorld,
        /// which calls LoadSceneEffect. hasSmallMap reads BattleConfig.TacticalMapOn, so
        /// GenerateUI's map choices depend on the config loaded here.
        /// </summary>
        public static IEnumerator InitBattleData()
        {
            LoadMap();
            yield return null;
            BattleConfig.Load();
            yield return null;
            SSJJ.Render.EffectManager.Ins.Init();
            yield return null;
            GenerateWorld();
        }

        /// <summary>
        /// Builds the HUD in groups, yielding a frame between groups. Observers get only the
        /// observer panels plus the shared panels further down. Players get head, bag, joystick,
        /// mode-specific panels and the map pair.
        /// </summary>
        private IEnumerator GenerateUI()
        {
            // GetBundle fetches bundles that are already loaded. ua is the main bundle used for
            // most panels. Rarer bundles are fetched inside the branch that needs them.
            AssetBundle ua = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset");
            AssetBundle ub = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_bio");
            AssetBundle uc = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_bighead");
            AssetBundle ud = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_blast");
            AssetBundle ue = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_death");
            AssetBundle uf = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_pve");
            AssetBundle ug = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_groupgunking");

            AssetBundle uh = Loader.AssetManager.GetBundle("FX/fx_asset");
            AssetBundle ui = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_gunking");

            UIPool = new GameObject("UIPool");
            // Requires a scene object named "UICamera" that carries a Camera. Every canvas made by
            // AddUI renders through it.
            UICamera = GameObject.Find("UICamera").GetComponent<Camera>();

            // Copies the observer flag from the room user. Without a lobby or room user,
            // isObserver keeps whatever value it already had.
            if (LobbyManager.Instance != null && LobbyManager.Instance.roomUser != null)
            {
                ClientEntityManager.Instance.isObserver = LobbyManager.Instance.roomUser.observerFlag;
            }

            // ButtonUI is added for both observers and players.
            GameObject buttonUI = AddUI(ua, "Scenes/scene_battle_asset", "ButtonUI");

            yield return null;

            // On this path headUI, middle panels and map panels are never created, so those fields
            // stay null.
            if (ClientEntityManager.Instance.isObserver)
            {
                AssetBundle uj = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_observermode");
                AddUI(uj, "Scenes/scene_battle_asset_observermode", "ObserverModeUI");
                if (BattleGameManager.Instance.RaceType == RaceType.BiblicalFinalBattle)
                {
                    AssetBundle ak = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_finalbio");
                    AddUI(ak, "Scenes/scene_battle_asset_finalbio", "FinalBioUI");
                }
            }
            else
            {
                headUI = AddUI(ua, "Scenes/scene_battle_asset", "HeadPanelUI");
                // The head panel's first child is offset by the map layout: x = -30 without a
                // small map and x = 140 with one. ResetHeadPanelUIAnchorPosition later moves it to
                // x = 80.
                if (!hasSmallMap())
                {
                    headUI.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(-30f, 0);
                    headUI.transform.GetChild(0).localScale = Vector3.one;
                }
                else
                {
                    headUI.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(140, 0);
                    headUI.transform.GetChild(0).localScale = Vector3.one;
                }
                yield return null;

                HeroWeaponBoradcast = AddUI(ua, "Scenes/scene_battle_asset", "HeroWeaponBoradcast");
                AddUI(ua, "Scenes/scene_battle_asset", "BagUI");

                // StrokeAnalysisUI is added only when the mode is neither PVE nor bio.
                if (!Rule.isPve(BattleGameManager.Instance.RaceType) && !Rule.isBioMode(BattleGameManager.Instance.RaceType))
                {
                    AddUI(ua, "Scenes/scene_battle_asset", "StrokeAnalysisUI");
                }
                yield return null;

                AddUI(ua, "Scenes/scene_battle_asset", "JoystickUI");

                yield return null;

                // Only the first matching mode in this chain adds its panel. For explode modes,
                // the ghost or bounty panel is added on top of BlastUI.
                if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
                {
                    AddUI(ub, "Scenes/scene_battle_asset_bio", "BioUI");
                    if (BattleGameManager.Instance.RaceType == RaceType.BiblicalFinalBattle)
                    {
                        AssetBundle ak = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_finalbio");
                        AddUI(ak, "Scenes/scene_battle_asset_finalbio", "FinalBioUI");
                    }
                }
                else if (Rule.isBigHeadMode(BattleGameManager.Instance.RaceType))
                {
                    bigHeadUI = AddUI(uc, "Scenes/scene_battle_asset_bighead", "BigHead_UI");
                }
                else if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
                {
                    AddUI(ug, "Scenes/scene_battle_asset_groupgunking", "GroupGunkingUI");
                }
                else if (Rule.isPve(BattleGameManager.Instance.RaceType))
                {
                    AddUI(uf, "Scenes/scene_battle_asset_pve", "PVE_UI");
                }
                else if (Rule.isExploade(BattleGameManager.Instance.RaceType))
                {
                    AddUI(ud, "Scenes/scene_battle_asset_blast", "BlastUI");
                    if (Rule.isGhostExpode(BattleGameManager.Instance.RaceType))
                    {
                        AssetBundle ug1 = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_ghostexplode");
                        AddUI(ug1, "Scenes/scene_battle_asset_ghostexplode", "GhostExplodeUI");
                    }
                    else if (Rule.IsBountyMode(BattleGameManager.Instance.RaceType))
                    {
                        AssetBundle ug1 = Loader.AssetManager.GetBundle("Scenes/scene_battle_bountyexplode");
                        AddUI(ug1, "Scenes/scene_battle_bountyexplode", "BountyExplodeUI");
                    }
                }

                // These independent checks can add panels on top of whichever panel the chain
                // above chose.
                if (Rule.isBladeStronghold(BattleGameManager.Instance.RaceType))
                {
                    AssetBundle ug1 = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_bladestronghold");
                    AddUI(ug1, "Scenes/scene_battle_asset_bladestronghold", "BladeStrongholdUI");
                }

                yield return null;

                if (Rule.isMechRule(BattleGameManager.Instance.RaceType))
                {
                    AssetBundle um = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_mechwarriors");
                    AddUI(um, "Scenes/scene_battle_asset_mechwarriors", "MechWarriorUI");
                }
                if (Rule.isExploade(BattleGameManager.Instance.RaceType))
                {
                    AssetBundle aj = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_tacticssound");
                    AddUI(aj, "Scenes/scene_battle_asset_tacticssound", "TacticsSoundUI");
                }
                yield return null;

                // Fetches the main bundle again under a new local and loads ObserverUI from it.
                if (Rule.IsObserverMode(BattleGameManager.Instance.RaceType))
                {
                    AssetBundle uo = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset");
                    AddUI(uo, "Scenes/scene_battle_asset", "ObserverUI");
                }

                if (Rule.isDeathRule(BattleGameManager.Instance.RaceType))
                {
                    AddUI(ue, "Scenes/scene_battle_asset_death", "DeathMatchUI");
                }
                yield return null;

                // After AddUI parents BattleUI under UIPool, this moves it to the scene root, so
                // it no longer follows UIPool.
                GameObject battleUI = AddUI(ua, "Scenes/scene_battle_asset", "BattleUI");
                battleUI.transform.SetParent(null);
            }

            yield return null;

            // From here on the code runs for observers and players alike. TopRightUI is skipped
            // only for PVE.
            if (!Rule.isPve(BattleGameManager.Instance.RaceType))
            {
                topRightUI = AddUI(ua, "Scenes/scene_battle_asset", "TopRightUI");
            }
            AddUI(ua, "Scenes/scene_battle_asset", "SelfKillUI");
            yield return null;

            // Chooses one middle panel. Only the default MiddlePanelUI is stored in middleUI, so
            // it is the only middle panel Update toggles. Rob-chicken modes get no middle panel
            // and receive RobChickenUI below instead.
            if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
                AddUI(ub, "Scenes/scene_battle_asset_bio", "MiddlePanelUI_BIO");
            else if (Rule.isPersonal(BattleGameManager.Instance.RaceType))
            {
                if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType))
                    AddUI(ui, "Scenes/scene_battle_asset_gunking", "Gunking_UI");
                else
                {
                    AssetBundle up = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_personal");
                    AddUI(up, "Scenes/scene_battle_asset_personal", "MiddlePanelUI_Personal");
                }
            }
            else if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType))
                AddUI(ug, "Scenes/scene_battle_asset_groupgunking", "MiddlePanelUI_GroupGunking");
            else if (Rule.isPve(BattleGameManager.Instance.RaceType))
            {
                AddUI(uf, "Scenes/scene_battle_asset_pve", "MiddlePanelUI_PVE");
            }
            else if (!Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
                middleUI = AddUI(ua, "Scenes/scene_battle_asset", "MiddlePanelUI");
            yield return null;

            if (Rule.isRobChickenRule(BattleGameManager.Instance.RaceType))
            {
                AssetBundle ur = Loader.AssetManager.GetBundle("Scenes/scene_battle_asset_robchicken");
                AddUI(ur, "Scenes/scene_battle_asset_robchicken", "RobChickenUI");
            }
            yield return null;

            // Both map panels are chosen together. TeamDeathMatch and DeathMatch share the same
            // prefabs, and PVE gets no map pair even when hasSmallMap is true.
            if (hasSmallMap())
            {
                if (Rule.isBioMode(BattleGameManager.Instance.RaceType))
                {
                    raderMapUI = AddUI(ua, "Scenes/scene_battle_asset", "BioRaderMap");
                    smallMapUI = AddUI(ua, "Scenes/scene_battle_asset", "BioSmallMap");
                }
                else if (BattleGameManager.Instance.RaceType == RaceType.Blade)
                {
                    raderMapUI = AddUI(ua, "Scenes/scene_battle_asset", "BladeRaderMap");
                    smallMapUI = AddUI(ua, "Scenes/scene_battle_asset", "BladeSmallMap");
                }
                else if (BattleGameManager.Instance.RaceType == RaceType.TeamDeathMatch)
                {
                    raderMapUI = AddUI(ua, "Scenes/scene_battle_asset", "DeathMatchRaderMap");
                    smallMapUI = AddUI(ua, "Scenes/scene_battle_asset", "DeathMatchSmallMap");
                }
                else if (BattleGameManager.Instance.RaceType == RaceType.DeathMatch)
                {
                    raderMapUI = AddUI(ua, "Scenes/scene_battle_asset", "DeathMatchRaderMap");
                    smallMapUI = AddUI(ua, "Scenes/scene_battle_asset", "DeathMatchSmallMap");
                }
                else if (!Rule.isPve(BattleGameManager.Instance.RaceType))
                {
                    if (Rule.isExploade(BattleGameManager.Instance.RaceType))
                    {
                        raderMapUI = AddUI(ua, "Scenes/scene_battle_asset", "BlastRaderMap");
                        smallMapUI = AddUI(ua, "Scenes/scene_battle_asset", "BlastSmallMap");
                    }
                    else if (Rule.isBladeStronghold(BattleGameManager.Instance.RaceType))
                    {
                        raderMapUI = AddUI(ua, "Scenes/scene_battle_asset", "BladeStrongholdRaderMap");
                        smallMapUI = AddUI(ua, "Scenes/scene_battle_asset", "BladeStrongholdSmallMap");
                    }
                    else
                    {
                        raderMapUI = AddUI(ua, "Scenes/scene_battle_asset", "RaderMap");
                        smallMapUI = AddUI(ua, "Scenes/scene_battle_asset", "SmallMap");
                    }
                }
            }
        }

        /// <summary>
        /// Instantiates the map's visual prefab, trying the "BSP" asset first and then "SCE". An
        /// empty bundle name skips everything without logging.
        /// </summary>
        private static void GenerateWorld()
        {
            // 取得地图资源包名称
            string mapBundleName = SceneResource.GetBattleMapBundleName();

            if (mapBundleName != "")
            {
                Object aData = BattleUtility.LoadAsset(mapBundleName, "BSP");
                if (aData == null)
                    aData = BattleUtility.LoadAsset(mapBundleName, "SCE");
                if (aData != null)
                {
                    GameObject aTemp = Object.Instantiate(aData, Vector3.zero, Quaternion.identity) as GameObject;

                    aTemp.name = "BSP";
                    aTemp.layer = LayerMask.NameToLayer("Map");
                    // Object.Destroy takes effect at the end of the frame, so childCount and the
                    // child indices stay stable while SquatTrigger is removed inside this loop.
                    for (int i = 0; i < aTemp.transform.childCount; i++)
                    {
                        if (aTemp.transform.GetChild(i).name == "SquatTrigger")
                        {
                            Object.Destroy(aTemp.transform.GetChild(i).gameObject);
                        }
                        else
                        {
                            aTemp.transform.GetChild(i).gameObject.layer = LayerMask.NameToLayer("Map");
                            aTemp.transform.GetChild(i).gameObject.isStatic = true;

                            // Replaces each non-skybox child's shader with the one of the same
                            // name, minus the "SSJJ/" prefix, from the weapon shader bundle. For
                            // example, "SSJJ/Foo" becomes "Foo". Every such child must have a
                            // Renderer, and reading .material gives it its own material instance.
                            if (!aTemp.transform.GetChild(i).name.StartsWith("Skybox"))
                            {
                                string shaderName = aTemp.transform.GetChild(i).GetComponent<Renderer>().material.shader.name.Replace("SSJJ/", "");
                                aTemp.transform.GetChild(i).GetComponent<Renderer>().material.shader = BattleUtility.LoadAsset<Shader>("Weapons/weapon_shader", shaderName);
                            }

                            // On device levels 0 and 1, skybox children are kept but deactivated.
                            if (NewDeviceManager.DeviceLevel <= 1)
                            {
                                if (aTemp.transform.GetChild(i).name.StartsWith("Skybox"))
                                    aTemp.transform.GetChild(i).gameObject.SetActive(false);
                            }
                        }
                    }

                    SSJJ.Render.EffectManager.Ins.LoadSceneEffect();
                }
                else
                    UnityEngine.Debug.LogError(mapBundleName + " is not found!");
            }
        }

        /// <summary>
        /// Lifts the main camera to the view height and moves "MyPlayer" to
        /// BattleGameManager.bornPoint. On BSP maps, that point is set by LoadMap.
        /// </summary>
        private void InitPlayerPosition()
        {
            Camera aMainCamera = Camera.main;
            aMainCamera.transform.localPosition = new Vector3(0, MyPlayerManager.Instance.viewOrgHeight, 0f);

            Player = GameObject.Find("MyPlayer").transform;
            Player.position = BattleGameManager.Instance.bornPoint;
        }

        /// <summary>
        /// 测试WEEngine
        /// </summary>
        public void WeEngineTest()
        {
            /* WEENGINE的示例代码
			 * 创建一个世界范围内不受重量影响的可以穿透（人物可以通过）的Box碰撞体 BSPgroup1
			 */
            GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
            // Creates three 100-unit cubes on the Map layer, 100 units apart along x, at x = 2900,
            // 2800 and 2700. The first is kinematic, the second is a non-kinematic body without
            // gravity, and the third has no Rigidbody.
            cube.transform.localScale = Vector3.one * 100;
            //代码的世界坐标系中的位置
            cube.transform.localPosition = new Vector3(2900,50,3940);
            //添加碰撞盒
            cube.layer = LayerMask.NameToLayer("Map");
            //增加一个方便在场景中寻找的 name
            cube.name = "BSPgroup1";
            //添加刚体
            cube.AddComponent<Rigidbody>();
            //刚体不自动运动
            cube.GetComponent<Rigidbody>().isKinematic = true;
            //刚体的重力消失
            cube.GetComponent<Rigidbody>().useGravity = false;

            //材质的颜色
            cube.GetComponent<Renderer>().material.color = Color.red;

            GameObject cube1 = GameObject.CreatePrimitive(PrimitiveType.Cube);
            cube1.transform.localScale = Vector3.one * 100;
            //代码的世界坐标系中的位置
            cube1.transform.localPosition = new Vector3(2800, 50, 3940);
            //添加碰撞盒
            cube1.layer = LayerMask.NameToLayer("Map");
            //增加一个方便在场景中寻找的 name
            cube1.name = "BSPgroup2";
            //添加刚体
            cube1.AddComponent<Rigidbody>();
            //刚体可以自动运动
            cube1.GetComponent<Rigidbody>().isKinematic = false;
            //刚体的重力消失
            cube1.GetComponent<Rigidbody>().useGravity = false;
            //材质的颜色
            cube1.GetComponent<Renderer>().material.color = Color.blue;



            GameObject cube2 = GameObject.CreatePrimitive(PrimitiveType.Cube);
            cube2.transform.localScale = Vector3.one * 100;
            //代码的世界坐标系中的位置
            cube2.transform.localPosition = new Vector3(2700, 50, 3940);
            //添加碰撞盒
            cube2.layer = LayerMask.NameToLayer("Map");
            //增加一个方便在场景中寻找的 name
            cube2.name = "BSPgroup3";
            //材质的颜色
            cube2.GetComponent<Renderer>().material.color = Color.green;
        }

        public void OnDisable()
        {
            // Removes the registration made by EventBehavior.GenEvent in AwakeAsync.
            EventBehavior.ClearEvent(this);
        }

        public void OnApplicationPause(bool pause)
        {
            // Unity calls this on both pause and resume. Each call empties the server's queued TCP
            // packets.
            BattleGameManager.Instance.Server.clearTcpPacketQueue();
        }
        /// <summary>
        /// Dispatches by event name to the same actions as the three GenEventable methods below.
        /// The FireBullets check is a separate if statement, not part of the else-if chain.
        /// </summary>
        private void handleEvent(string name, System.Object args)
        {
            if (name == "LoadNewBundleList")
            {
                var bundleList = args as List<string>;
                StartCoroutine(LoadBundleList(bundleList));
            }
            else if (name == "ResetHeadPanelUIAnchorPosition")
            {
                headUI.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(80f, 0);
                headUI.transform.GetChild(0).localScale = Vector3.one;
            }

            if (name == "FireBullets")
            {
                // Sends one stat event for the mode (PVE, robot, or otherwise PVP), then always
                // sends the general in-battle event.
                if (Rule.isPve(BattleGameManager.Instance.RaceType))
                    Loader.AnalyzeManager.SendStatEvent(29, null);//进行PVE战斗
                else if(Rule.IsRobotMode(BattleGameManager.Instance.RaceType))
                    Loader.AnalyzeManager.SendStatEvent(27, null);//人机战斗
                else
                    Loader.AnalyzeManager.SendStatEvent(28, null);//PVP战斗

                Loader.AnalyzeManager.SendStatEvent(26, null);//战斗中
            }
        }

        /// <summary>
        /// GenEventable binds this method to the event name given in the attribute.
        /// </summary>
        [GenEventable("LoadNewBundleList")]
        public void LoadNewBundleList(System.Object args)
        {
            var bundleList = args as List<string>;
            StartCoroutine(LoadBundleList(bundleList));
        }

        [GenEventable("ResetHeadPanelUIAnchorPosition")]
        public void ResetHeadPanelUIAnchorPosition(System.Object args)
        {
            // Needs headUI, which only the non-observer path of GenerateUI creates.
            headUI.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(80f, 0);
            headUI.transform.GetChild(0).localScale = Vector3.one;
        }

        [GenEventable("FireBullets")]
        public void FireBullets(System.Object args)
        {
            if (Rule.isPve(BattleGameManager.Instance.RaceType))
                Loader.AnalyzeManager.SendStatEvent(29, null);//进行PVE战斗
            else if(Rule.IsRobotMode(BattleGameManager.Instance.RaceType))
                Loader.AnalyzeManager.SendStatEvent(27, null);//人机战斗
            else
                Loader.AnalyzeManager.SendStatEvent(28, null);//PVP战斗

            Loader.AnalyzeManager.SendStatEvent(26, null);//战斗中
        }

        /// <summary>
        /// Acts as a busy flag. While a list is loading, any new LoadBundleList request is dropped
        /// rather than queued.
        /// </summary>
        bool lastLoadSuccessed = true;
        private IEnumerator LoadBundleList(List<string> bundleList)
        {
            // An empty list is ignored without touching the flag.
            if (bundleList.Count != 0 && lastLoadSuccessed)
            {
                lastLoadSuccessed = false;
                int nameOrderIndex = -1;
                // If the last entry is the marker "first", "third" or "scene", it becomes order
                // index 0, 1 or 2 and is removed from the caller's list. For example,
                // ["Weapons/weapon_x", "first"] becomes ["Weapons/weapon_x"] with index 0.
                // Otherwise the index stays -1 and the last entry is treated as a bundle.
                string name = bundleList[bundleList.Count - 1];

                if (name == "third")
                {
                    nameOrderIndex = 1;
                    bundleList.RemoveAt(bundleList.Count - 1);
                }
                if (name == "first")
                {
                    nameOrderIndex = 0;
                    bundleList.RemoveAt(bundleList.Count - 1);
                }
                if (name == "scene")
                {
                    nameOrderIndex = 2;
                    bundleList.RemoveAt(bundleList.Count - 1);
                }

                string loadBundleName = "";
                List<string> resWeaponNameCache = new List<string>();
                List<string> resBodyNameCache = new List<string>();
                foreach (string key in bundleList)
                {
                    loadBundleName = key;
                    // A "_tex" key maps to its base bundle: "Weapons/weapon_x_tex" becomes
                    // "Weapons/weapon_x". Such keys do not start a load themselves and only run
                    // the preload steps if the base bundle is already present.
                    if (key.EndsWith("_tex")) loadBundleName = loadBundleName.Substring(0, loadBundleName.Length - 4);

                    if (AlreadyStartLoadedBundleList.Contains(loadBundleName))
                        continue;
                    else
                        AlreadyStartLoadedBundleList.Add(loadBundleName);

                    if (!key.EndsWith("_tex"))
                    {
                        // Waits for the bundle load at low thread priority before any preload step
                        // runs.
                        yield return StartCoroutine(Loader.AssetManager.LoadBundle(loadBundleName, ThreadPriority.Low, null));
                    }

                    AlreadyStartLoadedBundleList.Remove(loadBundleName);

                    // Half-second pauses spread the preload work across frames.
                    yield return new WaitForSeconds(0.5f);

                    // The preload steps below run only if the bundle is available. A failed load
                    // just moves on to the next key.
                    if (Loader.AssetManager.GetBundle(loadBundleName) != null) // already download loaded
                    {
                        // The body name is the text after the first underscore. For example,
                        // "Characters/character_abc" gives "abc". Bundles ending in hand, common,
                        // common_animation or _animator are skipped.
                        if (loadBundleName.StartsWith("Characters/character_"))
                        {
                            int bundleIndex = loadBundleName.IndexOf('_', 0);
                            string bodyName = loadBundleName.Substring(bundleIndex + 1);
                            if (!bodyName.EndsWith("hand") && !bodyName.EndsWith("common") && !bodyName.EndsWith("common_animation") && !bodyName.EndsWith("_animator"))
                            {
                                yield return SSJJ.Loading.LoadingScene.PreloadBodyAsset(bodyName, resBodyNameCache);

                                AnimationManager.Instance.CreateCareerAnimation(bodyName);
                                yield return new WaitForSeconds(0.5f);
                            }
                        }
                        else if (key.StartsWith("Weapons/weapon_") && !key.EndsWith("_tex"))
                        {
                            int firstIndex = key.IndexOf('_', 0);
                            int order = key.IndexOf("_tex");
                            string writeName = key.Substring(firstIndex + 1);
                            resWeaponNameCache.Add(writeName);
                            
                            yield return SSJJ.Loading.LoadingScene.PreloadFirstWeaponAsset(writeName);

                            // With order index 0 ("first"), only the first-weapon preload runs.
                            if (nameOrderIndex != 0 && nameOrderIndex != 3)
                            {
                                SSJJ.Loading.LoadingScene.PreloadWeaponAsset(writeName, nameOrderIndex);
                            }
                            yield return new WaitForSeconds(0.5f);

                            AnimationData.CreateViewAnimationArray(writeName);
                            yield return new WaitForSeconds(0.5f);
                        }
                        else if (loadBundleName.StartsWith("Accessory/accessory_"))
                        {
                            int nameOrderIndexPre = loadBundleName.IndexOf("_", 0);
                            string body = loadBundleName.Substring(nameOrderIndexPre + 1);
                            SSJJ.Loading.LoadingScene.PreloadAccessoryAsset(body);
                            yield return new WaitForSeconds(0.1f);
                        }
                    }
                }

                // Runs after all bundles are done. Every collected weapon is recorded with the
                // same order index, and the collected bodies are then preloaded through
                // ResourceManager.
                foreach (string key in resWeaponNameCache)
                {
                    SSJJ.Loading.LoadingScene.PreloadWeaoponRecord(key, nameOrderIndex);
                }
                foreach (string key in resBodyNameCache)
                {
                    SSJJ.Manager.ResourceManager.Instance.PreloadBody(key);
                }

                lastLoadSuccessed = true;
            }
        }

        /// <summary>
        /// The prefab lookup runs once for the error log and again for Instantiate. The root object
        /// must carry a Canvas, which is set to ScreenSpaceCamera with UICamera. BlastUI is then
        /// switched to ScreenSpaceOverlay. Passing visible = false returns the panel deactivated.
        /// </summary>
        public GameObject AddUI(AssetBundle bundle, string bundleName, string name, bool visible = true)
        {
            if (BattleUtility.LoadAsset(bundle, name, bundleName) == null)
                Debug.LogError(string.Format("{0} {1}", bundleName, name));
            GameObject ret = Object.Instantiate(BattleUtility.LoadAsset(bundle, name, bundleName)) as GameObject;
            ret.name = name;
            ret.transform.SetParent(UIPool.transform);
            Canvas canvas = ret.GetComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = UICamera;

            if (name.Equals("BlastUI"))
            {
                canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            }
            if (!visible)
                ret.SetActive(false);
            return ret;
        }
        /// <summary>
        /// Loads from Resources instead of a bundle and parents the instance under UIPool. It
        /// returns null, after logging, when no prefab exists under that name.
        /// </summary>
        public GameObject LoadFromRes(string name)
        {
            var go = Resources.Load<GameObject>(name);
            if (go)
            {
                go = Object.Instantiate<GameObject>(go);
                go.name = name;
                go.transform.SetParent(UIPool.transform);
            }
            else
            {
                Debug.LogError("BountyExplodeUI is null");
            }
            return go;
        }

        public void Start()
        {
            UnityEngine.Debug.Log("===================================Time 4 ===> " +  Time.realtimeSinceStartup);
            // Creates one InstantiateHelper only if no object with that name exists yet. Its
            // component type is resolved by name from the SSJJ assembly.
            if (GameObject.Find("InstantiateHelper") == null)
            {
                GameObject aGameObject = new GameObject("InstantiateHelper");
                aGameObject.AddComponent(Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Utility.InstantiateHelper"));
            }

            // Sends the scene stat event for the mode, then the general battle-scene event.
            if (Rule.isPve(BattleGameManager.Instance.RaceType))
                Loader.AnalyzeManager.SendStatEvent(25, null);//PVE战斗场景
            else if(Rule.IsRobotMode(BattleGameManager.Instance.RaceType))
                Loader.AnalyzeManager.SendStatEvent(23, null);//人机战斗场景
            else
                Loader.AnalyzeManager.SendStatEvent(24, null);//PVP战斗场景
            Loader.AnalyzeManager.SendStatEvent(22, null);//战斗场景中
            // Invoked by method name, so renaming heartBeat would silently stop the calls. The
            // first call comes after 1 s, then every 30 s.
            InvokeRepeating( "heartBeat", 1,30);
        }

        private void heartBeat()
        {
            // Forwards the heartbeat to LobbyManager.
            LobbyManager.Instance.heartBeat();
        }

        public void OnDestroy()
        {
            // Cursor visibility is restored only on PC.
            if (Loader.PlatformManager.IsPC) Cursor.visible = true;
            BattleGameManager.Instance.Server.DisconnectEvent -= new BattleServerDisconnectDelegate(onServerDisconnect);
        }

        bool AwakeOK = false;

        /// <summary>
        /// Does nothing until AwakeAsync finishes. After that, each frame zeroes the World trace
        /// and tree counters before any manager runs.
        /// </summary>
        public void Update()
        {
            if (AwakeOK == false)
                return;

            World.TraceCount = 0;
            World.TreeCount = 0;

            // While not in game, ExitBattle is raised on every frame and no manager is updated.
            if (LoginManager.isInGameing == false)
            {
                EventManager.Instance.RaiseEvent("ExitBattle", null, null, true);
                return;
            }

            // Runs the battle manager, then entities, then the local player, then rendering.
            BattleGameManager.Instance.Update();

            ClientEntityManager.Instance.Update();

            MyPlayerManager.Instance.Update();


            RenderManager.Instance.Update();

            // While the first-person aim state is Awp or Awp_Hero, the tracked HUD panels are
            // hidden. Otherwise they are shown again, with the radar only if
            // BaseRaderUI.showSmallMap is set. The activeSelf checks avoid calling SetActive on
            // every frame.
            if (RenderManager.Instance.FirstPerson != null)
            {
                if (RenderManager.Instance.FirstPerson.state == SSJJ.Render.FX.AimState.Awp
                    || RenderManager.Instance.FirstPerson.state == SSJJ.Render.FX.AimState.Awp_Hero)
                {
                    if (bigHeadUI != null && bigHeadUI.activeSelf) bigHeadUI.SetActive(false);
                    if (headUI != null && headUI.activeSelf) headUI.SetActive(false);
                    if (raderMapUI != null && raderMapUI.activeSelf) raderMapUI.SetActive(false);
                    if (smallMapUI != null && smallMapUI.activeSelf) smallMapUI.SetActive(false);
                    if (middleUI != null && middleUI.activeSelf) middleUI.SetActive(false);
                }
                else
                {
                    if (bigHeadUI != null && !bigHeadUI.activeSelf) bigHeadUI.SetActive(true);
                    if (headUI != null && !headUI.activeSelf) headUI.SetActive(true);
                    if (middleUI != null && !middleUI.activeSelf) middleUI.SetActive(true);
                    if (raderMapUI != null && !raderMapUI.activeSelf && BaseRaderUI.showSmallMap) raderMapUI.SetActive(true);
                    if (smallMapUI != null && !smallMapUI.activeSelf) smallMapUI.SetActive(true);
                }
            }
        }

        void LateUpdate()
        {
            //AttackTarget必须放在LateUpdate中。Update中会造成坦克第一视角自动跟随有一帧的延迟
            if (MyPlayerManager.Instance.CurrentWeapon != null)
                MyPlayerManager.Instance.CurrentWeapon.AttackTargetMobileLate();
            // Third-person players are updated after every Update of this frame.
            ThirdPlayerManager.Instance.LateUpdate();
        }

        int printTime(System.DateTime dt)
        {
            // Returns the milliseconds elapsed since dt, truncated to int.
            return (int)(System.DateTime.Now - dt).TotalMilliseconds;
        }
        /// <summary>
        /// Returns false whenever the tactical map is off. For scenes 102, 5, 12 and 45, group mode
        /// with auto fire returns true. Otherwise group, personal, special, group gunking and mech
        /// modes return false, and only the listed scenes return true. For example, scene 45 in
        /// group mode without auto fire returns false, while scene 45 in another allowed mode
        /// returns true.
        /// </summary>
        public static bool hasSmallMap()
        {
            if (!BattleConfig.TacticalMapOn)
                return false;

            var roomId = LoginManager.SceneID;
            switch (roomId)
            {
                case 102:
                case 5:
                case 12:
                case 45:
                    {
                        if (Rule.isGroupMode(BattleGameManager.Instance.RaceType) && BattleGameManager.Instance.IsAutoFireMode)
                            return true;
                    }break;
            }

            if (Rule.isGroupMode(BattleGameManager.Instance.RaceType)) return false;
            if (Rule.isPersonal(BattleGameManager.Instance.RaceType)) return false;
            if (Rule.isSpecialMode(BattleGameManager.Instance.RaceType)) return false;
            if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType)) return false;
            if (Rule.isMechRule(BattleGameManager.Instance.RaceType)) return false;


            switch (roomId)
            {
                case 31:
                case 49:
                case 45:
                case 40:
                case 1:
                case 2:
                case 78:
                case 14:

                    return true;
            }

            return false;
        }
        /// <summary>
        /// Reads "map_&lt;SceneID&gt;.bsp.bytes", ".sce.bytes" and "scene.json" from the already
        /// loaded map bundle. For example, SceneID 31 reads "map_31.bsp.bytes". BSP data takes
        /// priority over SCE.
        /// </summary>
        private static void LoadMap()
        {
            string mapBundleName = "";
            var roomId = LoginManager.SceneID;
            mapBundleName = SceneResource.GetBattleMapBundleName();

            AssetBundle mapBundle = Loader.AssetManager.GetBundle(mapBundleName);

            TextAsset aSBPData = mapBundle.LoadAsset<TextAsset>("map_" + roomId + ".bsp.bytes");
            TextAsset aSCEData = mapBundle.LoadAsset<TextAsset>("map_" + roomId + ".sce.bytes");
            TextAsset aSceneConfig = mapBundle.LoadAsset<TextAsset>("scene.json");
            BSPClipMap aClipMap = new BSPClipMap();
            // scene.json supplies the break entities and born points for the clip map before BSP
            // loading.
            if (aSceneConfig != null)
            {
                BuffJsonDatas buffDatasJson = JsonUtility.FromJson<BuffJsonDatas>(aSceneConfig.text);
                aClipMap.breakData = BSPLoaderUtility.LoadBreakEntityFromJson(buffDatasJson);
                aClipMap.bornPointData = BSPLoaderUtility.LoadBornPointEntityFromJson(buffDatasJson);
            }

            if (aSBPData != null)
            {
                TextAsset brushText = mapBundle.LoadAsset<TextAsset>("brush.bytes");
                byte[] brushData = null;
                // The brush data is optional and passed to World as null when absent.
                if (brushText != null)
                    brushData = brushText.bytes;

                BSPClipMapLoader.Load(aSBPData.bytes, aClipMap, null);

                // Thrust areas, ladders and move data come from one shared XML file, filtered by
                // room ID. They are then parsed into SceneMoveConst.
                var m_sceneMoveConfigBundle = BattleUtility.LoadAsset<TextAsset>("Scenes/scene_battle_asset", "sceneMoveConfig.xml");

                aClipMap.thrustAreaList = SceneMoveConfigLoader.LoadThrustArea(m_sceneMoveConfigBundle.text, roomId);
                aClipMap.moveLadderList = SceneMoveConfigLoader.LoadMoveLadders(m_sceneMoveConfigBundle.text, roomId);
                aClipMap.sceneMoveData = SceneMoveConfigLoader.LoadSceneMoveData(m_sceneMoveConfigBundle.text, roomId);
                Model.SceneMoveConst.parse(aClipMap.sceneMoveData);

                BattleGameManager.Instance.World = new World(aClipMap, aSBPData.bytes, brushData, "BSP");
                // A user on the EnemyCamp team gets that team's born point. Everyone else,
                // including when there is no room user, gets the other team's point. The SCE path
                // leaves bornPoint unchanged.
                if (LobbyManager.Instance.roomUser != null)
                    BattleGameManager.Instance.bornPoint = BattleGameManager.Instance.World.mp.GetTeamBornPoint(LobbyManager.Instance.roomUser.team == TeamType.EnemyCamp).point.UnityVector3;
                else
                    BattleGameManager.Instance.bornPoint = BattleGameManager.Instance.World.mp.GetTeamBornPoint(false).point.UnityVector3;
            }
            else if (aSCEData != null)
            {
                SceReader.Read(aSCEData.bytes, aClipMap);
                BattleGameManager.Instance.World = new World(aClipMap, aSCEData.bytes, null, "SCE");
            }
            else
                Debug.LogError("Error no map data!");
        }

        private void onServerDisconnect(Server.CloseType type, string message)
        {
        }
        /// <summary>
        /// PVE tower state is cleared only when a tower ID is set. All the listed managers are then
        /// reset, the pool is cleaned, and the battle state returns to Idle.
        /// </summary>
        public static void ClearCache()
        {
            if (PVEUI.TowerID != 0)
            {
                PVEUI.BossID = 0;
                PVEUI.TowerID = 0;
                PveTowerEntityManager.Instance.pveTower = null;
                PveTowerEntityManager.Instance.lastTowerState = -1;
                BattleGameManager.Instance.PlayerInfoList.startNewSection();
                PassiveSkillManager.Instance.PassiveSkillDic.Clear();
                TowerEventEntityManager.Instance.Clean();
                StudioSkillConditionManager.Instance.StudioSkillConditionDic.Clear();
            }

            RenderManager.Instance.Reset();
            ThirdPlayerManager.Instance.Reset();
            ClientEntityManager.Instance.Reset();
            SceneWeaponManager.Instance.Reset();
            SceneBuffManager.Instance.Reset();
            ResourceManager.Instance.Reset();
            BaseTopUI.Reset();
            BattleUtility.CleanPool();
            BattleGameManager.Instance.State = BattleGameState.Idle;
        }
    }
}
