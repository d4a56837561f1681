/*
 * Runs one first-person weapon view. It builds the hand camera and muzzle-flash effects, turns
 * each user command into fire, secondary, melee or reload calls on the weapon model, and plays the
 * matching hand and gun animations and sounds. The owner calls Init once on the instantiated
 * prefab, then DealCmd for each command and Frame each update. The "LocalAnimation" and
 * "FireBullets" events reach it only while the object is enabled. DealCmd resets fire and
 * hitTarget, the input paths and FireBullets set them, and DealCmd raises them in GunFire.
 * LeftAttack sets isShoot, which Shoot consumes inside PlayAnimation.
 */
using System;
using SSJJ.Animation;
using SSJJ.Battle;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Constants;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Sound;
using SSJJ.Utility;
using UnityEngine;

namespace SSJJ.Pve
{
    public class WeaponCtrl : BaseMono
    {
        public WeaponInfo Info;
        /// <summary>
        /// The weapon model created from Info.Weapon in Init. Its Type picks the input path in
        /// DealCmd: 2 goes to KnifeLogic, 5 adds SniperLogic before gunLogic, and other types
        /// except 4 use gunLogic alone.
        /// </summary>
        public BaseWeapon Weapon;

        public GameObject CameraObject;
        public Animator handAnimator;
        public Animator gunAnimator;
        /// <summary>
        /// These are the animators on the muzzle-flash objects under the right and left fire
        /// anchors. Each is null when the weapon has no such anchor, and Shoot uses that to tell
        /// single flashes from paired ones.
        /// </summary>
        private Animator rightfireAnimator;
        private Animator leftfireAnimator;

        public Transform NodeMyHand;
        public string WeaponName
        {
            get
            {
                return Info.Weapon;
            }
        }

        /// <summary>
        /// Picks the camera anchor child by screen aspect. At 4:3 or narrower (1024x768 gives
        /// 1.333) it returns Camera01. Up to 1.6 (1280x800) it returns Camera03 when that child
        /// exists. Otherwise (1920x1080 gives about 1.78) it returns Camera02.
        /// </summary>
        public string CameraAnchorName
        {
            get
            {
                float aspect = (float)Screen.width / Screen.height;
                if (aspect <= 4f / 3f) return "Camera01";
                else if (aspect <= 1.6f && gameObject.transform.FindChild("Camera03") != null) return "Camera03";
                else return "Camera02";
            }
        }

        /// <summary>
        /// The listeners are paired with OnDisable, so a weapon hidden through SetVisible(false),
        /// which deactivates its object, stops receiving these events.
        /// </summary>
        public void OnEnable()
        {
            EventDispatcher.AddEventListener<object>("LocalAnimation", PredictLocalAnimation);
            EventDispatcher.AddEventListener<object>("FireBullets",FireBullets);
        }

        public void OnDisable()
        {
            EventDispatcher.RemoveEventListener<object>("LocalAnimation", PredictLocalAnimation);
            EventDispatcher.RemoveEventListener<object>("FireBullets",FireBullets);
        }

        /// <summary>
        /// Set by FireBullets during a command and reported, together with fire, in the GunFire
        /// event at the end of DealCmd.
        /// </summary>
        private bool hitTarget = false;

        private bool fire = false;

        private float tempTime = -1f;

        /// <summary>
        /// Seconds since the current non-looping view animation started. -1 means none has started
        /// yet, and Frame advances the value only once it is 0 or more.
        /// </summary>
        private float currentAnimTime = -1f;

        /// <summary>
        /// True after Shoot has handled a shot, so PlayAnimation knows to return both flash
        /// animators to idle when a different looping animation takes over.
        /// </summary>
        private bool lastFireState = false;

        /// <summary>
        /// The name of the animation last sent to the animators. PlayAnimation compares it to avoid
        /// restarting or cutting in on the current animation.
        /// </summary>
        private string preAnimName = "";
        
        private AnimationDesc preAnimDesc = null;

        private int preAnim = -1;

