/*
 * Drives the lobby's 3D character preview and the lobby chrome around it. The avatar model is
 * built by LoadAvtar, weapons are attached to its hand bones by loadWeaponAndViewChar and then
 * CheckLoad3DModel2, and a back accessory is attached by checkAccessoryView and showAccessory. The
 * flags isLoadingWeapon, bLoadWeapon and isLoadingAccessory, and the name in latestLoadingWeapon,
 * are shared by these methods to keep loads from overlapping. The rest covers top-bar UI, currency
 * display, play-time notices, recharge and room-matching calls, drag-to-rotate, an FPS counter and
 * a stack of lobby states.
 */
using System;
using System.Collections;
using Loader;
using SSJJ;
using SSJJ.Channel;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using SSJJ.Util;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using Loader.Model;
using SSJJ.Animation;
using SSJJ.Server;
using SSJJ.Sound;
using LitJson;

namespace SSJJ.Lobby
{
    public partial class LobbyScene : MonoBehaviour
    {
        /// <summary>
        /// Shows the character body and points the background canvas at CharCamera. An empty
        /// weaponName falls back to the current main weapon. With revertToLobbyAvatar set, the full
        /// weapon-and-accessory refresh runs as a coroutine; otherwise the weapon is reloaded,
        /// since bChangeAvatar is passed as true.
        /// </summary>
        public void Shop3DWeaponView(string weaponName = "", bool revertToLobbyAvatar = false)
        {
            body.SetActive(true);
            LobbyBG.GetComponent<Canvas>().worldCamera = CharCamera;
            string showWeaponName = string.IsNullOrEmpty(weaponName) ? LobbyManager.Instance.getCurrMainWeaponName() : weaponName;
            
            if(revertToLobbyAvatar)
                StartCoroutine(refreshShopWeaponAatar(currentLobbyAvatarId, showWeaponName));
            else
                check3DweaponView(showWeaponName, true);
        }

        /// <summary>
        /// Runs refreshLobbyAatar as a coroutine, so the refresh begins on a later frame rather
        /// than inside this call.
        /// </summary>
        public void RefreshLobbyAatar() {
            StartCoroutine(refreshLobbyAatar());
        }

        public void Hide3DWeaponView()
        {
            body.SetActive(false);
        }
        /// <summary>
        /// Uses the current main weapon name and passes false for bChangeAvatar. It therefore
        /// reloads only when that name differs from the weapon on show.
        /// </summary>
        public void check3DweaponView(bool bChangeAvatar = false)
        {
            string _customWeapon = LobbyManager.Instance.getCurrMainWeaponName();
            check3DweaponView(_customWeapon, false);
        }

        /// <summary>
        /// With &amp;&amp; binding tighter than ||, a reload happens when the name is non-empty and
        /// differs from the shown weaponName, or whenever bChangeAvatar is true. Example: the same
        /// name with bChangeAvatar false only replays the animation for that weapon.
        /// </summary>
        public void check3DweaponView(string customWeapon, bool bChangeAvatar = false)
        {
            if (customWeapon != "" && customWeapon != weaponName || bChangeAvatar)
            {
                // Clearing bLoadWeapon is what lets loadWeaponAndViewChar actually start a load;
                // while it stays true that method does nothing.
                bLoadWeapon = false;
                loadWeaponAndViewChar(customWeapon);
            }
            else
            {
                setAvtarAnimByWeaponName(customWeapon);
            }
            bLockChangeAvIcon = true;
        }

