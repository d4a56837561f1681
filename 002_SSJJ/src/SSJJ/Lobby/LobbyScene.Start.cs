/*
 * Sets up the lobby scene over several frames and provides the coroutines that later load weapon,
 * accessory and avatar assets into it. Start caches the lobby asset bundles and cameras, makes
 * sure one persistent CommonUI exists, subscribes to events, queues a background task and waits
 * for the lobby music. It then builds the hidden popups and wires their buttons, and sets AwakeOK
 * only at the very end. The remaining coroutines chain bundle loads into callbacks or into avatar,
 * weapon and accessory display calls.
 */
using UnityEngine;
using SSJJ.ImageEffects;
using System;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Util;
using SSJJ.Model;
using SSJJ.Manager;
using SSJJ.Lobby;
using SSJJ.Login;
using Loader;
using SSJJ.Event;
using UnityEngine.UI;
using SSJJ.Battle;
using DG.Tweening;
using SSJJ.Sound;
using Pathfinding;
using DG.Tweening.Plugins.Options;
using UnityEngine.SceneManagement;
using SSJJ.Channel;

namespace SSJJ.Lobby
{
    public partial class LobbyScene : MonoBehaviour
    {
        /// <summary>
        /// Unity runs an IEnumerator Start as a coroutine, so each yield return null pushes the
        /// following work to a later frame. Code that reads the fields assigned here should wait
        /// for AwakeOK, which is set only after every step below has finished.
        /// </summary>
        IEnumerator Start()
        {
            LoginManager.LoginSucceed=false;
            StartCoroutine(new hv(0) { scene = this });
            LoginManager.initState = LoginState.Idle;
            Application.targetFrameRate = 30;
            LobbyManager.Instance.Scene =this;
            ResultUIPool = new GameObject("ResultUIPool");

            // These bundles are cached on the scene; later steps instantiate matchIngUI,
            // reconecttIngUI, WeaponCheckUI and BeInvitedUI from this.bundle.
            this.bundle =AssetManager.GetBundle("Scenes/scene_lobby_asset");
            this.bundle1 = AssetManager.GetBundle("Scenes/scene_lobby_lobbysettingui");
            this.Charbundle = AssetManager.GetBundle("Scenes/scene_lobby_charav");

            yield return null;
            this.MainCamera = ObjectUtility.FindComponent<Camera>("Main Camera");
            this.itemCamera =ObjectUtility.FindComponent<Camera>("itemCamera");
            this.itemCamera.gameObject.SetActive(false);
            this.CharCamera = ObjectUtility.FindComponent<Camera>("CharCamera");
            GameObject commonUIObj = ObjectUtility.FindObject("CommonUI");
            // A new CommonUI is created only when none is found, and DontDestroyOnLoad keeps it
            // across scene loads, so entering the lobby again reuses that instance instead of
            // stacking copies.
            if(commonUIObj == null) {
                commonUIObj = GameObject.Instantiate(AssetManager.GetGameObject("Scenes/scene_common_asset", "CommonUI")) as GameObject;
                commonUIObj.name = "CommonUI";
                GameObject.DontDestroyOnLoad(commonUIObj);
            }

            yield return null;
            // Runs a frame after MainCamera was looked up, and gives the shared UI that camera.
            CommonManager.Instance.setUICamera(MainCamera);
            this.mainBlur = this.MainCamera.gameObject.GetComponent<Blur>();
            // GameObject.Find only returns active objects, so PopUpUI/root has to be active in the
            // scene until this line hides it.
            this.PopUpUI = GameObject.Find("PopUpUI/root").GetComponent<Transform>();
            this.PopUpUI.gameObject.SetActive(false);
            this.mainBlur.enabled = false;
            this.bodyLight = ObjectUtility.FindObject("lights_11");
            yield return null;
            EventManager.Instance.Event+=eventHandler;
            int lobbyCount=LobbyManager.lobbySceneCount;
            // A lobbySceneCount of 0 means the lobby has not been entered before, so the
            // announcement request and XML setup run only then; the same count is passed on as
            // enterCount.
            if (lobbyCount == 0) {
                LobbyManager.Instance.callRemote ("getAnnounceList",null);
                LobbyManager.Instance.InitXml ();
            }
            this.commonBundle = Loader.AssetManager.GetBundle ("Scenes/scene_common_asset");

            // lobbyIsReady is raised by the task manager's callback once the top and background UI (hw)
            // finishes, apart from the AwakeOK flag set at the end of Start.
            CoroutineTaskManager.Instance.AddTask(new hw(0) { scene = this, enterCount = lobbyCount }, (b) => { LobbyScene.lobbyIsReady = true; });
            // Waits for the music coroutine to finish completely before the shop weapon and avatar
            // queries run.
            yield return StartCoroutine (initBGMusic());
            TplManager.Instance.getShopWeapon ();
            TplManager.Instance.getShopAvatar();
            yield return null;

            matchUI = Instantiate (this.bundle.LoadAsset ("matchIngUI")) as GameObject;
            matchUI.SetActive (false);
            matchUI.transform.Find ("AlertBg/InviteCancelBtn").GetComponent<Button>().onClick.AddListener(delegate()
                {
                    unMatchGlobalRoom ();
                });

            reconectUI = Instantiate (this.bundle.LoadAsset ("reconecttIngUI")) as GameObject;
            // The text component is cached here so reconnect messages can be changed later without
            // another lookup.
            reconectText = reconectUI.transform.FindChild ("reconectBg/reconectImg/reconectText").GetComponent<Text> ();
            reconectUI.SetActive (false);

            weaponCheckUI = Instantiate (this.bundle.LoadAsset ("WeaponCheckUI")) as GameObject;
            weaponCheckUI.SetActive (false);
            // OK hides the warning and opens the equip UI, while Cancel below only hides it.
            weaponCheckUI.transform.Find ("AlertBg/OK").GetComponent<Button>().onClick.AddListener (delegate() {
                this.weaponCheckUI.SetActive(false);
                this.OnEquipUI();
            });

            weaponCheckUI.transform.Find ("AlertBg/Cancel").GetComponent<Button>().onClick.AddListener (delegate() {
                this.weaponCheckUI.SetActive(false);
            });

            yield return null;
            resumeObj = Instantiate (this.bundle.LoadAsset ("BeInvitedUI")) as GameObject;
            // The popup is renamed, so anything that searches for it must use raceReconnectUI, not
            // the prefab name.
            resumeObj.name = "raceReconnectUI";
            resumeText = ObjectUtility.FindObjectInChild(resumeObj.transform, "InviteText").GetComponent<Text>();
            resumeCancelBtn = ObjectUtility.FindObjectInChild(resumeObj.transform, "InviteCancelBtn").GetComponent<Button>();
            resumeOkBtn = ObjectUtility.FindObjectInChild(resumeObj.transform, "InviteOkBtn").GetComponent<Button>();

            //bindEvent
            resumeCancelBtn.onClick.AddListener(() =>
                {
                    this.playBtnSound(BtnSounds.Back);
                    resumeObj.SetActive(false);
                    this.closePopUpUI(true);
            });
            // Does the same as Cancel, with a different button sound, and then also resumes the
            // race game.
            resumeOkBtn.onClick.AddListener(() =>
                {
                    this.playBtnSound(BtnSounds.MainClick);
                    resumeObj.SetActive(false);
                    this.closePopUpUI(true);
                    this.resumeRaceGame();
            });
            resumeObj.SetActive(false);

            // Receives this scene, so it is built only after the UI fields above are assigned.
            lobbySceneSpecialGun = new LobbySceneSpecialGun(this);
            yield return null;
            initThingGetPanel();
            this.AwakeOK = true;
        }