        /// <summary>
        /// Set by LeftAttack when a shot goes off and cleared by Shoot, so muzzle effects appear
        /// once per successful shot. When isKnifeAttack is true, Shoot skips the anchor flashes;
        /// Shoot also clears that flag each time it gets past isShoot.
        /// </summary>
        public bool isShoot = false;
        public bool isKnifeAttack = false;

        /// <summary>
        /// Called each update by the owner. It advances the clock that PlayAnimation uses to tell
        /// whether a non-looping animation has finished.
        /// </summary>
        public void Frame()
        {
            if (currentAnimTime >= 0f)
            {
                currentAnimTime += Time.deltaTime;
            }
        }

        /// <summary>
        /// Handles one user command. It routes the input by Weapon.Type, then lets the weapon model
        /// run Frame and PostFrame. It counts ViewAnimationTimer down by the frame interval,
        /// updates view sequencing, and finally raises GunFire with {fire, hitTarget}.
        /// </summary>
        public void DealCmd(UserCmd cmd)
        {
            fire = false;
            hitTarget = false;
            PlayerEntity player = MyPlayerManager.Instance.MyEntity;
            // The sequence must be written into cmd before any attack call, because LeftAttack,
            // RightAttack and knifeAttack read cmd.Seq.
            cmd.Seq = player.CmdSquence;
			if (Weapon.Type == 4) 
			{
			} 
			else if (Weapon.Type == 2) 
			{
				fire = KnifeLogic (cmd, player, Weapon);
			} 
			else 
			{
				SniperLogic(cmd, player);
				fire = gunLogic (cmd, player, Weapon);
			}
			Weapon.Frame (player, cmd);
			Weapon.PostFrame (MyPlayerManager.Instance.MyEntity, cmd.Seq, cmd.Buttons);
			// Clamped at 0. For example, a timer of 50 with a frame interval of 66 would reach -16
			// and is set to 0. PlayAnimation treats exactly 0 as expired for IDs 13, 14, 24 and
			// 34.
			player.ViewAnimationTimer -= TimeManager.Instance.FrameInterval;
			if (player.ViewAnimationTimer < 0) {
				player.ViewAnimationTimer = 0;
			}
			AnimPredicator.viewSequencing (player, (uint)player.ClientTime);
			EventManager.Instance.RaiseEvent ("GunFire", new bool[] { fire, hitTarget });
        }

        /// <summary>
        /// Only Type 5 weapons are affected. The model is shown only while the player's Fov is 90,
        /// but holding bit 64 without bit 512 shows it regardless.
        /// </summary>
        private void SniperLogic(UserCmd cmd, PlayerEntity player)
        {
            if (Weapon.Type == 5)
            {
				SetVisible (player.Fov == 90);
                //准镜鼠标右键事件
                if ((cmd.Buttons & 512) > 0)
                {
                }
                else if ((cmd.Buttons & 64) > 0)
                {
					SetVisible(true);
                }
            }
        }

		/// <summary>
		/// A dead player, as reported by PveCharacterController.instance.isDead, always gets the
		/// object deactivated whatever show says. Otherwise SetActive runs only on a real change,
		/// which also fires OnEnable or OnDisable and so adds or drops the event listeners.
		/// </summary>
		public void SetVisible(bool show)
		{
			if (PveCharacterController.instance.isDead) 
			{
				gameObject.SetActive (false);
			} 
			else if (gameObject.activeSelf != show) 
			{
				gameObject.SetActive (show);
			}
		}

		/// <summary>
		/// MaxCarryClip must be set before CarryClip copies it. The clip is then refilled to
		/// MaxClip.
		/// </summary>
		public void Reset()
		{
			Weapon.MaxCarryClip = 100000;
			Weapon.CarryClip = Weapon.MaxCarryClip;
			Weapon.Clip = Weapon.MaxClip;
		}

        /// <summary>
        /// Must run on the instantiated weapon prefab. MyHand has to exist before SetWeapon,
        /// because SetWeapon finally reparents this object under it. WeaponMgr calls Reset only
        /// after this, since Reset needs the Weapon model created here.
        /// </summary>
        public void Init(WeaponInfo info)
        {
            NodeMyHand = new GameObject("MyHand").transform;
            Info = info;
            Weapon = WeaponConstant.CreateWeaponFromName(Info.Weapon);
            SetWeapon(gameObject);
            base.Init();
        }