        /// <summary>
        /// Picks the hand anchors for the weapon and then either instantiates it at once or loads
        /// its bundle first, with CheckLoad3DModel2 finishing the job. Nothing happens until
        /// LoadAvtar has set AvatarDjd.
        /// </summary>
        public void loadWeaponAndViewChar(string weaponName) {
            
            if (AvatarDjd == null) return;

            // The name is recorded before the busy check, so a request made while another load
            // runs is still remembered as the newest one.
            latestLoadingWeapon = weaponName;

            // Only one load runs at a time. isLoadingWeapon stays set until CheckLoad3DModel2
            // places a weapon.
            if (isLoadingWeapon) return;

            // With the weapon loaded (bLoadWeapon) there is nothing to load, and no load to wait for.
            if (!bLoadWeapon)
            {
                isLoadingWeapon = true;
                string loadName;
                // Both null and empty names fall back to the equipped main weapon, and
                // latestLoadingWeapon is updated to match so the check at the end of this method
                // does not see a mismatch.
                if (!string.IsNullOrEmpty(weaponName))
                {
                    loadName = weaponName;
                }
                else
                {
                    // the request is the equipped weapon, by its name
                    loadName = latestLoadingWeapon = LobbyManager.Instance.getCurrMainWeaponName();
                }
                
                if (loadName != "")
                {
                    bundlename = WeaponConstant.getWeaponAssetBundleName(loadName);
                    weaponBundle = AssetManager.GetWeaponBundle(bundlename);
                    String fullAnchorPrefix;
						String fullLeftAnchorPrefix;
						// Avatar prefabs keep the skeleton either under a PlayerMesh child or at
						// their root. The prefix chosen here is the bone path down to the right
						// hand and to the left hand.
						if (AvatarDjd.transform.Find("PlayerMesh/Bip01") != null) {
							fullAnchorPrefix = "PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/";
							fullLeftAnchorPrefix = "PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/";
						} else {
							fullAnchorPrefix = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/";
							fullLeftAnchorPrefix = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/";
						}
                    
                    string anchorName = WeaponConstant.getLobbyWeaponAnchorName(loadName);
                    
                    // WeaponAnchor sits on the right hand and WeaponAnchor2 on the left.
                    // CheckLoad3DModel2 parents the weapon to weaponAnchor when it is set and to
                    // weaponAnchor2 otherwise. A second, left-hand piece is attached only when
                    // weaponAnchor2 is set.
                    if (anchorName == WeaponConstant.typeName[LobbyWeaponType.M4]
                        || anchorName == WeaponConstant.typeName[LobbyWeaponType.AK])
                    {
                        weaponAnchor = AvatarDjd.transform.Find(fullAnchorPrefix+"WeaponAnchor");
                        weaponAnchor2 = null;
                    }
                    else if (anchorName == WeaponConstant.typeName[LobbyWeaponType.Gatling]) {
                        weaponAnchor = null;
                        // For the girl avatar, the right-hand anchor is stored in weaponAnchor2
                        // with weaponAnchor null. The weapon therefore goes on the right hand, and
                        // the left-piece step also looks for a WeaponAnchor2 child in the prefab.
                        if (isGirlAvatar) {

                            weaponAnchor2 = AvatarDjd.transform.Find(fullAnchorPrefix+"WeaponAnchor");
                        } else {
                            weaponAnchor = AvatarDjd.transform.Find(fullLeftAnchorPrefix+"WeaponAnchor2");
                            weaponAnchor2 = null;
                        }
                        
                    }else if (anchorName == WeaponConstant.typeName[LobbyWeaponType.DoubleUzi] 
                            || anchorName == WeaponConstant.typeName[LobbyWeaponType.DoubleClose])
                    {
                        // Dual-wield types fill both anchors, so the prefab's WeaponAnchor2 child
                        // can be split off onto the left hand.
                        weaponAnchor = AvatarDjd.transform.Find(fullAnchorPrefix+"WeaponAnchor");
                        weaponAnchor2 = AvatarDjd.transform.Find(fullLeftAnchorPrefix+"WeaponAnchor2");
                    }else if(anchorName == WeaponConstant.typeName[LobbyWeaponType.Slingshot]) {
                        weaponAnchor = AvatarDjd.transform.Find(fullLeftAnchorPrefix + "WeaponAnchor2");
                        weaponAnchor2 = null;
                    } else if (anchorName == WeaponConstant.typeName[LobbyWeaponType.Archer]) {
                        weaponAnchor = null;
                        weaponAnchor2 = AvatarDjd.transform.Find(fullLeftAnchorPrefix + "WeaponAnchor2");
                    }else
                    {
                        weaponAnchor = AvatarDjd.transform.Find(fullAnchorPrefix+"WeaponAnchor");
                        weaponAnchor2 = null;
                    }

                    // Set before the weapon actually exists. From here on, only a later
                    // check3DweaponView call can clear it and allow another load.
                    bLoadWeapon = true;

                    // If a newer name arrived while this call ran, this pass stops without
                    // instantiating loadName and passes the newer name to another call.
                    if (loadName != latestLoadingWeapon) {
						
                        Debug.LogError("将开始加载" + latestLoadingWeapon);
                        loadWeaponAndViewChar(latestLoadingWeapon);
                        return;
                    }

                    // When the bundle is already in AssetManager, the model is built straight
                    // away. Otherwise weaponName is set early and the bundle coroutine calls
                    // CheckLoad3DModel2 when it finishes.
                    if (weaponBundle != null && AssetManager.GetWeaponBundle(loadName) != null)
                    {
                        CheckLoad3DModel2(loadName);
                    }
                    else
                    {
                        weaponName = loadName;
                        StartCoroutine(loadWeaponBundle(bundlename, loadName, () =>
                            {
                                CheckLoad3DModel2(loadName);
                            }));
                    }
                }
            }
        }

        /// <summary>
        /// Calls made while an accessory is loading are dropped, not queued. A null name uses the
        /// equipped decoration and an empty one removes the accessory.
        /// </summary>
        public void checkAccessoryView(string accessoryName = null)
        {
            if (isLoadingAccessory) return;

            string showAccessoryName = getAccessoryName(accessoryName);
            currentShowAccessoryName = showAccessoryName;
            if (string.IsNullOrEmpty(showAccessoryName))
            {
                currentShowAccessoryName = null;
                if (currentAccessoryObject != null)
                {
                    UnityEngine.Object.Destroy(currentAccessoryObject);
                }
                currentAccessoryObject =null;
            }
            else
            {
                isLoadingAccessory = true;
                StartCoroutine(loadBackAccessoryBundle(showAccessoryName, showAccessory));
            }
        }