        IEnumerator initBGMusic() {
            yield return null;
            BattleConfig.Load();
            yield return null;
            // When no saved battle settings exist, the button layout is reset to its defaults.
            if (!BattleConfig.HasData()) {
                BattleConfig.ResetButtonPosition();
            }
            this.LobbySoundPool = new GameObject("LobbySoundPool");
            AssetBundle sb = AssetManager.GetBundle("Sound/sound_lobby");
            AssetBundleRequest abr = sb.LoadAssetAsync<AudioClip> ("Lobby2");
            yield return abr;
            AudioClip ac = abr.asset as AudioClip;
            SoundManager.BGLobbyAudio.clip = ac;
            // Volume scales MusicOn by 0.2: a MusicOn of 1 gives 0.2, and 0 gives silence.
            SoundManager.BGLobbyAudio.volume = BattleConfig.MusicOn * 0.2f;
            SoundManager.initBtnSounds ();
            yield return null;
            // Playback starts only after the clip is assigned, button sounds are set up and one
            // more frame has passed.
            SoundManager.BGLobbyAudio.Play ();
        }

        public IEnumerator InitNotTrainLobby(string weaponName, string wName, System.Action afterAct) {
            this.weaponName = weaponName;
            // The Shop_MainWeapon row is looked up by its wName column using weaponName, and
            // int.Parse throws if the weaponIndex value is not an integer. Every sound pool below
            // is keyed by the resulting index.
            Dictionary<string, string> dict2 = TblManager.Instance.getTblData ("Shop_MainWeapon","wName",weaponName); 
            int wIndex = int.Parse(dict2["weaponIndex"]);
            SoundManager.initSoundPool (wIndex);
            SoundManager.initBulletSounds (wIndex);
            SoundManager.initExplosionSounds (wIndex);
            SoundManager.initReloadSounds (wIndex);

            // The bundle path is built from wName, while the table lookup above used weaponName.
            string wPath = "Weapons/weapon_" + wName;
            this.InsertLoadBundle(wPath);
            // The texture check and afterAct run only once the weapon bundle has finished loading.
            yield return StartCoroutine (AssetManager.LoadBundle(
                wPath, UnityEngine.ThreadPriority.Normal, this.progressTexture));
            this.CheckLoadTexture();
            if(afterAct != null) afterAct();
        }