        /// <summary>
        /// Sets up the view on the weapon object. It attaches or reuses a HandCamera under the
        /// camera anchor, gives the hand and gun hierarchies their render layers, and attaches or
        /// reuses a fire effect on each fire anchor. It caches the hand, gun and flash animators
        /// that PlayAnimation and Shoot use.
        /// </summary>
        private void SetWeapon(GameObject WeaponObject)
        {
            if (WeaponObject == null) return;

            // Falls back to Camera02 when the gun has no child for the aspect-based anchor, for
            // example a 4:3 screen on a prefab without Camera01.
            string anchor = CameraAnchorName;
            Transform gun = WeaponObject.transform.Find("Gun");
            if (gun!=null && gun.Find(anchor) == null)
                anchor = "Camera02";

            GameObject anchorObject = WeaponObject.transform.Find("Gun").Find(anchor).gameObject;
            // An existing HandCamera under the anchor is reused, so repeated setup does not stack
            // cameras. Otherwise a new one is attached at the anchor origin and turned 270 degrees
            // about Y.
            if (anchorObject.transform.Find("HandCamera") == null)
            {
                CameraObject = Instantiate(BattleUtility.LoadAsset("Characters/character_hand", "HandCamera")) as GameObject;
                CameraObject.transform.SetParent(anchorObject.transform);
                CameraObject.transform.localPosition = Vector3.zero;
                CameraObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 270,0));
                CameraObject.name = "HandCamera";
            }
            else
            {
                CameraObject = anchorObject.transform.Find("HandCamera").gameObject;
            }

            Camera cam = CameraObject.GetComponent<Camera>();
            // The fixed value 75 goes through TransformUtility.SSJJFovToUnityFov1 for the current
            // screen size before it is used as Unity's fieldOfView.
            cam.fieldOfView = TransformUtility.SSJJFovToUnityFov1(75, Screen.width, Screen.height);
            // The camera renders only layers 8 and 14 (256 | 16384 = 16640). These are the layers
            // given to the hand and gun hierarchies below.
            cam.cullingMask = 1 << 8 | 1 << 14;
            handAnimator = WeaponObject.GetComponent<Animator>();
            gunAnimator = WeaponObject.transform.Find("Gun").GetComponent<Animator>();
            // Both animators get the Gatling bool, so the hand and gun state machines take the
            // same branch.
            if (WeaponConstant.getFirstWeaponAnimationDataName(WeaponName) == "gatling")
            {
                handAnimator.SetBool("Gatling", true);
                gunAnimator.SetBool("Gatling", true);
            }
            // Order matters here. Gun is a child of this object, so the first call puts it on
            // layer 8 as well, and the second call then moves the gun subtree to 14.
            SetChildLayer(handAnimator.transform, 8);
            SetChildLayer(gunAnimator.transform, 14);

            // Either anchor may be null. A null anchor leaves the matching flash animator unset.
            Transform rightanchor = AnchorConstant.GetRightWeaponAnchorFireTransform(WeaponObject.transform, WeaponName);
            Transform leftanchor = AnchorConstant.GetLeftWeaponAnchorFireTransform(WeaponObject.transform, WeaponName);