        /// <summary>
        /// Only null falls back to the user's equipped decoration; an explicit empty string stays
        /// empty. Both empty results come back as string.Empty.
        /// </summary>
        private string getAccessoryName(string accessoryName = null) {

            string aName = accessoryName;
            if (aName == null) {

                aName = LobbyManager.Instance.userInfo.getEquipDecorationCarrer();
            }
            if (string.IsNullOrEmpty(aName)) return string.Empty;

            return aName;
        }

        /// <summary>
        /// Callback for loadBackAccessoryBundle. It replaces any previous accessory with a fresh
        /// instance under accessoryAnchor, at zero offset, zero rotation and 0.01 scale. Clearing
        /// isLoadingAccessory here is what reopens checkAccessoryView.
        /// </summary>
        private void showAccessory(string accessoryName) {

            if (currentAccessoryObject != null)
            {
                UnityEngine.Object.Destroy(currentAccessoryObject);
            }

            AssetBundle bundle = AssetManager.GetAccessoryBundle(accessoryName);

            UnityEngine.Object prefab = bundle.LoadAsset(accessoryName);
            currentAccessoryObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
            currentAccessoryObject.transform.SetParent(accessoryAnchor);
            Vector3 position = new Vector3(0, 0, 0);
            Vector3 scale = new Vector3(0.01f, 0.01f, 0.01f);
            Quaternion rotation = Quaternion.Euler(0, 0, 0);

            currentAccessoryObject.transform.localPosition = position;
            currentAccessoryObject.transform.localScale = scale;
            currentAccessoryObject.transform.localRotation = rotation;

            isLoadingAccessory = false;
        }

        /// <summary>
        /// Each amount is cut to its last eight digits, and each background is widened by 18 per
        /// digit on a base of 91. Example: gold 12345 has 5 digits, giving a width of 91 + 90 = 181
        /// at a height of 59.
        /// </summary>
        private void drawGolgNum()
        {
            if (LobbyTop == null) return;

            int goldNum = LobbyManager.Instance.userInfo.gold % 100000000;
            int gpNum = LobbyManager.Instance.userInfo.gp % 100000000;
            int moneyNum = LobbyManager.Instance.userInfo.money % 100000000;
            int goldNumLength = goldNum.ToString().Length;
            int gpNumLength = gpNum.ToString().Length;
            int moneyNumLength = moneyNum.ToString().Length;
            GoldText.text = goldNum.ToString();
            GPText.text = gpNum.ToString();
            RealmoneyText.text = moneyNum.ToString();

			GoldBGImage.rectTransform.sizeDelta = new Vector2(91 + goldNumLength * 18, 59);
			GPBGImage.rectTransform.sizeDelta = new Vector2(91 + gpNumLength * 18, 59);
			moneyBG.rectTransform.sizeDelta = new Vector2(91 + moneyNumLength * 18, 59);
        }

        //收到断开连接
        private void onServerDisconnect(CloseType type, string message)
        {
			// Neither the close type nor the message is used; any disconnect sends the lobby back
			// to Login.
			LobbyManager.Instance.State = LobbyState.Login;
        }

        public void ShowAlert(string _text)
        {
            AlertActive = true;
            AlertString = _text;
        }

        /// <summary>
        /// Logs the four recharge arguments and passes them unchanged to startRechargeCheck.
        /// </summary>
        public void executeRechargeCheck(string typeStr, int amount, string product, int quantity)
        {
            Debug.Log("typeStr=="+typeStr);
            Debug.Log("amount=="+amount);
            Debug.Log("product=="+product);
            Debug.Log("quantity=="+quantity);
            startRechargeCheck(typeStr,amount,product, quantity);
            Debug.Log("typeStr==222"+typeStr);
        }

        //刷新人物形象
        public IEnumerator changAvatar(float delay = 0f)
        {
            yield return new WaitForSeconds(delay); //延迟功能等待动画播完后换装 针对保存外观

            // Acts only when the equipped avatar's gender differs from the one on show. It flips
            // the shop hub's gender flag and reloads the equipped weapon by its token, along with
            // the accessory; the avatar model itself is not rebuilt here.
            if (isGirlAvatar != TplManager.Instance.isGirlAvatar(LobbyManager.Instance.userInfo.getEquipAvatarId()))
            {
                UI.shopHub.currentGameAvatarIsGirl = !isGirlAvatar;
                loadWeaponAndViewChar(LobbyManager.Instance.userInfo.getEquipWeaponToken());
                checkAccessoryView();
            }
        }

        public IEnumerator refreshLobbyAatar() {

            yield return new WaitForSeconds(0); 
            // Clearing both cached avatar lists before reloading means later lookups cannot return
            // objects from an earlier avatar.
            SSJJ.Lobby.Shopping.GirlAvatarList.GetSingleTon().allGirlAvataObj.Clear();
            SSJJ.Lobby.Shopping.BoyAvatarList.GetSingleTon().allBoyAvataObj.Clear();
            // Null makes loadWeaponAndViewChar load the equipped main weapon.
            loadWeaponAndViewChar(null);

            
            checkAccessoryView();
            yield return null;
        }

