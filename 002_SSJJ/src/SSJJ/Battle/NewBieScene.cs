/*
 * Runs the scene of the new-player guide. Awake sets the static instance, fixes two battle
 * settings, finds the named spawn points, arrows and cameras, and builds hidden first-person hands
 * for the USP45 and AR15 with their muzzle-flash animators. Start then loads the map's BSP
 * collision data into the battle world, instantiates the map, the ground rifle, five zombies and a
 * boss under their points, deactivates those points and starts a heartbeat. The public methods let
 * the guide play death animations, show timed voice text, show scrolling arrows and wait for a tap
 * or a timeout through UserTouchOrMusicDone, which Update polls. The two UI components are looked
 * up by object name on first use and cached.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Loader;
using SSJJ.Common;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using SSJJ.Model.Constants;
using SSJJ.Login;
using SSJJ.Manager;
using SSJJ.Battle;
using SSJJ.Utility;
using SSJJ.Trace;


namespace SSJJ.Battle { 
	/**
	 * 新手引导
	 */
	public class NewBieScene : MonoBehaviour
	{
		/* 平移方向 */
		public const int UP = 1;
		/// <summary>
		/// Together with UP, the four directions are distinct bits, so they can be combined with |
		/// and tested with &amp;; for example UP | RIGHT is 9.
		/// </summary>
		public const int DOWN = 2;
		public const int LEFT = 4;
		public const int RIGHT = 8;
		/* -------------------------------- */
		//第三人称角色
		public Transform player;
		//实机模式下玩家双手实体，只保留摄像机
		public Transform myHand;
		//第三人称角色的身体
		public Transform body;
		//第下眼睛部分
		public Transform eye;

		//开火特效
		public Animator ar15Fire;
		public Animator ar15Hand;
		public Animator ar15Gun;
		public Animator usp45Hand;
		public Animator usp45Gun;
		public Animator usp45Fire;
		//AR15
		public GameObject ar15;
		/// <summary>
		/// Parent for the ground AR15 model created in Start; Awake points it at the same object as
		/// StandPoint1.
		/// </summary>
		public GameObject ar15Point;
		//眼睛摄像机
		public Camera eyeCamera;
		//角色和手摄像机
		public Camera topCamera;

		public GameObject Arrow1;
		public GameObject Arrow2;
		public GameObject Arrow3;
		public GameObject StarePoint;

		/// <summary>
		/// Backing fields for the two lazy properties below; they stay null until first access.
		/// </summary>
		private NewBieGuideUI newbieGuideUI;
		private ButtonNewBieGuideUi buttonnewBieUI;

		public NewBieGuideUI newBieGuideUI {
			get {
				// Looked up once by object name and cached; if the lookup yields null it is tried
				// again on the next access.
				if(newbieGuideUI == null) {
					newbieGuideUI = Loader.ObjectUtility.FindComponent<NewBieGuideUI>("NewBieGuideUI");
				}
				return newbieGuideUI;
			}
		}

		public ButtonNewBieGuideUi buttonNewBieUI {
			get {
				if(buttonnewBieUI == null) {
					buttonnewBieUI = Loader.ObjectUtility.FindComponent<ButtonNewBieGuideUi>("NewBieButtonUI");
				}
				return buttonnewBieUI;
			}
		}

		/// <summary>
		/// Set in Awake to the NewBieScene that woke last, giving static access to this scene's
		/// methods.
		/// </summary>
		public static NewBieScene instance;

		/* 出生点 */
		public GameObject StandPoint1;
		public GameObject StandPoint2;
		public GameObject StandPoint3;
		public GameObject ZombiePoint1;
		public GameObject ZombiePoint2;
		public GameObject ZombiePoint3;
		public GameObject ZombiePoint4;
		public GameObject ZombiePoint5;
		public GameObject BossPoint;
		//boss镜头
		public Camera BossCamera;
		//开枪子弹
		public GameObject FollowBullet;
		public GameObject MyPlayer;
		//boss出入特效
		public GameObject SurroundEffect;
		public GameObject Walls;

		private Func<bool> ResultDelegate;

		/// <summary>
		/// Runs before Start, so the points, arrows and hands found or built here exist when Start
		/// spawns models under them.
		/// </summary>
		void Awake() {
			instance = this;
			// The loaded config is overridden for these two settings, so the guide runs with
			// button follow mode off and an X sensitivity of 3.
			BattleConfig.Load();
			BattleConfig.ButtonFollowMode = false;
			BattleConfig.SensitivityX = 3f;
			/* 添加自杀UI */
			AddUI(Loader.AssetManager.GetBundle("Scenes/scene_battle_asset"), "SelfKillUI", true);
			/* 设置出生点 */
			StandPoint1 = Loader.ObjectUtility.FindObject("StandPoint1");
			StandPoint2 = Loader.ObjectUtility.FindObject("StandPoint2");
			StandPoint3 = Loader.ObjectUtility.FindObject("StandPoint3");
			ZombiePoint1 = Loader.ObjectUtility.FindObject("ZombiePoint1");
			ZombiePoint2 = Loader.ObjectUtility.FindObject("ZombiePoint2");
			ZombiePoint3 = Loader.ObjectUtility.FindObject("ZombiePoint3");
			ZombiePoint4 = Loader.ObjectUtility.FindObject("ZombiePoint4");
			ZombiePoint5 = Loader.ObjectUtility.FindObject("ZombiePoint5");
			BossPoint = Loader.ObjectUtility.FindObject("BossPoint");
			ar15Point = Loader.ObjectUtility.FindObject("StandPoint1");
			StarePoint = Loader.ObjectUtility.FindObject("StarePoint");
			Arrow1= Loader.ObjectUtility.FindObject("Arrow1");
			Arrow2 = Loader.ObjectUtility.FindObject("Arrow2");
			Arrow3 = Loader.ObjectUtility.FindObject("Arrow3");

			// The arrows start hidden; ShowArrow1 to ShowArrow3 reveal them.
			Arrow1.SetActive(false);
			Arrow2.SetActive(false);
			Arrow3.SetActive(false);

			//USP45实机模式下开火动画特效
			GenerateHand("usp45", out usp45Fire);
			//USP45实机虚拟手
			usp45Hand = Loader.ObjectUtility.FindComponent<Animator>("first_usp45_man");
			//USP45实机虚拟手枪
			usp45Gun = usp45Hand.transform.Find("Gun").GetComponent<Animator>();
			//第1次是使用uSP45的特效，所以这里要隐藏起来
			usp45Hand.gameObject.SetActive(false);
			//AR15实机模式下开火动画特效
			GenerateHand("ar15_s", out ar15Fire);
			//AR15实机虚拟手
			ar15Hand = Loader.ObjectUtility.FindComponent<Animator>("first_ar15_s_man");
			//AR15实机虚拟手枪
			ar15Gun = ar15Hand.transform.Find("Gun").GetComponent<Animator>();
			//AR15实机虚拟手默认隐藏
			ar15Hand.gameObject.SetActive(false);
			//boss镜头,默认不开启
			BossCamera = Loader.ObjectUtility.FindComponent<Camera>("BossCamera");
			BossCamera.enabled = false;
			//开枪子弹
			FollowBullet = Loader.ObjectUtility.FindObject("FollowBullet");
			FollowBullet.SetActive(false);
			MyPlayer = Loader.ObjectUtility.FindObject("MyPlayer");
			Walls = Loader.ObjectUtility.FindObject("Walls");
			Walls.SetActive(false);
		}
		
		/// <summary>
		/// 生成实机模式下的对象
		/// </summary>
		/// <param name="weapon">枪械名称</param>
		/// <param name="fire">开火动画</param>
		private void GenerateHand(string weapon, out Animator fire) {
			//实机模式下影藏的手部
			Transform handTran = Loader.ObjectUtility.FindObject("MyHand").transform;
			//weapon_Usp 实机模式下使用的枪械微型资源
			string bundleName = WeaponConstant.getWeaponAssetBundleName(weapon);
			AssetBundle weaponAssetBundle = Loader.AssetManager.GetWeaponBundle(bundleName);
			AssetBundle handAssetBundle = Loader.AssetManager.GetCharacterBundle("hand");
			// The prefab name comes from the weapon key: "ar15_s" loads "first_ar15_s_man", and
			// the instance gets the same name so Awake can find it with FindComponent.
			UnityEngine.Object weaponAssetInstantiate = BattleUtility.LoadAsset("Weapons/weapon_" + bundleName,"first_" + weapon.ToLower() + "_man");
			GameObject gunObj = Instantiate(weaponAssetInstantiate) as GameObject;
			gunObj.name = "first_" + weapon.ToLower() + "_man";
			gunObj.transform.SetParent(handTran);
			// The hand camera is attached to an anchor inside the gun's Gun child, so it follows
			// the weapon animation.
			GameObject cameraObj = Instantiate(BattleUtility.LoadAsset("Characters/character_hand", "HandCamera")) as GameObject;
			//根据摄像机的比例 获取摄像机的Camera
			string cameraName = CameraAnchorName;
			// CameraAnchorName picks the anchor by aspect ratio; when the model lacks that anchor,
			// Camera02 is used, which must then exist for the Find on the next line to succeed.
			if(gunObj.transform.Find("Gun").Find(cameraName) == null) {
				cameraName = "Camera02";
			}
			GameObject cameraAnchor = gunObj.transform.Find("Gun").Find(cameraName).gameObject;
			cameraObj.transform.SetParent(cameraAnchor.transform);
			cameraObj.transform.localPosition = Vector3.zero;
			Camera camera = cameraObj.GetComponent<Camera>();
			// A zero local position puts the camera exactly on the anchor; the field of view is
			// converted from 75 using the current screen size.
			camera.fieldOfView = TransformUtility.SSJJFovToUnityFov(75f, Screen.width, Screen.height);
			//武器需要关联的火焰特效
			Transform binding = AnchorConstant.GetRightWeaponAnchorFireTransform(gunObj.transform, weapon);
			GameObject bindingObj = (binding != null) ? binding.gameObject : null;
			// fire stays null when the weapon has no fire anchor, so callers must allow a null
			// flash animator.
			fire = null;
			if(bindingObj != null) {
				AssetBundle assetBundle = Loader.AssetManager.GetBundle("FX/fx_asset");
				GameObject fxWeaponFire = BattleUtility.LoadAsset("FX/fx_asset", "Prefab_WeaponFire") as GameObject;
				GameObject fxInstantiate = Instantiate(fxWeaponFire) as GameObject;
				fxInstantiate.transform.SetParent(bindingObj.transform);
				fxInstantiate.transform.localRotation = UnityEngine.Quaternion.identity;
				fxInstantiate.transform.localPosition = Vector3.zero;
				// The flash sits at the anchor with no offset or extra rotation and is scaled by
				// 30 on each axis.
				fxInstantiate.transform.localScale = new Vector3(30, 30, 30);
				fire = fxInstantiate.GetComponent<Animator>();
			}
		}
		// Use this for initialization
		void Start() {
			// The helper is created only if no object with that name exists; its component type is
			// resolved by name from the SSJJ assembly.
			if(GameObject.Find("InstantiateHelper") == null) {
				GameObject instantiateHelper = new GameObject("InstantiateHelper");
				instantiateHelper.AddComponent(Loader.AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Utility.InstantiateHelper"));
			}
			Loader.AnalyzeManager.SendStatEvent(10, null);
			// Collision data is loaded into the battle world before the visible map is
			// instantiated.
			loadBspClipMap();
			string bundleMap = SSJJ.Scene.SceneResource.GetBattleMapBundleName();
			// An empty bundle name skips the visible map; otherwise only the map's direct children
			// are marked static, not deeper descendants.
			if(bundleMap != "") {
				AssetBundle bundle = Loader.AssetManager.GetBundle(bundleMap);
				GameObject map = GameObject.Instantiate(BattleUtility.LoadAsset(bundleMap, "BSP"), Vector3.zero, Quaternion.identity) as GameObject;
				for(var i = 0; i < map.transform.childCount; i++) {
					map.transform.GetChild(i).gameObject.isStatic = true;
				}
			}

			//第三人波模型
			AssetBundle newSceneBundle = Loader.AssetManager.GetBundle("Scenes/scene_newbieguide_asset");
			player = Loader.ObjectUtility.FindObject("MyPlayer").transform;
			body = Loader.ObjectUtility.FindObject("Body").transform;
			eye = Loader.ObjectUtility.FindObject("Eye").transform;
			eyeCamera = eye.gameObject.GetComponent<Camera>();
			
			//实机模式下的手枪
			myHand = Loader.ObjectUtility.FindObject("MyHand").transform;
			//第三人称AR15枪械包
			string boundleAR15Name = "";

			boundleAR15Name = "third_ar15_s";

			// Spawns the ground rifle under ar15Point on layer 0, using the third-person prefab
			// third_ar15_s.
			ar15 = GenerateObject("ground_ar15", "Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName("ar15_s"), boundleAR15Name, Vector3.zero, Quaternion.identity, Vector3.one,ar15Point.transform, 0);
			
			/* 加载僵尸模型 */
			GenerateObject("zombie1", "Characters/character_petrified","petrified_t",  Vector3.zero, Quaternion.Euler(0, 90, 0),Vector3.one, ZombiePoint1.transform, LayerMask.NameToLayer("Enemy"));
			// Zombie 1 faces 90 degrees about Y and the rest 180; all go on the Enemy layer, which
			// UpdateLayer applies to every child.
			GenerateObject("zombie2", "Characters/character_petrified","petrified_t", Vector3.zero, Quaternion.Euler(0, 180, 0),Vector3.one, ZombiePoint2.transform, LayerMask.NameToLayer("Enemy"));
			GenerateObject("zombie3", "Characters/character_petrified","petrified_t", Vector3.zero, Quaternion.Euler(0, 180, 0), Vector3.one,ZombiePoint3.transform, LayerMask.NameToLayer("Enemy"));
			GenerateObject("zombie4", "Characters/character_petrified","petrified_t", Vector3.zero, Quaternion.Euler(0, 180, 0),Vector3.one, ZombiePoint4.transform, LayerMask.NameToLayer("Enemy"));
			GenerateObject("zombie5", "Characters/character_petrified","petrified_t", Vector3.zero, Quaternion.Euler(0, 180, 0), Vector3.one,ZombiePoint5.transform, LayerMask.NameToLayer("Enemy"));
			// The boss is offset 50 units along its point's negative X, turned 90 degrees and
			// scaled 1.5 times.
			GenerateObject("boss", "Characters/character_boss01", "boss01_t", new Vector3(-50, 0, 0), Quaternion.Euler(0, 90, 0), 1.5f * Vector3.one, BossPoint.transform, LayerMask.NameToLayer("Enemy"));
			//boss出入特效
			SurroundEffect = GameObject.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_bio", "Death_Effect"), Vector3.zero, Quaternion.identity) as GameObject;
			SurroundEffect.transform.SetParent(BossPoint.transform);
			// Same local offset that DeathSurroundEffect uses, so both effects sit alike relative
			// to their parent.
			SurroundEffect.transform.localPosition = new Vector3(0f,44f,-31f);

			// Deactivating the points also hides every model spawned under them, including the
			// ground rifle under StandPoint1, until a point is activated again.
			StandPoint1.SetActive(false);
			StandPoint2.SetActive(false);
			StandPoint3.SetActive(false);
			ZombiePoint1.SetActive(false);
			ZombiePoint2.SetActive(false);
			ZombiePoint3.SetActive(false);
			ZombiePoint4.SetActive(false);
			ZombiePoint5.SetActive(false);
			BossPoint.SetActive(false);
			//设置定时心跳，这是为解决长时间不操作掉线问题添加的
			InvokeRepeating("heartBeat", 1, 5);
		}


		/// <summary>
		/// Turns off precision mode and clears InstantiateHelper whenever this component is
		/// disabled, including when the scene unloads.
		/// </summary>
		public void OnDisable() {
			MyPlayerManager.Instance.PrecisionMode = false;
			InstantiateHelper.Instance.Clear();
		}

		/// <summary>
		/// Invoked by name from Start after 1 second and then every 5 seconds; renaming it breaks
		/// that InvokeRepeating call.
		/// </summary>
		private void heartBeat() {
			LobbyManager.Instance.heartBeat();
		}

		/// <summary>
		/// 更改层级
		/// </summary>
		private void UpdateLayer(Transform root, int Layer) {
			// Sets the layer on the root and recurses into every child; each child is set in the
			// loop and again as the root of its own call.
			root.gameObject.layer = Layer;
			foreach(Transform child in root) {
				child.gameObject.layer = Layer;
				UpdateLayer(child, Layer);
			}
		}

		/// <summary>
		/// boss出现 特效
		/// </summary>
		/// <param name="body"></param>
		public void DeathSurroundEffect(GameObject body) {
			// Spawns a fresh effect under the given object at the same offset as the one in Start;
			// Debug.Break pauses the editor when loading fails.
			GameObject deathEffect = GameObject.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_bio", "Death_Effect"), Vector3.zero, Quaternion.identity) as GameObject;
			if(deathEffect==null)
				Debug.Break();
			deathEffect.transform.SetParent(body.transform);
			deathEffect.transform.localPosition = new Vector3(0, 44, -31);
		}

		/// <summary>
		/// 生成对象，没有缓冲机制，运行时生成。
		/// </summary>
		/// <returns>The generated object.</returns>
		/// <param name="name">物品名称</param>
		/// <param name="bundleName">微型包名称</param>
		/// <param name="objectName">资源名称</param>
		/// <param name="localPosition">Local position.</param>
		/// <param name="localRotation">Local rotation.</param>
		/// <param name="localScale">Local scale.</param>
		/// <param name="parent">Parent.</param>
		/// <param name="layer">Layer.</param>
		private GameObject GenerateObject(string name, string bundleName, string objectName, Vector3 localPosition, Quaternion localRotation, Vector3 localScale, Transform parent, int layer = 0) {
			//从微型包里取出prefab
			GameObject prefab = Instantiate(BattleUtility.LoadAsset(bundleName, objectName), localPosition, localRotation) as GameObject;
			
			//制定武模型父节点
			prefab.transform.SetParent(parent);
			// Instantiate places the object in world space; after parenting and moving it to the
			// first sibling slot, scale, rotation and position are reset so all three become
			// relative to the parent.
			prefab.transform.SetAsFirstSibling();
			//设置缩放
			prefab.transform.localScale = localScale;
			//设置角度
			prefab.transform.localRotation = localRotation;
			//设置坐标
			prefab.transform.localPosition = localPosition;

			prefab.name = name;
			UpdateLayer(prefab.transform, layer);
			return prefab;
		}

		/// <summary>
		/// While startMusicTimer is set, UserTouchOrMusicDone is polled every frame; the first true
		/// result is stored in stopMusicTimer and ends the polling.
		/// </summary>
		void Update() {
			if(startMusicTimer) {
				stopMusicTimer = UserTouchOrMusicDone();
				if(stopMusicTimer) {
					startMusicTimer = false;
				}
			}
		}

		/// <summary>
		/// 切换模型死亡动画
		/// </summary>
		/// <param name="animator"></param>
		public void BeKilled(Animator animator) {
			//boss 动画
			if(animator.name.Equals("boss")) {
				// An animator named boss hands control to the guide controller instead of playing
				// a death animation here.
				NewBieController2.Instance.Step104();
			} else {
				// Zeroing layer 1's weight leaves the base layer to play the die state, and
				// stopping iTween halts any tween still moving the parent.
				animator.SetLayerWeight(1, 0);
				animator.SetBool("IS_LEGS_WALK", false);
				animator.SetBool("IS_LEGS_DIE", true);
				iTween.Stop(animator.transform.parent.gameObject);
			}
		}



		/// <summary>
		/// Turns on walking after a delay; it must run through StartCoroutine.
		/// </summary>
		private IEnumerator StartWalk(Animator animator, float delay) {
			yield return new WaitForSeconds(delay);
			animator.SetBool("IS_LEGS_WALK", true);
		}

		private IEnumerator StartAttack(Animator animator, float delay, float interval) {
			yield return new WaitForSeconds(delay);
			if(animator != null) {
				// Turns the parent toward the player over 0.3 seconds, then switches from walking
				// to the attack pose.
				iTween.LookTo(animator.transform.parent.gameObject, player.position, 0.3f);
				animator.SetBool("IS_LEGS_WALK", false);
				animator.SetBool("IS_TORSO_GRENADE", true);
				animator.SetTrigger("TRIGGER_TORSO_STAND_ATTACK");
				// Fires the attack trigger again every interval until the animator is destroyed or
				// its parent deactivated; the null checks cover destruction during the wait.
				while(animator != null && animator.transform.parent.gameObject.activeSelf) {
					yield return new WaitForSeconds(interval);
					if(animator != null) animator.SetTrigger("TRIGGER_TORSO_STAND_ATTACK");
				}
			}
		}


		#region 功能函数
		/// <summary>
		/// 加载顶点数据
		/// </summary>
		private void loadBspClipMap() {
			string bundleName = "";
			int sceneID = LoginManager.SceneID;
			Debug.Log("scene id : " + sceneID);
            bundleName = SSJJ.Scene.SceneResource.GetBattleMapBundleName();
            AssetBundle bundle = Loader.AssetManager.GetBundle(bundleName);
            // The first TextAsset in the map bundle is taken as the BSP data, so the bundle must
            // hold at least one; the same bytes also go to World.
            TextAsset[] bsps = bundle.LoadAllAssets<TextAsset>();
			TextAsset bsp = bsps[0] as TextAsset;
			var clip = new BSPLib.Trace.BSPClipMap();
			BSPLib.Loader.BSPClipMapLoader.Load(bsp.bytes, clip);
			TextAsset thrustAreaXmlAsset = BattleUtility.LoadAsset<TextAsset>("Scenes/scene_battle_asset", "sceneMoveConfig.xml");
			// Thrust areas and ladders come from one shared XML, selected by the current scene ID.
			clip.thrustAreaList = BSPLib.Loader.SceneMoveConfigLoader.LoadThrustArea(thrustAreaXmlAsset.text, sceneID);
			clip.moveLadderList = BSPLib.Loader.SceneMoveConfigLoader.LoadMoveLadders(thrustAreaXmlAsset.text, sceneID);
			BattleGameManager.Instance.World = new World(clip, bsp.bytes, null, "BSP");
		}

        /// <summary>
        /// 添加界面
        /// </summary>
        /// <param name="bundle">微型包</param>
        /// <param name="name">UI名称</param>
        /// <param name="visible">默认是显示的</param>
        public GameObject AddUI(AssetBundle bundle, string name, bool visible = true)
        {
            // The named asset is instantiated and renamed without the clone suffix; it must carry
            // a Canvas, whose sorting order 5 draws it above canvases with lower orders.
            GameObject go = Instantiate(bundle.LoadAsset(name)) as GameObject;
            go.name = name;
            if (!visible) go.SetActive(false);
            go.GetComponent<Canvas>().sortingOrder = 5;
            return go;
        }

        #endregion

        /*********说话*********/
        private void setDelayVoiceText()
        {
            // Called through Invoke; it shows whatever soundtext holds when it fires, so a later
            // SetDelayVoiceText before the delay ends replaces what appears.
            NewBieGuideUI.VoiceBg.SetActive(true);
            NewBieGuideUI.VoiceDelayText.text = soundtext;
            NewBieGuideUI.VoiceText.text = "";

        }
        private void HideVoiceText()
        {
            NewBieGuideUI.VoiceBg.SetActive(false);
            NewBieGuideUI.VoiceDelayText.text = "";
            NewBieGuideUI.VoiceText.text = "";

        }

        //定时说话
        private string soundtext;
        /// <summary>
        /// For example, delay 2 and time 3 show the text at 2 seconds and hide it at 5.
        /// </summary>
        public void SetDelayVoiceText(string soundText, float delay, float time)
        {
            soundtext = soundText;
            Invoke("setDelayVoiceText", delay);
            Invoke("HideVoiceText", delay  + time);
        }
        //立刻说话
        public void SetVoiceText(string soundText, float time)
        {
            // Shows the text at once in VoiceText and clears the delayed slot; HideVoiceText
            // timers from earlier calls are still pending and can hide this text sooner than time.
            NewBieGuideUI.VoiceBg.SetActive(true);
            NewBieGuideUI.VoiceDelayText.text = "";
            NewBieGuideUI.VoiceText.text = soundText;
            Invoke("HideVoiceText", time);
        }

        /// <summary>
        /// Hides the panel and drops both pending timers; the text fields keep their contents until
        /// the next call fills or clears them.
        /// </summary>
        public void CancelVoiceTextInvoke()
        {
            NewBieGuideUI.VoiceBg.SetActive(false);
            CancelInvoke("setDelayVoiceText");
            CancelInvoke("HideVoiceText");
        }

        /// <summary>
        /// State of the wait run by UserTouchOrMusicDone and MusicTimer: maxTime counts down from
        /// maxWaitTime in 0.3 second steps, and 0 means no countdown is armed.
        /// </summary>
        private bool startMusicTimer = false;
        private bool stopMusicTimer = false;
        private float maxWaitTime = 0.0f;
        private bool MusicDone = false;
        private float maxTime = 0.0f;
        /// <summary>
        /// Returns true on a new touch on mobile, a right mouse click elsewhere, or once the
        /// countdown ends; each true result cancels the timer and resets the state, so the next
        /// call starts fresh.
        /// </summary>
        public bool UserTouchOrMusicDone()
        {
            if (Loader.PlatformManager.IsAndroid || Loader.PlatformManager.IsIOS)
            {
                if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
                {
                    CancelInvoke("MusicTimer");
                    MusicDone = false;
                    maxTime = 0.0f;
                    return true;
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(1))
                {
                    CancelInvoke("MusicTimer");
                    MusicDone = false;
                    maxTime = 0.0f;
                    return true;
                }
            }
            // The first call after a reset arms the countdown, ticking every 0.3 seconds.
            if (maxTime == 0.0f)
            {
                maxTime = maxWaitTime;
                InvokeRepeating("MusicTimer", 0.3f, 0.3f);
            }
            // The end is reported on the first call after the tick that finished the countdown.
            if (MusicDone)
            {
                CancelInvoke("MusicTimer");
                MusicDone = false;
                maxTime = 0.0f;
                return true;
            }
            return false;
        }
        public void MusicTimer()
        {
            // With maxWaitTime 1.0, the ticks leave 0.7, 0.4, 0.1, then -0.2, so MusicDone is set
            // on the fourth tick, about 1.2 seconds after arming.
            maxTime -= 0.3f;
            if (maxTime <= 0.0f)
            {
                maxTime = 0.0f;
                MusicDone = true;
                CancelInvoke("MusicTimer");
            }
            else
                MusicDone = false;
        }

        public void ShowArrow1()
        {
            Arrow1.SetActive(true);
            // Renderer.material gives this renderer its own material instance, so scrolling it
            // leaves other objects sharing the asset unchanged.
            Material thisMat = Arrow1.GetComponent<Renderer>().material;
            if (thisMat)
            {
                // Each call starts another scroll coroutine on this component, and they keep
                // running after the arrow is hidden.
                StartCoroutine(TextureMove(thisMat, -1.2f));
            }
        }
        public void HideArrow1()
        {
            Arrow1.SetActive(false);
        }

        public void ShowArrow2()
        {
            Arrow2.SetActive(true);
            Material thisMat = Arrow2.GetComponent<Renderer>().material;
            if (thisMat)
            {
                StartCoroutine(TextureMove(thisMat, -1.2f));
            }
        }
        public void HideArrow2()
        {
            Arrow2.SetActive(false);
        }

        public void ShowArrow3()
        {
            Arrow3.SetActive(true);
            Material thisMat = Arrow3.GetComponent<Renderer>().material;
            if (thisMat)
            {
                StartCoroutine(TextureMove(thisMat, -1.2f));
            }
        }

        public void HideArrow3()
        {
            Arrow3.SetActive(false);
        }

        /// <summary>
        /// Scrolls the main texture's V offset by speed per second; with -1.2 the offset drops 1.2
        /// each second, about -0.02 in a 1/60 second frame. The loop has no exit, so it ends only
        /// when this component's coroutines stop.
        /// </summary>
        IEnumerator TextureMove(Material mat,float speed)
        {
            float Texture_Offset = 0.0f;
            while (true)
            {
                Texture_Offset += speed * Time.deltaTime;
                mat.SetTextureOffset("_MainTex", new Vector2(0.0f, Texture_Offset));
                yield return null;
            }
        }

        public string CameraAnchorName {
            get {
                // For example, 1024×768 gives 1.33 and Camera01, 1280×800 gives exactly 1.6 and
                // Camera03, and 1920×1080 gives 1.78 and Camera02.
                float aspect = (float)Screen.width / (float)Screen.height;
                if(aspect <= 4f / 3f) {
                    return "Camera01";
                } else if(aspect <= 1.6f) {
                    return "Camera03";
                } else {
                    return "Camera02";
                }
            }
        }
    }
}
