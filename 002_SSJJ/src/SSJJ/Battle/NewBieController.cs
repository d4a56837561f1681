/*
 * Runs a scripted first-person tutorial level. Awake builds the weapon hands, finds the guide
 * prompts and blood bar widgets, locks input and subscribes to EventManager. Each Update syncs the
 * shared player entity and the UserCmdManager yaw and pitch with this object's transforms, and
 * lets the player move or turn only in the directions set in two bitmasks. It also hides guides
 * once the player turns past them, and refreshes aim, FOV and idle warnings. Fire commands arrive
 * as "LocalAnimation" events: they play gun animations, apply damage stored in per-name
 * hashtables, animate the blood bar with iTween and raise kill events.
 */
using UnityEngine;
using System.Collections;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Render.FX;
using SSJJ.Render;
using SSJJ.Sound;
using Loader;
using SSJJ.Model.Weapon;
using SSJJ.Model.Constants;
using BSPLib.Trace;
using SSJJ.Model.Entity;
using SSJJ.Scene;
using SSJJ.Data;
using SSJJ.Utility;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace SSJJ.Battle
{
	public class NewBieController : MonoBehaviour
    {
        /// <summary>
        /// Popup id for ShowDamage, incremented after every popup. Because it is static it is
        /// shared by all instances and keeps counting for as long as the app domain lives.
        /// </summary>
        static int ID = 0;
        /// <summary>
        /// Static kill counter bumped by CaculateKillInfo. When it reaches 1 on a non-Boss kill,
        /// the kill event is flagged FirstBlood.
        /// </summary>
        static int KillCount = 0;

        /// <summary>
        /// Bit flags for currentMoveDirection and currentRotateDirection. They are combined with OR
        /// (LEFT|RIGHT = 12) and tested with &amp;, so any mix of directions can be allowed at
        /// once.
        /// </summary>
        private const int UP = 1;
        private const int DOWN = 2;
        private const int LEFT = 4;
        private const int RIGHT = 8;
        private Transform player, body, eye;
        private Camera mainCamera,topCamera;
        private Animator animator;
        private Animator usp45Hand, usp45Gun, usp45Fire;
        private Animator ar15Hand, ar15Gun, ar15Fire;
        private Animator grenadeHand, grenadeGun, grenadeFire;
        /// <summary>
        /// The active weapon's hand, gun and muzzle-flash animators. GunAttack, UpdateAnimation and
        /// ResetFireState act on these, and PredictNewBieUserCmd ignores fire input while
        /// currentHand is null.
        /// </summary>
        private Animator currentHand, currentGun, currentFire;
        private Aim aim;
        private GameObject bulletCamera;
        private FollowBullet followBullet;
        /// <summary>
        /// Stays None until UpdateAim's raycast first hits layer 11. Only Target lets a fire
        /// command apply damage in PredictNewBieUserCmd.
        /// </summary>
        private AimState state = AimState.None;
        /// <summary>
        /// Crosshair size passed to aim.SetAim: UpdateAnimation sets Big while walking and Medium
        /// while standing.
        /// </summary>
        private AimSize size = AimSize.Medium;
        /// <summary>
        /// Remaining attack or reload lockout in milliseconds. GetAnimationDuartionTimer fills it
        /// and UpdateAnimation counts it down to 0. Fire input is accepted only when it is exactly
        /// 0.
        /// </summary>
        private float currentAnimationTimer = 0f;
        /// <summary>
        /// Per-target hit counter keyed by animator name. CaculateKillInfo sets it to 2 on a normal
        /// kill and 50 on a Boss kill.
        /// </summary>
        private Hashtable HitCounts = new Hashtable();
        public Animator VoiceGuide;
        public GameObject GuideAimTarget;
        public GameObject GuideRotateAimTarget;
        public GameObject GuideRotateToLeft;
        public GameObject GuideRotateToRight;
        public GameObject GuideMoveToUp;
        public GameObject GuideFire;
        public GameObject GuideContinueFire;
        public GameObject GuideSwitch;
        public GameObject GuideBomb;
        public GameObject GuidePreciseAim;
        public GameObject GuidePreciseFire;
        public GameObject GuideAimDoun;
        public GameObject GuideContinuePressFire;
        public GameObject GuideSlideFire;
        public GameObject GuideSlideKill;
        public GameObject GuideExitPreciousAttack;
        public GameObject GuidePreciousAimDoun;
        public GameObject GuideSkip;
        public GameObject GuideLookAtPrecious;
        private GameObject mask;
        
        /// <summary>
        /// Allowed movement directions as a bitmask of the flags above; 0 locks movement. The value
        /// is passed to MyPlayerManager.UpdateLocal and read by the Save and Restrict steps in
        /// Update.
        /// </summary>
        public int currentMoveDirection = 0;
        public int currentRotateDirection = 0;
        private float shootSpeed = 1500;

        private NewBieScene newbiescene;

        private AudioClip soundMoveForward, soundAimTarget, soundRotateAimTarget, soundRotateToLeft,
            soundRotateToRight, soundFire, soundContinueFire, soundSwitch, soundBomb,
            soundPreciseAim, soundPreciseFire;
        private AudioSource audiosource;

        private RaycastHit hit;

        private Animator currentHitAnimator;
        private string currentHitBone;
        private int currentHitNum;
        private bool showSlidFire = false;

        /// <summary>
        /// Lazily resolves the full-screen mask. It prefers the guide UI's Mask and falls back to a
        /// scene search by name. The result is cached only once it is non-null, so a failed lookup
        /// is retried on the next read.
        /// </summary>
        public GameObject Mask
        {
            get
            {
                if (mask == null)
                {
                    if (newbieScene != null && newbieScene.newBieGuideUI!=null && newbieScene.newBieGuideUI.Mask!=null)
                    {
                        mask = newbieScene.newBieGuideUI.Mask;
                    }
                    else
                    {
                        mask = ObjectUtility.FindObject("Mask");
                    }
                    return mask;
                }
                else {
                    return mask;
                }
            }
        }

        /// <summary>
        /// EndBornRotate sets startMusicTimer. While it is set, Update polls UserTouchOrMusicDone
        /// and stores the result in stopMusicTimer, which the coroutine waits on.
        /// </summary>
        private bool startMusicTimer = false;
        private bool stopMusicTimer = false;

        private System.Func<bool> ResultDelegate;

        /// <summary>
        /// Picks the weapon camera anchor by screen aspect. For example, 1024x768 (1.333) gives
        /// Camera01, 1280x800 (1.6) gives Camera03, and 1920x1080 (1.78) gives Camera02.
        /// </summary>
        public string CameraAnchorName
        {
            get
            {
                float aspect = (float)UnityEngine.Screen.width / (float)UnityEngine.Screen.height;
                if (aspect <= 1.3333334f) //4:3
                {
                    return "Camera01";
                }
                else if (aspect <= 1.6f) //16:10
                {
                    return "Camera03";
                }
                else
                {
                    return "Camera02";
                }
            }
        }

        /// <summary>
        /// Looks up the scene component by object name and caches it; while the lookup fails, every
        /// read searches again.
        /// </summary>
        public NewBieScene newbieScene
        {
            get {
                if (newbiescene == null)
                    newbiescene = ObjectUtility.FindComponent<NewBieScene>("NewBieLoadingScene");
                return newbiescene;
            }
        }

        /// <summary>
        /// Lazily fetches the AudioSource on Body/Eye. PlaySound reads the backing field directly,
        /// so it has no effect until this property has been read once.
        /// </summary>
        public AudioSource auidoSource
        {
            get
            {
                if (audiosource == null)
                    audiosource = this.transform.Find("Body/Eye").GetComponent<AudioSource>();
                return audiosource;
            }
        }


        /// <summary>
        /// Order matters here: the hand prefabs must be instantiated by GenerateHand before they
        /// are found by name. The guide objects must be active when looked up, and are hidden
        /// afterwards. Input stays disabled until EndBornRotate enables it.
        /// </summary>
        void Awake()
        {
            player = this.transform;
            body = this.transform.Find("Body").transform;
            eye = body.Find("Eye");
            aim = new Aim();
            animator = this.GetComponent<Animator>();
            mainCamera = eye.GetComponent<Camera>();
            topCamera = eye.transform.GetChild(0).GetComponent<Camera>();

            // GenerateHand names the instance first_usp45_woman, which is how the FindComponent
            // call below finds it.
            GenerateHand("usp45", out usp45Fire);
            usp45Hand = ObjectUtility.FindComponent<Animator>("first_usp45_woman");
            usp45Gun = usp45Hand.transform.Find("Gun").GetComponent<Animator>();
            usp45Hand.gameObject.SetActive(false);

            GenerateHand("ar15", out ar15Fire);
            ar15Hand = ObjectUtility.FindComponent<Animator>("first_ar15_woman");
            ar15Gun = ar15Hand.transform.Find("Gun").GetComponent<Animator>();
            ar15Hand.gameObject.SetActive(false);

            ControlManager.Instance.ControlEnabled = false;

            // Removed again in OnDestroy. Otherwise the EventManager singleton would keep calling
            // into a destroyed component.
            EventManager.Instance.Event += eventHandler;

            bulletCamera = ObjectUtility.FindObject("BulletCamera");
            followBullet = ObjectUtility.FindComponent<FollowBullet>("FollowBullet");
            bulletCamera.SetActive(false);
            followBullet.gameObject.SetActive(false);

            GuideAimTarget = ObjectUtility.FindObject("GuideAimTarget");
            GuideRotateAimTarget = ObjectUtility.FindObject("GuideRotateAimTarget");
            GuideRotateToLeft = ObjectUtility.FindObject("GuideRotateToLeft");
            GuideRotateToRight = ObjectUtility.FindObject("GuideRotateToRight");
            GuideMoveToUp = ObjectUtility.FindObject("GuideMoveToUp");
            GuideFire = ObjectUtility.FindObject("GuideFire");
            GuideContinueFire = ObjectUtility.FindObject("GuideContinueFire");
            VoiceGuide = ObjectUtility.FindComponent<Animator>("VoiceGuide");
            GuideSwitch = ObjectUtility.FindObject("GuideSwitch");
            GuideBomb = ObjectUtility.FindObject("GuideBomb");
            GuidePreciseAim = ObjectUtility.FindObject("GuidePreciseAim");
            GuidePreciseFire = ObjectUtility.FindObject("GuidePreciseFire");
            GuidePreciseFire.SetActive(false);
            GuideAimDoun = ObjectUtility.FindObject("GuideAimDoun");
            GuideSlideFire = ObjectUtility.FindObject("GuideSlideFire");
            GuideContinuePressFire = ObjectUtility.FindObject("GuideContinuePressFire");
            GuideSlideKill = ObjectUtility.FindObject("GuideSlideKill");
            GuideExitPreciousAttack = ObjectUtility.FindObject("GuideExitPreciousAttack");
            GuidePreciousAimDoun = ObjectUtility.FindObject("GuidePreciousAimDoun");
            GuideSkip = ObjectUtility.FindObject("GuideSkip");
            GuideLookAtPrecious = ObjectUtility.FindObject("GuideLookAtPrecious");
            if (GuideSkip != null)
                GuideSkip.SetActive(false);
            if(GuideLookAtPrecious)
                GuideLookAtPrecious.SetActive(false);
            GuideContinuePressFire.SetActive(false);
            GuideSlideFire.SetActive(false);
            GuideSlideKill.SetActive(false);
            GuideExitPreciousAttack.SetActive(false);
            GuidePreciousAimDoun.SetActive(false);

            // Reading the Mask property here fills the cached mask field. The next statement
            // depends on that field being set.
            HideAllMessageGuideAndShowControlGuide();
            // When the guide UI supplies no mask, the fallback mask found by name is shown again
            // after the call above hid it.
            if (newbieScene == null || newbieScene.newBieGuideUI == null || newbieScene.newBieGuideUI.Mask == null)
                mask.SetActive(true);

            VoiceGuide.gameObject.SetActive(false);
            GuideAimDoun.SetActive(false);

            // GameObject.Find only returns active objects, so the blood bar parts must be active
            // at load. The bar is hidden here and shown again through the stored reference in
            // SetBloodData.
            BloodBar = GameObject.Find("BloodBar");
            BloodNameText = GameObject.Find("BloodNameText").GetComponent<Text>();
            BloodBottom = GameObject.Find("BloodBottom").GetComponent<Image>();
            BloodTop = GameObject.Find("BloodTop").GetComponent<Image>();
            BloodBack = GameObject.Find("BloodBack").GetComponent<Image>();
            BloodBar.SetActive(false);
        }

        /// <summary>
        /// Loads the weapon prefab, names it first_&lt;weapon&gt;_woman and parents it under
        /// MyHand. It attaches a HandCamera to the Gun child's aspect-dependent anchor and sets
        /// that camera's FOV. If the weapon has a fire anchor, it also spawns a muzzle-flash prefab
        /// there and returns its Animator through fire.
        /// </summary>
        private void GenerateHand(string weapon, out Animator fire)
        {
            Transform hand = ObjectUtility.FindObject("MyHand").transform;
            string bundle = WeaponConstant.getWeaponAssetBundleName(weapon);
            AssetBundle wb = AssetManager.GetWeaponBundle(bundle);
            AssetBundle handb = AssetManager.GetCharacterBundle("hand");

            UnityEngine.Object o = BattleUtility.LoadAsset("Weapons/weapon_" + bundle, "first_" + weapon.ToLower() + "_woman");
            GameObject gunPrefab = (GameObject)Instantiate(o);
            gunPrefab.name = "first_" + weapon.ToLower() + "_woman";
            gunPrefab.transform.parent = hand;

            GameObject go = (GameObject)Instantiate(BattleUtility.LoadAsset("Characters/character_hand", "HandCamera"));
            string anchorCameraName = CameraAnchorName;
            // If the prefab lacks the anchor chosen for this aspect, Camera02 is used instead. The
            // prefab is assumed to contain a Gun child.
            if (gunPrefab.transform.Find("Gun").Find(anchorCameraName) == null)
            {
                anchorCameraName = "Camera02";
            }
            GameObject target = gunPrefab.transform.Find("Gun").Find(anchorCameraName).gameObject;
            go.transform.parent = target.transform;
            go.transform.localPosition = Vector3.zero;
            Camera c = go.GetComponent<Camera>();
            // A 75-degree FOV in the game's own convention, converted to Unity's camera FOV for
            // the current screen size.
            c.fieldOfView = TransformUtility.SSJJFovToUnityFov(75f, UnityEngine.Screen.width, UnityEngine.Screen.height);

            Transform stfire = AnchorConstant.GetRightWeaponAnchorFireTransform(gunPrefab.transform, weapon);
            GameObject target2 = stfire == null ? null : stfire.gameObject;
            // Assigned up front so the out parameter is null when the weapon has no fire anchor.
            fire = null;
            if (target2 != null)
            {
                AssetBundle fxab = AssetManager.GetBundle("FX/fx_asset");
                GameObject gunfire = BattleUtility.LoadAsset("FX/fx_asset", "Prefab_WeaponFire") as GameObject;
                GameObject fire1 = Instantiate<GameObject>(gunfire);
                fire1.transform.parent = target2.transform;
                fire1.transform.localRotation = Quaternion.identity;
                fire1.transform.localPosition = Vector3.zero;
                fire1.transform.localScale = new Vector3(30.0f, 30.0f, 30.0f);
                fire = fire1.GetComponent<Animator>();
            }
        }

        /// <summary>
        /// Instantiate takes world-space position and rotation, and parenting keeps the world pose.
        /// The local values are therefore re-applied after parenting so they end up relative to
        /// parent.
        /// </summary>
        private void GenerateObject(string name, string bundleName, string objectName, Vector3 localPosition, Quaternion localRotation, Vector3 localScale, Transform parent)
        {
            UnityEngine.Object o = BattleUtility.LoadAsset(bundleName, objectName);
            GameObject go = (GameObject)Instantiate(o, localPosition, localRotation);
            go.transform.parent = parent;
            go.transform.localScale = localScale;
            go.transform.localRotation = localRotation;
            go.transform.localPosition = localPosition;
            go.name = name;
        }

        /// <summary>
        /// Shows the mask, hides every prompt and zeroes both direction masks, which freezes
        /// movement and turning. It then refreshes the UI arrows. Callers re-enable the directions
        /// they want afterwards, as EndBornRotate does with UP.
        /// </summary>
        private void HideAllMessageGuideAndStopControll()
        {
            Mask.SetActive(true);
            GuideAimTarget.SetActive(false);
            GuideRotateAimTarget.SetActive(false);
            GuideRotateToLeft.SetActive(false);
            GuideRotateToRight.SetActive(false);
            GuideMoveToUp.SetActive(false);
            GuideFire.SetActive(false);
            GuideContinueFire.SetActive(false);
            GuideBomb.SetActive(false);
            GuideSwitch.SetActive(false);
            GuidePreciseAim.SetActive(false);

            currentRotateDirection = 0;
            currentMoveDirection = 0;
            newbieScene.newBieGuideUI.SetMoveGuide(currentMoveDirection, true);
            newbieScene.newBieGuideUI.SetRotateGuide(currentRotateDirection, true);
        }

        /// <summary>
        /// Hides the mask and all action prompts but leaves the direction masks untouched. The
        /// arguments only decide whether GuideRotateAimTarget survives: it stays as it is only for
        /// isRotate true with state 3. Every other value, including the 4, 8 and 12 passed by the
        /// yaw check, hides all four movement and rotation prompts.
        /// </summary>
        private void HideAllMessageGuideAndShowControlGuide(int state = 0, bool isRotate = true)
        {
            Mask.SetActive(false);
            GuideFire.SetActive(false);
            GuideContinueFire.SetActive(false);
            GuideBomb.SetActive(false);
            GuideSwitch.SetActive(false);
            GuidePreciseAim.SetActive(false);
            GuideAimTarget.SetActive(false);
            if (isRotate)
            {
                GuideMoveToUp.SetActive(false);
                if (state == 3)
                {
                    GuideRotateToLeft.SetActive(false);
                    GuideRotateToRight.SetActive(false);
                }
                else
                {
                    GuideRotateAimTarget.SetActive(false);
                    GuideRotateToLeft.SetActive(false);
                    GuideRotateToRight.SetActive(false);
                }
            }
            else
            {
                GuideRotateAimTarget.SetActive(false);
                GuideRotateToLeft.SetActive(false);
                GuideRotateToRight.SetActive(false);
                GuideMoveToUp.SetActive(false);
            }
        }


        /// <summary>
        /// Same branching as HideAllMessageGuideAndShowControlGuide, but it leaves the fire, bomb,
        /// switch, precise-aim and aim-target prompts as they are. The "HideMask" event calls it
        /// with defaults, which hides all four movement and rotation prompts.
        /// </summary>
        private void HideMaskAndShowControlGuide(int state = 0, bool isRotate = true)
        {
            Mask.SetActive(false);
            if (isRotate)
            {
                GuideMoveToUp.SetActive(false);
                if (state == 3)
                {
                    GuideRotateToLeft.SetActive(false);
                    GuideRotateToRight.SetActive(false);
                }
                else
                {
                    GuideRotateAimTarget.SetActive(false);
                    GuideRotateToLeft.SetActive(false);
                    GuideRotateToRight.SetActive(false);
                }
            }
            else
            {
                GuideRotateAimTarget.SetActive(false);
                GuideRotateToLeft.SetActive(false);
                GuideRotateToRight.SetActive(false);
                GuideMoveToUp.SetActive(false);
            }
        }

        void OnDestroy()
        {
            EventManager.Instance.Event -= eventHandler;
        }

        /// <summary>
        /// Within 600 units the boss dies at once. Farther away, input and the main camera are
        /// turned off, the hand is hidden and a follow-bullet camera is launched from the eye
        /// toward shootPosition. That path expects currentHand to be set.
        /// </summary>
        private void LastShoot(Vector3 shootPosition)
        {
            float distance = Vector3.Distance(player.position, shootPosition);
            
            if (distance < 600.0f)
            {

                BossDie();
            }
            else
            {
                ControlManager.Instance.ControlEnabled = false;
                mainCamera.enabled = false;

                state = AimState.None;
                currentHand.gameObject.SetActive(false);
                bulletCamera.SetActive(true);
                followBullet.gameObject.SetActive(true);
                followBullet.transform.position = eye.transform.position;
                followBullet.target = shootPosition;

                
                VoiceGuide.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Dispatches the two events this controller listens to; any other event name is ignored.
        /// </summary>
        private void eventHandler(string name, object args)
        {
            if (name == "HideMask")
            {
                HideMaskAndShowControlGuide();
            }
            else if (name == "LocalAnimation")
            {
                PredictNewBieUserCmd(args);
            }
        }

        /// <summary>
        /// Handles a local fire command when the MOUSE1 bit is set and the lockout has expired.
        /// Non-grenade weapons play the gun attack. With a Target aim and a known animator, damage
        /// is applied. For example, a 100 HP soldier hit in the body for 60 drops to 40, and a
        /// second 60 clamps to 0 and counts as a kill.
        /// </summary>
        private void PredictNewBieUserCmd(object args)
        {
            SSJJ.Model.UserCmd userCmd = (SSJJ.Model.UserCmd)args;
            if ((userCmd.Buttons & (int)UserCmdButtonType.MOUSE1) > 0 && currentAnimationTimer == 0.0f)
            {
                if (currentHand != null)
                {
                    if (currentHand.name != grenadeHand.name)
                    {
                        GunAttack();
                    }
                    if (state == AimState.Target)
                    {
                        if (currentHitAnimator != null)
                        {
                            // Seeds the counter with 0 so the int unboxing on the next line does
                            // not fail on the first hit.
                            if (HitCounts[currentHitAnimator.name] == null) HitCounts[currentHitAnimator.name] = 0;
                            int hitCount = (int)HitCounts[currentHitAnimator.name];
                            // Must run before CurrentHp is read, because it creates the entry on a
                            // target's first hit; unboxing a missing entry would throw.
                            GetHitNum();
                            int newHp = (int)CurrentHp[currentHitAnimator.name] - currentHitNum;
                            if (newHp < 0) newHp = 0;
                            // The animator name serves as both the bar id and the career. Only a
                            // name of "Point6Doun1" changes the sprites in SetBloodBarType.
                            SetBloodData(currentHitAnimator.name, (int)CurrentHp[currentHitAnimator.name],newHp , (int)MaxHp[currentHitAnimator.name], currentHitAnimator.name);
                            CurrentHp[currentHitAnimator.name] = newHp;
                            ShowDamage();
                            hitCount = CaculateKillInfo(hitCount);
                            HitCounts[currentHitAnimator.name] = hitCount;
                            HitEffect();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs after CurrentHp has been lowered and reports a kill only once HP is 0. A headshot
        /// means the hit collider's name ends in "Head". Here the Boss check needs the exact name
        /// "Boss", while GetHitNum matches the prefix. Listeners must subscribe to the event name
        /// exactly as spelled.
        /// </summary>
        private int CaculateKillInfo(int hitCount)
        {
            bool headshot = currentHitBone.EndsWith("Head");
            if (currentHitAnimator.name != "Boss")
            {
                if (!((int)CurrentHp[currentHitAnimator.name] > 0))
                {
                    hitCount = 2;
                    ++KillCount;
                    KillPlayerInfoData kpid = new KillPlayerInfoData();
                    kpid.Headshot = headshot;
                    kpid.CurKillNum = KillCount;
                    kpid.WeaponName = "ar15";
                    if (KillCount == 1)
                        kpid.FirstBlood = true;
                    EventManager.Instance.RaiseEvent("LoaclKillPlayerInfo", kpid);
                }
            }
            else
            {
                if (!((int)CurrentHp[currentHitAnimator.name] > 0))
                {
                    hitCount = 50;
                    ++KillCount;
                    KillPlayerInfoData kpid = new KillPlayerInfoData();
                    kpid.Headshot = headshot;
                    kpid.CurKillNum = KillCount;
                    kpid.WeaponName = "ar15";
                    EventManager.Instance.RaiseEvent("LoaclKillPlayerInfo", kpid);
                }
            }
            return hitCount;
        }

        /// <summary>
        /// Random.Range on ints excludes the maximum, so a head hit does 100–149 and a body hit
        /// 50–74. A 100 HP soldier therefore falls to any single head hit or any two body hits. A
        /// 2500 HP Boss needs at least 17 hits.
        /// </summary>
        private void GetHitNum()
        {
            if (currentHitBone.EndsWith("Head"))
                currentHitNum = UnityEngine.Random.Range(100, 150);
            else
                currentHitNum = UnityEngine.Random.Range(50, 75);
            if (CurrentHp[currentHitAnimator.name] == null)
            {
                if (currentHitAnimator.name.StartsWith("Boss"))
                {
                    CurrentHp[currentHitAnimator.name] = 2500;
                   
                    MaxHp[currentHitAnimator.name] = 2500;
                }
                else
                {
                    CurrentHp[currentHitAnimator.name] = 100;
                
                    MaxHp[currentHitAnimator.name] = 100;
                }
            }
         
        }

        /// <summary>
        /// The popup shows currentHitNum times 111; a 60 hit displays 6660. Unity y and z are
        /// swapped into the event's Y and Z. The popup is raised 500 units above a Boss and 250
        /// above any other target.
        /// </summary>
        private void ShowDamage()
        {
            ShowDamageEventEntity sdee = new ShowDamageEventEntity();
            sdee.ID = ID;
            sdee.Damage = currentHitNum * 111;
            sdee.X = currentHitAnimator.transform.position.x;
            sdee.Y = currentHitAnimator.transform.position.z;
            if (currentHitAnimator.name.StartsWith("Boss"))
                sdee.Z = currentHitAnimator.transform.position.y + 500;
            else
                sdee.Z = currentHitAnimator.transform.position.y + 250;
            DemageManager.Instance.ProcessLocalEntity(sdee);
            ++ID;
        }

        /// <summary>
        /// Sets the eye pitch to 0 and the body yaw to 180 degrees, and writes the same angles into
        /// the entity and UserCmdManager. CameraYaw and CameraPitch are stored at 100 times the
        /// angle, the scale the Save and HideAll checks compare against. If these values fell out
        /// of sync, the next Update would read the difference as a turn.
        /// </summary>
        public void ResetPlayerViewRotation()
        {
            eye.transform.localEulerAngles = UnityEngine.Vector3.zero;
            body.transform.localEulerAngles = new UnityEngine.Vector3(0, 180f, 0);

            MyPlayerManager.Instance.MyEntity.ViewYaw = SSJJ.Utility.MathUtility.makeAngleInRange(TransformUtility.UnityYawToSSJJYaw(180f));
            UserCmdManager.Instance.Yaw = MyPlayerManager.Instance.MyEntity.ViewYaw;
            UserCmdManager.Instance.LastUserCmd.CameraYaw = UserCmdManager.Instance.Yaw * 100;

            MyPlayerManager.Instance.MyEntity.ViewPitch = SSJJ.Utility.MathUtility.makeAngleInRange(TransformUtility.UnityPitchToSSJJPitch(0f));
            UserCmdManager.Instance.Pitch = MyPlayerManager.Instance.MyEntity.ViewPitch;
            UserCmdManager.Instance.LastUserCmd.CameraPitch = UserCmdManager.Instance.Pitch * 100;
        }

        /// <summary>
        /// Last raycast point on a layer-11 collider, set by UpdateAim and used as the spawn point
        /// in HitEffect.
        /// </summary>
        private Vector3 currentHitPosition = Vector3.zero;
        /// <summary>
        /// Spawns the hit effect at the last aimed point and destroys it after 0.6 s. It also stops
        /// the target's walk and plays its hit reaction.
        /// </summary>
        private void HitEffect()
        {
            GameObject hitEffect = Instantiate(BattleUtility.LoadAsset("FX/fx_asset_bio", "Death_Hit"), currentHitPosition, Quaternion.identity) as GameObject;
            Destroy(hitEffect, 0.6f);

            if (currentHitAnimator != null)
            {
                currentHitAnimator.SetBool("IS_LEGS_WALK", false);
                currentHitAnimator.SetTrigger("TRIGGER_TORSO_HIT");
            }
        }

        /// <summary>
        /// Stops the tutorial voice, hides prompts and starts the weapon's lockout before
        /// triggering the attack, so the walk logic in UpdateAnimation cannot override the shot.
        /// The muzzle flash turned on here is switched off by ResetFireState once the lockout ends.
        /// </summary>
        private void GunAttack()
        {
            SSJJ.Sound.SoundManager.StopNewBieSound();
            HideAllMessageGuideAndShowControlGuide();
            currentAnimationTimer = GetAnimationDuartionTimer(currentHand.gameObject, "Attack");
            currentHand.SetBool("Walk", false);
            currentGun.SetBool("Walk", false);
            currentHand.SetTrigger("Attack");
            currentGun.SetTrigger("Attack");
            currentFire.SetBool("Trigger_Attack", true);
            showSlidFire = false;
            if (currentHand.Equals(ar15Hand))
                SSJJ.Sound.SoundManager.PlayGunSound("ar15", 15, 1, true);
            if (currentHand.Equals(usp45Hand))
                SSJJ.Sound.SoundManager.PlayGunSound("usp45", 15, 1, true);
            GenerateBulletHole();
        }


        /// <summary>
        /// Plays the final shot sound, slows the boss animation to 30 percent and plays its death.
        /// The boss is destroyed after 5 s and the scene change runs after 6 s. Clearing
        /// currentHitAnimator stops further damage to it. The invoke is by method name, so renaming
        /// gotoNextScene would silently skip the scene change.
        /// </summary>
        private void BossDie()
        {
            SSJJ.Sound.SoundManager.PlayNewBieSound("lastshot");
            currentHitAnimator.SetBool("IS_LEGS_WALK", false);
            currentHitAnimator.speed = 0.3f;
            Destroy(currentHitAnimator.gameObject, 5);
            currentHitAnimator.SetBool("IS_LEGS_DIE", true);
            currentHitAnimator = null;

            Invoke("gotoNextScene", 6);
        }

        /// <summary>
        /// Re-enables control, marks the first login as done, sets the lobby state to Idle and
        /// clears the pool before loading the Lobby scene.
        /// </summary>
        private void gotoNextScene()
        {
            ControlManager.Instance.ControlEnabled = true;
            LobbyManager.Instance.bIsFirstLogin = false;
            SSJJ.Manager.LobbyManager.Instance.State = LobbyState.Idle;
            BattleUtility.CleanPool();

            StartCoroutine(Loader.SceneManager.LoadingToScene("Lobby",SceneResource.LobbySceneBundleList, this, "Loading"));
        }

        /// <summary>
        /// The precision-mode FOV is applied to both cameras each frame so the main and top views
        /// stay matched.
        /// </summary>
        private void UpdateFov()
        {
            float fov = interpolatePrecisionFov(BattleConfig.FOVRifle, BattleConfig.FOV, MyPlayerManager.Instance.PrecisionModeTime);
            mainCamera.fieldOfView = TransformUtility.SSJJFovToUnityFov(fov, Screen.width, Screen.height);
            topCamera.fieldOfView = TransformUtility.SSJJFovToUnityFov(fov, Screen.width, Screen.height);
        }

        /// <summary>
        /// Moves linearly from beginFov to endFov over 250 ms of wall-clock time since beginTime,
        /// clamped at endFov. For example, going from 60 to 90, 125 ms gives 75 and anything past
        /// 250 ms gives 90. Equal inputs return beginFov unchanged.
        /// </summary>
        private float interpolatePrecisionFov(float beginFov, float endFov, System.DateTime beginTime)
        {
            float newFov = beginFov;
            System.TimeSpan d = System.DateTime.Now - beginTime;
            if (beginFov > endFov)
            {
                newFov = beginFov - (beginFov - endFov) * (float)d.TotalMilliseconds / 250f;
                return System.Math.Max(newFov, endFov);
            }
            else if (beginFov < endFov)
            {
                newFov = beginFov + (endFov - beginFov) * (float)d.TotalMilliseconds / 250f;
                return System.Math.Min(newFov, endFov);
            }
            return beginFov;
        }

        private void ShowAr15()
        {
            newbieScene.ar15.SetActive(true);
        }

        /// <summary>
        /// Lockout lengths in milliseconds, chosen by comparing hand names. For example, the ar15
        /// attack allows one shot per 100 ms. Any combination not listed falls back to 297. The
        /// very large GrenadeStart value blocks fire until the timer is reset elsewhere.
        /// </summary>
        float GetAnimationDuartionTimer(GameObject currentHand, string animationName)
        {
            if (currentHand.name == usp45Hand.name)
            {
                if (animationName == "Attack")
                {
                    return 297f;
                }
                else if (animationName == "Reload")
                {
                    return 2000f;
                }
            }
            else if (currentHand.name == ar15Hand.name)
            {
                if (animationName == "Attack")
                {
                    return 100f;
                }
                else if (animationName == "Reload")
                {
                    return 2000f;
                }
            }
            else if (currentHand.name == grenadeHand.name)
            {
                if (animationName == "GrenadeStart")
                {
                    return 100000000f;
                }
                else if (animationName == "GrenadeAttack")
                {
                    return 1000f;
                }
                else if (animationName == "Raise")
                {
                    return 660f;
                }
            }
            return 297f;
        }
        
        /// <summary>
        /// The step order matters. The entity must exist before its position is read, and the user
        /// command is built before the Save steps compare it with the entity. Disallowed turns are
        /// undone before UpdateLocal applies movement. SetPlayerPositionRotation records lastPos
        /// before RestrictPlayerPosition may roll back to it.
        /// </summary>
        void Update()
        {
            InitPlayerEntity();
            TimeManager.Instance.UpdateLocalTime();
            BattleGameManager.Instance.createLocalUserCmd();
            InitPlayerEntityPositionRotation();

            SavePlayerPosition();
            SavePlayerPitch();
            SavePlayerYaw();

            HideAllMessageGuideWithRotationUpDown();
            HideAllMessageGuideWithRotationLeftRight();
            RestrictMoveDirection();

            MyPlayerManager.Instance.UpdateLocal(currentMoveDirection, currentRotateDirection);
            RestrictPlayerYaw();
            RestrictPlayerPitch();
            SetPlayerPositionRotation();
            RestrictPlayerPosition();

            UpdateAnimation();

            UpdateAim();
            UpdateFov();
            UpdatePlayerControllState();
            BulletHoleManager.Instance.Update();

            // Polls once per frame for the skip input or the timeout that EndBornRotate waits on.
            if (startMusicTimer)
            {
                stopMusicTimer = UserTouchOrMusicDone();
                if (stopMusicTimer)
                    startMusicTimer = false;
            }
        }

        private void RestrictMoveDirection()
        {
        }

        Vector3 lastPos = Vector3.zero;
        /// <summary>
        /// Active only while NewBieController2 is at step 102. It checks a sphere of radius 85,
        /// centred 85 units above the player's position, against the Water layer, including
        /// triggers. On any overlap, the entity and the transform are moved back to lastPos, with y
        /// and z swapped for the entity.
        /// </summary>
        private void RestrictPlayerPosition()
        {
            if (NewBieController2.Instance.Step == 102)
            {
                Vector3 move = Vector3.zero;
                UserCmd userCmd = UserCmdManager.Instance.LastUserCmd;
                float absMoveForward = System.Math.Abs(userCmd.MoveForward);
                float absMoveRight = System.Math.Abs(userCmd.MoveRight);
                float xz;
                if (absMoveRight != 0)
                    xz = absMoveForward * 1.0f / absMoveRight;
                else
                    xz = 1.0f;
                if (userCmd.MoveForward > 0)
                    move += body.transform.forward * xz;
                if (userCmd.MoveRight > 0)
                    move += body.transform.right;
                if (userCmd.MoveForward < 0)
                    move += -body.transform.forward * xz;
                if (userCmd.MoveRight < 0)
                    move += -body.transform.right;
                move = move.normalized;

                Vector3 p1 = player.position + new Vector3(0, 85, 0);
                Collider[] cols1 = Physics.OverlapSphere(p1, 85, 1 << LayerMask.NameToLayer("Water"), QueryTriggerInteraction.Collide);
                if (cols1.Length > 0)
                {
                    MyPlayerManager.Instance.MyEntity.X = lastPos.x;
                    MyPlayerManager.Instance.MyEntity.Y = lastPos.z;
                    MyPlayerManager.Instance.MyEntity.Z = lastPos.y;
                    player.position = lastPos;
                }
                else
                {
                    Debug.DrawLine(lastPos,
                    new Vector3(MyPlayerManager.Instance.MyEntity.X,
                    MyPlayerManager.Instance.MyEntity.Z, MyPlayerManager.Instance.MyEntity.Y),
                    Color.red, 5);
                }
            }
        }

        /// <summary>
        /// Creates the shared player entity with fixed defaults the first time it is missing; later
        /// frames leave it untouched.
        /// </summary>
        private static void InitPlayerEntity()
        {
            if (SSJJ.Manager.MyPlayerManager.Instance.MyEntity == null)
            {
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity = new SSJJ.Model.Entity.PlayerEntity();
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity.Career = "police";
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity.IsDead = false;
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity.DuckState = 3;
            }
        }

        /// <summary>
        /// An entity X of exactly 0 is treated as "not yet placed". In that case the entity's
        /// position and view angles are copied from the transforms, and the command camera angles
        /// are rescaled by 100.
        /// </summary>
        private void InitPlayerEntityPositionRotation()
        {
            if (SSJJ.Manager.MyPlayerManager.Instance.MyEntity.X == 0)
            {
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity.X = player.position.x;
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity.Y = player.position.z;
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity.Z = player.position.y;
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewYaw = SSJJ.Utility.MathUtility.makeAngleInRange(TransformUtility.UnityYawToSSJJYaw(body.transform.localEulerAngles.y));
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewPitch = SSJJ.Utility.MathUtility.makeAngleInRange(TransformUtility.UnityPitchToSSJJPitch(eye.transform.localEulerAngles.x));
                SSJJ.Manager.UserCmdManager.Instance.LastUserCmd.CameraPitch = SSJJ.Manager.UserCmdManager.Instance.Pitch * 100;
                SSJJ.Manager.UserCmdManager.Instance.LastUserCmd.CameraYaw = SSJJ.Manager.UserCmdManager.Instance.Yaw * 100;
            }
        }

        /// <summary>
        /// While movement is locked, the entity position is overwritten from the transform each
        /// frame. This keeps anything UpdateLocal computes from accumulating.
        /// </summary>
        private void SavePlayerPosition()
        {
            if (currentMoveDirection == 0)
            {
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity.X = player.transform.position.x;
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity.Y = player.transform.position.z;
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity.Z = player.transform.position.y;
            }
        }

        /// <summary>
        /// Fires once the requested yaw has moved more than 2 units (at the 100x scale) past the
        /// entity's yaw in an allowed direction; a larger CameraYaw counts as left and a smaller
        /// one as right. The argument reflects which arrows are visible, but 4, 8 and 12 all take
        /// the default branch in the hide method.
        /// </summary>
        private void HideAllMessageGuideWithRotationLeftRight()
        {
            if (((currentRotateDirection & LEFT) > 0 && SSJJ.Manager.UserCmdManager.Instance.LastUserCmd.CameraYaw > SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewYaw * 100 + 2) ||
                ((currentRotateDirection & RIGHT) > 0 && SSJJ.Manager.UserCmdManager.Instance.LastUserCmd.CameraYaw + 2 < SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewYaw * 100))
            {
                if (GuideRotateToLeft.activeSelf && !GuideRotateToRight.activeSelf)
                    HideAllMessageGuideAndShowControlGuide(4);
                else if (GuideRotateToRight.activeSelf && !GuideRotateToLeft.activeSelf)
                    HideAllMessageGuideAndShowControlGuide(8);
                else if (GuideRotateToRight.activeSelf && GuideRotateToLeft.activeSelf)
                    HideAllMessageGuideAndShowControlGuide(12);
                else
                    HideAllMessageGuideAndShowControlGuide();
            }
        }

        /// <summary>
        /// Runs before the left/right guide check. When the requested yaw differs from the entity's
        /// in a direction not allowed by the mask, it is snapped back to the body's current yaw, so
        /// UpdateLocal sees no turn that way.
        /// </summary>
        private void SavePlayerYaw()
        {
            if (((currentRotateDirection & LEFT) <= 0 && SSJJ.Manager.UserCmdManager.Instance.LastUserCmd.CameraYaw > SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewYaw * 100) ||
                ((currentRotateDirection & RIGHT) <= 0 && SSJJ.Manager.UserCmdManager.Instance.LastUserCmd.CameraYaw < SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewYaw * 100))
            {
                //这里面鼠标往右转，自己不往右转（反过来则相反）
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewYaw = SSJJ.Utility.MathUtility.makeAngleInRange(TransformUtility.UnityYawToSSJJYaw(body.transform.localEulerAngles.y));
                SSJJ.Manager.UserCmdManager.Instance.Yaw = SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewYaw;
                SSJJ.Manager.UserCmdManager.Instance.LastUserCmd.CameraYaw = SSJJ.Manager.UserCmdManager.Instance.Yaw * 100;
            }
        }

        /// <summary>
        /// Pitch counterpart of the yaw check. Passing 3 keeps GuideRotateAimTarget visible when it
        /// is showing; otherwise the default call hides all rotation and movement prompts.
        /// </summary>
        private void HideAllMessageGuideWithRotationUpDown()
        {
            if ((currentRotateDirection & UP) > 0 && SSJJ.Manager.UserCmdManager.Instance.LastUserCmd.CameraPitch > SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewPitch * 100 + 2 ||
                (currentRotateDirection & DOWN) > 0 && SSJJ.Manager.UserCmdManager.Instance.LastUserCmd.CameraPitch + 2 < SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewPitch * 100)
            {
                if (GuideRotateAimTarget.activeSelf)
                    HideAllMessageGuideAndShowControlGuide(3);
                else
                    HideAllMessageGuideAndShowControlGuide();
            }
        }

        /// <summary>
        /// Snaps the requested pitch back to the eye's current pitch when it differs from the
        /// entity's in a direction not allowed by the mask.
        /// </summary>
        private void SavePlayerPitch()
        {
            if (((currentRotateDirection & UP) <= 0 && SSJJ.Manager.UserCmdManager.Instance.LastUserCmd.CameraPitch > SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewPitch * 100) ||
                ((currentRotateDirection & DOWN) <= 0 && SSJJ.Manager.UserCmdManager.Instance.LastUserCmd.CameraPitch < SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewPitch * 100))
            {
                SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewPitch = SSJJ.Utility.MathUtility.makeAngleInRange(TransformUtility.UnityPitchToSSJJPitch(eye.transform.localEulerAngles.x));
                SSJJ.Manager.UserCmdManager.Instance.Pitch = SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewPitch;
                SSJJ.Manager.UserCmdManager.Instance.LastUserCmd.CameraPitch = SSJJ.Manager.UserCmdManager.Instance.Pitch * 100;
            }
        }

        private void RestrictPlayerYaw()
        {
        }

        /// <summary>
        /// Saves lastPos before moving. Position is written back only when movement is allowed, and
        /// rotation only when turning is allowed. Entity X, Z and Y map to Unity x, y and z.
        /// </summary>
        private void SetPlayerPositionRotation()
        {
            float newPitch = (float)MyPlayerManager.Instance.MyUnityPitch;
            float newYawUnity = (float)MyPlayerManager.Instance.MyRenderYawUnity;
            lastPos = player.position;
            if(currentMoveDirection != 0)
                player.position = new Vector3(MyPlayerManager.Instance.MyEntity.X, MyPlayerManager.Instance.MyEntity.Z, MyPlayerManager.Instance.MyEntity.Y);
            if (currentRotateDirection != 0)
            {
                    body.transform.localEulerAngles = new Vector3(0f, newYawUnity, 0f);
                    eye.transform.localEulerAngles = new Vector3(newPitch, 0f, 0f);
            }
        }

        /// <summary>
        /// Keeps GuideAimDoun hidden every frame, so activating it elsewhere lasts only until the
        /// next Update.
        /// </summary>
        private void RestrictPlayerPitch()
        {
            float newPitch = (float)MyPlayerManager.Instance.MyUnityPitch;
            GuideAimDoun.SetActive(false);
        }

        /// <summary>
        /// The lockout drops by the frame time in ms; at 60 fps a 100 ms ar15 attack clears after
        /// about 6 frames. Walk state changes only once the lockout is 0. With movement input
        /// present but movement locked, the walk state is left as it is.
        /// </summary>
        private void UpdateAnimation()
        {
            currentAnimationTimer -= UnityEngine.Time.deltaTime * 1000;
            if (currentAnimationTimer < 0)
                currentAnimationTimer = 0;
            if (UserCmdManager.Instance.LastUserCmd.MoveForward != 0 || UserCmdManager.Instance.LastUserCmd.MoveRight != 0)
            {
                if (currentHand != null && currentHand.gameObject.activeSelf && currentMoveDirection != 0 && currentAnimationTimer == 0)
                {
                    Invoke("ResetFireState", 0.03f);
                    currentHand.SetBool("Walk", true);
                    currentGun.SetBool("Walk", true);
                    size = AimSize.Big;
                }
            }
            else
            {
                if (currentHand != null && currentHand.gameObject.activeSelf && currentAnimationTimer == 0)
                {
                    Invoke("ResetFireState", 0.03f);
                    currentHand.SetBool("Walk", false);
                    currentGun.SetBool("Walk", false);
                    size = AimSize.Medium;
                }
            }
           
        }

        /// <summary>
        /// Seconds with no touch or key while some control is enabled; it drives the idle voice
        /// warning.
        /// </summary>
        private float timer = 0;
        private Vector3 halfSize = new Vector3(50, 85, 50);

        /// <summary>
        /// Counts idle time only while a direction or a weapon mode is enabled and after
        /// EndBornRotate has finished. After 15 s it plays one of two warnings at random
        /// (Range(0,2) gives 0 or 1) and restarts the count. It reads the newbiescene field
        /// directly, which Awake has already filled through the Mask getter.
        /// </summary>
        private void UpdatePlayerControllState()
        {
            if (currentMoveDirection != 0 || currentRotateDirection != 0 || newbiescene.buttonNewBieUI.currentMode != ButtonNewBieGuideUi.NewBieWeaponMode.Empty)
            {
                bool touch = Loader.PlatformManager.IsAndroid || Loader.PlatformManager.IsIOS ? Input.touchCount != 0 : UnityEngine.Input.anyKey;
                if (!touch)
                {
                    timer += Time.deltaTime;
                    if (hasfinishBornRotate)
                    {
                        if (timer >= 15)
                        {
                            timer = 0;
                            int rand = UnityEngine.Random.Range(0, 2);
                            if (rand == 0)
                            {
                                SSJJ.Sound.SoundManager.PlayNewBieSound("warn1");
                            }
                            else
                            {
                                SSJJ.Sound.SoundManager.PlayNewBieSound("warn2");
                            }
                        }
                    }
                    else
                    {
                        timer = 0;
                    }
                }
                else
                {
                    timer = 0;
                }
            }
            else
            {
                timer = 0;
            }
        }

        private bool hasfinishBornRotate = false;
        /// <summary>
        /// Shows the skip button and, after 0.5 s, arms the skip-or-timeout poll with a 5.5 s
        /// limit. It then waits until Update reports success. Afterwards it turns off the player
        /// Animator, faces the body to 90 degrees and locks all controls. It then allows only
        /// forward movement and queues the move voice to start when the first clip ends.
        /// </summary>
        private IEnumerator EndBornRotate()
        {
            if(GuideSkip != null)
                GuideSkip.SetActive(true);

            yield return new WaitForSeconds(0.5f);

            ResultDelegate = UserTouchOrMusicDone;
            maxWaitTime = 5.5f;
            startMusicTimer = true;
            stopMusicTimer = false;

            while (!stopMusicTimer)
            {
                // Waiting Time.deltaTime seconds amounts to roughly one frame per loop pass.
                yield return new WaitForSeconds(Time.deltaTime);
            }

            SSJJ.Sound.SoundManager.StopNewBieSound();
            if (GuideSkip != null)
                GuideSkip.SetActive(false);

            animator.enabled = false;

            body.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
            VoiceGuide.gameObject.SetActive(true);
            HideAllMessageGuideAndStopControll();
            ControlManager.Instance.ControlEnabled = true;
            this.currentMoveDirection = UP;
            hasfinishBornRotate = true;
            GuideMoveToUp.SetActive(true);
            this.currentRotateDirection = 0;
            newbieScene.newBieGuideUI.SetMoveGuide(this.currentMoveDirection, true);
            newbieScene.newBieGuideUI.SetRotateGuide(this.currentRotateDirection, true);
            float time = SSJJ.Sound.SoundManager.PlayNewBieSound("endbornrotate", 0.0f);
            SSJJ.Sound.SoundManager.PlayNewBieSound("moveforward", time);
        }

        /// <summary>
        /// Raises an EventManager event after a delay in whole seconds.
        /// </summary>
        private IEnumerator RaiseEvent(int time, string name, object args)
        {
            yield return new WaitForSeconds(time);
            EventManager.Instance.RaiseEvent(name, args);
        }

        private void OnTriggerEnter(Collider other)
        {
            switch (other.gameObject.name)
            {
                case "MoveArea":
                    break;

                case "Point1Trigger":
                    break;

                case "Point2Trigger":
                    break;

                case "usp45":
                    break;

                case "ar15":
                    break;

                case "grenade":
                    break;
            }
        }

        /// <summary>
        /// Turns off the muzzle flash only if no new shot has restarted the lockout since this call
        /// was scheduled.
        /// </summary>
        private void ResetFireState()
        {
            if (currentAnimationTimer == 0)
                currentFire.SetBool("Trigger_Attack", false);
        }

        /// <summary>
        /// Traces up to 10000 units from the eye along the entity's view angles, swapping Unity y
        /// and z in both directions. A bullet hole is added at the end point with the surface
        /// normal only when the trace reports entityNum -2.
        /// </summary>
        private void GenerateBulletHole()
        {
            Vector3 point = Vector3.zero;
            float yaw = (float)SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewYaw;
            float pitch = (float)SSJJ.Manager.MyPlayerManager.Instance.MyEntity.ViewPitch;
            Vector3D direction = new Vector3D();
            Maths.anglesToVector(yaw, pitch, direction);
            BSPLib.Trace.Trace trace = CameraManager.calculateViewEndEntityID(yaw, pitch, new BSPLib.Math.Vector3(eye.transform.position.x, eye.transform.position.z, eye.transform.position.y), BattleGameManager.Instance.World, 10000f, ClientEntityManager.Instance._clipMoveEntityList);
            if (trace.entityNum == -2)
            {
                BulletHoleManager.Instance.AddClientBulletHole(new Vector3(trace.endpos.x, trace.endpos.z, trace.endpos.y), new Vector3(trace.plane.normal.x, trace.plane.normal.z, trace.plane.normal.y), 0);
            }
        }

        /// <summary>
        /// Cuts off any clip already playing before the new one starts; a null clip just stops the
        /// sound.
        /// </summary>
        public void PlaySound(AudioClip ac)
        {
            if (audiosource != null)
            {
                if (audiosource.isPlaying)
                    audiosource.Stop();

                if (ac != null)
                    audiosource.PlayOneShot(ac);
            }
        }

        /// <summary>
        /// Casts a 20000-unit ray through the screen centre against all layers, ignoring triggers.
        /// A layer-11 hit gives Target, unless the current animator's layer 1 weight is not exactly
        /// 1. That weight check runs on the previous frame's animator before it is swapped. Misses
        /// turn Target into Normal, but None stays None until the first hit.
        /// </summary>
        public void UpdateAim()
        {

            if (MyPlayerManager.Instance.MyEntity == null || Camera.main == null)
            {
                state = AimState.None;
                aim.SetAim(state, size);
                return;
            }
            Ray ray = Camera.main.ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2));

            bool rayHit = false;
            if (Physics.Raycast(ray, out hit, 20000.0f, -1, QueryTriggerInteraction.Ignore))
            {
                GameObject obj = hit.collider.gameObject;
                if (obj.layer == 11)
                {
                    state = AimState.Target;
                    rayHit = true;
                    if (currentHitAnimator != null && currentHitAnimator.GetLayerWeight(1) != 1.0f)
                        state = AimState.Normal;
                   
                    currentHitBone = hit.collider.name;
                    currentHitPosition = hit.point;
                    // The animator is replaced only when the hit collider's root has a different
                    // first child name, so repeated hits on one target keep the same animator.
                    if (currentHitAnimator == null || !currentHitAnimator.transform.root.GetChild(0).name.Equals(hit.collider.transform.root.GetChild(0).name))
                    {
                        currentHitAnimator = hit.collider.transform.root.GetChild(0).GetComponent<Animator>();
                    }
                }
            }
            if (!rayHit && state != AimState.None)
            {
                state = AimState.Normal;
            }
            aim.SetAim(state, size);
        }

        /// <summary>
        /// Returns true on a touch that just began on mobile, or a right-click (button 1)
        /// elsewhere. Otherwise the first call arms a countdown of maxWaitTime and returns true
        /// once MusicTimer marks it done. Each success cancels the countdown and clears maxTime so
        /// the next wait re-arms.
        /// </summary>
        public bool UserTouchOrMusicDone()
        {
            if (Loader.PlatformManager.IsAndroid || Loader.PlatformManager.IsIOS)
            {
                if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
                {
                    CancelInvoke("MusicTimer");
                    MusicDone = false;
                    maxTime = 0;
                    return true;
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(1))
                {
                    CancelInvoke("MusicTimer");
                    MusicDone = false;
                    maxTime = 0;
                    return true;
                }
            }
            if (maxTime == 0)
            {
                maxTime = maxWaitTime;
                InvokeRepeating("MusicTimer", 0.3f, 0.3f);
            }
            if (MusicDone)
            {
                CancelInvoke("MusicTimer");
                MusicDone = false;
                maxTime = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// maxWaitTime is the poll's limit in seconds. maxTime is the live countdown, where 0 means
        /// not armed. MusicDone is set by MusicTimer when the countdown runs out.
        /// </summary>
        private float maxWaitTime = 0;
        private bool MusicDone = false;
        private float maxTime = 0;
        /// <summary>
        /// Invoked by name every 0.3 s. With a 5.5 s limit it reaches 0 on the 19th tick, about 5.7
        /// s after arming.
        /// </summary>
        public void MusicTimer()
        {
            maxTime -= 0.3f;
            if (maxTime <= 0)
            {
                maxTime = 0;
                MusicDone = true;
                CancelInvoke("MusicTimer");
            }
            else
            {
                MusicDone = false;
            }
        }

        /// <summary>
        /// Steps the blood bar from 100 to 70, to 30 and to 0, two seconds apart, under a fixed id.
        /// </summary>
        IEnumerator Test()
        {
            BloodBar.SetActive(true);
            string id="Test";
            From[id] = 100;
            To[id] = 70;
            MaxHp[id] = 100;
            DrawBloodBar(id);
            yield return new WaitForSeconds(2f);
            From[id] = 70;
            To[id] = 30;
            MaxHp[id] = 100;
            DrawBloodBar(id);
            yield return new WaitForSeconds(2f);
            From[id] = 30;
            To[id] = 0;
            MaxHp[id] = 100;
            DrawBloodBar(id);
        }

        /// <summary>
        /// The full bar is 400x15; the backing image is 22 by 7 larger, giving 422x22.
        /// </summary>
        Vector2 BloodBarBackOffset = new Vector2(22f, 7f);
        Vector2 BloodBarGraphic = new Vector2(400f, 15f);
        Vector2 HomeBloodBarGraphic = new Vector2(400f, 19.1f);
        /// <summary>
        /// Blood bar state keyed by target id: the start, target, maximum and current HP of each
        /// target's last hit.
        /// </summary>
        Hashtable From = new Hashtable();
        Hashtable To = new Hashtable();
        Hashtable MaxHp = new Hashtable();
        Hashtable CurrentHp = new Hashtable();
        GameObject BloodBar;
        /// <summary>
        /// lastId is the target the bar last showed. currentValue is the tween's latest value, with
        /// -1 meaning no value yet since the last tween started.
        /// </summary>
        string lastId = "";
        int currentValue=-1;
        Text BloodNameText;
        Image BloodBottom;
        Image BloodTop;
        Image BloodBack;
        int lastMaxHp = 0;
        int from = 0;
        int to = 0;
        int maxhp = 0;
        /// <summary>
        /// A different target starts a fresh tween from its From to its To. For the same target,
        /// the bar continues from the tween's current value. For example, if a 100-to-40 tween is
        /// at 70 when a 40-to-0 hit arrives, the bottom bar snaps to 70 and a new 70-to-0 tween
        /// starts. It does nothing if that value is below From.
        /// </summary>
        void DrawBloodBar(string entityId)
        {
            from = (int)From[entityId];
            to = (int)To[entityId];
            maxhp = (int)MaxHp[entityId];
            if (lastId == entityId)
            {
                if (currentValue == -1 || currentValue>=from)
                {
                    if (currentValue == -1)
                        currentValue = from;
                    SetBloodBarPercent(BloodBottom, (float)currentValue / maxhp);
                    // iTween.Stop on this GameObject ends every tween on it, so the old value
                    // callbacks stop before the new tween starts.
                    iTween.Stop(base.gameObject);
                    SetBloodBarFromAndTo(currentValue, to);
                }
            }
            else
            {
                lastId = entityId;
              
                SetBloodBarFromAndTo(from, to);
            }
        }

        /// <summary>
        /// Stores or overwrites the from, to and max values for the id. It then sets the sprites,
        /// shows the bar and draws it.
        /// </summary>
        private void SetBloodData(string _id, int _from, int _to, int _maxHp, string career)
        {
            if (MaxHp.Contains(_id))
            {
                MaxHp[_id] = _maxHp;
                From[_id] = _from;
                To[_id] = _to;
            }
            else
            {
                MaxHp.Add(_id, _maxHp);
                From.Add(_id, _from);
                To.Add(_id, _to);
            }
            SetBloodBarType(career);
            BloodBar.SetActive(true);
            DrawBloodBar(_id);
        }

         /// <summary>
         /// Records lastMaxHp for UpdateBloodBar and sizes BloodTop to the new HP at once.
         /// BloodBottom then tweens linearly from the old value to the new one over 0.5 s. For
         /// example, with 100 max and 100→40, the top becomes 160 wide and the bottom shrinks from
         /// 400 to 160.
         /// </summary>
         void SetBloodBarFromAndTo(int from, int to)
        {
            currentValue = -1;
            float vt = 0.5f;
            lastMaxHp = maxhp;
            SetBloodBarPercent(BloodTop, (float)to / maxhp);
            iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
                {"from", from,
	        "to", to,
	        "time", vt,
	        "onupdate", "UpdateBloodBar",
	        "onupdatetarget", base.gameObject,
	        "easetype", iTween.EaseType.linear}));
        }

        /// <summary>
        /// Called by name from the tween each step; a value of 0 hides the whole bar once the
        /// target's HP has drained out.
        /// </summary>
        void UpdateBloodBar(int value)
        {
            currentValue = value;
                BloodBottom.rectTransform.sizeDelta = new Vector2(BloodBarGraphic.x * value / (float)lastMaxHp, BloodBarGraphic.y);
            if (value == 0)
            {
                BloodBar.SetActive(false);
            }
        }

        /// <summary>
        /// Scales only the width, so 0.5 gives 200x15.
        /// </summary>
        void SetBloodBarPercent(Image blood, float percent)
        {
            blood.rectTransform.sizeDelta = new Vector2(BloodBarGraphic.x * percent, BloodBarGraphic.y);
        }

        /// <summary>
        /// The name "Point6Doun1" gets the purple and blue sprites; every other name gets red and
        /// yellow. All three images are reset to full size, and DrawBloodBar resizes them
        /// afterwards.
        /// </summary>
        void SetBloodBarType(string career)
        {
            switch (career)
            {
                case "Point6Doun1":
                    BloodTop.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_purple");
                    BloodBottom.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_blue");
                    break;
                default:
                    BloodTop.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_red2");
                    BloodBottom.sprite = AssetManager.GetSprite("Scenes/scene_newbieguide_asset", "blood_yellow");
                    break;
            }

            BloodBottom.rectTransform.sizeDelta = BloodBarGraphic;
            BloodTop.rectTransform.sizeDelta = BloodBarGraphic;
            BloodBack.rectTransform.sizeDelta = BloodBarGraphic + BloodBarBackOffset;
        }
    }
}