        /// <summary>
        /// Refreshs the shop weapon aatar. 从商城切换回来主界面，使用装备装备以及武器装备刷新人物模型
        /// </summary>
        /// <returns>The shop weapon aatar.</returns>
        /// <param name="avatarId">Avatar identifier.</param>
        /// <param name="customWeapon">Custom weapon.预览武器传参</param>
        /// <param name="customAccessory">Custom accessory.</param>
        public IEnumerator refreshShopWeaponAatar(int avatarId, string customWeapon = null, string customAccessory = null) {

            // Unlike refreshLobbyAatar, the accessory name is passed explicitly. An empty
            // customAccessory is replaced by the equipped one, so checkAccessoryView never takes
            // its remove path on the strength of an empty argument here.
            yield return new WaitForSeconds(0);
            string aName = getAccessoryName();
            if(customWeapon == null || customWeapon == "") 
                loadWeaponAndViewChar(LobbyManager.Instance.getCurrMainWeaponName());
            else
                loadWeaponAndViewChar(customWeapon);

            if (customAccessory == null || customAccessory == "") {

                customAccessory = aName;
            }
            currentShowAccessoryName = customAccessory;
            checkAccessoryView(customAccessory);
        }

        /// <summary>
        /// Revert back to the lobby.装扮界面返回首页
        /// </summary>
        /// <returns>The shop to lobby.</returns>
        public IEnumerator revertShopToLobby() {
            yield return new WaitForSeconds(0); 
            // Only a gender mismatch triggers the shop hub switch and the refresh back to the
            // lobby avatar; otherwise nothing changes.
            if (isGirlAvatar != TplManager.Instance.isGirlAvatar(LobbyManager.Instance.userInfo.getEquipAvatarId()))
            {
                UI.shopHub.changeGender(isGirlAvatar);
                Shop3DWeaponView("", true);

            }
        }
        //返回到大厅界面
        public IEnumerator revertShopToLobby2(string customAccessory = null) {
            yield return new WaitForSeconds(0); 

            // Gender is re-read from the equipped avatar id before the accessory is shown. A null
            // customAccessory makes checkAccessoryView use the equipped decoration.
            isGirlAvatar = TplManager.Instance.isGirlAvatar(LobbyManager.Instance.userInfo.getEquipAvatarId());
            checkAccessoryView(customAccessory);
        }

        /// <summary>
        /// Replaces the avatar model. The old object is destroyed immediately, the new one is
        /// parented to body at 120 scale, its animator is marked as loaded, and the animator and
        /// special-gun target used by setAvtarAnimByWeaponName are set up. Call this before any
        /// weapon animation is set.
        /// </summary>
        public IEnumerator LoadAvtar(int charId)
        {

            isGirlAvatar = TplManager.Instance.isGirlAvatar(charId);
            GameObject obj = (GameObject)AssetMgr.Instance.Get(ResourceManager.getLobbyCharResByID(charId));
            DestroyImmediate(AvatarDjd);
            obj = Instantiate(obj) as GameObject;

			string name = obj.name;
			SetShader (obj);
			obj.name = name;
			AvatarDjd = obj;

			// bodyPostion is only stored here. The avatar stays at local zero until
			// CheckLoad3DModel2 applies bodyPostion after a weapon is placed.
			if (isGirlAvatar) {
				
				bodyPostion = new Vector3 (0.1f, 0.1f, 0f); //来自需求

			} else {
				
				bodyPostion = new Vector3 (0.004439551f, -0.05805282f, -0.01242518f);

			}
			AvatarDjd.transform.SetParent (body.transform);
			AvatarDjd.transform.localPosition = new Vector3(0, 0, 0);
			AvatarDjd.transform.localScale = new Vector3(120, 120, 120);
			Animator animator = obj.GetComponent<Animator> ();
			animator.SetBool ("IsWaiting", false);
			animator.SetBool ("IsLoadFinish", true);
			this.animator = animator;
			// A new LobbySceneSpecialGun is made on every call; it reaches the animator through
			// this scene.
			lobbySceneSpecialGun = new LobbySceneSpecialGun(this);
			specialGunType = typeof(LobbySceneSpecialGun);
			yield return null;
		}

		/// <summary>
		/// Uses the first direct child that has a Renderer. On devices below level 2, its
		/// Lobby/Human and Lobby/Metal materials switch to BaseUnlit, with the diffuse texture
		/// carried over into _MainTex and the colour set to white. The two source shaders name that
		/// texture in different letter case.
		/// </summary>
		private void SetShader(GameObject obj)
		{
			Renderer smr=null;
			for (int i = 0; i < obj.transform.childCount; i++) {
				Transform child = obj.transform.GetChild(i);
				smr=child.gameObject.GetComponent<Renderer>();
				if(smr!=null)
				{
					break;
				}
			}
			if (NewDeviceManager.DeviceLevel < 2) {
				
				// sharedMaterials are the material assets themselves, so the shader swap also
				// affects every other object that uses them.
				Material[] ms = smr.sharedMaterials;
				for(int i=0;i<ms.Length;i++)
				{
					Material m=ms[i];
					if(m.shader.name == "Lobby/Human")
					{
						Texture tex = m.GetTexture("_Diffuse");
						m.shader = AssetManager.GetShader ("Scenes/scene_shader_asset", "BaseUnlit");
						m.SetTexture("_MainTex",tex);
						m.SetColor("_Color", new Color(1,1,1));
					}
					else if(m.shader.name == "Lobby/Metal")
					{
						Texture tex = m.GetTexture("_diffuse");
						m.shader = AssetManager.GetShader ("Scenes/scene_shader_asset", "BaseUnlit");
						m.SetTexture("_MainTex",tex);
						m.SetColor("_Color", new Color(1,1,1));
					}
				}

			}
		}

