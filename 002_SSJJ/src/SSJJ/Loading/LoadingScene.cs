/*
 * Runs the loading screen shown between scenes and preloads the assets the next scene needs. Awake
 * binds the UI, fills tables of localized string IDs per game mode and takes over the camera and
 * canvas. OnEnable starts the Loading coroutine, and Start picks a tip table from the race type.
 * Loading loads the target's bundles, pools character bodies, reads battle data when a battle map
 * is among the bundles, waits for lobby sign-in info and then adds the target scene additively.
 * Progress is shared through loadedCount, which UpdateProgressBar turns into tweens; the static
 * Preload helpers fill manager pools whose anchors survive scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Loader;
using Loader.Model;
using SSJJ.Battle;
using SSJJ.Event;
using SSJJ.Login;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using SSJJ.Server;
using SSJJ.Sound;
using SSJJ.Utility;
using Logger = UnityEngine.Logger;
using Object = UnityEngine.Object;
using SceneManager = Loader.SceneManager;
using Random = System.Random;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace SSJJ.Loading {
    /// <summary>
    /// Awake looks up most of its UI by GameObject name with GameObject.Find or ObjectUtility, so
    /// the loading scene must contain objects with exactly those names; a lookup that returns null
    /// makes the next member access throw.
    /// </summary>
    public class LoadingScene : MonoBehaviour {

        /// <summary>
        /// Progress runs on a scale of bundleCout units: 1.8 after bodies are pooled, 2.0 after
        /// battle data, 2.0 to 2.5 while the scene loads, and 3.0 when it completes. The bar is
        /// full at loadedCount == TotalProgress * bundleCout.
        /// </summary>
        public const float TotalProgress = 3.0f;
        /// <summary>
        /// Distance in UI units that ProgressTitleImage travels right of origin at full progress;
        /// UpdateProgressBar scales it by the raw progress fraction.
        /// </summary>
        float progressBarLength = 882;
        /// <summary>
        /// Last fill target handed to the tween. UpdateProgressBar only starts a new tween when the
        /// new target is larger than this, so the bar never moves backwards.
        /// </summary>
        float progressValue = 0.0f;

        /// <summary>
        /// PreInstantiateObject fetches each name in SpriteBundles from this bundle; AddSpriteAsset
        /// fills that list in Awake.
        /// </summary>
        public string AssetPath = "Scenes/scene_battle_asset";
        /// <summary>
        /// PreInstantiateObject passes this path with each name in SoundBundles to
        /// SoundManager.GetSound; AddSoundAsset fills that list in Awake.
        /// </summary>
        public string SoundPath = "Sound/sound_common";
        public List<string> SpriteBundles = new List<string>();
        public List<string> SoundBundles = new List<string>();

        public GameObject ContinueText;
        public GameObject ProgressTitleImage;
        public GameObject bg;
        public GameObject newbiebg;

        //存放tips提示数据的ArrayList
        ArrayList LoadingTips = new ArrayList();

        //存放提示种类的ArrayList
        ArrayList commonModel = new ArrayList();

        /// <summary>
        /// Each mode table holds LanguageManager string IDs. Index 0 is the mode title. For tables
        /// shown without a camp split, index 1 is the introduction and the rest are random tips.
        /// For tables shown with the split, indices 1 and 2 are per-team introductions and tips
        /// start at index 3.
        /// </summary>
        ArrayList commonModel1 = new ArrayList();

        ArrayList commonModel2 = new ArrayList();

        ArrayList explodeModel = new ArrayList();

        ArrayList bladeModel = new ArrayList();

        ArrayList gunkingModel = new ArrayList();

        ArrayList gunkingModel1 = new ArrayList();

        ArrayList biochemicalModel = new ArrayList();

        ArrayList final_biochemicalModel = new ArrayList();

        ArrayList titan_laboratoryModel = new ArrayList();

        ArrayList ghost_explodeModel = new ArrayList();

        ArrayList death_matchModel = new ArrayList();

        ArrayList death_explodeMode = new ArrayList();

        ArrayList bigheadMode = new ArrayList();

        ArrayList bigheadSniperMode = new ArrayList();

        ArrayList bigheadKnifeMode = new ArrayList();

        ArrayList robchickenMode = new ArrayList();

        ArrayList blade_strongholdMode = new ArrayList();

        ArrayList bounty_explodeMode = new ArrayList();

        ArrayList robotMode = new ArrayList();
        
        ArrayList mechwarriorMode = new ArrayList();
        
        /// <summary>
        /// The table that Update shows again on each rotation. The first ShowTips call with a
        /// non-null table stores it, and a call with null clears it.
        /// </summary>
        ArrayList copyTipsList = null;

        /// <summary>
        /// The split flag that goes with copyTipsList and is passed back to ShowTips on rotation.
        /// </summary>
        bool copyBool = false;
        /// <summary>
        /// Stays false until ShowTips has run once. Update rotates tips only when it is true, so
        /// the branch in Start that hides the texts also disables rotation.
        /// </summary>
        bool on_off = false;

        public Image ProgressImage;

        /// <summary>
        /// Anchored position of ProgressTitleImage taken in Awake before any tween has moved it;
        /// every position tween targets an offset from this point, not from the current position.
        /// </summary>
        private Vector3 origin;

        private DateTime loadBegin;
        private DateTime loadEnd;

        private DateTime t;

        /// <summary>
        /// Eleven sprites loaded in Awake as loadingProgressValue_0 through
        /// loadingProgressValue_10; the array size must match the loop count there.
        /// </summary>
        private Sprite[] progressTextImage = new Sprite[11];

        public Image progressTextImage1;
        public Image progressTextImage2;
        public Image progressTextImage3;

        public Image progressValuePercent;

        public GameObject WarningText;

        public Text ModelText;
        public Text IntroduceText;
        public Text TipsText;

        private float currentProgressValue = 0;

        private bool animLastProgress = false;

        private bool hideLoadingScene = false;

        /// <summary>
        /// Set to true in Update on any touch or left mouse press, and never set back to false
        /// here.
        /// </summary>
        private bool next = false;

        /// <summary>
        /// Static switch read by PreloadSceneWeaponAsset and PreloadThirdWeaponAsset before they
        /// instantiate anything. PreloadBodyAsset has a parameter with the same name that hides
        /// this field, so the field does not affect body pooling.
        /// </summary>
        public static bool preInstantiateObj = false;

        bool testMode = false;

        /// <summary>
        /// Runs before OnEnable and Start. It marks the lobby as loading, binds the UI and fills
        /// every tip table. Start relies on those tables, and UpdateProgressBar relies on origin,
        /// so both must be set here first.
        /// </summary>
        public void Awake() {


            // These flags are set before any lookup that could throw. LobbyManager.isLoading is
            // cleared again in goToSceneAdditiveCompleted, and the tutorial completion path does
            // not clear it.
            LoginManager.hasGotoLoading = true;
            LobbyManager.Instance.Scene = null;
            LobbyManager.Instance.isLoading = true;
            Debug.Log("in loading scene Awake");

            // Cleared before the Loading coroutine, started from OnEnable, calls
            // SceneManager.GotoSceneAdditiveAsync.
            SceneManager.async = null;

            ProgressTitleImage = ObjectUtility.FindObject("ProgressTitleImage");
            ContinueText = ObjectUtility.FindObject("ContinueText");
            ProgressImage = ObjectUtility.FindComponent<Image>("ProgressImage");
            // The fill starts at zero. UpdateProgressBar's first tween raises it to at least 0.14,
            // because that is the lowest value of its formula.
            ProgressImage.fillAmount = 0.0f;
            ModelText = ObjectUtility.FindComponent<Text>("ModelText");
            IntroduceText = ObjectUtility.FindComponent<Text>("IntroduceText");
            TipsText = ObjectUtility.FindComponent<Text>("TipsText");
            bg = ObjectUtility.FindObject("bg");
            newbiebg = ObjectUtility.FindObject("newbiebg");

            ContinueText.SetActive(false);

            // Must be read before UpdateProgressBar runs. A later read would pick up a position
            // that a tween has already shifted, and the marker would overshoot.
            origin = (ProgressTitleImage.transform as RectTransform).anchoredPosition3D;

            // Only fills the name lists; nothing is loaded from them until PreInstantiateObject
            // runs.
            AddSpriteAsset();
            AddSoundAsset();

            bg.GetComponent<Image>().SetNativeSize();
            // The tutorial scene uses its own background, and the normal one is hidden. For
            // channel ID 9 the tutorial background sprite is replaced from the loading bundle.
            // Every other scene hides the tutorial background.
            if (LoadingManager.SceneName == "NewBieScen2") {
                if (SSJJ.Channel.ChannelManager.CurrentChannel.ChannelID == 9) {
                    Sprite sprite =
                        AssetManager.GetSprite("Scenes/scene_loading_asset", "newbieloading_mi");
                    newbiebg.GetComponent<Image>().sprite = sprite;
                }
                bg.SetActive(false);
            } else newbiebg.SetActive(false);


            // Generic tips that ShowTips draws from when it gets a null table, which happens for
            // the tutorial, the login and race type -1.
            LoadingTips.Add(2297);
            LoadingTips.Add(2298);
            LoadingTips.Add(2299);
            LoadingTips.Add(2300);
            LoadingTips.Add(2301);
            LoadingTips.Add(2302);
            LoadingTips.Add(2303);

            // Same body as commonModel from index 1 onwards; only the title at index 0 differs.
            robotMode.Add(2433);
            robotMode.Add(2305);
            robotMode.Add(2306);
            robotMode.Add(2307);
            robotMode.Add(2308);
            robotMode.Add(2309);
            robotMode.Add(2310);
            robotMode.Add(2311);
            robotMode.Add(2312);
            robotMode.Add(2313);
            robotMode.Add(2314);

            commonModel.Add(1535);
            commonModel.Add(2305);
            commonModel.Add(2306);
            commonModel.Add(2307);
            commonModel.Add(2308);
            commonModel.Add(2309);
            commonModel.Add(2310);
            commonModel.Add(2311);
            commonModel.Add(2312);
            commonModel.Add(2313);
            commonModel.Add(2314);

            commonModel1.Add(1539);
            commonModel1.Add(2305);
            commonModel1.Add(2306);
            commonModel1.Add(2307);
            commonModel1.Add(2308);
            commonModel1.Add(2309);
            commonModel1.Add(2310);
            commonModel1.Add(2311);
            commonModel1.Add(2312);
            commonModel1.Add(2313);
            commonModel1.Add(2314);

            commonModel2.Add(1537);
            commonModel2.Add(2305);
            commonModel2.Add(2306);
            commonModel2.Add(2307);
            commonModel2.Add(2308);
            commonModel2.Add(2309);
            commonModel2.Add(2310);
            commonModel2.Add(2311);
            commonModel2.Add(2312);
            commonModel2.Add(2313);
            commonModel2.Add(2314);

            // Shown with the camp split, so index 1 or 2 becomes the introduction for the player's
            // team and the tips are drawn from indices 3 to 8.
            explodeModel.Add(86);
            explodeModel.Add(2315);
            explodeModel.Add(2316);
            explodeModel.Add(2317);
            explodeModel.Add(2318);
            explodeModel.Add(2319);
            explodeModel.Add(2320);
            explodeModel.Add(2321);
            explodeModel.Add(2322);


            // Eight entries and no camp split: index 1 is the introduction and the random tip
            // comes from indices 2 to 7.
            bladeModel.Add(128);
            bladeModel.Add(2323);
            bladeModel.Add(2324);
            bladeModel.Add(2325);
            bladeModel.Add(2326);
            bladeModel.Add(2327);
            bladeModel.Add(2312);
            bladeModel.Add(2328);


            gunkingModel.Add(141);
            gunkingModel.Add(2330);
            gunkingModel.Add(2331);
            gunkingModel.Add(2332);
            gunkingModel.Add(2333);
            gunkingModel.Add(2334);
            gunkingModel.Add(2335);
            gunkingModel.Add(2336);
            gunkingModel.Add(2337);


            // Same introduction and tips as gunkingModel under a different title; Start picks it
            // for group gun-king race types.
            gunkingModel1.Add(130);
            gunkingModel1.Add(2330);
            gunkingModel1.Add(2331);
            gunkingModel1.Add(2332);
            gunkingModel1.Add(2333);
            gunkingModel1.Add(2334);
            gunkingModel1.Add(2335);
            gunkingModel1.Add(2336);
            gunkingModel1.Add(2337);


            // The longest table: 18 entries, so the random tip is one of indices 2 to 17.
            biochemicalModel.Add(89);
            biochemicalModel.Add(2338);
            biochemicalModel.Add(2339);
            biochemicalModel.Add(2340);
            biochemicalModel.Add(2341);
            biochemicalModel.Add(2342);
            biochemicalModel.Add(2343);
            biochemicalModel.Add(2344);
            biochemicalModel.Add(2345);
            biochemicalModel.Add(2346);
            biochemicalModel.Add(2347);
            biochemicalModel.Add(2348);
            biochemicalModel.Add(2349);
            biochemicalModel.Add(2350);
            biochemicalModel.Add(2351);
            biochemicalModel.Add(2352);
            biochemicalModel.Add(2353);
            biochemicalModel.Add(2354);

            final_biochemicalModel.Add(127);
            final_biochemicalModel.Add(2355);
            final_biochemicalModel.Add(2339);
            final_biochemicalModel.Add(2356);
            final_biochemicalModel.Add(2357);
            final_biochemicalModel.Add(2358);
            final_biochemicalModel.Add(2359);
            final_biochemicalModel.Add(2360);
            final_biochemicalModel.Add(2361);

            titan_laboratoryModel.Add(420);
            titan_laboratoryModel.Add(2362);
            titan_laboratoryModel.Add(2363);
            titan_laboratoryModel.Add(2364);
            titan_laboratoryModel.Add(2365);
            titan_laboratoryModel.Add(2366);
            titan_laboratoryModel.Add(2367);
            titan_laboratoryModel.Add(2368);
            titan_laboratoryModel.Add(2391);
            titan_laboratoryModel.Add(2370);

            //Ghost Explode   
            ghost_explodeModel.Add(134);
            ghost_explodeModel.Add(2371);
            ghost_explodeModel.Add(2372);
            ghost_explodeModel.Add(2373);
            ghost_explodeModel.Add(2374);
            ghost_explodeModel.Add(2375);
            ghost_explodeModel.Add(2376);
            ghost_explodeModel.Add(2377);
            ghost_explodeModel.Add(2378);
            ghost_explodeModel.Add(2379);
            ghost_explodeModel.Add(2380);
            ghost_explodeModel.Add(2381);

            // Shares several tip IDs with death_explodeMode, but this table is shown without the
            // camp split.
            death_matchModel.Add(129);
            death_matchModel.Add(2382);
            death_matchModel.Add(2325);
            death_matchModel.Add(2383);
            death_matchModel.Add(2384);
            death_matchModel.Add(2328);
            death_matchModel.Add(2385);
            death_matchModel.Add(2386);
            death_matchModel.Add(2387);
            death_matchModel.Add(2388);

            // Shown with the camp split, so indices 1 and 2 are the two team introductions.
            death_explodeMode.Add(132);
            death_explodeMode.Add(2389);
            death_explodeMode.Add(2390);
            death_explodeMode.Add(2325);
            death_explodeMode.Add(2383);
            death_explodeMode.Add(2384);
            death_explodeMode.Add(2328);
            death_explodeMode.Add(2385);
            death_explodeMode.Add(2386);
            death_explodeMode.Add(2387);
            death_explodeMode.Add(2388);

            bigheadMode.Add(44);
            bigheadMode.Add(2413);
            bigheadMode.Add(2411);
            bigheadMode.Add(2414);
            bigheadMode.Add(2415);
            bigheadMode.Add(2416);
            bigheadMode.Add(2417);
            bigheadMode.Add(2418);
            bigheadMode.Add(2419);

            bigheadKnifeMode.Add(3326);
            bigheadKnifeMode.Add(2413);
            bigheadKnifeMode.Add(2411);
            bigheadKnifeMode.Add(2414);
            bigheadKnifeMode.Add(2415);
            bigheadKnifeMode.Add(2416);
            bigheadKnifeMode.Add(2417);
            bigheadKnifeMode.Add(2418);
            bigheadKnifeMode.Add(2419);

            // Eight entries, picked in Start by the literal race type 34.
            robchickenMode.Add(3547);

            robchickenMode.Add(3548);
            robchickenMode.Add(3549);
            robchickenMode.Add(3550);
            robchickenMode.Add(3551);
            robchickenMode.Add(3552);
            robchickenMode.Add(3553);
            robchickenMode.Add(3554);


            bigheadSniperMode.Add(3325);
            bigheadSniperMode.Add(2413);
            bigheadSniperMode.Add(2411);
            bigheadSniperMode.Add(2414);
            bigheadSniperMode.Add(2415);
            bigheadSniperMode.Add(2416);
            bigheadSniperMode.Add(2417);
            bigheadSniperMode.Add(2418);
            bigheadSniperMode.Add(2419);

            blade_strongholdMode.Add(2296);
            blade_strongholdMode.Add(2420);
            blade_strongholdMode.Add(2421);
            blade_strongholdMode.Add(2325);
            blade_strongholdMode.Add(2422);
            blade_strongholdMode.Add(2423);
            blade_strongholdMode.Add(2424);
            blade_strongholdMode.Add(2425);
            blade_strongholdMode.Add(2426);

            bounty_explodeMode.Add(2294);
            bounty_explodeMode.Add(2427);
            bounty_explodeMode.Add(2428);
            bounty_explodeMode.Add(2429);
            bounty_explodeMode.Add(2430);
            bounty_explodeMode.Add(2431);
            bounty_explodeMode.Add(2432);

            // The last branch in Start that uses a predicate, Rule.isMechRule, chooses this table.
            mechwarriorMode.Add(2676);
            mechwarriorMode.Add(2758);
            mechwarriorMode.Add(2744);
            mechwarriorMode.Add(2745);
            mechwarriorMode.Add(2751);
            mechwarriorMode.Add(2747);
            mechwarriorMode.Add(2748);
            mechwarriorMode.Add(2750);

            // The listener is disabled while the camera still has the name "Main Camera". For
            // non-tutorial targets it is then renamed, so later GameObject.Find("Main Camera")
            // calls do not return this camera.
            GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled = false;
            if (LoadingManager.SceneName != "NewBieScen2") {
                ControlManager.Instance.ControlEnabled = false;
                GameObject.Find("Main Camera").name = "LoadingCamera";
                // The loading canvas becomes a screen-space overlay at sorting order 400, which
                // draws it above overlay canvases with a lower order while the target scene is
                // added underneath.
                GameObject.Find("Canvas").GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
                GameObject.Find("Canvas").GetComponent<Canvas>().sortingOrder =
                    400;
            }

            // Must equal the length of progressTextImage (11), or the assignment goes out of
            // range.
            int count = 11;
            for (int m = 0; m < count; m++) {
                progressTextImage[m] =
                    AssetManager.GetSprite("Scenes/scene_loading_asset", "loadingProgressValue_" + m,
                        "loadingProgressValue");
            }

            progressTextImage1 = GameObject.Find("ProgressValue1").GetComponent<Image>();
            progressTextImage2 = GameObject.Find("ProgressValue2").GetComponent<Image>();
            progressTextImage3 = GameObject.Find("ProgressValue3").GetComponent<Image>();
            progressValuePercent = GameObject.Find("ProgressValuePercent").GetComponent<Image>();
            // The digit and percent images start hidden; Awake only fetches the digit sprites for
            // them.
            progressTextImage1.gameObject.SetActive(false);
            progressTextImage2.gameObject.SetActive(false);
            progressTextImage3.gameObject.SetActive(false);
            progressValuePercent.gameObject.SetActive(false);

            WarningText = GameObject.Find("WarningText");
            // The warning is shown only when arriving from Login and the current language is not
            // English.
            WarningText.SetActive(LoadingManager.OldSceneName == "Login" &&
                                  LanguageManager.currentLanguage != LanguageManager.Language.eng);

            // Creates a single InstantiateHelper object if none exists yet. The component type is
            // resolved by name through AssemblyManager. PreInstantiateObject goes through
            // InstantiateHelper.Instance.
            if (GameObject.Find("InstantiateHelper") == null) {
                GameObject helper = new GameObject("InstantiateHelper");
                helper.AddComponent(AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Utility.InstantiateHelper"));
            }
            Debug.Log("in loading scene Awake finish");


        }


        /// <summary>
        /// Sends one statistics event chosen by the destination and previous scene names. A battle
        /// destination sends a second event, 18, after the mode-specific one. Other combinations
        /// send nothing.
        /// </summary>
        private void sendEvent() {
            if (LoadingManager.SceneName == "NewBieScen2") {
                AnalyzeManager.SendStatEvent(9, null, false, null, null);
            }
            else if (LoadingManager.SceneName == "Lobby" && LoadingManager.OldSceneName == "NewBieScen2") {
                AnalyzeManager.SendStatEvent(11, null, false, null, null);
            }
            else if (LoadingManager.SceneName == "Lobby" && LoadingManager.OldSceneName == "Battle") {
                AnalyzeManager.SendStatEvent(16, null, false, null, null);
            }
            else if (LoadingManager.SceneName == "Battle") {
                // For a battle, the PvE check runs before the robot check, so a race type that
                // matches both reports as PvE.
                if (Rule.isPve(BattleGameManager.Instance.RaceType)) {
                    AnalyzeManager.SendStatEvent(21, null, false, null, null);
                }
                else if (Rule.IsRobotMode(BattleGameManager.Instance.RaceType)) {
                    AnalyzeManager.SendStatEvent(19, null, false, null, null);
                }
                else {
                    AnalyzeManager.SendStatEvent(20, null, false, null, null);
                }
                AnalyzeManager.SendStatEvent(18, null, false, null, null);
            }
        }

        /// <summary>
        /// Unity calls this after OnEnable, so the Loading coroutine is already running when the
        /// tip table is chosen here.
        /// </summary>
        public void Start() {
            Debug.Log("in loading scene Start");

            sendEvent();

            // The QuitBattle flag is cleared when the destination is Lobby or Map.
            if ((LoadingManager.SceneName == "Lobby" || LoadingManager.SceneName == "Map") && LoginManager.QuitBattle) {
                LoginManager.QuitBattle = false;
            }

            if (LoadingManager.SceneName == "NewBieScen2") {
                ShowTips(null, false);
            }

            if (LoadingManager.SceneName == "Login") {
                ShowTips(null, false);
                LoadingManager.BeginTime = System.DateTime.Now;
                // Setting RaceType to -1 on the room data is what later sends Start into the
                // generic-tips branch for a Lobby or Battle load.
                if (BattleGameManager.Instance.RoomData != null) {
                    BattleGameManager.Instance.RoomData.RaceType = -1;
                }
            }

            // The chain is ordered and the first matching predicate wins. For example, a group
            // gun-king type that also passes isPersonal is kept out of the commonModel1 branch. It
            // reaches gunkingModel1 only if the group, gun-king, special, explode and blade checks
            // before it all fail.
            if (LoadingManager.SceneName == "Battle" || LoadingManager.SceneName == "Lobby") {
                if (Rule.isGroupMode(BattleGameManager.Instance.RaceType)) {
                    ShowTips(commonModel, false);
                }
                else if (Rule.isGunKingMode(BattleGameManager.Instance.RaceType)) {
                    ShowTips(gunkingModel, false);
                }
                else if (Rule.isPersonal(BattleGameManager.Instance.RaceType) &&
                         !Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType)
                ) {
                    ShowTips(commonModel1, false);
                }
                else if (Rule.isSpecialMode(BattleGameManager.Instance.RaceType)) {
                    ShowTips(commonModel2, false);
                }
                else if (Rule.isExploadeMode(BattleGameManager.Instance.RaceType)) {
                    ShowTips(explodeModel, true);
                }
                else if (Rule.isBladeMode(BattleGameManager.Instance.RaceType)) {
                    ShowTips(bladeModel, false);
                }
                else if (Rule.isGroupGunKingMode(BattleGameManager.Instance.RaceType)) {
                    ShowTips(gunkingModel1, false);
                }
                else if (Rule.isBiochemicalMode(BattleGameManager.Instance.RaceType)) {
                    ShowTips(biochemicalModel, false);
                }
                else if (Rule.isFinalBioMode(BattleGameManager.Instance.RaceType)) {
                    ShowTips(final_biochemicalModel, false);
                }
                else if (Rule.isPve(BattleGameManager.Instance.RaceType)) {
                    ShowTips(titan_laboratoryModel, false);
                }
                else if (Rule.isGhost_ExplodeMode(BattleGameManager.Instance.RaceType)) {
                    ShowTips(ghost_explodeModel, true);
                }
                else if (Rule.isDeath_MatchMode(BattleGameManager.Instance.RaceType)) {
                    ShowTips(death_matchModel, false);
                }
                else if (Rule.isDeath_ExplodeMode(BattleGameManager.Instance.RaceType)) {
                    ShowTips(death_explodeMode, true);
                }
                else if (BattleGameManager.Instance.RaceType == 19) {
                    ShowTips(bigheadMode, false);
                }
                else if (BattleGameManager.Instance.RaceType == 35) {
                    ShowTips(bigheadKnifeMode, false);
                }
                else if (BattleGameManager.Instance.RaceType == 34) {
                    ShowTips(robchickenMode, false);
                }
                else if (BattleGameManager.Instance.RaceType == 36) {
                    ShowTips(bigheadSniperMode, false);
                }
                else if (Rule.isBladeStronghold(BattleGameManager.Instance.RaceType)) {
                    ShowTips(blade_strongholdMode, false);
                }
                else if (Rule.IsBountyMode(BattleGameManager.Instance.RaceType)) {
                    ShowTips(bounty_explodeMode, false);
                }
                else if (Rule.IsRobotMode(BattleGameManager.Instance.RaceType)) {
                    ShowTips(robotMode, false);
                }
                else if (Rule.isMechRule(BattleGameManager.Instance.RaceType)) {
                    ShowTips(mechwarriorMode, false);
                }
                else if (BattleGameManager.Instance.RaceType == -1) {
                    ShowTips(null, false);
                }
                else {
                    ModelText.enabled = false;
                    IntroduceText.enabled = false;
                    TipsText.enabled = false;
                }

                // Restarts the timer that Update uses to rotate tips.
                LoadingManager.BeginTime = System.DateTime.Now;
            }

            Debug.Log("in loading scene Start finish");

        }

        /// <summary>
        /// Converts loadedCount into a bar fill and a marker position. With bundleCout 1000,
        /// totalCount is 3000. At loadedCount 1800, progress is 0.6, the fill target is 0.14 + 0.86
        /// * 0.6 = 0.656, and the title image moves 882 * 0.6 = 529.2 units right of origin. Both
        /// tweens last the given time.
        /// </summary>
        void UpdateProgressBar(float time = 0.2f) {
            float totalCount = TotalProgress * bundleCout;

            float progress = (float) loadedCount / (float) (totalCount);

            if (progressValue < 0.14f + 0.86f * progress) {
                 // Both tweens are tagged 212. Killing that ID stops the previous fill tween and
                 // the previous position tween before the new pair starts, so two tweens never
                 // fight over the same property.
                 DOTween.Kill(212);
                progressValue = 0.14f + 0.86f * progress;
                DOTween.To(() => ProgressImage.fillAmount, x => ProgressImage.fillAmount = x, progressValue, (float) time).SetId<Tweener>(212);

                var prog_tween = DOTween.To(
                    () => (ProgressTitleImage.transform as RectTransform).anchoredPosition3D,
                    x => (ProgressTitleImage.transform as RectTransform).anchoredPosition3D = x,
                    origin + progressBarLength * progress * Vector3.right,
                    (float) time);

                prog_tween.SetId<Tweener>(212);
            }
        }

        /// <summary>
        /// Runs after Awake and before Start. It starts the Loading coroutine, shows the cursor on
        /// PC, sends a heartbeat if the lobby is connected, and flags a return from battle to the
        /// activity proxy.
        /// </summary>
        public void OnEnable() {
            LoadingManager.BeginTime = System.DateTime.Now;
            if (PlatformManager.IsPC) Cursor.visible = true;
            if (LobbyManager.Instance.Server.State == LobbyServerState.Connected) LobbyManager.Instance.heartBeat();
            if (LoadingManager.OldSceneName == "Battle") LobbyManager.Instance.activityProxy.battleBack = true;
            StartCoroutine(Loading());
        }

        /// <summary>
        /// While this scene is up, it ticks the lobby manager each frame unless arriving from
        /// Battle, and ticks the battle manager when heading to Battle.
        /// </summary>
        public void Update() {
            if (LoadingManager.OldSceneName != "Battle") LobbyManager.Instance.Update();
            if (LoadingManager.SceneName == "Battle") BattleGameManager.Instance.Update();

            // loadedCount equals exactly bundleCout * 3 only after
            // goToNewBieSceneAdditiveCompleted has run. From then on, any key or touch hides the
            // loading object and raises StartRotate. The float comparison holds because both sides
            // are the same product, 3000.
            if (LoadingManager.SceneName == "NewBieScen2" && loadedCount == ((float) bundleCout * 3.0f))
                if (Input.anyKey || Input.touchCount > 0) {
                    GameObject.Find("LoadingSceneObject").SetActive(false);
                    EventManager.Instance.RaiseEvent("StartRotate", null, null, true);
                }

            if (Input.touchCount > 0 || Input.GetMouseButton(0))
                next = true;

            // Only the Second fields are compared, so the gap wraps each minute. If BeginTime is
            // at second 5, the check passes at second 14, because |14 - 5 + 1| = 10. Resetting
            // BeginTime at that point stops it from firing again on later frames within the same
            // second. Starting at 55, it passes at second 4 of the next minute (|4 - 55 + 1| =
            // 50), again 9 seconds later.
            if(Mathf.Abs(DateTime.Now.Second - LoadingManager.BeginTime.Second + 1) % 10 == 0 && on_off){
                LoadingManager.BeginTime = System.DateTime.Now;
                ShowTips(copyTipsList, copyBool);
            }
        }

        /// <summary>
        /// Hides the loading view in the same way as the non-tutorial completion callback.
        /// </summary>
        void AllowSceneActivation() {
            GameObject.Find("LoadingSceneObject").SetActive(false);
        }

        /// <summary>
        /// Unloads every loaded bundle except five: assembly, the loading asset and level bundles,
        /// the common scene assets and the lobby data. Each of the others is passed to
        /// AssetManager.UnloadBundle with true.
        /// </summary>
        public static void UnloadAssetBundles() {
            string[] loadedAssetBundleList = AssetManager.LoadedAssetBundleList;
            foreach (string text in loadedAssetBundleList) {
                if ((text != "assembly") && (text != "Scenes/scene_loading_asset" &&
                                             (text != "Scenes/scene_loading_level" &&
                                              (text != "Scenes/scene_common_asset") &&
                                              (text != "Scenes/scene_lobby_data")))) {
                    AssetManager.UnloadBundle(text, true);
                }
            }
        }

        /// <summary>
        /// Loop counter for the body-preload loops in Loading; each loop resets it to zero first.
        /// </summary>
        int bundleIndex = 0;
        /// <summary>
        /// Current progress in bundleCout units; see TotalProgress for the stages.
        /// </summary>
        float loadedCount = 0;
        /// <summary>
        /// A fixed scale factor, not a real bundle count. Progress is loadedCount / (3 *
        /// bundleCout), so only the ratio matters.
        /// </summary>
        int bundleCout = 1000;

        bool listOK = false;


        /// <summary>
        /// Tests for the character bundle prefix that PreloadBodyAsset builds its bundle names
        /// from.
        /// </summary>
        static bool IsCharacterBundle(string s) =>
            s.StartsWith("Characters/character_");

        /// <summary>
        /// Matches weapon bundle names that both start with the weapon prefix and end in _tex.
        /// </summary>
        static bool IsTextureBundle(string s) =>
            s.StartsWith("Weapons/weapon_") && s.EndsWith("_tex");

        /// <summary>
        /// Uses the same prefix as the AccessoryPrefix constant.
        /// </summary>
        static bool IsAccessory(string s) {
            return s.StartsWith("Accessory/accessory_");
        }

        /// <summary>
        /// Maps a 0 to 100 percent into the 2.0 to 2.5 band of the progress scale. At percent 40,
        /// loadedCount is 1000 * (2 + 0.2) = 2200, progress is about 0.733 and the fill target is
        /// about 0.771. The band stops at 2.5, and the completion callback makes the final jump to
        /// 3.0.
        /// </summary>
        private void OnLoadProgress(int percent, float time) {
            loadedCount = bundleCout * (2f + 0.5f * percent / 100f);
            UpdateProgressBar(time);
        }

        /// <summary>
        /// Same mapping as OnLoadProgress. This is the callback that Loading hands to
        /// GotoSceneAdditiveAsync.
        /// </summary>
        private void OnLoadSceneProgress(int percent, float time) {
            loadedCount = bundleCout * (2f + 0.5f * percent / 100f);
            UpdateProgressBar(time);
        }

        /// <summary>
        /// Runs as a coroutine started from OnEnable. Each step is awaited before the next begins,
        /// so body pooling, battle data, lobby preload and the scene load happen strictly in order.
        /// The progress bar does not move until the 1.8 mark.
        /// </summary>
        public IEnumerator Loading() {
            // The target's bundles (LoadingManager.Set) first: the preloads and LoadMap below read them.
            foreach (var bundle in LoadingManager.BundleList) yield return StartCoroutine(AssetManager.LoadBundle(bundle));
            // The BlastBattlefield scene pools ten separate "blast" bodies, one for each
            // PreloadBodyAsset call.
            if (LoadingManager.SceneName == "BlastBattlefield") {
                bundleIndex = 0;
                while (bundleIndex < 10) {
                    //预加载角色
                    yield return PreloadBodyAsset("blast", null, true);

                    bundleIndex++;
                }
            }

            // The PvE branch pools one each of the mercenary variants, researchers and the
            // petrified body, then four more "mercenary" bodies (five in all), and finally the
            // three boss bodies.
            if (Rule.isPve(BattleGameManager.Instance.RaceType)) {
                yield return PreloadBodyAsset("mercenary", null, true);
                yield return PreloadBodyAsset("mercenary_1", null, true);
                yield return PreloadBodyAsset("mercenary_2", null, true);
                yield return PreloadBodyAsset("researcher", null, true);
                yield return PreloadBodyAsset("researcher_1", null, true);
                yield return PreloadBodyAsset("pvepetrified", null, true);
                bundleIndex = 0;
                while (bundleIndex < 4) {
                    //预加载角色
                    yield return PreloadBodyAsset("mercenary", null, true);
                    bundleIndex++;
                }

                yield return PreloadBodyAsset("boss01", null, true);
                yield return PreloadBodyAsset("boss02", null, true);
                yield return PreloadBodyAsset("boss02_1", null, true);
            }
            else {
                // On devices above level 1, each default career gets one body plus four more from
                // the loop, five per side. Level 1 devices pool no bodies in the non-PvE path.
                if (NewDeviceManager.DeviceLevel > 1) {
                    yield return PreloadBodyAsset(PlayerCareerConstant.DefaultCT, null, true);
                    yield return PreloadBodyAsset(PlayerCareerConstant.DefaultT, null, true);
                    bundleIndex = 0;
                    while (bundleIndex < 4) {
                        //预加载角色
                        yield return PreloadBodyAsset(PlayerCareerConstant.DefaultCT, null, true);
                        yield return PreloadBodyAsset(PlayerCareerConstant.DefaultT, null, true);
                        bundleIndex++;
                    }
                }
            }

            // First visible progress: 1.8 of 3.0 gives progress 0.6 and a fill target of 0.656.
            loadedCount = ((float) bundleCout) * 1.8f;
            UpdateProgressBar(0.2f);
            // Waits one frame so the tween can start before the battle data read.
            yield return null;

            // The battle's data is read from its map, which only a battle's bundles hold (not the lobby's, login's or map list's).
            if (LoadingManager.BundleList.Contains(Scene.SceneResource.GetBattleMapBundleName())) yield return BattleScene.InitBattleData();
            // Reaching 2.0 gives progress of about 0.667 and a fill target of about 0.713, the
            // start of the band that OnLoadSceneProgress fills.
            loadedCount = ((float) bundleCout) * 2f;
            UpdateProgressBar();

            // The lobby's rank and sign-in come with a lobby session and its user info (the login's test buttons go on without
            // a session, a new player in the wait queue goes to the tutorial before any login has passed).
            if (LobbyManager.Instance.Server.State == LobbyServerState.Connected && LobbyManager.Instance.userInfo != null) yield return StartCoroutine(PreloadAssetLobby());
            // Then the target scene itself, added to this one; its completion hides the loading view.
            yield return SceneManager.GotoSceneAdditiveAsync(LoadingManager.SceneName, this, LoadingManager.SceneName == "NewBieScen2"
                ? goToNewBieSceneAdditiveCompleted : (SceneManager.UnityActionIEnumerator) goToSceneAdditiveCompleted, OnLoadSceneProgress);
        }

        /// <summary>
        /// Completion for every target except the tutorial. It fills the bar, waits 0.2 s (the
        /// default tween time) so the fill can finish, re-enables input, hides the loading view,
        /// fires FirstStart and clears LobbyManager.isLoading.
        /// </summary>
        public IEnumerator goToSceneAdditiveCompleted() {
            loadedCount = ((float) bundleCout) * 3f;
            UpdateProgressBar();

            yield return new WaitForSeconds(0.2f);

            ControlManager.Instance.ControlEnabled = true;
            if (LoadingManager.SceneName != "NewBieScen2") GameObject.Find("LoadingSceneObject").SetActive(false);

            EventDispatcher.TriggerEvent("FirstStart");
            LobbyManager.Instance.isLoading = false;
            yield return null;
        }

        /// <summary>
        /// Tutorial completion: it fills the progress value, shows ContinueText and hides the bar's
        /// parent and the tip text, but leaves the loading view up. Update closes it on the next
        /// key or touch.
        /// </summary>
        public IEnumerator goToNewBieSceneAdditiveCompleted() {
            loadedCount = ((float) bundleCout) * 3f;
            animLastProgress = true;
            ContinueText.SetActive(true);
            UpdateProgressBar();

            ProgressImage.transform.parent.gameObject.SetActive(false);
            TipsText.enabled = false;

            yield return null;
        }

        /// <summary>
        /// The preloadType values are 0 for first-person, 1 for third-person, 2 for the ground
        /// model, 3 for all of these plus sound, and 4 for sound only. Any other value, including
        /// the default -1, loads just the icon and texture.
        /// </summary>
        public static void PreloadWeaponAsset(string weaponName, int preloadType = -1) {
            BattleUtility
                .LoadAsset<Sprite>("Weapons/weapon_" + weaponName, "icon_" + weaponName);
            BattleUtility
                .LoadAsset<Texture>("Weapons/weapon_" + weaponName, weaponName + "_tex");

            if (preloadType == 1 || preloadType == 3)
                PreloadThirdWeaponAsset(weaponName);

            // A static method has no MonoBehaviour of its own, so the first-person coroutine runs
            // on Loom.Current.
            if (preloadType == 0 || preloadType == 3)
                Loom.Current.StartCoroutine(PreloadFirstWeaponAsset(weaponName));

            if (preloadType == 2 || preloadType == 3)
                PreloadSceneWeaponAsset(weaponName);

            // The sound is loaded once per weapon, as checked through ResourceManager.
            // PreloadWeaoponRecord is then called with type 4, which also marks the weapon's sound
            // in ResourceManager.
            if (preloadType == 3 || preloadType == 4)
                if (!ResourceManager.Instance.HasLoadedWeaponSound(weaponName)) {
                    SoundManager.LoadGunAudioClip(weaponName);
                    PreloadWeaoponRecord(weaponName, 4);
                }
        }

        /// <summary>
        /// Loads extra effect assets tied to specific weapons and marks weapons in ResourceManager.
        /// Weapons that fail isHumanity load three fixed effects and are marked for third-person,
        /// scene and first-person use whatever the type. The final block applies the same
        /// preloadType scheme as PreloadWeaponAsset.
        /// </summary>
        public static void PreloadWeaoponRecord(string weaponName, int preloadType = -1) {
            if (!PlayerCareerConstant.isHumanity(weaponName)) {
                BattleUtility
                    .LoadAsset("Weapons/weapon_mechfar", "WeaponFire_JJYX");
                BattleUtility
                    .LoadAsset("Weapons/weapon_howitzer", "third_howitzer_effect");
                BattleUtility
                    .LoadAsset("Weapons/weapon_howitzerwoman", "third_howitzerwoman_effect");
                ResourceManager.Instance.PreloadThirdWeapon(weaponName);
                ResourceManager.Instance.PreloadSceneWeapon(weaponName);
                ResourceManager.Instance.PreloadFirstWeapon(weaponName);
            }

            // StartsWith also matches variant names, for example anything beginning with
            // "slingshot".
            if (weaponName.StartsWith("slingshot"))
                BattleUtility.LoadAsset("Weapons/weapon_slingshot", "third_slingshot_effect");

            //预加载英雄武器特效
            if (weaponName.Equals("rpk_hero")) {
                BattleUtility.LoadAsset("Weapons/weapon_rpk_hero", "DefaultKill");
                BattleUtility.LoadAsset("Weapons/weapon_rpk_hero", "ShotHead");
            }

            if (weaponName.Equals("sandan_hero")) {
                BattleUtility.LoadAsset("Weapons/weapon_sandan_hero", "SandanHeroAwakeEffect");
                BattleUtility.LoadAsset("Weapons/weapon_sandan_hero", "sandanHeroDefaultKill");
                BattleUtility.LoadAsset("Weapons/weapon_sandan_hero", "SandanHeroShotHead");
            }

            if (weaponName.Equals("awm_hero")) {
                BattleUtility.LoadAsset("Weapons/weapon_awm_hero", "awmHearSpecialKill");
                BattleUtility.LoadAsset("Weapons/weapon_awm_hero", "awmHeroDefaultKill");
                BattleUtility.LoadAsset("Weapons/weapon_awm_hero", "awmHeroShotHead");
            }

            if (weaponName.Equals("ak47_hero")) {
                BattleUtility.LoadAsset("Weapons/weapon_ak47_hero", "akHeroKnifeKill");
                BattleUtility.LoadAsset("Weapons/weapon_ak47_hero", "akHeroDefaultKill");
                BattleUtility.LoadAsset("Weapons/weapon_ak47_hero", "akHeroShotHead");
                BattleUtility.LoadAsset("Weapons/weapon_ak47_hero", "seceffect");
            }

            if (weaponName.Equals("m4a1_hero")) {
                BattleUtility.LoadAsset("Weapons/weapon_m4a1_hero", "m4HeroKnifeKill");
                BattleUtility.LoadAsset("Weapons/weapon_m4a1_hero", "m4HeroDefaultKill");
                BattleUtility.LoadAsset("Weapons/weapon_m4a1_hero", "m4HeroShotHead");
                BattleUtility.LoadAsset("Weapons/weapon_m4a1_hero", "seceffect");
                BattleUtility.LoadAsset("Weapons/weapon_m4a1_hero", "third_M4A1_HERO_effect");
            }

            if (weaponName.Equals("auga3")) BattleUtility.LoadAsset("Weapons/weapon_auga3", "third_auga3_effect");
            if (weaponName.StartsWith("m249_howitzer"))
                BattleUtility.LoadAsset("Weapons/weapon_m249_howitzer", "third_m249_howitzer_effect");
            if (weaponName.StartsWith("snowball_gun"))
                BattleUtility.LoadAsset("Weapons/snowball_gun", "third_snowball_gun_effect");

            if (weaponName.StartsWith("cat_claw"))
                BattleUtility.LoadAsset("Weapons/cat_claw", "cat_claw_p3AttackEffect");

            if (preloadType == 1 || preloadType == 3)
                ResourceManager.Instance.PreloadThirdWeapon(weaponName);

            if (preloadType == 0 || preloadType == 3)
                ResourceManager.Instance.PreloadFirstWeapon(weaponName);

            if (preloadType == 2 || preloadType == 3)
                ResourceManager.Instance.PreloadSceneWeapon(weaponName);

            if (preloadType == 3 || preloadType == 4)
                ResourceManager.Instance.PreloadWeaponSound(weaponName);
        }

        /// <summary>
        /// Prefers the career of the player's live entity. Otherwise it reads the avatar for the
        /// user's team: teamId 1 uses avatarT and any other team uses avatarCT. That value indexes
        /// the shop avatar table, and the career field there decides.
        /// </summary>
        public static bool GetCareerIsMan() {
            if (MyPlayerManager.Instance.MyEntity != null)
                return PlayerCareerConstant.isMan(MyPlayerManager.Instance.MyEntity.Career);
            else {
                int avatarIndex;
                if (LobbyManager.Instance.userInfo.teamId == 1) {
                    avatarIndex = LobbyManager.Instance.userInfo.avatarT;
                }
                else {
                    avatarIndex = LobbyManager.Instance.userInfo.avatarCT;
                }

                TplShopAvatar career = TplManager.Instance.getShopAvatar()[avatarIndex];

                return PlayerCareerConstant.isMan(career.carrer);
            }
        }

        /// <summary>
        /// Returns a one-element array holding the first-person asset name. For "AK47" and a female
        /// career, it returns "first_ak47_woman". A test login always gets the _man suffix. A
        /// weapon that fails isHumanity gets no suffix.
        /// </summary>
        public static string[] GetFirstWeaponNames(string weapon) {
            string[] names;
            if (LoginManager.IsTestLogin)
                names = new[] {"first_" + weapon.ToLower() + "_man"};
            else {
                if (!PlayerCareerConstant.isHumanity(weapon))
                    names = new[] {"first_" + weapon.ToLower()};
                else if (GetCareerIsMan())
                    names = new[] {"first_" + weapon.ToLower() + "_man"};
                else
                    names = new[] {"first_" + weapon.ToLower() + "_woman"};
            }
            return names;
        }

        /// <summary>
        /// Instantiates at most one first-person model per weapon. The asset comes from the cache,
        /// or is loaded asynchronously (polled every 0.5 s) and then cached. The instance is
        /// inactive, parented under the weapon pool anchor and added to FirstWeaponPool.
        /// HasLoadedFirstWeapon is marked before instantiating, so later calls skip it.
        /// </summary>
        public static IEnumerator PreloadFirstWeaponAsset(string weaponName) {
            BattleUtility
                .LoadAsset<Sprite>("Weapons/weapon_" + weaponName, "icon_" + weaponName);
            BattleUtility
                .LoadAsset<Texture>("Weapons/weapon_" + weaponName, weaponName + "_tex");

            var names = GetFirstWeaponNames(weaponName);

            var bundle = AssetManager.GetWeaponBundle(WeaponConstant.getWeaponAssetBundleName(weaponName));

            for (var i = 0; i < names.Length; i++) {
                var name = names[i];
                var w = BattleUtility
                    .GetCacheAsset("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(weaponName), name);

                if (w == null) {
                    var request =
                        BattleUtility.LoadAssetAsync("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(weaponName),
                            name);

                    while (!request.isDone)
                        yield return new WaitForSeconds(0.5f);

                    w = request.asset;
                    BattleUtility.SetCacheAsset(w, name,
                        "Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(weaponName));
                }

                if (w != null && !ResourceManager.Instance.HasLoadedFirstWeapon(weaponName)) {
                    ResourceManager.Instance.PreloadFirstWeapon(weaponName);

                    GameObject obj = Instantiate(w) as GameObject;
                    obj.name = name;

                    if (obj != null) {
                        BattleUtility.SetShader(obj, "MobileDiffuse");
                        RenderManager.AssignTexture(weaponName, obj);

                        if (!RenderManager.Instance.FirstWeaponPool.Contains(obj)) {
                            RenderManager.Instance.FirstWeaponPool.Add(obj);
                            obj.transform.SetParent(RenderManager.Instance.WeaponPoolAnchor.transform);
                            obj.SetActive(false);
                        }
                    }

                    // The anchor is kept across scene loads, so the pooled instances under it
                    // survive the switch out of the loading scene.
                    DontDestroyOnLoad(RenderManager.Instance.WeaponPoolAnchor);
                }
            }
        }

        /// <summary>
        /// Builds "third_" plus the lowered weapon name, adding "_ground" for weapons listed in
        /// HasGroundWeapon. "grenade" becomes "third_grenade_ground", and "ak47" becomes
        /// "third_ak47". The switch compares the name as passed, not the lowered form.
        /// </summary>
        public static string GetSceneWeaponName(string weapon) {
            var bundleName = WeaponConstant.getWeaponAssetBundleName(weapon);
            var name = "third_" + weapon.ToLower();

            if (HasGroundWeapon(weapon))
                name += "_ground";

            return name;
        }

        /// <summary>
        /// A fixed list of weapon names whose scene (ground) model uses the _ground asset name;
        /// every other name uses the plain one.
        /// </summary>
        static bool HasGroundWeapon(string weapon) {
            switch (weapon) {
                case "c4":
                case "crossbow":
                case "crossbow_g":
                case "double_baton":
                case "double_fangs":
                case "double_fangs_g":
                case "double_uzi":
                case "double_uzi_g":
                case "gloves":
                case "grenade":
                case "highgrenade":
                case "highgrenade_g":
                case "ghost_grenade":
                case "grenade_pumpkin":
                case "double_infinity":
                case "double_fmg_dark":
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Adds a trigger box that is symmetric about the origin, sized by weapon type and scaled
        /// by 0.8. For snipers the size is (80, 30, 5) * 0.8 = (64, 24, 4), and it is assigned with
        /// y and z swapped as (64, 4, 24) with center zero. Types that are not listed keep start
        /// and end at zero, which gives a zero-size box.
        /// </summary>
        static void CreateSceneWeaponBoxCollider(GameObject go, string weaponName) {
            BoxCollider boxCollider = go.AddComponent<BoxCollider>();
            boxCollider.isTrigger = true;

            Vector3 start = Vector3.zero;
            Vector3 end = Vector3.zero;
            var factor = 0.8f;
            if (WeaponConstant.GetWeaponType(weaponName) == (int) weaponType.crossbow) {
                start = new Vector3(-10.0f, -15f, -2.5f) * factor;
                end = new Vector3(10.0f, 15f, 2.5f) * factor;
            }
            else if (WeaponConstant.GetWeaponType(weaponName) == (int) weaponType.Pistols) {
                start = new Vector3(-12.5f, -10f, -2.5f) * factor;
                end = new Vector3(12.5f, 10f, 2.5f) * factor;
            }
            else if (WeaponConstant.GetWeaponType(weaponName) == (int) weaponType.Snipers) {
                start = new Vector3(-40f, -15f, -2.5f) * factor;
                end = new Vector3(40f, 15f, 2.5f) * factor;
            }
            else if (WeaponConstant.GetWeaponType(weaponName) == (int) weaponType.SituaLP) {
                start = new Vector3(-30f, -15f, -2.5f) * factor;
                end = new Vector3(30f, 15f, 2.5f) * factor;
            }
            else if (WeaponConstant.GetWeaponType(weaponName) == (int) weaponType.OverheatWeapons) {
                start = new Vector3(-40f, -10f, -5f) * factor;
                end = new Vector3(40f, 10f, 5f) * factor;
            }

            Vector3 size = end - start;
            Vector3 center = (start + end) / 2;
            boxCollider.size = new Vector3(size.x, size.z, size.y);
            boxCollider.center = new Vector3(center.x, center.z, center.y);
        }

        /// <summary>
        /// Pools one inactive ground model under SceneWeaponManager.PlayersAnchor. This happens
        /// only when the weapon bundle is present, the asset loads and preInstantiateObj is set.
        /// Level 1 Android devices return before instantiating.
        /// </summary>
        static void PreloadSceneWeaponAsset(string weaponName) {
            string assetName = GetSceneWeaponName(weaponName);

            var bundle = AssetManager.GetWeaponBundle(WeaponConstant.getWeaponAssetBundleName(weaponName));

            if (bundle != null) {
                var asset =
                    BattleUtility.LoadAsset("Weapons/weapon_" +
                                            WeaponConstant.getWeaponAssetBundleName(weaponName),
                        assetName);

                if (asset != null && preInstantiateObj) {
                    if (NewDeviceManager.DeviceLevel == 1 && PlatformManager.IsAndroid)
                        return;
                    GameObject obj = Instantiate(asset, Vector3.zero, Quaternion.identity) as GameObject;
                    obj.transform.localRotation =
                        Quaternion.Euler(0f, 0f, 0f);
                    obj.name = assetName;
                    CreateSceneWeaponBoxCollider(obj, weaponName);
                    if (obj != null) {
                        RenderManager.AssignTexture(weaponName, obj);
                        if (!SceneWeaponManager.Instance.SceneWeaponPool.Contains(obj)) {
                            SceneWeaponManager.Instance.SceneWeaponPool.Add(obj);
                            BattleUtility.SetShader(obj, "MobileDiffuse");
                            obj.transform.SetParent(SceneWeaponManager.Instance.PlayersAnchor.transform);

                            obj.SetActive(false);
                        }
                    }

                    // Keeps the players anchor, and so the pooled ground models, alive across
                    // scene loads.
                    DontDestroyOnLoad(SceneWeaponManager.Instance.PlayersAnchor);
                }
            }
        }

        /// <summary>
        /// The asset name is "third_" plus the weapon name as passed, without lowering. The model
        /// is instantiated at the anchor's pose, reset to zero local offset, and then pooled
        /// inactive once. DontDestroyOnLoad on the anchor runs even when nothing was instantiated.
        /// </summary>
        static void PreloadThirdWeaponAsset(string weaponName) {
            var assetName = "third_" + weaponName;

            var bundle = AssetManager.GetWeaponBundle(
                WeaponConstant.getWeaponAssetBundleName(weaponName));

            GameObject weaponObject = null;

            if (bundle != null) {
                var asset = BattleUtility.LoadAsset("Weapons/weapon_" +
                                                    WeaponConstant.getWeaponAssetBundleName(weaponName),
                    assetName);

                if (asset != null && preInstantiateObj) {
                    if (NewDeviceManager.DeviceLevel == 1 && PlatformManager.IsAndroid)
                        return;
                    weaponObject =
                        Instantiate(asset, ThirdPlayerManager.Instance.WeaponPoolAnchor.transform.position,
                            ThirdPlayerManager.Instance.WeaponPoolAnchor.transform.rotation) as
                            GameObject;
                    weaponObject.name = assetName;
                    weaponObject.transform.SetParent(ThirdPlayerManager.Instance.WeaponPoolAnchor.transform);
                    weaponObject.transform.localPosition = Vector3.zero;
                    weaponObject.transform.localRotation = Quaternion.identity;
                }
            }

            if (weaponObject != null) {
                if (!ThirdPlayerManager.Instance.weaponPool.Contains(weaponObject)) {
                    ThirdPlayerManager.Instance.weaponPool.Add(weaponObject);
                    RenderManager.AssignTexture(weaponName, weaponObject);
                    BattleUtility.SetShader(weaponObject, "MobileDiffuse");
                    weaponObject.transform.SetParent(ThirdPlayerManager.Instance.WeaponPoolAnchor.transform);
                    weaponObject.SetActive(false);
                }
            }

            DontDestroyOnLoad(ThirdPlayerManager.Instance.WeaponPoolAnchor);
        }

        /// <summary>
        /// Shared prefix for accessory bundle names, followed by the accessory name, which is also
        /// the asset name.
        /// </summary>
        const string AccessoryPrefix = "Accessory/accessory_";

        /// <summary>
        /// Marks the accessory as preloaded in ResourceManager only when its asset loads from the
        /// bundle; a null result changes nothing.
        /// </summary>
        public static void PreloadAccessoryAsset(string name) {
            AssetBundle b;
            b = AssetManager.GetBundle(AccessoryPrefix + name);
            var re = BattleUtility.LoadAsset(AccessoryPrefix + name, name);
            if (re == null) {
            }else ResourceManager.Instance.PreLoadAccessory(name);
                
        }

        /// <summary>
        /// Loads the "&lt;career&gt;_t" asset from the career's character bundle, using the cache
        /// first and otherwise an asynchronous load polled every 0.5 s. It adds the career to
        /// bodyBundles without duplicates. If preInstantiateObj is true, it pools one new inactive
        /// instance on every call, which is why Loading's loops produce several copies.
        /// </summary>
        public static IEnumerator PreloadBodyAsset(string career, List<string> bodyBundles = null,
            bool preInstantiateObj = false) {
            var body = BattleUtility.GetCacheAsset("Characters/character_" + career, career + "_t");

            if (body == null) {
                var request = BattleUtility.LoadAssetAsync("Characters/character_" + career, career + "_t");
                // A missing bundle gives no request (LoadAssetAsync logs it): there is no body to pool.
                if (request == null) yield break;

                while (!request.isDone)
                    yield return new WaitForSeconds(0.5f);

                body = request.asset;
                BattleUtility.SetCacheAsset(body, career + "_t", "Characters/character_" + career);
            }

            if (body != null) {
                if (bodyBundles != null && !bodyBundles.Contains(career))
                    bodyBundles.Add(career);

                if (!preInstantiateObj)
                    yield break;

                GameObject obj = Instantiate(body, Vector3.zero, Quaternion.identity) as GameObject;
                obj.name = career;
                BattleUtility.SetShader(obj, "MobileDiffuse");

                if (obj != null) {
                    if (!ThirdPlayerManager.Instance.bodyPool.Contains(obj)) {
                        ThirdPlayerManager.Instance.bodyPool.Add(obj);
                        obj.SetActive(false);
                        obj.transform.SetParent(ThirdPlayerManager.Instance.BodyPoolAnchor.transform);
                    }
                }

                // Keeps the body pool anchor alive across scene loads, so pooled bodies outlive
                // the loading scene.
                DontDestroyOnLoad(ThirdPlayerManager.Instance.BodyPoolAnchor);
            }
        }

        /// <summary>
        /// Warms up the sprites and sounds named in the two lists and loads the bullet FX. It
        /// instantiates and then destroys a few effects through InstantiateHelper. Death_Hit is
        /// taken from the PvE effects bundle for PvE race types, and from the bio effects bundle
        /// otherwise, but only if that bundle is already loaded.
        /// </summary>
        private void PreInstantiateObject() {
            foreach (string spriteBundle in SpriteBundles) {
                AssetManager.GetSprite(AssetPath, spriteBundle);
            }

            foreach (string soundBundle in SoundBundles) {
                SoundManager.GetSound(soundBundle, SoundPath);
            }

            BattleUtility.LoadAsset<Material>("FX/fx_asset", "BulletMaterial1");
            BattleUtility.LoadAsset("FX/fx_asset", "BulletTrail2");
            BattleUtility.LoadAsset("FX/fx_asset", "BulletTrail1");
            BattleUtility.LoadAsset("FX/fx_asset", "NormalBulletTrail");

            GameObject go = null;

            go = InstantiateHelper.Instance.Instantiate("FX/fx_asset", "NormalBulletTrail"); // 预先分配资源
            InstantiateHelper.Instance.Destroy(go);
            go = InstantiateHelper.Instance.Instantiate("FX/fx_asset", "ServerBulletEffect"); // 预先分配资源
            InstantiateHelper.Instance.Destroy(go);

            BattleUtility.LoadAsset("FX/fx_asset", "ClientGrenadeHole");
            BattleUtility.LoadAsset("FX/fx_asset", "ClientKnifeHole");

            go = InstantiateHelper.Instance.Instantiate("FX/fx_asset", "HumanHitEffect"); // 预先分配资源
            InstantiateHelper.Instance.Destroy(go);

            string bundle = "FX/fx_asset_bio";

            var bioBundle = AssetManager.GetBundle("FX/fx_asset_bio");
            if (Rule.isPve(BattleGameManager.Instance.RaceType)) {
                bioBundle = AssetManager.GetBundle("FX/fx_asset_pve");
                bundle = "FX/fx_asset_pve";
            }

            if (bioBundle != null) {
                go = InstantiateHelper.Instance.Instantiate(bundle, "Death_Hit"); // 预先分配资源
                InstantiateHelper.Instance.Destroy(go);
            }
        }

        /// <summary>
        /// Loads the rank icon for the lobby, then waits frame by frame until sign-in info exists.
        /// Loading waits for this coroutine, so the target scene does not start loading before
        /// sign-in info arrives. For rankLv 7, (7 + 5) / 5 = 2 in integer division gives "ranklv2";
        /// rankSect 0 uses "ranklv0".
        /// </summary>
        public IEnumerator PreloadAssetLobby() {
            var user = LobbyManager.Instance.userInfo;
            var lv = user.lv.ToString().PadLeft(3, '0');
            if (user.rankBean.rankSect == 0)
                AssetManager.GetSprite("Scenes/scene_lobby_lobby", "ranklv0");
            else
                AssetManager.GetSprite("Scenes/scene_lobby_lobby", "ranklv" + ((user.rankBean.rankLv + 5) / 5));

            while (LobbyManager.Instance.signInProxy.signinInfo == null)
                yield return null;

            yield return null;
        }

        /// <summary>
        /// Names of kill-feed and mission-result sprites that PreInstantiateObject fetches from
        /// AssetPath.
        /// </summary>
        private void AddSpriteAsset() {
            SpriteBundles.Add("mission_success");
            SpriteBundles.Add("mission_failed");
            SpriteBundles.Add("helpkill");
            SpriteBundles.Add("knifekill");
            SpriteBundles.Add("killinfo_wallhead");
            SpriteBundles.Add("bombkill");
            SpriteBundles.Add("killinfo_head");
            SpriteBundles.Add("killinfo_wall");
            SpriteBundles.Add("killinfo_kill");
            SpriteBundles.Add("killicon");

            SpriteBundles.Add("ui_kill_fu");
            SpriteBundles.Add("ui_kill_fu2");
            SpriteBundles.Add("ui_kill_1b");
            SpriteBundles.Add("ui_kill_2");
            SpriteBundles.Add("ui_kill_3");
            SpriteBundles.Add("ui_kill_4");
            SpriteBundles.Add("ui_kill_5");
            SpriteBundles.Add("ui_kill_6");
            SpriteBundles.Add("ui_kill_7");
            SpriteBundles.Add("ui_kill_8");
            SpriteBundles.Add("ui_kill_9");
            SpriteBundles.Add("ui_kill_r");

            SpriteBundles.Add("ui_kill_WallKill");
            SpriteBundles.Add("ui_kill_HeadShot");
            SpriteBundles.Add("ui_kill_WallHeadShot");
            SpriteBundles.Add("ui_kill_Knife_HeadShot");
        }

        /// <summary>
        /// Names of result, kill-streak and hit sounds that PreInstantiateObject fetches through
        /// SoundPath.
        /// </summary>
        private void AddSoundAsset() {
            SoundBundles.Add("success");
            SoundBundles.Add("failed");

            SoundBundles.Add("helpkill");
            SoundBundles.Add("first_blood");
            SoundBundles.Add("head_shot");
            SoundBundles.Add("kill");
            SoundBundles.Add("kill_2");
            SoundBundles.Add("kill_3");
            SoundBundles.Add("kill_4");
            SoundBundles.Add("kill_5");
            SoundBundles.Add("kill_6");
            SoundBundles.Add("kill_7");
            SoundBundles.Add("kill_8");
            SoundBundles.Add("kill_9");
            SoundBundles.Add("kill_10");
            SoundBundles.Add("kill_11");

            SoundBundles.Add("attackplayer");
        }

        /// <summary>
        /// System.Random.Next excludes its upper bound, so the result lies in [BMDL, URV). ShowTips
        /// passes the table's Count as that bound, which keeps the index in range.
        /// </summary>
        private int getRandom(int BMDL, int URV) { 
            Random rd = new Random();
            int urv = URV;
            int bmdl = BMDL;
            return rd.Next(bmdl, urv);
        }

        /// <summary>
        /// Fills the three texts from a tip table. With the camp split, team 1 gets index 2 as the
        /// introduction, team 2 gets index 1, any other team gets string 3402, and the tip comes
        /// from index 3 onwards. Without the split, indices 0 and 1 are the title and introduction
        /// and the tip comes from index 2 onwards. For example, bladeModel's 8 entries give a tip
        /// index from 2 to 7.
        /// </summary>
        private void ShowTips(ArrayList ModelTipslist, bool is_division_camp) {
            if (ModelTipslist == null) {
                copyTipsList = null;
                copyBool = is_division_camp;
            }
            else if (copyTipsList == null) {
                copyTipsList = ModelTipslist;
                copyBool = is_division_camp;
            }

            int str_num;

            if (is_division_camp == true) {
                ModelText.text = LanguageManager.GetString((int) ModelTipslist[0]);
                if (LobbyManager.Instance.checkMyselfTeam() == 1)
                    IntroduceText.text =
                        LanguageManager.GetString((int) ModelTipslist[2]);
                else if (LobbyManager.Instance.checkMyselfTeam() == 2)
                    IntroduceText.text =
                        LanguageManager.GetString((int) ModelTipslist[1]);
                else IntroduceText.text = LanguageManager.GetString(3402);

                str_num = getRandom(3, ModelTipslist.Count);
                TipsText.text = LanguageManager.GetString((int) ModelTipslist[str_num]);
            }
            else {
                if (ModelTipslist == null) {
                    ModelText.enabled = false;
                    IntroduceText.enabled = false;
                    // With no table, the title and introduction are hidden and one of the seven
                    // generic tips is shown.
                    str_num = getRandom(0, LoadingTips.Count);
                    TipsText.text = LanguageManager.GetString((int) LoadingTips[str_num]);
                }
                else if (ModelTipslist != null) {
                    ModelText.text = LanguageManager.GetString((int) ModelTipslist[0]);
                    IntroduceText.text = LanguageManager.GetString((int) ModelTipslist[1]);
                    str_num = getRandom(2, ModelTipslist.Count);
                    TipsText.text = LanguageManager.GetString((int) ModelTipslist[str_num]);
                }
            }

            // Turns on rotation in Update from the first call onwards.
            on_off = true;
        }

        /// <summary>
        /// Pools bodies and loads battle data, with counts that differ from Loading. PvE pools ten
        /// "blast" bodies, four rounds of the six mercenary and researcher bodies, then the bosses.
        /// Otherwise devices above level 1 get one body per default career, and level 1 devices get
        /// four each. It then moves progress to 1.8, calls BattleScene.InitBattleData without the
        /// map-bundle check and finishes at 2.0.
        /// </summary>
        public IEnumerator PreloadAssetBattle() {
            if (Rule.isPve(BattleGameManager.Instance.RaceType)) {
                for (int i = 0; i < 10; i++) {
                    yield return PreloadBodyAsset("blast", null, true);
                }

                for (int i = 0; i < 4; i++) {
                    //预加载角色
                    yield return PreloadBodyAsset("mercenary", null, true);
                    yield return PreloadBodyAsset("mercenary_1", null, true);
                    yield return PreloadBodyAsset("mercenary_2", null, true);
                    yield return PreloadBodyAsset("researcher", null, true);
                    yield return PreloadBodyAsset("researcher_1", null, true);
                    yield return PreloadBodyAsset("pvepetrified", null, true);
                }

                yield return PreloadBodyAsset("boss01", null, true);
                yield return PreloadBodyAsset("boss02", null, true);
                yield return PreloadBodyAsset("boss02_1", null, true);
            }
            else {
                if (NewDeviceManager.DeviceLevel > 1) {
                    yield return PreloadBodyAsset(PlayerCareerConstant.DefaultCT, null, true);
                    yield return PreloadBodyAsset(PlayerCareerConstant.DefaultT, null, true);
                }
                else {
                    for (int i = 0; i < 4; i++) {
                        yield return PreloadBodyAsset(PlayerCareerConstant.DefaultCT, null, true);
                        yield return PreloadBodyAsset(PlayerCareerConstant.DefaultT, null, true);
                    }
                }
            }

            loadedCount = ((float) bundleCout) * 1.8f;
            UpdateProgressBar(0.2f);
            yield return null;

            yield return BattleScene.InitBattleData();
            loadedCount = ((float) bundleCout) * 2f;
            UpdateProgressBar();
        }
    }
}