        public IEnumerator LoadBackPackItems(string accessoryName, Action<string> afterAct) {
            // A null or empty name ends the coroutine without calling afterAct.
            if (accessoryName == "" || accessoryName == null) {
                yield break;
            }
            string path = "Accessory/accessory_" + accessoryName;
            // The path is always recorded through InsertLoadBundle, but it is loaded only when
            // GetAccessoryBundle returns null for it.
            this.InsertLoadBundle(path);
            if (AssetManager.GetAccessoryBundle (path) == null) {
                yield return StartCoroutine(AssetManager.LoadBundle(
                    path, UnityEngine.ThreadPriority.Normal, this.progressTexture));
            }
            if(afterAct != null) afterAct(accessoryName);
        }

        private IEnumerator waitForCloseLoading() {
            // Closes the shared loading screen after a fixed two-second delay.
            yield return new WaitForSeconds(2);
            Debug.Log("waiteForCloseLoading22222222222");
            CommonManager.Instance.closeLoading();
        }

        IEnumerator switchLobbyAvatar(float delay) {
            // Cycles the group index between 1 and 2: 0 becomes 1, 1 becomes 2, and 2 goes to 3,
            // which wraps back to 1.
            currentGroupIndex++;
            if (currentGroupIndex > 2) {
                currentGroupIndex = 1;
            }
            Debug.Log("avatarIndex" + currentGroupIndex);
            yield return new WaitForSeconds(delay);
            yield return refreshLobbyAatar();
        }

        IEnumerator showAvatarWithItems(int avatarId, string customWeapon, string customAccessory) {
            yield return StartCoroutine(LoadAvtar(avatarId));
            // A null customWeapon falls back to this.weaponName, the field that InitNotTrainLobby
            // sets.
            this.Shop3DWeaponView(customWeapon == null ? this.weaponName : customWeapon, false);
            checkAccessoryView(customAccessory);
        }

        IEnumerator reloadCurrentAvatar() {
            // Rebuilds the current avatar with the equipped main weapon and passes a null
            // accessory to checkAccessoryView.
            yield return StartCoroutine(LoadAvtar(currentLobbyAvatarId));
            this.Shop3DWeaponView(LobbyManager.Instance.getCurrMainWeaponName(), false);
            checkAccessoryView(null);
        }

        IEnumerator reloadCurrentAvatarWithAccessory(string customAccessory) {
            // Same as reloadCurrentAvatar, except the given accessory is passed to
            // checkAccessoryView instead of null.
            yield return StartCoroutine(LoadAvtar(currentLobbyAvatarId));
            this.Shop3DWeaponView(LobbyManager.Instance.getCurrMainWeaponName(), false);
            checkAccessoryView(customAccessory);
        }
    }
}