		public void setTopTitle(string title1, string title2 = "")
		{
			// The TopTitle Texts are looked up once and cached: child 1 for the main title and its
			// child 0 for the subtitle.
			if (titleImag == null) {
				GameObject topTitle = ObjectUtility.FindObject("TopTitle");
				titleImag = topTitle.transform.GetChild (1).GetComponent<Text> ();
				titleText = titleImag.transform.GetChild (0).GetComponent<Text> ();

				titleText.gameObject.SetActive (true);
			}
			titleImag.text = title1;
			// An empty title2 hides the subtitle and clears its text, so an old subtitle does not
			// linger.
			if (title2.Length > 0) {
				titleText.enabled = true;
				titleText.text = title2;
			} else {
				titleText.enabled = false;
				titleText.text = "";
			}
		}

		public void SetTopUIExit(Action act)
		{
			Transform topUIPanel = ObjectUtility.FindObject ("TopUIPanel").transform;
			Button button = ObjectUtility.FindComponentInChild<Button>( topUIPanel,  "exitBtn");
			// Removing the old listeners first means only the latest action runs on exit.
			button.onClick.RemoveAllListeners ();
			button.onClick.AddListener (act.Invoke);
		}

		//播放TopUI消失动画
		public void PlayTopUICloseAni()
		{
			// Does nothing if there is no TopUI animator. The same holds for PlayTopUIOpenAni.
			if (TopUI != null)
				TopUI.SetBool ("Open", true);
		}

		//播放TopUI打开动画
		public void PlayTopUIOpenAni()
		{
			if (TopUI != null) {
				TopUI.SetBool ("Open", false);
				TopUI.SetTrigger ("Close2Open");
			}
		}

		private void jumpSence()
		{
			setGotoScene (false);
		}

		/// <summary>
		/// Instantiates the named prefab from the bundle under ResultUIPool and keeps the asset
		/// name, without the clone suffix, as the object's name. It starts inactive when visible is
		/// false.
		/// </summary>
		public GameObject AddUI( AssetBundle bundle , string name , bool visible = true)
		{
			UnityEngine.Object prefab = bundle.LoadAsset(name);
            GameObject obj = Instantiate (prefab) as GameObject;
            obj.name = name;
			obj.transform.SetParent(ResultUIPool.transform);
			if(!visible) obj.SetActive(false);
            return obj;
		}

		/// <summary>
		/// Resets every weapon-type trigger before setting the one for this weapon's anchor type,
		/// so only one trigger is pending. It then calls a parameterless LobbySceneSpecialGun
		/// method with the same name as the weapon, if one exists. It needs the animator and
		/// lobbySceneSpecialGun set up by LoadAvtar.
		/// </summary>
		public void setAvtarAnimByWeaponName(string weaponName)
		{
			AnimName = weaponName;
			string anchor = WeaponConstant.getLobbyWeaponAnchorName(weaponName);
			// An anchor type with no matching animation entry is logged here.
			if (!WeaponConstant.animToTypeName.ContainsKey(anchor))
			{
				Debug.LogError(anchor);
			}

			foreach(string value in WeaponConstant.animToTypeName.Values){
				animator.ResetTrigger(value);
			}


			animator.SetTrigger(WeaponConstant.animToTypeName[anchor]);

			var animatedWeaponInLobby = specialGunType.GetMethod (weaponName);
			if(animatedWeaponInLobby!= null)
				animatedWeaponInLobby.Invoke(lobbySceneSpecialGun, new object[]{});
		}