            GameObject rightanchorObject = rightanchor != null ? rightanchor.gameObject : null;
            GameObject leftanchorObject = leftanchor != null ? leftanchor.gameObject : null;
            //设置右开火动画
            GameObject effectGo;
            if (rightanchorObject != null)
            {
                // A fire effect is created only when the anchor has no child named "fire";
                // otherwise the existing one is reused. New effects are scaled 30 (40 for names
                // starting with "gatling") and placed at the anchor origin with no rotation.
                if (rightanchorObject.transform.Find("fire") == null)
                {
                    var effectPrefab = BattleUtility.LoadAsset("FX/fx_asset", "Prefab_WeaponFire") as GameObject;
                    effectGo = Instantiate(effectPrefab);
                    effectGo.transform.localScale = new Vector3(30f, 30f, 30f);
                    if (WeaponName.StartsWith("gatling"))
                        effectGo.transform.localScale = new Vector3(40f, 40f, 40f);
                    effectGo.transform.SetParent(rightanchorObject.transform);
                    effectGo.transform.localRotation = Quaternion.identity;
                    effectGo.transform.localPosition = Vector3.zero;
                    effectGo.name = "fire";
                }
                else
                {
                    effectGo = rightanchorObject.transform.Find("fire").gameObject;
                }
                rightfireAnimator = effectGo.GetComponent<Animator>();
            }
            //设置左开火动画
            if (leftanchorObject != null)
            {
                if (leftanchorObject.transform.Find("fire") == null)
                {
                    var effectPrefab = BattleUtility.LoadAsset("FX/fx_asset", "Prefab_WeaponFire") as GameObject;
                    effectGo = Instantiate(effectPrefab);
                    effectGo.transform.localScale = new Vector3(30f, 30f, 30f);
                    if (WeaponName.StartsWith("gatling"))
                        effectGo.transform.localScale = new Vector3(40f, 40f, 40f);
                    effectGo.transform.SetParent(leftanchorObject.transform);
                    effectGo.transform.localRotation = Quaternion.identity;
                    effectGo.transform.localPosition = Vector3.zero;
                    effectGo.name = "fire";
                }
                else
                {
                    effectGo = leftanchorObject.transform.Find("fire").gameObject;
                }
                leftfireAnimator = effectGo.GetComponent<Animator>();
            }
            // Reparenting happens after all lookups in the weapon's own hierarchy, and it relies
            // on the MyHand node created in Init.
            WeaponObject.transform.SetParent(NodeMyHand);
        }

        /// <summary>
        /// Sets the layer on root and recursively on every descendant. Each child is set twice,
        /// once in the loop and again as root of the recursive call, with the same result.
        /// </summary>
        private void SetChildLayer(Transform root, int layer)
        {
            root.gameObject.layer = layer;
            foreach (Transform trans in root)
            {
                trans.gameObject.layer = layer;
                SetChildLayer(trans, layer);
            }
        }

		/// <summary>
		/// Bit 64 takes priority over 512. With 64 held, a ready weapon starts leftAttack,
		/// otherwise setOtherFireAnim plays. With only 512 held, rightAttack runs when
		/// canSecondaryFire allows. Either button makes the result true. Every call then checks for
		/// a melee start and applies the delayed hit through knifeAttack when DelayAttack reports
		/// it is due.
		/// </summary>
		private bool KnifeLogic(UserCmd cmd, PlayerEntity player,BaseWeapon weapon)
		{
			if (weapon == null) {
				return false;
			}
			int buttons = cmd.Buttons;
			if((buttons & 64) > 0){//按下FIRE
				fire = true;
				if (!weapon.canFire (player.ClientTime)) 
				{
					weapon.setOtherFireAnim (player);
				}
				else
				{
					weapon.leftAttack (player);
				}
			}
			else if( (cmd.Buttons & 512) > 0 )
			{
				fire = true;
				if (!weapon.canSecondaryFire (player.ClientTime)) 
				{
				} 
				else 
				{
					weapon.rightAttack (player);
				}
			}

			weapon.CheckMeleeStartAttack (player);
			bool isAttack = weapon.DelayAttack (player);
			if(isAttack)
			{
				knifeAttack(player,weapon,cmd);
			}
			return fire;
		}

		/// <summary>
		/// Chooses primary or secondary from the player's ViewAnim, not the current buttons:
		/// ViewAnim 20 selects the 512 path and anything else selects 64. The order is fire or
		/// secondaryFire, then kickBack, then the matching post call. The method always returns
		/// true.
		/// </summary>
		private bool knifeAttack(PlayerEntity playerEntity, BaseWeapon weapon,UserCmd cmd)
		{
			int cmdSeq = cmd.Seq;
			int buttons = playerEntity.ViewAnim == 20 ? 512 : 64;
			if ((buttons & 64) > 0) {
				weapon.fire (playerEntity, cmdSeq, cmd.Buttons,SceneMoveConst.getIsWeightlessness());
			}
			if ((buttons & 512) > 0) {//只有刀有右键攻击
				weapon.secondaryFire (playerEntity, cmdSeq, cmd.Buttons);
			}
			weapon.kickBack (playerEntity, cmdSeq, SceneMoveConst.getIsWeightlessness());
			if ((buttons & 64) > 0) {
				weapon.postFire ();
			}
			if ((buttons & 512) > 0) {
				weapon.postSecondaryAttack ();
			}
			return true;
		}

		/// <summary>
		/// Bit 64 wins over 512 when both are held. Reload (bit 256) runs only when 512 is not
		/// held, so it can follow a primary shot in the same command. For example, buttons 320
		/// (64|256) fire and then try a reload, while 768 (256|512) run only RightAttack.
		/// </summary>
		private bool gunLogic(UserCmd cmd, PlayerEntity player,BaseWeapon weapon)
        {
            if ((cmd.Buttons & 64) > 0)
            {
                //攻击逻辑
                fire = true;
                LeftAttack(cmd, player, weapon);
            }
            else if ((cmd.Buttons & 512) > 0)
            {
                fire = true;
                RightAttack(cmd, player, weapon);
            }
            if ((cmd.Buttons & 256) > 0 && (cmd.Buttons & 512) == 0)
            {
                reload(player, weapon);
            }
            return fire;
        }

        /// <summary>
        /// Acts only when canFire allows at the player's client time. It marks isShoot for Shoot,
        /// then calls fire, setFireAnim and kickBack in that order.
        /// </summary>
        private void LeftAttack(UserCmd cmd,PlayerEntity player,BaseWeapon weapon)
        {
            //攻击逻辑
            int cmdSeq = cmd.Seq;
            if (weapon == null)
            {
                return;
            }
            else if (!weapon.canFire(player.ClientTime))
            {
            }
            else
            {
                isShoot = true;
                weapon.fire(player, cmdSeq, cmd.Buttons, SceneMoveConst.getIsWeightlessness());
                weapon.setFireAnim(player);
				weapon.kickBack(player, cmdSeq, SceneMoveConst.getIsWeightlessness());
            }
        }

        /// <summary>
        /// The event argument is ignored. Attack's result becomes hitTarget, which DealCmd reports
        /// only if the event arrives between its reset and the GunFire raise.
        /// </summary>
        public void FireBullets(object args)
        {
            hitTarget = Weapon.Attack(Weapon);
        }

        /// <summary>
        /// Unlike LeftAttack, this sets no isShoot, so a secondary shot triggers no muzzle effects
        /// in Shoot.
        /// </summary>
        private void RightAttack(UserCmd cmd, PlayerEntity player, BaseWeapon weapon)
        {
            int cmdSeq = cmd.Seq;
            if (weapon == null)
            {
                return;
            }
            else if (!weapon.canSecondaryFire(player.ClientTime))
            {
            }
            else
            {
                weapon.secondaryFire(player, cmdSeq, cmd.Buttons);
            }
        }

        private void reload(PlayerEntity player, BaseWeapon weapon)
        {
            if (weapon != null && weapon.CanReload())
            {
                weapon.startReload(player);
            }
        }

        /// <summary>
        /// Plays animation 17 when the clip is empty, reserve ammo remains and the weapon allows a
        /// reload. It does not call startReload itself.
        /// </summary>
        public void CheckReloadLogic()
        {
            if (Weapon.Clip == 0 && Weapon.CarryClip > 0 && Weapon.CanReload())
            {
                PlayAnimation(17);
            }
        }

        /// <summary>
        /// Plays a view animation on both the hand and gun animators, plays its sound, and updates
        /// the player's ViewAnim and ViewAnimationTimer. Nothing happens for a dead player or for
        /// missing or inactive animators. Type 2 with ID 20 uses the knife sound table and
        /// everything else uses the gun table. Shoot runs before the name lookup, so muzzle effects
        /// still appear for an ID with no torso animation name.
        /// </summary>
        public void PlayAnimation(int animID)
        {
            PlayerEntity player = MyPlayerManager.Instance.MyEntity;
            if (player.IsDead) return;
            if (gunAnimator == null || handAnimator == null) return;
            if (!gunAnimator.isActiveAndEnabled || !handAnimator.isActiveAndEnabled) return;
            if (Weapon!=null&&Weapon.Type == 2 && animID == 20)
            {
                SoundManager.PlayKnifeSound(MyPlayerManager.Instance.MyEntity.CurrentWeaponName, animID, 1f, true);
            }
            else
            {
                SoundManager.PlayGunSound(MyPlayerManager.Instance.MyEntity.CurrentWeaponName, animID, 1f, true);
            }
            Shoot(animID);
            string animationName = AnimationConstant.GetTorsoAnimationName(animID);
            if (string.IsNullOrEmpty(animationName)) return;
            if (gunAnimator == null || handAnimator == null) return;
            AnimationDesc ad = AnimationManager.Instance.getPlayerViewAnimation(MyPlayerManager.Instance.MyEntity, animID);
            if (ad == null)
                return;
            float timemax = ad.TotalTime;
            // A non-looping animation always restarts its clock, so it replays from the beginning
            // on every call.
            if (!ad.IsLoop)
                currentAnimTime = 0f;

            bool anotherAnimState = false;
            // A different looping animation replaces the previous one only in three cases: the
            // previous one was looping, nothing has played yet, or the previous non-looping one
            // has run its full length, compared in milliseconds. Example: TotalTime 500 with 0.3 s
            // elapsed gives 300, so the loop is skipped this time and a later call tries again.
            if (!preAnimName.Equals(animationName) && ad.IsLoop)
            {
                if (preAnimDesc != null)
                {
                    if (!preAnimDesc.IsLoop)
                    {
                        if (currentAnimTime * 1000f > preAnimDesc.TotalTime)
                        {
                            anotherAnimState = true;
                            currentAnimTime = 0f;
                        }
                    }
                    else
                        anotherAnimState = true;
                }
                else
                {
                    anotherAnimState = true;
                    currentAnimTime = 0f;
                }
                if (anotherAnimState)
                {
                    // Except for IDs 15, 32, 40, 41, 20, 29 and 31, the flashes left by Shoot are
                    // set back to idle once.
                    switch (animID)
                    {
                        case 15:
                        case 32:
                        case 40:
                        case 41:
                        case 20:
                        case 29:
                        case 31:
                            break;
                        default:
                            if (lastFireState)
                            {
                                lastFireState = false;
                                if (rightfireAnimator != null)
                                    rightfireAnimator.PlayInFixedTime("idle");
                                if (leftfireAnimator != null)
                                    leftfireAnimator.PlayInFixedTime("idle");
                            }
                            break;
                    }

                    // IDs 13, 14, 24 and 34 set the timer only once it has reached 0, so repeating
                    // them does not extend it. Any other ID resets it to the full duration.
                    switch (animID)
                    {
                        case 34:
                        case 14:
                        case 24:
                        case 13:
                            if (player.ViewAnimationTimer == 0)
                            {
                                player.ViewAnimationTimer = AnimationManager.Instance.GetViewAnimDuration(player, animID);
                            }
                            break;
                        default:
                            player.ViewAnimationTimer = AnimationManager.Instance.GetViewAnimDuration(player, animID);
                            break;
                    }
                    player.ViewAnim = animID;
                    // Both animators start in layer 0 at the same time offset, which keeps hand
                    // and gun in step.
                    handAnimator.PlayInFixedTime(animationName,0, currentAnimTime);
                    gunAnimator.PlayInFixedTime(animationName, 0, currentAnimTime);
                    preAnimName = animationName;
                    preAnimDesc = ad;
                }
            }
            else
            {
                switch (animID)
                {
                    case 34:
                    case 14:
                    case 24:
                    case 13:
                        if (player.ViewAnimationTimer == 0)
                        {
                            player.ViewAnimationTimer = AnimationManager.Instance.GetViewAnimDuration(player, animID);
                        }
                        break;
                    default:
                        player.ViewAnimationTimer = AnimationManager.Instance.GetViewAnimDuration(player, animID);
                        break;
                }
                player.ViewAnim = animID;
                handAnimator.PlayInFixedTime(animationName, 0, currentAnimTime);
                gunAnimator.PlayInFixedTime(animationName, 0, currentAnimTime);
                preAnimName = animationName;
                preAnimDesc = ad;
            }
        }

        /// <summary>
        /// Shows muzzle effects for a shot marked by isShoot, then sets lastFireState and clears
        /// both isShoot and isKnifeAttack.
        /// </summary>
        public void Shoot(int animId)
        {
            if (!isShoot) return;
            bool isSnipergun = Weapon.Type == 5;
            bool isDouble = Weapon.WeaponName == "rpk_hero";
			bool isAWM = Weapon.WeaponName == "awm_hero";
            bool isDouble2 = Weapon.WeaponName == "sandan_hero" && !isKnifeAttack;
			bool isDoubleAK = Weapon.WeaponName == "ak47_hero" && !isKnifeAttack;
            // Only rpk_hero, awm_hero and blunderbuss take the anchor path. sandan_hero, ak47_hero
            // and m4a1_hero also take it, but only when the shot is not a knife attack. Every
            // other weapon just raises ShowFirstAttackEffect.
            bool hasTwoAnchors = isDouble || isAWM || isDouble2 || Weapon.WeaponName == "blunderbuss" || isDoubleAK || (Weapon.WeaponName == "m4a1_hero" && !isKnifeAttack);
            if (!hasTwoAnchors)
            {
                EventManager.Instance.RaiseEvent("ShowFirstAttackEffect", null);
                lastFireState = true;
                isKnifeAttack = false;
                isShoot = false;
                return;
            }
            //设置右开火动画
            if (rightfireAnimator != null && !isKnifeAttack && !isSnipergun)
            {
                if (leftfireAnimator != null)
                {
                    if (animId == 15 || animId == 32)
                    {
                        rightfireAnimator.transform.localRotation = GetFireRandomRotation();
                        rightfireAnimator.PlayInFixedTime("fire");
                    }

                }
                else
                {
                    rightfireAnimator.transform.localRotation = GetFireRandomRotation();
                    rightfireAnimator.PlayInFixedTime("fire");
                }
            }
            //设置左开火动画
            if (leftfireAnimator != null && !isKnifeAttack && !isSnipergun)
            {
                if (rightfireAnimator != null)
                {
                    if (animId == 29 || animId == 32)
                    {
                        leftfireAnimator.transform.localRotation = GetFireRandomRotation();
                        leftfireAnimator.PlayInFixedTime("fire");
                    }
                }
                else
                {
                    leftfireAnimator.transform.localRotation = GetFireRandomRotation();
                    leftfireAnimator.PlayInFixedTime("fire");
                }
            }
            lastFireState = true;
            isKnifeAttack = false;
            isShoot = false;
        }

        /// <summary>
        /// Rolls the flash about its local Z axis by 0, 22.5, 45 or 67.5 degrees. Random.Range with
        /// int arguments excludes the upper bound 4, so only cases 0 to 3 occur.
        /// </summary>
        public Quaternion GetFireRandomRotation()
        {
            int help_random = UnityEngine.Random.Range(0, 4);
            switch (help_random)
            {
                case 0:
                    return Quaternion.Euler(0, 0, 0);
                case 1:
                    return Quaternion.Euler(0, 0, 22.5f);
                case 2:
                    return Quaternion.Euler(0, 0, 45f);
                case 3:
                    return Quaternion.Euler(0, 0, 67.5f);
                default:
                    return Quaternion.Euler(0, 0, 0);
            }
        }

        /// <summary>
        /// Any nonzero MoveForward or MoveRight plays animation 14 and sets Velocity2D to the
        /// player's maximum speed, truncated to int. No movement plays animation 13 and sets
        /// Velocity2D to 0.
        /// </summary>
        private void PredictLocalAnimation(object args)
        {
            UserCmd cmd = args as UserCmd;
            if (cmd.MoveForward != 0f || cmd.MoveRight != 0f)
            {
                PlayAnimation(14);
                MyPlayerManager.Instance.MyEntity.Velocity2D = (int)MyPlayerManager.Instance.GetMaxSpeed(MyPlayerManager.Instance.MyEntity);
            }
            else
            {
                PlayAnimation(13);
                MyPlayerManager.Instance.MyEntity.Velocity2D = 0;
            }
        }        
    }
}