		/// <summary>
		/// Builds the weapon once progress2 reports loading done. Until then, and while no bundle
		/// is found, it tries again one frame later through WaitToCheckmodel. Old right- and
		/// left-hand weapon objects are destroyed before the new one is made.
		/// </summary>
		private void CheckLoad3DModel2(string newWeapon)
		{
			if (progress2.isLoaded)
			{
				if (weapon != null)
					Destroy(weapon);

				if(weaponLeft!=null)
					Destroy(weaponLeft);

				string newWeaponBundleName = WeaponConstant.getWeaponAssetBundleName(newWeapon);

				if(weaponBundle == null)
					weaponBundle = AssetManager.GetWeaponBundle(newWeaponBundleName);

				if (weaponBundle != null)
				{
					
					// Lobby models are stored in the bundle under a "lobby_" prefix. Example: a
					// weapon named "w1" is looked up as "lobby_w1".
					UnityEngine.Object prefab = weaponBundle.LoadAsset("lobby_" + newWeapon);
					if (prefab != null)
					{
						

						if(weaponAnchor != null)
							weapon = Instantiate(prefab,weaponAnchor.transform.position,weaponAnchor.transform.rotation) as GameObject;
						else
							weapon = Instantiate(prefab,weaponAnchor2.transform.position,weaponAnchor2.transform.rotation) as GameObject;

						weapon.name = newWeapon;

						weaponName = newWeapon;
						if(weaponAnchor != null)
							weapon.transform.SetParent(weaponAnchor);
						else
							weapon.transform.SetParent(weaponAnchor2);

						// Position, rotation and scale offsets come from per-weapon, per-gender
						// tables. The scale offset is multiplied by 0.01.
						Vector3 position = new Vector3(0, 0, 0)+TplManager.Instance.getWeaponOffset(weaponName, TplManager.OffsetType.Position, isGirlAvatar);
						rotation = Quaternion.Euler(0,0,0) * Quaternion.Euler(TplManager.Instance.getWeaponOffset(weaponName, TplManager.OffsetType.Rotation ,isGirlAvatar));

						Vector3 scale = TplManager.Instance.getWeaponOffset(weaponName, TplManager.OffsetType.Scale, isGirlAvatar)*0.01f;
						weapon.transform.localPosition = position;
						weapon.transform.localScale = scale;
						weapon.transform.localRotation = rotation;

						Transform weaponAnchorTransform =null;
						string anchor = WeaponConstant.getLobbyWeaponAnchorName(weaponName);
							// The weapon's own WeaponAnchor child is reset to identity, so it sits
							// exactly at the weapon's origin.
							weaponAnchorTransform = weapon.transform.Find("WeaponAnchor");
						if (weaponAnchorTransform != null) {

							weaponAnchorTransform.transform.localPosition = Vector3.zero;
							weaponAnchorTransform.transform.localRotation = Quaternion.identity;
							weaponAnchorTransform.transform.localScale = Vector3.one;
						}

						// For two-handed setups, the prefab's WeaponAnchor2 child is moved off the
						// weapon onto the left hand. It reuses the same position and rotation, but
						// scale is fixed at 0.01.
						if (weaponAnchor2 != null)
						{
							Transform weaponAnchor2Transform = weapon.transform.Find("WeaponAnchor2");
							if(weaponAnchor2Transform!=null) 
							{
								weaponLeft = weaponAnchor2Transform.gameObject;
								weaponLeft.transform.SetParent(weaponAnchor2);
								weaponLeft.transform.localPosition = position;
								scale = new Vector3(0.01f, 0.01f, 0.01f);
								weaponLeft.transform.localScale = scale;
								weaponLeft.transform.localRotation = rotation;
							}
						}

						// Weapon names containing "hero" get frame-animation components on the
						// skinned meshes under hero_effect_obj.
						if (newWeapon.Contains ("hero"))
						{
							if(weapon.transform.FindChild("hero_effect_obj")) AddColorBlink (weapon.transform.FindChild("hero_effect_obj").gameObject);
						}
						AvatarDjd.transform.SetParent(body.transform);

//新增少女位置需求，相对于男主偏移代码
						if (isGirlAvatar) {
							bodyPostion = new Vector3 (0.1f, 0.1f, 0f); //外观

						} else {
							bodyPostion = new Vector3 (0.1f, 0.1f, 0f);
						}
						//待定(保证全屏 全机型武器对齐)
						AvatarDjd.transform.localPosition = bodyPostion;
						// RotationY is the same angle that drag-rotation updates, so a reloaded
						// weapon keeps the current turn of the character.
						rotation = Quaternion.Euler(0, RotationY, 0);
						AvatarDjd.transform.localRotation = rotation;
						var ikControll = AvatarDjd.GetOrCreateComponent<IKController>();
						ikControll.isGirl = isGirlAvatar;

                        setAvtarAnimByWeaponName(newWeapon);

                        // Cleared only after a weapon is placed, which reopens
                        // loadWeaponAndViewChar to new loads.
                        isLoadingWeapon = false;
					}
					else
					{
						Debug.LogError("找不到模型资源lobby_"+newWeapon);
					}
					
				}
				else
				{
					StartCoroutine(WaitToCheckmodel(newWeapon));
				}
			}
			else
				StartCoroutine(WaitToCheckmodel(newWeapon));
		}
		//资源加载迁移到统一界面  不加载资源只检查加载是否完成
		private IEnumerator WaitToCheckmodel(string weaponName)
		{
			yield return null;
			CheckLoad3DModel2(weaponName);
		}

		/// <summary>
		/// Adds the FrameAnimationLobby type, resolved by name, to each skinned mesh that lacks it,
		/// so repeated calls do not stack duplicates.
		/// </summary>
		private void AddColorBlink(GameObject go)
		{
			if (go != null) 
			{
				SkinnedMeshRenderer[] smrs = go.GetComponentsInChildren<SkinnedMeshRenderer>();
				foreach (SkinnedMeshRenderer smr in smrs) 
				{
					Type type = AssemblyManager.GetAssemblyType("SSJJ","SSJJ.Animation.FrameAnimationLobby");
					if (smr != null) {
						Component cmp = smr.GetComponent (type);
						if (cmp == null) {
							smr.gameObject.AddComponent (type);
						}
					}
				}
			}
		}

		public void closeBG()
		{
            // The top bar is hidden only when LobbyBG exists.
            if (LobbyBG != null)
            {
                LobbyBG.SetActive(false);
                LobbyTop.SetActive(false);
            }
		}

		public void openBG(bool force = false)
		{
			// The background is turned on only when force is set; the top bar is always shown and
			// its gradient always turned off.
			if (!LobbyTop.activeSelf) LobbyTop.SetActive (true);
			topUIGradient.enabled = false; //生化人蒙版会被及时出现的背景遮盖、去掉蒙版
			if(force)LobbyBG.SetActive (true);
		}

		/// <summary>
		/// Found on first use through a fixed path: the first child of LobbyTop's first child, then
		/// "down". The result is cached afterwards.
		/// </summary>
		public Image topUIGradient
		{
			get {
				if (_topUIGradient == null)
					_topUIGradient = LobbyTop.transform.GetChild (0).GetChild(0).Find("down").GetComponent<Image>();
				return _topUIGradient;
			}
		}

		#region KnowingGame


		/// <summary>
		/// 收到玩家上线下线的相关通知
		/// </summary>
		/// <param name="time">
		/// 相关参数：需要提示的信息。 
		/// DownlineTimeTooShort:在线太短
		/// 1：在线1小时
		/// 2：在线2小时
		/// 3：在线3小时
		/// 3.5：开始计算玩家收益
		/// 4：在线4小时
		/// 4.5: 剩余半小时收益
		/// 5: 超时达到5个小时
		/// </param>
		public void onFCMnMiNotice(string time,bool kickable)
		{
			// Play-time notices are shown only on the two Melrenia channels.
			if(!(ChannelManager.CurrentChannel is Channel_Melrenia) && !(ChannelManager.CurrentChannel is Channel_Melrenia_UC))
				return;
			
			// Maps each notice to an FCM UI state: "1"→2, "2"→4, "3"→6, "3.5"→7, "4"→8, "4.5"→9,
			// "5"→10. "DownlineTimeTooShort" and any other string open nothing.
			if (time == "DownlineTimeTooShort")
			{
				// 无需通知
			}
			else if (time == "1")
			{
				openFcmUI(2);
			}
			else if (time == "2")
			{
				openFcmUI(4);
			}
			else if (time == "3")
			{
				openFcmUI(6);
			}
			else if (time == "3.5")
			{
				openFcmUI(7);
			}
			else if (time == "4")
			{
				openFcmUI(8);
			}
			else if (time == "4.5")
			{
				openFcmUI(9);
			}
			else if (time == "5")
			{
				openFcmUI(10);
			}
		}


		/// <summary>
		/// Adds the FcmUI component by resolved type if it is missing, then starts it with state.
		/// States 6 and up, reached from the 3-hour notice onward, also raise ChangeFcmIcon and set
		/// fcmState to 1.
		/// </summary>
		public void openFcmUI(int state)
		{
			this.FcmUI.SetActive (true);
			FcmUI fcmUi = this.FcmUI.GetComponent<FcmUI> ();
			if (fcmUi == null) {
				Type type = AssemblyManager.GetAssemblyType("SSJJ","SSJJ.Lobby.FcmUI");

				fcmUi = this.FcmUI.AddComponent(type) as FcmUI;
			}
			fcmUi.initFCMUI (state);

			if(state >= 6){
				
				EventManager.Instance.RaiseEvent("ChangeFcmIcon",null,null,true);
				LobbyManager.Instance.fcmState = 1;
			}
		}
		#endregion
		#region Recharge

		public void openRechargeUIPanel()
		{
			showRechargeUIPanel();
		}

		public void RechargeCheckPay(string typeStr, int amount, string product, int quantity)
		{
			// Adds the stored clickIdAll to the recharge arguments and runs the check as a
			// coroutine.
			StartCoroutine(RechargeCheck(clickIdAll, typeStr, amount, product, quantity));
		}
		#endregion

		public void InsertLoadBundle(string _lobbySceneBundleName)
		{
			// Each bundle name is recorded once with value 1; repeats are ignored.
			if (!LobbySeneWeaponBundleList.ContainsKey(_lobbySceneBundleName)) 
				LobbySeneWeaponBundleList.Add(_lobbySceneBundleName,1);
		}

		public void setRoomtarget(ClientGlobalMatchResp resp)
		{
			// Keeps the matched channel and room ids from the server response.
			_ChannelId = resp.channelId;
			_roomId = resp.roomId;
		}

		public void drag()
		{
			Debug.Log ("drag start !" );
			// Stops any spin-back started by drawBack, so the user's drag controls the rotation.
			dragrotation = false;
			if(coroutine != null) StopCoroutine(coroutine);
		}
		public void drawBack()
		{
			Debug.Log ("drawBack start !" );
			dragrotation = true;
			// The coroutine is stored so a following drag can stop it.
			coroutine = StartCoroutine(modelRotationBack());

		}

		private IEnumerator modelRotationBack()
		{
			// Spins the avatar at 240 degrees per second, kept within 0..360, for as long as
			// rotation is allowed and the lobby is Idle.
			while (dragrotation && LobbyManager.Instance.State == LobbyState.Idle) {
				rotation = Quaternion.Euler(0, RotationY, 0);
				AvatarDjd.transform.localRotation = rotation;
				RotationY += Time.deltaTime * 240;
				RotationY %= 360;
				yield return null;
			}
			// An angle above 344 is eased toward 375, that is 15 degrees past a full turn. Once it
			// crosses 360, the next pass wraps it below 360 and the loop ends; angles of 344 or
			// less skip this step.
			while ( RotationY > 360 || RotationY > 344f ) {
				RotationY %= 360;
				RotationY = Mathf.SmoothDamp (RotationY, 360 + 15, ref ySpeed,0.3f);
				rotation = Quaternion.Euler(0, RotationY, 0);
				AvatarDjd.transform.localRotation = rotation;

				yield return null;
			}
			coroutine = null;
		}

		/// <summary>
		/// Resends only once all four keys from the other overload are stored (Count above 3).
		/// </summary>
		public void matchGlobalRoom ()
		{
			Debug.Log("MatchGlobalRoom More Times :" + matchFaildTimes);
			if (matchKey.Count > 3)
				 LobbyManager.Instance.callRemote ("matchGlobalRoom", matchKey );

		}

		public void matchGlobalRoom(int ruleId, int subRuleId, int sceneId, int ruleValue)
		{
			// The four keys are kept in this order for retries through the parameterless overload.
			matchKey.Clear ();
			matchKey.Add (ruleId);
			matchKey.Add (subRuleId);
			matchKey.Add (sceneId);
			matchKey.Add (ruleValue);

			Debug.Log ("matchGlobal " + ruleId + " " + subRuleId + " " + sceneId + " " + ruleValue);
			LobbyManager.Instance.callRemote ("matchGlobalRoom", matchKey );
			CommonManager.Instance.openLoading ((float)2);
		}

		public void unMatchGlobalRoom()
		{
			
			// Cancels matching on the server and hides the match UI at once, without waiting for a
			// reply.
			LobbyManager.Instance.callRemote ("unMatchGlobalRoom",null );
			matchUI.SetActive (false);
			CommonManager.Instance.openLoading (0.5f);
		}

		public void resumeRaceGame()
		{
			CommonManager.Instance.openLoading((float)10);
            LobbyManager.Instance.callRemote("resumeRaceGame",null);
			// The flag is set right after the remote call is sent, before any answer arrives.
			bIsResume = true;
		}

		private void DrawFps()
		{
			// Colour thresholds: above 50 is green, above 40 is yellow, and anything else is red;
			// exactly 50 is yellow.
			if(mLastFps > 50)
			{
				GUI.color = new Color(0,1,0);
			}
			else if(mLastFps > 40)
			{
				GUI.color = new Color(1,1,0);
			}
			else
			{
				GUI.color = new Color(1,0,0);
			}

			GUI.Label(new Rect(50,32,64,24),"fps: " + mLastFps);
		}

		void UpdateTick()
		{
			// Counts frames and, once at least 1000 ms have passed, turns them into a rate.
			// Example: 55 frames over 1100 ms gives 55 / 1.1 = 50.
			mFrameCount ++;
			
				//update framerate
				long curTime = TickToMilliSec(System.DateTime.Now.Ticks);
				// On the first call the window start is set to now, so no rate is produced yet.
				if(mLastFrameTime == 0)
				{
				mLastFrameTime = TickToMilliSec(System.DateTime.Now.Ticks);
				}
				if((curTime - mLastFrameTime)>=1000)
				{
					long curFrameRate = (long)(mFrameCount*1.0f/((curTime - mLastFrameTime)/1000.0f));
					mLastFps = curFrameRate;
					mFrameCount = 0;
					mLastFrameTime = curTime;
				}
			
		}
		
		//毫秒转换计算
		public static long TickToMilliSec(long tick)
		{
			// A .NET tick is 100 ns, so 10,000 ticks make one millisecond.
			return tick/10000;
		}


		public void pushState(LobbyState st)
		{
			stateStack.Push(st);
		}

		/// <summary>
		/// 弹出状态,弹出之后新的顶部会变的可操作！
		/// 
		/// 如果栈为空，我们返回Idle状态。
		/// </summary>
		/// <returns>The state.</returns>
		public LobbyState popState()
		{
			// When the stack is empty, this returns CountryLobby if the country flag is set and
			// Idle otherwise. getTopState returns Idle on an empty stack in every case.
			if (stateStack.Count > 0) {
				return stateStack.Pop ();
			} else if (LobbyManager.Instance.bCountryType)
				return LobbyState.CountryLobby;
			else
				return LobbyState.Idle;
		}

		/// <summary>
		/// 获取顶部状态,顶部状态相当于控制权,只有顶部状态才能够操作.不用弹出.
		/// 
		/// 如果栈为空，我们返回Idle状态。
		/// </summary>
		/// <returns>The top state.</returns>
		public LobbyState getTopState()
		{
			if (stateStack.Count > 0) {
				return stateStack.Peek () ;
			} else 
				return LobbyState.Idle;
		}
	}
}
