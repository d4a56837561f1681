/*
 * Renders one networked player in third person: it builds a root object holding a pooled body,
 * left and right weapon models, a back accessory, audio sources and mode-specific extras, then
 * reconciles them with the entity each frame. Update(PlayerEntity) toggles visibility and swaps
 * the body or weapon when the career or weapon name changes, throttled by timestamps shared across
 * instances. It also polls for bundles requested through "LoadNewBundleList" events, then drives
 * render layer, animator parameters, HP tracking, transform, chickens, fire sounds, effects and
 * shadow. LateUpdate adds bone tweaks. Animator layer 0 carries legs, and layers 1 to 5 carry one
 * torso pose set per weapon class.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SSJJ.Model.Entity;
using SSJJ.Model.Constants;
using SSJJ.Utility;
using SSJJ.Model;
using SSJJ.Animation;
using SSJJ.Model.Weapon;
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Loading;
using SSJJ.Sound;
using SSJJ.Scene;
using SSJJ.Login;
using DG.Tweening;
using Loader;
using SSJJ.Network;

namespace SSJJ.Render
{
    /// <summary>
    /// One instance per rendered player. The PlayerEntity constructor builds the full avatar, while
    /// the PlayerPartEntity constructor builds only a named root and the overhead name. The
    /// matching Update overload keeps each kind current.
    /// </summary>
    public class ThirdPerson
    {
        public PlayerEntity entity;
        public PlayerPartEntity partentity;
        /// <summary>
        /// Yields 0 instead of throwing when no full entity is attached, as for an instance built
        /// from a PlayerPartEntity; p_ID does the same for the part entity.
        /// </summary>
        public int ID
        {
            get
            {
                return entity != null ? entity.ID : 0;
            }
        }

        public int p_ID
        {
            get
            {
                return partentity!=null?partentity.ID:0;
            }
        }
        /// <summary>
        /// Root of this player's hierarchy. The body is parented under it, UpdateTransform moves it
        /// to the snapshot position, and Hide, Show and BodyActiveCheck switch it on and off, which
        /// hides every child at once.
        /// </summary>
        public GameObject Object;
        /// <summary>
        /// Name last handed to ChangeAccessory. IsAccessoryChange compares requested names against
        /// it, so the initial value makes the first request for any other name count as a change.
        /// </summary>
        private string accessoryName = "back";
        public GameObject body;
        
        public Animator animator;
        public Rigidbody rigidbody;
        public ThirdPeronAnimationState tpAnimationState;

        public Transform Shadow;
        /// <summary>
        /// Static, so the 0.2 second ChangeBodyIntervalTime is shared by every ThirdPerson: once
        /// one player's body is swapped, other players whose career changed in the same window wait
        /// and retry on a later frame. The weapon timestamp works the same way with
        /// ChangeWeaponIntervalTime.
        /// </summary>
        public static DateTime lastChangeBodyResourceTime = DateTime.MinValue;
        public static DateTime lastChangeWeaponResourceTime = DateTime.MinValue;

        GameObject AccessoryGo;
        Transform _accessoryAnchor;
        /// <summary>
        /// Resolved lazily and cached only once found; a null result is looked up again on the next
        /// access.
        /// </summary>
        public Transform AccessoryAnchor
        {
            get
            {
                if (_accessoryAnchor == null)
                    _accessoryAnchor = GetAccessoryAnchor();
                return _accessoryAnchor;
            }
        }

        public AudioSource audioSource;

        /// <summary>
        /// These two flags form a latch between Blink and ResetBlink. ResetBlink sets hasSetDeath
        /// and clears hasSetBorn once per death, and Blink sets hasSetBorn and clears hasSetDeath
        /// once per life, so death and rebirth events fire once each rather than every frame.
        /// </summary>
        public bool hasSetDeath = false;
        public bool hasSetBorn = false;
        /// <summary>
        /// True once the invincibility blink event has been raised for the current invincible
        /// period, so "INVINCIBLEBLINK" is raised once rather than every frame. Blink clears it
        /// when the Invincible flag drops.
        /// </summary>
        public bool Blinking = false;
        /// <summary>
        /// Captured at death from the RobChickenRescue state flag. While true, Blink skips the
        /// invincibility blink; on rebirth in death-rule races it spawns a relive effect and is
        /// cleared.
        /// </summary>
        public bool canBeRescue = false;
        
        public bool IsHide = false;
        
        /// <summary>
        /// These three names describe what is currently built. Update compares the entity's current
        /// values against them and rebuilds only when they differ.
        /// </summary>
        public string lastWeaponName = "";
        public string lastBodyName = "";
        public string lastPartBodyName = "";
        public bool IsMySelf = false;
        public float alpha = 1f;

        public GameObject rightWeapon;
        public GameObject leftWeapon;
        public Transform rightWeaponAnchor;
        public Transform leftWeaponAnchor;
        private const float ChangeBodyIntervalTime = 0.2f;
        private const float ChangeWeaponIntervalTime = 0.2f;
        
        /// <summary>
        /// While one of these is true, the matching check method polls every frame until the real
        /// asset bundle is loaded, then swaps it in and clears the flag. Only isUsingDefaultAcce is
        /// set to true in this class.
        /// </summary>
        public bool isUsingDefaultWeapon = false;
        public bool isUsingDefaultBody = false;
        public bool isUsingDefaultAcce = false;
        public bool isUsingWeapon = true;
        
        float temp = 0.0f;

        //log
        public static Hashtable legsAnimTimers = new Hashtable();
        public static Hashtable TimeDebug = new Hashtable();

        
        /// <summary>
        /// Milliseconds since the jump trigger last fired; updateLegsAnim needs more than 300
        /// before firing it again.
        /// </summary>
        float jumpTimer = 0;

        /// <summary>
        /// Millisecond throttles for torso triggers in updateTorsoAnim. A value of 0 means fire
        /// now; after firing they restart at 0.1 so the nonzero check starts accumulating. The
        /// constructor, ChangeWeapon and ChangeBody reset them to 0 so the first attack or reload
        /// on a new weapon or body fires immediately.
        /// </summary>
        float attackTimer = 0;
        float reloadTimer = 0;
        float hideGrenadeTimer = 0;

        public GameObject MechFlyEffect = null;

        private Transform robChickenRoot = null;
        private int lastChickenNum = 0;

        /// <summary>
        /// Created lazily as a separate scene-root object, not under Object, so the chickens are
        /// tweened in world space instead of inheriting the player's transform. RecyleChickens
        /// destroys it and nulls the field so the next access builds a fresh root.
        /// </summary>
        public Transform RobChickenRoot
        {
            get
            {
                if (robChickenRoot == null)
                    robChickenRoot = new GameObject("RobChickenRoot").transform;
                return robChickenRoot;
            }
        }

        /// <summary>
        /// count and shadowfps throttle GetShadowBevel2 to one set of raycasts per 30 calls. inFIFO
        /// and shadowAlpah hold the state of the shadow fade between frames.
        /// </summary>
        int count = 0;
        bool inFIFO = false;
        float FIFOTime = 1f;
        float shadowAlpah = 1f;
        const int shadowfps = 30;
        private bool lastInShadow;
        /// <summary>
        /// Set in the constructor to the single bit of the "Map" layer, so the shadow raycasts only
        /// hit map geometry.
        /// </summary>
        LayerMask mask;
        RaycastHit hitInfo;
        Vector3 maxPos = Vector3.zero;
        Vector3 minPos = Vector3.zero;
        Vector3 midPos = Vector3.zero;

        /// <summary>
        /// When beingHit is true, BodyHitEffect runs a short arm wobble. hitTime stays at
        /// DateTime.MinValue until the wobble's first frame stamps it, and is reset to MinValue
        /// when the wobble ends.
        /// </summary>
        public DateTime hitTime = DateTime.MinValue;
        public bool beingHit = false;

        /// <summary>
        /// Arm angles captured at the start of a wobble and advanced each frame, so the wobble is
        /// relative to the pose at the moment of the hit.
        /// </summary>
        Vector3 leftOriAngle = Vector3.zero;
        Vector3 rightOriAngle = Vector3.zero;

        private Transform head = null;
        private Transform leftUpperArm = null;
        private Transform rightUpperArm = null;

        /// <summary>
        /// Animator layer that carries the torso pose for the current weapon class, set by
        /// SetPlayerLayerWeight and SetPlayerLayerWeightByWeapon. LateUpdate, updateTorsoAnim and
        /// SetPlayerTorsoAnim query and play states on this layer.
        /// </summary>
        private int currentLayer = 1;
        /// <summary>
        /// Previous frame's legs animation; -1 makes the next SetPlayerLegsAnim treat the current
        /// legs state as new.
        /// </summary>
        private int lastLegAnim = -1;
        /// <summary>
        /// Server time of the snapshot seen on the last frame; SetPlayerLegsAnim uses it to tell a
        /// fresh snapshot from one it must extrapolate.
        /// </summary>
        private int lastSnapShotServerTime = 0;
        /// <summary>
        /// A change in either the server torso start time or the torso layer restarts the torso
        /// clip from 0 in SetPlayerTorsoAnim.
        /// </summary>
        private int lastTorsoStartTime = 0;
        private string StateName = "";
        private string TorsoAnimName = "";
        private int lastTorsoLayer = -1;

        /// <summary>
        /// torsoAnimInterval is the retrigger interval in milliseconds from AnimationManager.
        /// torsoAnimLength is the length in milliseconds of the current shoot or load clip, read in
        /// LateUpdate and used to wrap or clamp torso playback.
        /// </summary>
        private float torsoAnimInterval = 0f;
        private float torsoAnimLength = 0f;
        private float legsAnimLength = 0f;
        /// <summary>
        /// Previous and new HP of the latest PvE change, sent with the "ShowHpProgress" event.
        /// lastHp stays -1 until the first PvE update seeds it with MaxHP.
        /// </summary>
        public int Hp_FromValue;
        public int Hp_ToValue;
        private int lastHp = -1;
        /// <summary>
        /// Builds the full avatar, or returns at once, leaving every field null, when the local
        /// player entity is not known yet. Order matters: the body must exist before the shadow,
        /// animator, rigidbody and fly effect are looked up on it. Weapons are created before
        /// SetBodyAnimator because it reads the spawned weapon names, and GetBoneTransform runs
        /// after the animator is assigned.
        /// </summary>
        public ThirdPerson(PlayerEntity ent)
        {
            if (MyPlayerManager.Instance.MyEntity == null) return;

            // Records a stealth alpha of 1 for this character; ChangeWeapon later reads this value
            // back to tint new weapon models.
            BattleGameManager.Instance.PlayerInfoList.updateStealthAlpha(ent.CharacterID, 1f);
            entity = ent;
            if (ent.ID == MyPlayerManager.Instance.MyEntity.ID) IsMySelf = true;
            else IsMySelf = false;

            // PlayerTopUIManager works through its static entity slot, so the slot is pointed at
            // this player before GeneratePlayerName and GeneratePlayerLifeBar are called below.
            // Update repeats this before PlayerTopUIManager.Instance.Update.
            PlayerTopUIManager.entity = ent.commonEntity;
            Object = new GameObject();

            lastBodyName = ent.Career;
            body = ThirdPlayerManager.Instance.CreateBody(ent.Career, Object.transform, this);
           

            AddShadow(ent);
           
            mask = 1 << LayerMask.NameToLayer("Map");
            if (body != null)
            {
                Object.name = entity.ID.ToString();
                body.transform.SetParent(Object.transform);
                body.transform.localPosition = Vector3.zero;
            }

            if (!ent.isPveBot)
            {
                // Non-bot players get two fully 3D AudioSources with custom rolloff, no Doppler,
                // spread 180 and a 3000 unit range. The first is kept in audioSource for the fire
                // and death sounds played by this class; the second is handed, with the entity ID,
                // to an SSJJAudioListener. Bots get neither, so audioSource stays null for them.
                if (Object.GetComponent<AudioSource>() == null)
                {
                    audioSource = Object.AddComponent<AudioSource>();
                    audioSource.loop = false;
                    audioSource.playOnAwake = false;
                    audioSource.dopplerLevel = 0;
                    audioSource.spread = 180;
                    audioSource.spatialBlend = 1.0f;
                    audioSource.rolloffMode = AudioRolloffMode.Custom;

                    audioSource.maxDistance = 3000f;

                    // The component type is looked up by name through AssemblyManager; the as-cast
                    // yields null if the added component is not an SSJJAudioListener.
                    SSJJAudioListener ssjjAudio = Object.AddComponent(AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Sound.SSJJAudioListener")) as SSJJAudioListener;

                    AudioSource mechSoundAudio = Object.AddComponent<AudioSource>();
                    mechSoundAudio.loop = false;
                    mechSoundAudio.playOnAwake = false;
                    mechSoundAudio.dopplerLevel = 0;
                    mechSoundAudio.spread = 180;
                    mechSoundAudio.spatialBlend = 1.0f;
                    mechSoundAudio.rolloffMode = AudioRolloffMode.Custom;
                    mechSoundAudio.maxDistance = 3000f;

                    ssjjAudio.audio = mechSoundAudio;
                    ssjjAudio.entityId = entity.ID;
                }
            }
            // Mechs carry a fly effect on a fixed spine bone path. It is found here, and again in
            // ChangeBody, and starts hidden.
            if (PlayerCareerConstant.isMech(ent.Career))
            {
                MechFlyEffect = body.transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/FlyEffect").gameObject;
                MechFlyEffect.SetActive(false);
            }
            animator = body.GetComponent<Animator>();
            rigidbody = body.GetComponent<Rigidbody>();
            // Kinematic so physics never moves the body; its position and rotation come only from
            // snapshots in UpdateTransform.
            rigidbody.isKinematic = true;
            
            tpAnimationState = new ThirdPeronAnimationState(animator);

            // PvE bots get no weapon models and no override controller. lastWeaponName is still
            // recorded so Update does not see a changed weapon name and call ChangeWeapon on the
            // next frame.
            if (!ent.isPveBot)
            {
                CreateWeaponEffect(entity.CurrentWeaponName);
                CreateWeapon(entity.CurrentWeaponName);

                SetBodyAnimator(lastBodyName);
            }
            else
            {
                lastWeaponName = entity.CurrentWeaponName;
            }

            if ((!entity.isPveBot))
            {
                if (!entity.IsDead)
                {
                    // A living human starts in Idle on layer 0 and the AK47 torso idle on layer 1,
                    // facing front with layer 1 fully weighted. This gives the first frame a pose
                    // before the snapshot-driven animation code runs.
                    if (PlayerCareerConstant.isHumanity(entity.Career))
                    {
                        animator.PlayInFixedTime("Idle", 0, 0);
						animator.PlayInFixedTime("AK47.TorsoStandIdle",1,0);
                        animator.SetFloat("Front", 1);
                        animator.SetLayerWeight(1, 1);
                    }
                }
            }
            // Runs for every entity, bots included, so a player created while already dead appears
            // fallen instead of standing.
            SetDeadAnimState(animator);

            attackTimer = 0;
            reloadTimer = 0;

            if (!ent.isPveBot)
            {
                PlayerTopUIManager.Instance.GeneratePlayerName();
                PlayerTopUIManager.Instance.GeneratePlayerLifeBar();
            }
            GetBoneTransform();
            Object.transform.SetParent(ThirdPlayerManager.Instance.PlayersAnchor.transform);

            EventManager.Instance.RaiseEvent("CreateThirdPlayer", entity.ID.ToString());
        }

        /// <summary>
        /// Only "cat_claw" has a third-person attack effect. It is instantiated once under the
        /// body's p3AttackEffect/cat_claw node, named weaponName + "_p3AttackEffect" and left
        /// inactive for ThirdPersonAttackEffect to pulse. If that child already exists, or the node
        /// or asset is missing, nothing is created, so repeated weapon swaps do not stack copies.
        /// </summary>
        private void CreateWeaponEffect(string weaponName)
        {
            if (weaponName.Equals("cat_claw"))
            {
                Transform rE = this.body.transform.Find("p3AttackEffect/cat_claw");
                if (rE != null)
                {
                    if (rE.Find(weaponName + "_p3AttackEffect")) return;

                    UnityEngine.Object p3eAsset = BattleUtility.LoadAsset("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(weaponName), weaponName + "_p3AttackEffect");

                    if (p3eAsset == null)
                    {
                        return;
                    }
                    GameObject p3e = (UnityEngine.Object.Instantiate(p3eAsset, Vector3.zero, Quaternion.identity) as GameObject);
                    p3e.name = weaponName + "_p3AttackEffect";
                    p3e.transform.SetParent(rE);
                    p3e.transform.localPosition = Vector3.zero;
                    p3e.transform.localRotation = Quaternion.identity;
                    p3e.gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Every weapon is spawned twice, once on a right-hand anchor and once on a left-hand
        /// anchor, both chosen per weapon name by AnchorConstant. Later code null-checks both
        /// results.
        /// </summary>
        private void CreateWeapon(string weaponName)
        {
            this.rightWeaponAnchor = AnchorConstant.GetRightWeaponAnchorTransform(this.body.transform, weaponName);
            this.rightWeapon = ThirdPlayerManager.Instance.CreateWeapon(weaponName, this.rightWeaponAnchor, this);

            this.leftWeaponAnchor = AnchorConstant.GetLeftWeaponAnchorTransform(this.body.transform, weaponName);
            this.leftWeapon = ThirdPlayerManager.Instance.CreateWeapon(weaponName, this.leftWeaponAnchor, this);
            this.lastWeaponName = entity.CurrentWeaponName;
        }
        /// <summary>
        /// Resolves the name used to pick torso animations. The right-hand object's name takes
        /// precedence over the left, non-humans always use the entity's weapon name, and a human
        /// with neither object falls back to "ak47". Example: right null and left named "knife"
        /// gives "knife".
        /// </summary>
        private string getCurrentHandWeaponName()
        {
            string weaponName = string.Empty;

            if (leftWeapon != null)
            {
                weaponName = leftWeapon.name;
            }
            if (rightWeapon != null)
            {
                weaponName = rightWeapon.name;
            }
            if(!PlayerCareerConstant.isHumanity(entity.Career)) weaponName = entity.CurrentWeaponName;
			//default behavior ak47
			if(weaponName == "" && PlayerCareerConstant.isHumanity(entity.Career)) weaponName = "ak47";
            return weaponName;
        }

        /// <summary>
        /// When the entity is already dead, a dead human has torso layers 1 to 5 set to weight 0 so
        /// only layer 0 shows, and a dead non-human player has layer 1 turned off. ALREADYDIE is
        /// then set, and Die is cross-faded with zero duration at normalized time 0.95, so the body
        /// appears already on the ground instead of replaying the fall. Otherwise ALREADYDIE is
        /// cleared.
        /// </summary>
        private void SetDeadAnimState(Animator animator){
		if (entity.IsDead)
            {
                if (!PlayerCareerConstant.isHumanity(entity.Career))
                {
                    if (!entity.isPveBot) tpAnimationState.SetUnHumanLayerWeight(1, 0);
                }
                else
                {
                    tpAnimationState.SetHumanLayerWeight(1, 0);
                    tpAnimationState.SetHumanLayerWeight(2, 0);
                    tpAnimationState.SetHumanLayerWeight(3, 0);
                    tpAnimationState.SetHumanLayerWeight(4, 0);
                    tpAnimationState.SetHumanLayerWeight(5, 0);
                }
                tpAnimationState.SetBool(111, ThirdPersonAnimationConstant.ALREADYDIE, true);
                animator.CrossFadeInFixedTime("Die", 0, 0, 0.95f);
            }
            else
                tpAnimationState.SetBool(111, ThirdPersonAnimationConstant.ALREADYDIE, false);
	}

        /// <summary>
        /// Lightweight variant: only a root object named after the ID and the overhead name are
        /// made, with no body, animator, weapons or audio. If the local player entity is unknown,
        /// nothing at all is initialised.
        /// </summary>
        public ThirdPerson(PlayerPartEntity ent)
        {
            if (MyPlayerManager.Instance.MyEntity != null)
            {
                if (ent.ID == MyPlayerManager.Instance.MyEntity.ID)
                    IsMySelf = true;
                else IsMySelf = false;
                PlayerTopUIManager.entity = ent.commonEntity;
                PlayerTopUIManager.Instance.GeneratePlayerName();
                lastPartBodyName = ent.Career;
                Object = new GameObject();
                Object.name = ent.ID.ToString();
                partentity = ent;
            }

        }

        //------------------------------------------------------
        // Blink
        #region Blink
        //------------------------------------------------------
        public void Blink()
        {
            // Called every frame while the player is alive. The blink event is raised once per
            // invincible period, but never in bio mode or while a rescue is pending. The rebirth
            // block below runs once per life, guarded by hasSetBorn.
            if (entity != null)
            {
                if ((entity.PlayerStateFlag & PlayerStateFlagType.Invincible) == 0) 
                {
                    Blinking = false;
                }
                if (
                    ((entity.PlayerStateFlag & PlayerStateFlagType.Invincible) != 0)
                    && !Blinking)  
                {
                    if (!BattleGameManager.Instance.RaceType.isBioMode() && !canBeRescue)
                    {
                        Blinking = true;
                        EventManager.Instance.RaiseEvent("INVINCIBLEBLINK", entity.ID.ToString());
                    }
                }
                // First live frame after creation or death: the body is shown again. When coming
                // back from death, the ALREADYDIE flag is released for other players and "Reborn"
                // is raised with the integer ID, unlike the string IDs of the other events here.
                if (!hasSetBorn)
                {
                    hasSetBorn = true;
                    body.SetActive(true);
                    if (hasSetDeath)
                    {
                        if (animator != null && !IsMySelf)
                            tpAnimationState.SetBool(111, ThirdPersonAnimationConstant.ALREADYDIE, false);

                        EventManager.Instance.RaiseEvent("Reborn", entity.ID);

                        hasSetDeath = false;

                        // For the local player, the aim pitch is zeroed and lastLegAnim is set to
                        // -1 so the legs state is treated as new on the next SetPlayerLegsAnim.
                        if (IsMySelf)
                        {
                            UserCmdManager.Instance.Pitch = 0;
                            lastLegAnim = -1;
                        }
                        else
                        {

                            if (BattleGameManager.Instance.RaceType.isDeathRule() && canBeRescue)
                            {
                                canBeRescue = false;
                                // Relive effect at the player's snapshot position, destroyed after
                                // 0.5 seconds.
                                GameObject relivePrefab = InstantiateHelper.Instance.Instantiate(BattleUtility.LoadAsset("FX/fx_asset_death", "ReliveEffect"), SnapshotManager.Instance.GetEntityPositionUnity(entity.ID), Quaternion.identity, "FX/fx_asset", "ReliveEffect");

                                InstantiateHelper.Instance.Destroy(relivePrefab, 0.5f);
                            }
                        }
                    }
                }
            }
        }
        //------------------------------------------------------
        // ResetBlink
        //------------------------------------------------------
        public void ResetBlink()
        {
            // Called every frame while dead; hasSetDeath makes it act once per death. The rescue
            // flag is captured here, before rebirth clears state. "BeKill" is raised only for the
            // local player, and "StopBlink" for everyone.
            if (entity != null)
            {
                if(!hasSetDeath)
                {
                    hasSetDeath = true;
                    Blinking = false;
                    hasSetBorn = false;
                    canBeRescue = (entity.PlayerStateFlag & PlayerStateFlagType.RobChickenRescue) != 0;
                    if (IsMySelf) EventManager.Instance.RaiseEvent("BeKill");

                    EventManager.Instance.RaiseEvent("StopBlink", entity.ID.ToString());
                }
            }
        }
        #endregion
        #region Hide
        /// <summary>
        /// IsHide is recorded even when Object is null.
        /// </summary>
        public void Hide()
        {
            if (Object != null)
                Object.SetActive(false);
            IsHide = true;
        }
        public void Show()
        {
            if (Object != null)
                Object.SetActive(true);
            IsHide = false;
        }
        #endregion
        //------------------------------------------------------
        // Delete
        //------------------------------------------------------
        #region Delete
        public void Delete()
        {
            // Destroys the root and every child under it; RobChickenRoot sits outside that
            // hierarchy and is removed only by RecyleChickens.
            GameObject.Destroy(Object);
        }
        #endregion
        #region Update
        /// <summary>
        /// Per-frame entry for a full player. Body swaps are checked even while the root is
        /// inactive, but weapon swaps, asset polling, layers, animation and HP run only while it is
        /// active. Transform, chickens, sounds, observer animation, effects and shadow always run.
        /// Throttled swaps are retried next frame because lastBodyName and lastWeaponName stay
        /// unchanged until a swap happens.
        /// </summary>
        public void Update(PlayerEntity ent)
        {
            if (MyPlayerManager.Instance.MyEntity == null || ent == null) return;
            IsMySelf = ent.ID == (MyPlayerManager.Instance.MyEntity.ID);

            BodyActiveCheck(ent);
            entity = ent;
            if (!entity.isPveBot)
            {
                PlayerTopUIManager.entity = ent.commonEntity;
                PlayerTopUIManager.Instance.Update();
            }
           



            if (entity.Career != lastBodyName)
            {
                if ((DateTime.Now - ThirdPerson.lastChangeBodyResourceTime).TotalSeconds > ChangeBodyIntervalTime)
                {
                    ChangeBody();
                }
            }


            if (Object != null && Object.activeSelf)
            {
                if (entity.CurrentWeaponName != lastWeaponName)
                {
                    if ((DateTime.Now - ThirdPerson.lastChangeWeaponResourceTime).TotalSeconds > ChangeWeaponIntervalTime)
                    {
                        ChangeWeapon(entity.CurrentWeaponName);
                    }
                }
                
                // Only humans poll for real body, weapon and accessory assets and toggle weapon
                // visibility by life state.
                if (PlayerCareerConstant.isHumanity(entity.Career))
                {
                    BodyCheckLogic();
                    WeaponCheckLogic();
                    AccessoryCheckLogic(ent);
                    WeaponActiveCheck();
                }

                UpdateLayer();
                UpdateAnimation();
                UpdateHpValue();
            }
            // Runs even when the root is inactive, so a hidden avatar keeps tracking its snapshot
            // position.
            UpdateTransform();
            UpdateRobChicken();
            UpdateSound();
            UpdateObserverAnimation();
            UpdateEffect();
            ShadowUpdate(ent);

        }
        /// <summary>
        /// Only the local player's own entity forwards to the first-person view.
        /// </summary>
        public void UpdateObserverAnimation()
        {
            if (RenderManager.Instance.FirstPerson != null && MyPlayerManager.Instance.MyEntity.ID == entity.ID)  RenderManager.Instance.FirstPerson.UpdateObserverAnimation();
        }
        /// <summary>
        /// Each chicken's tweens are killed before it is destroyed so DOTween does not keep moving
        /// a destroyed transform. The root is then destroyed and the field nulled so RobChickenRoot
        /// makes a new one.
        /// </summary>
        public void RecyleChickens()
        {
            if (BattleGameManager.Instance.RaceType.isRobChickenRule())
            {
                foreach (Transform t in RobChickenRoot)
                {
                    t.DOKill();
                    InstantiateHelper.Instance.Destroy(t.gameObject);
                }
                UnityEngine.Object.Destroy(RobChickenRoot.gameObject);
                robChickenRoot = null;
            }
        }
        /// <summary>
        /// When the carried count changes, the chickens are rebuilt: one big chicken per 5 and one
        /// small one per remainder, spaced 40 units apart behind the body. Example: 12 gives 2 big
        /// and 2 small at 40, 80, 120 and 160 units. Each big one moves to the front of the child
        /// list and small ones to the back, so the children end up as big2, big1, small1, small2,
        /// and that order sets their slots when they follow.
        /// </summary>
        public void UpdateRobChicken()
        {
            if (BattleGameManager.Instance.RaceType.isRobChickenRule())
            {
                int chickenNum = BattleGameManager.Instance.PlayerInfoList.getChickenNum(entity.CharacterID);
                if (lastChickenNum != chickenNum)
                {
                    lastChickenNum = chickenNum;
                    this.RecyleChickens();

                    int bigNum = chickenNum / 5;
                    int smallNum = chickenNum % 5;
                    int index = 0;
                    Vector3 vec = Vector3.zero;
                    float distance = 40;
                    for (int i = 0; i < bigNum; i++)
                    {
                        index++;
                        vec = -body.transform.forward * distance * index;
                        GameObject big = InstantiateHelper.Instance.Instantiate("Scenes/scene_battle_asset_robchicken", "bigchicken_prefab");
                        big.transform.position = vec + body.transform.position;
                        big.transform.localScale = Vector3.one;
                        big.transform.SetParent(this.RobChickenRoot);
                        big.transform.SetAsFirstSibling();
                    }
                    for (int i = 0; i < smallNum; i++)
                    {
                        index++;
                        vec = -body.transform.forward * distance * index;
                        GameObject small = InstantiateHelper.Instance.Instantiate("Scenes/scene_battle_asset_robchicken", "smallchicken_prefab");
                        small.transform.position = vec + body.transform.position;
                        small.transform.SetParent(this.RobChickenRoot);
                        small.transform.SetAsLastSibling();
                    }
                }
                else
                {
                    // With an unchanged count, every frame child i is turned 2 degrees about Y and
                    // tweened over 0.4 s to the slot 40*(i+1) units behind the player, with a
                    // delay of 0.2*i s so the line trails. For the local player, the first-person
                    // body and player nodes give the direction and origin when they exist;
                    // otherwise the third-person body is used.
                    int index = 0;
                    Vector3 vec = Vector3.zero;
                    Vector3 target = Vector3.zero;
                    float distance = 40;
                    for (int i = 0; i < RobChickenRoot.childCount; i++)
                    {
                        index++;
                        if (MyPlayerManager.Instance.MyEntity.ID != entity.ID) vec = -body.transform.forward * distance * index; else if(RenderManager.Instance.FirstPerson.nodeBody != null) vec = -RenderManager.Instance.FirstPerson.nodeBody.transform.forward * distance * index; else vec = -body.transform.forward * distance * index;

                        if (MyPlayerManager.Instance.MyEntity.ID != entity.ID) target = vec + body.transform.position; else if(RenderManager.Instance.FirstPerson.nodeMyPlayer != null) target = vec + RenderManager.Instance.FirstPerson.nodeMyPlayer.transform.position; else target = vec + body.transform.position;

                        RobChickenRoot.GetChild(i).transform.Rotate(new Vector3(0, 2, 0));
                        RobChickenRoot.GetChild(i).transform.DOMove(target, 0.4f).SetDelay(i * 0.2f);
                    }
                }

            }
        }
        /// <summary>
        /// Turns one entity event bit into a fire sound name. Primary fire uses "fire", or "fire_s"
        /// for weapon names ending in "_s", and an observer whose view animation is
        /// TransportAttackViewAnim hears "fire2". The secondary and robot events map to fixed
        /// names; any other event leaves the name empty and nothing plays.
        /// </summary>
        public void ProcessPreEvent(int eventId)
        {
            string fireSoundName = "";
            switch (eventId)
            {
                case (int)PlayerEventBits.EV_FIRE_WEAPONPRI:
                    fireSoundName = (entity.CurrentWeaponName.EndsWith ("_s") ? "fire_s" : "fire") ;
                    if (MyPlayerManager.Instance.isObserver)
                    {
                        if (MyPlayerManager.Instance.MyEntity.ViewAnim == AnimationConstant.TransportAttackViewAnim)
                        {
                            fireSoundName = "fire2";
                        }
                    }
                    break;
                    
                case (int)PlayerEventBits.EV_FIRE_WEAPONPRI2:
                    fireSoundName = "fire2";
                    break;
                case (int)PlayerEventBits.EV_FIRE_ROBOT_GUN:
                    fireSoundName = "fire";
                    break;
                case (int)PlayerEventBits.EV_FIRE_ROBOT_MISSILE:
                    fireSoundName = "fire3";
                    break;
            }

            if (fireSoundName != "")
            {
                AudioClip clip;
                // For the local player's own entity, a sound plays only when observing, through
                // SoundManager, and the first-person view is marked able to shoot. Remote players'
                // shots play at half volume from their own AudioSource, raise the hero weapon
                // effect event and pulse the attack effect.
                if (MyPlayerManager.Instance.MyEntity.ID == entity.ID)
                {
                    if (MyPlayerManager.Instance.isObserver)
                    {
                        int viewAnim = MyPlayerManager.Instance.MyEntity.ViewAnim;
                        RenderManager.Instance.FirstPerson.canShoot = true;

                        LoadingScene.PreloadWeaponAsset(entity.CurrentWeaponName, 4);
                        clip = BattleUtility.LoadAsset<AudioClip>("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(entity.CurrentWeaponName), fireSoundName);
                        SoundManager.PlaySound(clip, 1f, true);
                    }
                }
                else
                {
                    LoadingScene.PreloadWeaponAsset(entity.CurrentWeaponName, 4);
                    clip = BattleUtility.LoadAsset<AudioClip>("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(entity.CurrentWeaponName), fireSoundName);
                    if (WeaponConstant.IsHeroWeapon(entity.CurrentWeaponName))
                    {
                        EventManager.Instance.RaiseEvent("ShowThirdAttackEffect", entity.ID.ToString());
                    }

                    if (clip)audioSource.PlaySound(clip, 0.5f);

                    ThirdPersonAttackEffect(getCurrentHandWeaponName(), animator);
                }
            }
        }
        /// <summary>
        /// Each nonzero event slot is processed once and then zeroed, so the same event is not
        /// replayed on the next frame if the entity's array is kept. Bots play no event sounds.
        /// </summary>
        public void UpdateSound()
        {
			if (entity.isPveBot) return;
            for(int i=0;i<entity.Events.Length;i++)
            {
                if(entity.Events[i] != 0){
                    ProcessPreEvent(entity.Events[i]);
                    entity.Events[i] = 0;
                }
            }
        }
        /// <summary>
        /// Applies bone edits on top of the animated pose (head scale and arm wobble). It then
        /// records the length in milliseconds of a shoot or load clip playing on the torso layer,
        /// which SetPlayerTorsoAnim uses to wrap or clamp its playback time.
        /// </summary>
        public void LateUpdate()
        {
            if (this.Object != null && this.Object.activeSelf)
            {
                UpdateHeadEnlarge();
                BodyHitEffect();

                if (animator != null && currentLayer > 0)
                {
                    AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo(currentLayer);
                    if (animatorStateInfo.IsName("TorsoStandShoot") || animatorStateInfo.IsName("TorsoCrouchShoot") || animatorStateInfo.IsName("TorsoStandLoad") || animatorStateInfo.IsName("TorsoCrouchLoad"))
                    {
                        torsoAnimLength = animatorStateInfo.length*1000;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The local player's third-person avatar is shown while dead. While alive it is hidden,
        /// unless observing in a view other than FreeView, in which case it is shown. Example:
        /// alive and not observing hides it, and alive observing in FreeView also hides it. Every
        /// other player's root is simply kept active.
        /// </summary>
        private void BodyActiveCheck(PlayerEntity ent)
        {
            if (ent == null && this.Object == null)
            {
                return;
            }
            else if (IsMySelf)
            {
                if (ent.IsDead && !this.Object.activeSelf)
                {
                    this.Object.SetActive(true);
                }
                
                if (!ent.IsDead && this.Object.activeSelf)
                {
                    if (!MyPlayerManager.Instance.isObserver || ClientEntityManager.Instance.observerMode == (int)ObserverType.FreeView)
                    {
                        this.Object.SetActive(false);
                    }
                }
                
                if (!ent.IsDead && !this.Object.activeSelf
                    && ClientEntityManager.Instance.observerMode != (int)ObserverType.FreeView)
                    if (MyPlayerManager.Instance.isObserver) this.Object.SetActive(true);
                
            }
            else
            {
                if (!this.Object.activeSelf)
                {
                    this.Object.SetActive(true);
                }
            }
        }
		
        /// <summary>
        /// Alive players run the Blink latch and dead ones the ResetBlink latch each frame; bots
        /// skip both but still go through EffectManager.
        /// </summary>
        private void UpdateEffect()
        {
            if (!entity.isPveBot)
            {
                if (!entity.IsDead)
                    Blink();
                else
                    ResetBlink();

            }
            EffectManager.Ins.Update(entity);
        }
        /// <summary>
        /// Every frame, both weapon models are shown while alive and hidden while dead, so a model
        /// hidden elsewhere is shown again on the next Update while the player lives.
        /// </summary>
        private void WeaponActiveCheck()
        {
            if (entity.IsDead && this.rightWeapon != null)
                this.rightWeapon.SetActive(false);
            if (!entity.IsDead && this.rightWeapon != null)
                this.rightWeapon.SetActive(true);

            if (entity.IsDead && this.leftWeapon != null)
                this.leftWeapon.SetActive(false);

            if (!entity.IsDead && this.leftWeapon != null)
                this.leftWeapon.SetActive(true);
        }
        /// <summary>
        /// While isUsingDefaultBody is true, the career body is swapped in once its bundle is known
        /// to ResourceManager or AssetManager and the career + "_t" asset is cached, subject to the
        /// shared body throttle. Until then the career's character bundle is requested, only when
        /// ResourceManager.CanLoadBody allows, and lastSendLoadBodyResourceTime is stamped.
        /// </summary>
        private void BodyCheckLogic()
        {
            if (this.isUsingDefaultBody)
            {
                if (ResourceManager.Instance.HasLoadedBody(entity.Career) || AssetManager.GetCharacterBundle(entity.Career) != null)
                {
                    if (BattleUtility.GetCacheAsset("Characters/character_" + entity.Career, entity.Career + "_t") != null)
                    {
                        if ((DateTime.Now - ThirdPerson.lastChangeBodyResourceTime).TotalSeconds > ChangeBodyIntervalTime)
                        {
                            this.isUsingDefaultBody = false;
                            this.ChangeBody();
                        }
                    }
                }
                else
                {
                    if (ResourceManager.Instance.CanLoadBody)
                    {
                        ResourceManager.lastSendLoadBodyResourceTime = DateTime.Now;

                        List<string> assList = new List<string>();
                       
                        
                        assList.Add("Characters/character_" + entity.Career);
                        EventManager.Instance.RaiseEvent("LoadNewBundleList", assList);
                    }
                }
            }
        }
        /// <summary>
        /// Decides what hangs on the back. A C4 carrier who is not holding the C4 gets the C4 model
        /// on the back once, guarded by acceInBack; holding it, or carrying none, shows the regular
        /// back accessory.
        /// </summary>
        private void AccessoryCheckLogic(PlayerEntity ent)
        {
            if (ent.HasC4)
            {
                if (ent.CurrentWeaponName.Equals("c4"))
                {
                    acceInBack = false;
                    CheckAcceChange(ent.BackAccessory);
                }
                else
                {
                    if (acceInBack == false)
                    {
                        acceInBack = true;
                        ChangeAccessory("c4");
                    }
                }
            }
            else
            {
                acceInBack = false;
                CheckAcceChange(ent.BackAccessory);
            }
        }

        bool acceInBack = false;
        /// <summary>
        /// Changes the accessory when the requested name differs from the current one: at once if
        /// its bundle is loaded, otherwise after requesting the bundle and setting
        /// isUsingDefaultAcce. While that flag is set, each call checks the bundle again and
        /// applies the accessory once it is loaded.
        /// </summary>
        void CheckAcceChange(string name)
        {
            if (this.IsAccessoryChange(name))
            {
                if (ResourceManager.Instance.HasLoadedAccessory(name))
                {
                    ChangeAccessory(name);
                }
                else
                {
                    List<string> assList = new List<string>();
                    assList.Add("Accessory/accessory_" + name);
                    EventManager.Instance.RaiseEvent("LoadNewBundleList", assList);
                    this.isUsingDefaultAcce = true;
                }
            }
            if (this.isUsingDefaultAcce)
            {
                if (ResourceManager.Instance.HasLoadedAccessory(name))
                {
                    this.isUsingDefaultAcce = false;
                    ChangeAccessory(name);
                }
            }
        }

        /// <summary>
        /// While isUsingDefaultWeapon is true, the weapon is swapped in once three things hold: the
        /// third-person model "third_" + name loads, the weapon's "_ManAc" override controller
        /// loads, and the bundle is known to be loaded. The swap is still subject to the shared
        /// weapon throttle.
        /// </summary>
        private void WeaponCheckLogic()
        {
            if (this.isUsingDefaultWeapon)
            {


                string animName = WeaponConstant.getThirdWeaponAnimationName(entity.CurrentWeaponName);


                UnityEngine.Object weaponAsset = BattleUtility.LoadAsset("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(entity.CurrentWeaponName), "third_" + entity.CurrentWeaponName);
                UnityEngine.Object torsoAcAsset = BattleUtility.LoadAsset("Characters/character_" + animName + "_animator", animName + "_ManAc");

                // A weapon whose name differs from its asset bundle name counts as the dark case;
                // its own bundle and the base bundle are then both requested.
                bool isDarkCase = entity.CurrentWeaponName != WeaponConstant.getWeaponAssetBundleName(entity.CurrentWeaponName);

                bool darkShowFlag = isDarkCase ? (Loader.AssetManager.GetWeaponBundle(entity.CurrentWeaponName) != null) : true;

                if (weaponAsset != null&&
                    torsoAcAsset!=null &&
                ( ResourceManager.Instance.HasLoadedThirdWeapon(entity.CurrentWeaponName)
                 || (AssetManager.GetWeaponBundle(entity.CurrentWeaponName) != null)
                 ))
                {
                    if ((DateTime.Now - ThirdPerson.lastChangeWeaponResourceTime).TotalSeconds > ChangeWeaponIntervalTime)
                    {
                        this.isUsingDefaultWeapon = false;
                        this.ChangeWeapon(entity.CurrentWeaponName);
                    }
                }
                else
                {
                    // When ResourceManager.CanLoadThirdWeapon allows, this requests the weapon
                    // bundle, the base bundle in the dark case, and the weapon's "_tex" bundle. It
                    // also requests the animator bundle, unless the scene keeps it loaded or it is
                    // already loaded, and "third".
                    if (ResourceManager.Instance.CanLoadThirdWeapon)
                    {
                        ResourceManager.lastSendLoadWeaponResourceTime = DateTime.Now;
                        List<string> assList = new List<string>();
                        assList.Add("Weapons/weapon_" + entity.CurrentWeaponName);
                        if(isDarkCase)
                        assList.Add("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(entity.CurrentWeaponName));
                        
                        assList.Add("Weapons/weapon_" + entity.CurrentWeaponName + "_tex");

                        //判断是否是永久加载
                        List<string> permanentBndleLst = SceneResource.GetBattleSceneBundleList(LoginManager.SceneID);
                        string bundlName = "Characters/character_" + animName + "_animator";
                        if (!permanentBndleLst.Contains(bundlName) && Loader.AssetManager.GetWeaponBundle(bundlName) == null)
                            assList.Add("Characters/character_" + animName + "_animator");
                        assList.Add("third");
                        EventManager.Instance.RaiseEvent("LoadNewBundleList", assList);
                    }
                }
               
            }
        }

        /// <summary>
        /// Only in GhostExplode races: an existing "Shadow" child of the body is reused; otherwise
        /// one is instantiated from the ghost-explode FX bundle and parented to the body.
        /// </summary>
        public void AddShadow(PlayerEntity entity)
        {
            if (BattleGameManager.Instance.RaceType == (int)RaceModeTypes.GhostExplode)
            {
                Shadow = body.transform.Find("Shadow");
                if (Shadow == null)
                {
                    UnityEngine.Object tmpObj = BattleUtility.LoadAsset("FX/fx_asset_ghostexplode", "Shadow");
                    Shadow = ((UnityEngine.Object.Instantiate(tmpObj) as GameObject).transform);
                    Shadow.gameObject.name = "Shadow";
                    Shadow.transform.SetParent(body.transform);
                    Shadow.transform.position = Vector3.zero;
                    Shadow.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Only team 1 shows the shadow; others have it hidden. Outside a shadow area it fades in
        /// and is projected onto the ground, and inside one it fades out. On crossing the area
        /// edge, inFIFO is cleared only if the previous fade had finished at 0 or 1, so ShadowFIFO
        /// reseeds the alpha; a crossing mid-fade reverses from the current alpha. Example: fading
        /// in at 0.5 and entering the area fades out from 0.5.
        /// </summary>
        public void ShadowUpdate(PlayerEntity entity)
        {
            if (BattleGameManager.Instance.RaceType == (int)RaceModeTypes.GhostExplode)
            {
                if (Shadow == null)
                {
                    return;
                }
                if (entity.Team != 1)
                {
                    Shadow.gameObject.SetActive(false);
                }
                else if (entity.Team == 1)
                {
                    Shadow.gameObject.SetActive(true);
                    if (!EffectCondition.isPlayerInShadowArea(entity.ID))
                    {
                        if (lastInShadow != EffectCondition.isPlayerInShadowArea(entity.ID))
                        {
                            if (shadowAlpah <= 0f || shadowAlpah >= 1f)
                            {
                                inFIFO = false;
                            }
                            lastInShadow = EffectCondition.isPlayerInShadowArea(entity.ID);
                        }
                        
                            ShadowFIFO(true);
                            ShadowRender(entity);
                    }
                    else if (EffectCondition.isPlayerInShadowArea(entity.ID))
                    {
                        if(lastInShadow != EffectCondition.isPlayerInShadowArea(entity.ID))
                         {
                             if (shadowAlpah <= 0f || shadowAlpah >= 1f)
                             {
                                 inFIFO = false;
                             }

                            lastInShadow = EffectCondition.isPlayerInShadowArea(entity.ID);
                        }
                         ShadowFIFO(false);
                    }
                }
            }
        }

        /// <summary>
        /// Casts from 50 units above the body straight down, up to 1000 units, against the Map
        /// layer, falling back to the iOS wall check. The shadow is placed 3 units above the hit
        /// point, with its forward axis turned to the surface normal, flipped when that points
        /// down. With no hit, the shadow keeps its last placement.
        /// </summary>
        public void ShadowRender(PlayerEntity entity)
        {
            
            if (Physics.Raycast(body.transform.position + Vector3.up * 50, Vector3.down, out hitInfo, 1000, mask.value) || CollisionUtility.HasHitTheWallInIos(body.transform.position + Vector3.up * 50, Vector3.down, ref hitInfo, 1000))
            {
                Shadow.transform.position = hitInfo.point + Vector3.up * 3;
                Shadow.transform.position = new Vector3(Shadow.transform.position.x, hitInfo.point.y + 3, Shadow.transform.position.z);
                Vector3 hitNormal = hitInfo.normal;
                if (hitNormal.y < 0.0f)
                {
                    hitNormal = hitNormal * -1.0f;
                }
                Shadow.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hitNormal);
            }

        }
        /// <summary>
        /// Samples the ground slope once every 30 calls, counted in calls rather than time, with
        /// three rays tilted 0.1 toward +x, +z and -x, and stores the hits for ShadowAngleChange.
        /// </summary>
        public void GetShadowBevel2()
        {
            if (count >= shadowfps)
            {
                if (Physics.Raycast(body.transform.position + Vector3.up * 50, new Vector3(0.10f, -1f, 0.00f), out hitInfo, 100, mask) || CollisionUtility.HasHitTheWallInIos(body.transform.position + Vector3.up * 50, new Vector3(0.10f, -1f, 0.00f), ref hitInfo, 100))
                {
                    maxPos = hitInfo.point;
                }
                if (Physics.Raycast(body.transform.position + Vector3.up * 50, new Vector3(0.00f, -1f, 0.10f), out hitInfo, 100, mask) || CollisionUtility.HasHitTheWallInIos(body.transform.position + Vector3.up * 50, new Vector3(0.00f, -1f, 0.10f), ref hitInfo, 100))
                {
                    minPos = hitInfo.point;
                }
                if (Physics.Raycast(body.transform.position + Vector3.up * 50, new Vector3(-0.10f, -1f, 0.00f), out hitInfo, 100, mask) || CollisionUtility.HasHitTheWallInIos(body.transform.position + Vector3.up * 50, new Vector3(-0.10f, -1f, 0.00f), ref hitInfo, 100))
                {
                    midPos = hitInfo.point;
                }
                ShadowAngleChange();
                count = 0;
            }
            count++;
        }
        /// <summary>
        /// The two edge vectors from midPos span the sampled ground plane. Their cross product is
        /// its normal, flipped upward, and the shadow's forward axis is turned onto it.
        /// </summary>
        void ShadowAngleChange()
        {
            Vector3 maxDir = maxPos - midPos;
            Vector3 minDir = minPos - midPos;
            Vector3 normal = Vector3.Cross(minDir, maxDir);
            if (normal.y < 0.0f)
            {
                normal = normal * -1.0f;
            }
            Shadow.transform.rotation = Quaternion.FromToRotation(Vector3.forward, normal);
        }

        /// <summary>
        /// The first call of a fade seeds alpha at 0 for fade-in or 1 for fade-out. Every call then
        /// steps it by 4 per second, so a full fade takes 0.25 s, clamped to [0, 1]. Example: at
        /// deltaTime 0.02 the alpha moves 0.08 per frame and reaches 1 on the 13th call. Assigning
        /// through Renderer.material gives each renderer its own material instance, so the tint
        /// does not spread to shared materials.
        /// </summary>
        void ShadowFIFO(bool isFI)
        {
            if (isFI && !inFIFO)
            {
                shadowAlpah = 0;
            }
            else if (!isFI && !inFIFO)
            {
                shadowAlpah = 1;
            }
            inFIFO = true;
            if (isFI && inFIFO)
            {
                shadowAlpah += Time.deltaTime * 4;

            }
            else if (!isFI && inFIFO)
            {
                shadowAlpah -= Time.deltaTime * 4;
            }
            if (shadowAlpah >= 1)
            {
                shadowAlpah = 1;
            }
            else if (shadowAlpah <= 0)
            {
                shadowAlpah = 0;
            }
            Renderer[] SDmaterial = ((Transform)Shadow).GetComponentsInChildren<Renderer>();
            if (null == SDmaterial)
                return;
            foreach (Renderer g in SDmaterial)
            {
                g.material.color = new Color(1f, 1f, 1f, shadowAlpah);
            }

        }
        /// <summary>
        /// Order matters. The attack effect is prepared and the shared timestamp stamped, then the
        /// old pair is returned to ThirdPlayerManager before the new pair is made on anchors for
        /// the new weapon. The attack and reload timers are reset so the new weapon triggers at
        /// once, and the override controller is reapplied for the new weapon's animation set.
        /// </summary>
        private void ChangeWeapon(string weaponName)
        {
            CreateWeaponEffect(weaponName);
            lastChangeWeaponResourceTime = System.DateTime.Now;
            ThirdPlayerManager.Instance.ReturnWeapon(this.rightWeapon);
            ThirdPlayerManager.Instance.ReturnWeapon(this.leftWeapon);
            
            this.rightWeaponAnchor = AnchorConstant.GetRightWeaponAnchorTransform(this.body.transform, weaponName);
            this.rightWeapon = ThirdPlayerManager.Instance.CreateWeapon(weaponName, this.rightWeaponAnchor, this);
            
            this.leftWeaponAnchor = AnchorConstant.GetLeftWeaponAnchorTransform(this.body.transform, weaponName);
            this.leftWeapon = ThirdPlayerManager.Instance.CreateWeapon(weaponName, this.leftWeaponAnchor, this);
            	
            
            this.lastWeaponName = weaponName;

            attackTimer = 0;
            reloadTimer = 0;

            EventManager.Instance.RaiseEvent("CreateThirdPlayerWeapon", entity.ID.ToString());

            SetBodyAnimator(lastBodyName);

			// On team 1 in ghost-explode races, the new models take the player's current stealth
			// alpha, so a swapped weapon does not appear opaque on a faded player. Only the first
			// material's alpha is compared; when it differs, every material on that renderer gets
			// the new alpha with its RGB kept.
			if (BattleGameManager.Instance.RaceType.isGhostExpode() && entity.Team == 1)
            {
                float stealthAlpha = BattleGameManager.Instance.PlayerInfoList.getStealthAlpha(entity.CharacterID);
                if (this.rightWeapon != null)
                {
                    Renderer[] renderers = this.rightWeapon.GetComponentsInChildren<Renderer>();
                    foreach (Renderer renderer in renderers)
                    {
                        float currentStealthAlpha = renderer.material.color.a;
                        if (!currentStealthAlpha.Equals(stealthAlpha))
                        {
                            Material[] materials = renderer.materials;
                            foreach (Material material in materials)
                            {
                                Color color = material.color;
                                material.color = new Color(color.r, color.g, color.b, stealthAlpha);
                            }
                        }
                    }
                }
                if (this.leftWeapon != null)
                {
                    Renderer[] renderers = this.leftWeapon.GetComponentsInChildren<Renderer>();
                    foreach (Renderer renderer in renderers)
                    {
                        float currentStealthAlpha = renderer.material.color.a;
                        if (!currentStealthAlpha.Equals(stealthAlpha))
                        {
                            Material[] materials = renderer.materials;
                            foreach (Material material in materials)
                            {
                                Color color = material.color;
                                material.color = new Color(color.r, color.g, color.b, stealthAlpha);
                            }
                        }
                    }
                }
            }
        }
        //重要资源加载。  
        private void ChangeBody()
        {
            // Full rebuild in dependency order. It stamps the shared throttle, clears the overhead
            // UI, records the new names, returns the weapons and the body, and removes the back
            // accessory. It then creates the body and redoes everything that hangs on it: fly
            // effect, shadow, animator, rigidbody, animation state, weapon pair, controller,
            // overhead UI and bone cache.
            lastChangeBodyResourceTime = System.DateTime.Now;
            PlayerTopUIManager.Instance.CleanPlayer();

            lastBodyName = entity.Career;
            lastWeaponName = entity.CurrentWeaponName;
            ThirdPlayerManager.Instance.ReturnWeapon(this.rightWeapon);
            ThirdPlayerManager.Instance.ReturnWeapon(this.leftWeapon);
            // 切换身体时，后挂附件一起切换
            ChangeAccessory("");
            // 释放资源
            ThirdPlayerManager.Instance.ReturnBody(this);
            body = ThirdPlayerManager.Instance.CreateBody(entity.Career, Object.transform, this);
            body.transform.SetParent(Object.transform);
            body.transform.localPosition = Vector3.zero;
            if (PlayerCareerConstant.isMech(entity.Career))
            {
                MechFlyEffect = body.transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/FlyEffect").gameObject;
                MechFlyEffect.SetActive(false);
            }

            AddShadow(entity);
            
            animator = body.GetComponent<Animator>();
            rigidbody = body.GetComponent<Rigidbody>();
            rigidbody.isKinematic = true;
            tpAnimationState = new ThirdPeronAnimationState(animator);

            attackTimer = 0;
            reloadTimer = 0;
            
            this.rightWeaponAnchor = AnchorConstant.GetRightWeaponAnchorTransform(this.body.transform, entity.CurrentWeaponName);
            this.rightWeapon = ThirdPlayerManager.Instance.CreateWeapon(entity.CurrentWeaponName, this.rightWeaponAnchor, this);

            this.leftWeaponAnchor = AnchorConstant.GetLeftWeaponAnchorTransform(this.body.transform, entity.CurrentWeaponName);
            this.leftWeapon = ThirdPlayerManager.Instance.CreateWeapon(entity.CurrentWeaponName, this.leftWeaponAnchor, this);

            SetBodyAnimator(lastBodyName);
            tpAnimationState.ChangeBody(animator);
            
            if (!entity.isPveBot)
            {
                PlayerTopUIManager.Instance.GeneratePlayerName();
                PlayerTopUIManager.Instance.GeneratePlayerLifeBar();
            }
            // A body rebuilt for a dead player starts Die from its first frame, unlike the
            // constructor path, which jumps near its end.
            if (entity.IsDead)
            {
                animator.PlayInFixedTime("Die", 0, 0);
            }
            GetBoneTransform();

            EventManager.Instance.RaiseEvent("CreateThirdPlayerBody", entity.ID.ToString());
        }

        /// <summary>
        /// Keeps a lightweight instance current: the overhead name is rebuilt when the career
        /// changes, and the death and rebirth latches run from the part entity's life state.
        /// </summary>
        public void Update(PlayerPartEntity ent)
        {
            PlayerTopUIManager.entity = ent.commonEntity;
            partentity = ent;
            if (ent.Career != lastPartBodyName)
            {
                lastPartBodyName = ent.Career;
                PlayerTopUIManager.Instance.CleanPlayer();
                PlayerTopUIManager.Instance.GeneratePlayerName();
            }
            if (partentity.IsDead)
            {
                ResetBlink();
            }
            else
            {
                Blink();
            }
            PlayerTopUIManager.Instance.Update();
        }
        /// <summary>
        /// Only the body's layer is compared. When it differs from Layer, for example after a team
        /// change, the whole hierarchy under the root is relayered recursively.
        /// </summary>
        private void UpdateLayer()
        {
            if (this.body.layer != this.Layer)
                UpdateChildLayer(this.Object.transform);
        }
        private void UpdateChildLayer(Transform root)
        {
            Transform child;
            root.gameObject.layer = Layer;
            for (int i = 0; i < root.childCount; i++)
            {
                child = root.GetChild(i);
                child.gameObject.layer = Layer;
                this.UpdateChildLayer(child);

            }

        }
        /// <summary>
        /// Scales the head bone uniformly by 1 + HeadEnlarge in big-head races; for example, 0.5
        /// gives 1.5 times the size.
        /// </summary>
        private void UpdateHeadEnlarge()
        {
			if (BattleGameManager.Instance.RaceType.isBigHeadMode())
            {
                if (head != null) head.localScale = Vector3.one * (1 + entity.HeadEnlarge);
            }
        }
        /// <summary>
        /// Returns 10 when the local player is known and on this player's team, and 11 otherwise,
        /// including while the local entity is null.
        /// </summary>
        public int Layer
        {
            get
            {
                if (MyPlayerManager.Instance.MyEntity != null && MyPlayerManager.Instance.MyEntity.Team == entity.Team)
                    return 10;
                else return 11;
            }
        }
        /// <summary>
        /// Enemy-only arm wobble. The first frame stamps hitTime and captures both upper-arm
        /// angles. For the first 0.125 s the local Z angle grows by 100 degrees per second, then it
        /// shrinks at the same rate, and after 0.25 s the flags reset. Example: at 60 fps the arms
        /// swing out about 12.5 degrees over 7 or 8 frames and back. The frame that ends the wobble
        /// still applies its step.
        /// </summary>
        private void BodyHitEffect()
        {
            if (MyPlayerManager.Instance.MyEntity == null) return;
            if (beingHit && MyPlayerManager.Instance.MyEntity.Team != entity.Team)
            {
                if (hitTime == DateTime.MinValue)
                {
                    hitTime = DateTime.Now;
                    if (leftUpperArm != null)
                    {
                        leftOriAngle = leftUpperArm.transform.localEulerAngles;
                    }
                    if (rightUpperArm != null)
                    {
                        rightOriAngle = rightUpperArm.transform.localEulerAngles;
                    }
                }
                double timeInterval = (DateTime.Now - hitTime).TotalSeconds;
                if (timeInterval > 0.25f)
                {
                    beingHit = false;
                    hitTime = DateTime.MinValue;
                }
                int flag = timeInterval < 0.125f ? 1 : -1;
                if (leftUpperArm != null)
                {
                    leftOriAngle += new Vector3(0, 0, flag * Time.deltaTime * 100);
                    leftUpperArm.transform.localEulerAngles = leftOriAngle;
                }
                if (rightUpperArm != null)
                {
                    rightOriAngle += new Vector3(0, 0, flag * Time.deltaTime * 100);
                    rightUpperArm.transform.localEulerAngles = rightOriAngle;
                }
            }
        }
        /// <summary>
        /// Caches the head and both upper arms. Generic rigs find the arms by Bip01 paths two
        /// levels above the head, while humanoid rigs ask the Animator for its shoulder bones. With
        /// no animator, the arms keep their previous values.
        /// </summary>
        private void GetBoneTransform()
        {
            head = AnchorConstant.GetHead(body);
            if (animator != null && !animator.isHuman){
                leftUpperArm = head.transform.parent.parent.Find("Bip01 L Clavicle/Bip01 L UpperArm");
            }
            else if (animator != null && animator.isHuman)
            {
                leftUpperArm = animator.GetBoneTransform(HumanBodyBones.LeftShoulder);
            }
            
            
            if (animator != null && !animator.isHuman){
                rightUpperArm = head.transform.parent.parent.Find("Bip01 R Clavicle/Bip01 R UpperArm");
            }
            else if(animator != null && animator.isHuman){
                rightUpperArm = animator.GetBoneTransform(HumanBodyBones.RightShoulder);
            }
        }
        /// <summary>
        /// The body faces 180 minus the snapshot yaw plus, while moving, the adjusted view offset,
        /// in degrees. Example: yaw 30 with no offset gives 150. Bots and "mechnear" ignore the
        /// offset. Only the body turns; the root takes just the snapshot position.
        /// </summary>
        private void UpdateTransform()
        {
            double yaw = SnapshotManager.Instance.GetPlayerEntityYaw(entity.ID);
            double pitch = SnapshotManager.Instance.GetPlayerEntityPitch(entity.ID);
            double offsetYaw = (entity.Moving) ? Math3D.GetAdjustViewYaw(entity.ViewYaw, entity.MoveYaw) : 0;
            double addYaw = 0;

            double rotationY = 180;
            if (entity.isPveBot || entity.Career == "mechnear") offsetYaw = 0;

            addYaw = rotationY - (yaw + offsetYaw);

            Vector3 newPos = SnapshotManager.Instance.GetEntityPositionUnity(entity.ID);
            Quaternion newRot = Quaternion.Euler(0, (float)addYaw, 0);

            body.transform.rotation = newRot;
            this.Object.transform.position = newPos;
        }
        #region TPSAttack
        /// <summary>
        /// Skipped when the animator is disabled or inactive. Runs the aim blend first, then legs,
        /// then torso.
        /// </summary>
        private void UpdateAnimation()
        {
            if (animator.isActiveAndEnabled)
            {
                double pitch = SnapshotManager.Instance.GetPlayerEntityPitch(entity.ID);
                double offsetYaw = (entity.Moving) ? Math3D.GetAdjustViewYaw(entity.ViewYaw, entity.MoveYaw) : 0;
                setTorsoOrientation((float)offsetYaw, (float)pitch);
                updateLegsAnim();
                updateTorsoAnim();
            }
        }
        /// <summary>
        /// Normalises the aim: yaw by 90 degrees and pitch by 45, each clamped to [-1, 1]. Example:
        /// offset 45 and pitch -90 give 0.5 and -1. Humans and mechs feed the nine-direction blend,
        /// while other careers get half those values through tpAnimationState. The yaw passed in is
        /// the moving offset, not the absolute facing.
        /// </summary>
        void setTorsoOrientation(float ViewYaw, float ViewPitch)
        {
            if (entity.isPveBot || entity.Career == "mechnear") return;
            float yaw = ViewYaw / 90f;
            float pitch = ViewPitch / 45f;
            yaw = Mathf.Clamp(yaw, -1f, 1f);
            pitch = Mathf.Clamp(pitch, -1f, 1f);

            if (PlayerCareerConstant.isHumanity(entity.Career) || PlayerCareerConstant.isMech(entity.Career))
            {
                Set9Direction(yaw, pitch);
            }
            else
            {
                tpAnimationState.SetFloat(12000, ThirdPersonAnimationConstant.YAW, yaw/2);
                tpAnimationState.SetFloat(12100, ThirdPersonAnimationConstant.PITCH, pitch/2);
            }
        }
        /// <summary>
        /// Bilinear weights over a 3 by 3 grid of aim poses. The signs pick a quadrant; with
        /// magnitudes a for yaw and b for pitch, side gets a(1-b), up or down b(1-a), front
        /// (1-a)(1-b) and corner ab, summing to 1, and every other pose is set to 0. Example: yaw
        /// 0.5 and pitch 0.4 give RIGHT 0.3, UP 0.2, FRONT 0.3 and UPRIGHT 0.2. Zero yaw takes the
        /// left branch and zero pitch the down branch, where that side's weight comes out 0.
        /// </summary>
        void Set9Direction(float wYaw, float wPitch)
        {
            if (wYaw > 0)
            {
                if (wPitch > 0)
                {
                    animator.SetFloat(ThirdPersonAnimationConstant.RIGHT, wYaw * (1 - wPitch));
                    animator.SetFloat(ThirdPersonAnimationConstant.UP, wPitch * (1 - wYaw));
                    animator.SetFloat(ThirdPersonAnimationConstant.FRONT, (1 - wPitch) * (1 - wYaw));
                    animator.SetFloat(ThirdPersonAnimationConstant.UPRIGHT, wPitch * wYaw);

                    animator.SetFloat(ThirdPersonAnimationConstant.LEFT, 0);
                    animator.SetFloat(ThirdPersonAnimationConstant.UPLEFT, 0);
                    animator.SetFloat(ThirdPersonAnimationConstant.DOWN, 0);
                    animator.SetFloat(ThirdPersonAnimationConstant.DOWNLEFT, 0);
                    animator.SetFloat(ThirdPersonAnimationConstant.DOWNRIGHT, 0);
                }
                else
                {
                    wPitch *= -1;
                    animator.SetFloat(ThirdPersonAnimationConstant.RIGHT, wYaw * (1 - wPitch));
                    animator.SetFloat(ThirdPersonAnimationConstant.DOWN, wPitch * (1 - wYaw));
                    animator.SetFloat(ThirdPersonAnimationConstant.FRONT, (1 - wPitch) * (1 - wYaw));
                    animator.SetFloat(ThirdPersonAnimationConstant.DOWNRIGHT, wPitch * wYaw);

                    animator.SetFloat(ThirdPersonAnimationConstant.LEFT, 0);
                    animator.SetFloat(ThirdPersonAnimationConstant.UPLEFT, 0);
                    animator.SetFloat(ThirdPersonAnimationConstant.UP, 0);
                    animator.SetFloat(ThirdPersonAnimationConstant.DOWNLEFT, 0);
                    animator.SetFloat(ThirdPersonAnimationConstant.UPRIGHT, 0);
                }
            }
            else
            {
                if (wPitch > 0)
                {
                    wYaw *= -1;
                    animator.SetFloat(ThirdPersonAnimationConstant.LEFT, wYaw * (1 - wPitch));
                    animator.SetFloat(ThirdPersonAnimationConstant.UP, wPitch * (1 - wYaw));
                    animator.SetFloat(ThirdPersonAnimationConstant.FRONT, (1 - wPitch) * (1 - wYaw));
                    animator.SetFloat(ThirdPersonAnimationConstant.UPLEFT, wPitch * wYaw);

                    animator.SetFloat(ThirdPersonAnimationConstant.RIGHT, 0);
                    animator.SetFloat(ThirdPersonAnimationConstant.UPRIGHT, 0);
                    animator.SetFloat(ThirdPersonAnimationConstant.DOWN, 0);
                    animator.SetFloat(ThirdPersonAnimationConstant.DOWNLEFT, 0);                        
                    animator.SetFloat(ThirdPersonAnimationConstant.DOWNRIGHT, 0);
                }
                else
                {
                    wPitch *= -1;
                    wYaw *= -1;
                    animator.SetFloat(ThirdPersonAnimationConstant.LEFT, wYaw * (1 - wPitch));
                    animator.SetFloat(ThirdPersonAnimationConstant.DOWN, wPitch * (1 - wYaw));
                    animator.SetFloat(ThirdPersonAnimationConstant.FRONT, (1 - wPitch) * (1 - wYaw));
                    animator.SetFloat(ThirdPersonAnimationConstant.DOWNLEFT, wPitch * wYaw);

                    animator.SetFloat(ThirdPersonAnimationConstant.RIGHT, 0);                        
                    animator.SetFloat(ThirdPersonAnimationConstant.UPLEFT, 0);
                    animator.SetFloat(ThirdPersonAnimationConstant.UP, 0);
                    animator.SetFloat(ThirdPersonAnimationConstant.DOWNRIGHT, 0);
                    animator.SetFloat(ThirdPersonAnimationConstant.UPRIGHT, 0);
                }
            }
        }

        /// <summary>
        /// Applies only to non-human, non-bot players: torso layer 1 is off while dead and on while
        /// alive, with currentLayer set to 1. Humans get their weights from
        /// SetPlayerLayerWeightByWeapon.
        /// </summary>
        private void SetPlayerLayerWeight(PlayerEntity entity)
        {
            if (!entity.isPveBot)
            {
                if (entity.IsDead)
                {
                    if (!PlayerCareerConstant.isHumanity(entity.Career))
                    {
                        tpAnimationState.SetUnHumanLayerWeight(1, 0);
                    }
                }
                else
                {
                    if (!PlayerCareerConstant.isHumanity(entity.Career))
                    {
                        tpAnimationState.SetUnHumanLayerWeight(1, 1);
                        currentLayer = 1;
                    }
                }
            }
        }

        /// <summary>
        /// While alive, a human gets exactly one torso layer at weight 1 by weapon class: common
        /// and unknown 1, grenade 2, knife 3, rocket 4, C4 5. currentLayer follows, so torso states
        /// are queried and played on the visible layer. Dead players get all torso layers at 0, and
        /// bots are left alone.
        /// </summary>
        private void SetPlayerLayerWeightByWeapon(PlayerEntity entity, string weaponName)
        {
            if (!entity.isPveBot)
            {
                if (entity.IsDead)
                {
                    if (!PlayerCareerConstant.isHumanity(entity.Career))
                    {
                        tpAnimationState.SetUnHumanLayerWeight(1, 0);
                    }
                    else
                    {
                        tpAnimationState.SetHumanLayerWeight(1, 0);
                        tpAnimationState.SetHumanLayerWeight(2, 0);
                        tpAnimationState.SetHumanLayerWeight(3, 0);
                        tpAnimationState.SetHumanLayerWeight(4, 0);
                        tpAnimationState.SetHumanLayerWeight(5, 0);
                    }
                }
                else
                {
                    if (PlayerCareerConstant.isHumanity(entity.Career))
                    {
						switch (WeaponConstant.getThirdWeaponLayerIndex(weaponName))
                        {
                            case WeaponConstant.LAYER_COMMON:
                                tpAnimationState.SetHumanLayerWeight(1, 1);
                                tpAnimationState.SetHumanLayerWeight(2, 0);
                                tpAnimationState.SetHumanLayerWeight(3, 0);
                                tpAnimationState.SetHumanLayerWeight(4, 0);
                                tpAnimationState.SetHumanLayerWeight(5, 0);
                                currentLayer = 1;
                                break;
                            case WeaponConstant.LAYER_ROCKET:
                                tpAnimationState.SetHumanLayerWeight(1, 0);
                                tpAnimationState.SetHumanLayerWeight(2, 0);
                                tpAnimationState.SetHumanLayerWeight(3, 0);
                                tpAnimationState.SetHumanLayerWeight(4, 1);
                                tpAnimationState.SetHumanLayerWeight(5, 0);
                                currentLayer = 4;
                                break;
                            case WeaponConstant.LAYER_KNIFE:
                                tpAnimationState.SetHumanLayerWeight(1, 0);
                                tpAnimationState.SetHumanLayerWeight(2, 0);
                                tpAnimationState.SetHumanLayerWeight(3, 1);
                                tpAnimationState.SetHumanLayerWeight(4, 0);
                                tpAnimationState.SetHumanLayerWeight(5, 0);
                                currentLayer = 3;
                                break;
                            case WeaponConstant.LAYER_GRENADE:
                                tpAnimationState.SetHumanLayerWeight(1, 0);
                                tpAnimationState.SetHumanLayerWeight(2, 1);
                                tpAnimationState.SetHumanLayerWeight(3, 0);
                                tpAnimationState.SetHumanLayerWeight(4, 0);
                                tpAnimationState.SetHumanLayerWeight(5, 0);
                                currentLayer = 2;
                                break;
                            case WeaponConstant.LAYER_C4:
                                tpAnimationState.SetHumanLayerWeight(1, 0);
                                tpAnimationState.SetHumanLayerWeight(2, 0);
                                tpAnimationState.SetHumanLayerWeight(3, 0);
                                tpAnimationState.SetHumanLayerWeight(4, 0);
                                tpAnimationState.SetHumanLayerWeight(5, 1);
                                currentLayer = 5;
                                break;
                            default:
                                tpAnimationState.SetHumanLayerWeight(1, 1);
                                tpAnimationState.SetHumanLayerWeight(2, 0);
                                tpAnimationState.SetHumanLayerWeight(3, 0);
                                tpAnimationState.SetHumanLayerWeight(4, 0);
                                tpAnimationState.SetHumanLayerWeight(5, 0);
                                currentLayer = 1;
                                break;
                        }
                        
                    }
                    else
                    {
                        tpAnimationState.SetUnHumanLayerWeight(1, 1);
                        currentLayer = 1;
                    }
                }
            }
        }
        /// <summary>
        /// Sets the Speed parameter. While running forward or backward it is Velocity2D divided by
        /// 625, so 500 gives 0.8; it is 1 for observers and for every other legs state. Each legs
        /// bool below is true only when it matches the entity's current LegsAnim.
        /// </summary>
        private void updateLegsAnim()
        {
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            if (entity.LegsAnim == LegsAnimationConstant.RUN || entity.LegsAnim == LegsAnimationConstant.RUNB)
            {
                if (ClientEntityManager.Instance.isObserver)
                {
                    animator.SetFloat("Speed", 1);
                }
                else
                {
                    animator.SetFloat("Speed", entity.Velocity2D * 1.0f / 625);
                }
            }
            else animator.SetFloat("Speed", 1);

                



            SetPlayerLayerWeight(entity);
            
            tpAnimationState.SetBool(LegsAnimationConstant.RUN, ThirdPersonAnimationConstant.LEGS_RUN, entity.LegsAnim == LegsAnimationConstant.RUN);
            tpAnimationState.SetBool(LegsAnimationConstant.RUNB, ThirdPersonAnimationConstant.LEGS_RUNB, entity.LegsAnim == LegsAnimationConstant.RUNB);
            tpAnimationState.SetBool(LegsAnimationConstant.WALK, ThirdPersonAnimationConstant.LEGS_WALK, entity.LegsAnim == LegsAnimationConstant.WALK);
            tpAnimationState.SetBool(LegsAnimationConstant.WALKB, ThirdPersonAnimationConstant.LEGS_WALKB, entity.LegsAnim == LegsAnimationConstant.WALKB);
            tpAnimationState.SetBool(LegsAnimationConstant.CROUCH_WALK, ThirdPersonAnimationConstant.LEGS_CROUCH_WALK, entity.LegsAnim == LegsAnimationConstant.CROUCH_WALK);
            tpAnimationState.SetBool(LegsAnimationConstant.CROUCH_WALKB, ThirdPersonAnimationConstant.LEGS_CROUCH_WALKB, entity.LegsAnim == LegsAnimationConstant.CROUCH_WALKB);
            tpAnimationState.SetBool(LegsAnimationConstant.CROUCH_IDLE, ThirdPersonAnimationConstant.LEGS_CROUCH_IDLE, entity.LegsAnim == LegsAnimationConstant.CROUCH_IDLE);
			
            // Bots also get attack, skill, headshot and death parameters. Headshots fire a trigger
            // in place of the DIE bool, and a dead bot's giant skill bools are forced off.
            if (entity.isPveBot)
            {
                tpAnimationState.SetBool(111, ThirdPersonAnimationConstant.ISDIE, entity.IsDead);
                tpAnimationState.SetBool(LegsAnimationConstant.ATTACK, ThirdPersonAnimationConstant.LEGS_ATTACK, entity.LegsAnim == LegsAnimationConstant.ATTACK);
                tpAnimationState.SetBool(LegsAnimationConstant.ATTACK2, ThirdPersonAnimationConstant.LEGS_ATTACK2, entity.LegsAnim == LegsAnimationConstant.ATTACK2);
                tpAnimationState.SetBool(LegsAnimationConstant.GIANT_SKILL_START, ThirdPersonAnimationConstant.LEGS_SKILL_START, entity.LegsAnim == LegsAnimationConstant.GIANT_SKILL_START);
                tpAnimationState.SetBool(LegsAnimationConstant.GIANT_SKILL_LOOP, ThirdPersonAnimationConstant.LEGS_SKILL_LOOP, entity.LegsAnim == LegsAnimationConstant.GIANT_SKILL_LOOP);
                tpAnimationState.SetBool(LegsAnimationConstant.GIANT_SKILL_END, ThirdPersonAnimationConstant.LEGS_SKILL_END, entity.LegsAnim == LegsAnimationConstant.GIANT_SKILL_END);
                tpAnimationState.SetBool(LegsAnimationConstant.SKILL1_START, ThirdPersonAnimationConstant.LEGS_SKILL, entity.LegsAnim == LegsAnimationConstant.SKILL1_START);
                tpAnimationState.SetBool(LegsAnimationConstant.SKILL2_START, ThirdPersonAnimationConstant.LEGS_SKILL2, entity.LegsAnim == LegsAnimationConstant.SKILL2_START);
                tpAnimationState.SetBool(LegsAnimationConstant.SKILL3_START, ThirdPersonAnimationConstant.LEGS_SKILL3, entity.LegsAnim == LegsAnimationConstant.SKILL3_START);
                if (entity.LegsAnim == LegsAnimationConstant.HEADSHOT)
                {
                    animator.SetTrigger(ThirdPersonAnimationConstant.TRIGGER_HEADSHOT);
                }
                else if (entity.LegsAnim == LegsAnimationConstant.HEADSHOT_F)
                {
                    animator.SetTrigger(ThirdPersonAnimationConstant.TRIGGER_HEADSHOT_F);
                }
                else
                {
                    if (entity.IsDead)
                    {
                        tpAnimationState.SetBool(LegsAnimationConstant.GIANT_SKILL_START, ThirdPersonAnimationConstant.LEGS_SKILL_START, false);
                        tpAnimationState.SetBool(LegsAnimationConstant.GIANT_SKILL_LOOP, ThirdPersonAnimationConstant.LEGS_SKILL_LOOP, false);
                        tpAnimationState.SetBool(LegsAnimationConstant.GIANT_SKILL_END, ThirdPersonAnimationConstant.LEGS_SKILL_END, false);
                    }
                    tpAnimationState.SetBool(LegsAnimationConstant.DIE, ThirdPersonAnimationConstant.LEGS_DIE, entity.IsDead);
                }
            }
            else
            {
                // For players, until ALREADYDIE is set, the DIE bool follows the entity, with the
                // local player writing the animator directly. Once ALREADYDIE is set, DIE stays
                // off and ALREADYDIE is released as soon as the player is alive.
                if (!animator.GetBool(ThirdPersonAnimationConstant.ALREADYDIE))
                {
                    if (!IsMySelf) tpAnimationState.SetBool(LegsAnimationConstant.DIE, ThirdPersonAnimationConstant.LEGS_DIE, entity.IsDead); else animator.SetBool(ThirdPersonAnimationConstant.LEGS_DIE, entity.IsDead);
                }
                else
                {
                    tpAnimationState.SetBool(LegsAnimationConstant.DIE, ThirdPersonAnimationConstant.LEGS_DIE, false);
                    if(!entity.IsDead)tpAnimationState.SetBool(111, ThirdPersonAnimationConstant.ALREADYDIE, false);
                }
            }


            // The jump trigger fires only when the Jump state is not already playing, the entity's
            // legs timer is exactly 0, and more than 300 ms have passed since the last jump.
            jumpTimer += Time.deltaTime * 1000;
            switch (entity.LegsAnim)
            {
                case LegsAnimationConstant.JUMP:
                    if (!stateInfo.IsName(ThirdPersonAnimationConstant.JUMP) && entity.LegsAnimationTimer == 0.0f && this.jumpTimer > 300f)
                    {
                        AnimationManager.Instance.PlayLegsAnimation(entity, LegsAnimationConstant.JUMP);
                        animator.SetTrigger(ThirdPersonAnimationConstant.TRIGGER_LEGS_JUMP);

                        jumpTimer = 0;
                    }
                    break;
            }

            // Humans and mechs then have their legs clip seeked to the server time by
            // SetPlayerLegsAnim.
            if (PlayerCareerConstant.isHumanity(entity.Career) || PlayerCareerConstant.isMech(entity.Career))
                SetPlayerLegsAnim(animator);
        }

        /// <summary>
        /// Seeks the legs clip each frame to match the server. speedRate is Velocity2D times
        /// 0.0016, which is 1/625 as in the Speed parameter; it applies only to running and becomes
        /// 1 when zero. A fresh snapshot uses LegsSpeedAnimTime as sent; otherwise the time is
        /// extrapolated by render time minus server time, scaled by speedRate. The result is
        /// divided by speedRate for the fixed-time cross-fade. Example: velocity 500 gives
        /// speedRate 0.8, so a clip position of 0.4 s plays at fixed time 0.5 s.
        /// </summary>
        private void SetPlayerLegsAnim(Animator animator)
        {
            float speedRate = entity.Velocity2D * 0.0016f;

            float normalizedAnimTime = 0f;

            float lastLegsAnimTime = 0;
            float clipTime = 0;

            if (speedRate == 0.0f) speedRate = 1f;

            if (entity.LegsAnim != LegsAnimationConstant.RUN && entity.LegsAnim != LegsAnimationConstant.RUNB) speedRate = 1f;

            if (lastSnapShotServerTime != entity.CurrentServerTime)
            {
                normalizedAnimTime = GetNormalizeAimTime(entity.LegsSpeedAnimTime, ref clipTime);
                lastLegsAnimTime = entity.LegsSpeedAnimTime;
            }
            else
            {
                lastLegsAnimTime = entity.LegsSpeedAnimTime + (TimeManager.Instance.RenderTime - entity.CurrentServerTime) * speedRate;
                
                normalizedAnimTime = GetNormalizeAimTime(lastLegsAnimTime, ref clipTime);
            }

            // Die is started once, when the legs state changes to it: near its end at 0.95 if
            // ALREADYDIE is set, and from the start otherwise, so the fall is not restarted every
            // frame.
            if (lastLegAnim != entity.LegsAnim && AnimationConstant.GetLegsAnimationName(entity.LegsAnim) == "Die")
            {
                if (animator.GetBool(ThirdPersonAnimationConstant.ALREADYDIE))
                    animator.CrossFade(AnimationConstant.GetLegsAnimationName(entity.LegsAnim), 0, 0, 0.95f);
                else
                    animator.CrossFadeInFixedTime(AnimationConstant.GetLegsAnimationName(entity.LegsAnim), 0, 0, 0);
            }
            else if (AnimationConstant.GetLegsAnimationName(entity.LegsAnim) != "Die")
            {
                animator.CrossFadeInFixedTime(AnimationConstant.GetLegsAnimationName(entity.LegsAnim), 0, 0, (normalizedAnimTime) / speedRate);
            }

            lastLegAnim = entity.LegsAnim;
            lastSnapShotServerTime = entity.CurrentServerTime;
            
        }

		
		/// <summary>
		/// Returns a clip position in seconds from a time in milliseconds. The clip length comes
		/// from AnimationManager and is halved for non-mech runs. Looping states wrap with a
		/// modulo, backward states run it reversed, and other states clamp at the clip end.
		/// Example: a 0.8 s clip at 2300 ms gives 0.7 for RUN and 0.1 for RUNB, and a 1.0 s
		/// non-looping clip at 1200 ms gives 1.0. A looping state with a zero clip length takes the
		/// clamp branch.
		/// </summary>
		private float GetNormalizeAimTime(float currentLegsAnimTime,ref float clipTime)
        {
            bool isCircleAnim = false;
            bool isBackLegsAnim = false;
            float normalizeAimTime = 0;
            if (entity.LegsAnim == LegsAnimationConstant.IDLE || entity.LegsAnim == LegsAnimationConstant.RUN || entity.LegsAnim == LegsAnimationConstant.RUNB
                || entity.LegsAnim == LegsAnimationConstant.WALK || entity.LegsAnim == LegsAnimationConstant.WALKB || entity.LegsAnim == LegsAnimationConstant.CROUCH_IDLE
                || entity.LegsAnim == LegsAnimationConstant.CROUCH_WALK || entity.LegsAnim == LegsAnimationConstant.CROUCH_WALKB)
                isCircleAnim = true;
            if (entity.LegsAnim == LegsAnimationConstant.RUNB || entity.LegsAnim == LegsAnimationConstant.WALKB || entity.LegsAnim == LegsAnimationConstant.CROUCH_WALKB)
                isBackLegsAnim = true;

            clipTime = AnimationManager.Instance.GetLegsRealAnimLenght(entity, entity.LegsAnim);
            if ((entity.LegsAnim == LegsAnimationConstant.RUN || entity.LegsAnim == LegsAnimationConstant.RUNB) && !PlayerCareerConstant.isMech(entity.Career))
            {
                clipTime = clipTime * 0.5f;
            }

            if (isCircleAnim && clipTime > 0)
            {
                if (isBackLegsAnim)
                {
                    normalizeAimTime = clipTime - (((currentLegsAnimTime * 0.001f) % clipTime));
                }
                else {
                    normalizeAimTime = (((currentLegsAnimTime * 0.001f) % clipTime));
                }
            }
            else
            {
                if (currentLegsAnimTime*0.001f > clipTime)
                {
                    normalizeAimTime = clipTime;
                }
                else
                {
                    normalizeAimTime = currentLegsAnimTime * 0.001f;
                }
            }
            return normalizeAimTime;
        }
        /// <summary>
        /// Weights are set first so currentLayer matches the held weapon before its state is read;
        /// dead players stop after that. The clip name comes from the torso anim, with attack and
        /// pull choosing stand or crouch from the current state. Any other torso anim keeps the
        /// previous name.
        /// </summary>
        private void SetPlayerTorsoAnim(Animator animator)
        {
            SetPlayerLayerWeightByWeapon(entity, getCurrentHandWeaponName());

            if (entity.IsDead) return;
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(currentLayer);
            float animationEscapeTimer = TimeManager.Instance.RenderTime - entity.TorsoAnimStartTime;
            if (entity.TorsoAnim == TorsoAnimationConstant.IDLE)
            {
                TorsoAnimName = "TorsoStandIdle";
            }
            else if(entity.TorsoAnim == TorsoAnimationConstant.CROUCH_TORSO_IDLE)
            {
                TorsoAnimName = "TorsoCrouchIdle";
            }

            if ((entity.TorsoAnim == TorsoAnimationConstant.ATTACK)
                || entity.TorsoAnim == TorsoAnimationConstant.MOVING_ATTACK)
            {
                if (stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_STAND_IDLE) || stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_STAND_SHOOT))
                {
                    TorsoAnimName = "TorsoStandShoot";
                }
                else if (stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_CROUCH_IDLE) || stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_CROUCH_SHOOT))
                {
                    TorsoAnimName = "TorsoCrouchShoot";
                }
                else
                {
                    TorsoAnimName = "TorsoStandShoot";
                }
            }
            //拔手雷
            if (entity.TorsoAnim == TorsoAnimationConstant.PULL)
            {
                if (stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_STAND_IDLE))
                {
                    TorsoAnimName = "TorsoStandLoad";
                }
                else if (stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_CROUCH_IDLE))
                {
                    TorsoAnimName = "TorsoCrouchLoad";
                }
                else
                {
                    TorsoAnimName = "TorsoStandLoad";
                }
            }

           // The full state name is the weapon's animation set in upper case, a dot and the clip
           // name, the same form as the constructor's "AK47.TorsoStandIdle".
           StateName = WeaponConstant.getThirdWeaponAnimationName(getCurrentHandWeaponName()).ToUpper() + "." + TorsoAnimName;
           // A new server start time or a layer switch restarts the clip from 0. Otherwise idle
           // clips are held at 0, attack wraps the elapsed milliseconds modulo torsoAnimLength so
           // firing loops, and pull clamps at the clip end. Example: a 300 ms clip 750 ms into an
           // attack plays at 150 ms, passed as 0.15 s.
           if (lastTorsoStartTime != entity.TorsoAnimStartTime || lastTorsoLayer != currentLayer)
           {
               lastTorsoStartTime = entity.TorsoAnimStartTime;
               lastTorsoLayer = currentLayer;
               animator.PlayInFixedTime(StateName, currentLayer, 0);
           }
           else
           {
               if (entity.TorsoAnim == TorsoAnimationConstant.IDLE || entity.TorsoAnim == TorsoAnimationConstant.CROUCH_TORSO_IDLE)
               {
                   animator.PlayInFixedTime(StateName, currentLayer, 0);
               }
               else
               {
                   if (entity.TorsoAnim == TorsoAnimationConstant.ATTACK)
                   {
                       if (animationEscapeTimer > torsoAnimLength)//比较  Realttime
                       {
                           animationEscapeTimer = animationEscapeTimer % torsoAnimLength;
                       }
                   }

                   if (entity.TorsoAnim == TorsoAnimationConstant.PULL)
                   {
                       if (animationEscapeTimer > torsoAnimLength)
                       {
                           animationEscapeTimer = torsoAnimLength;
                       }
                   }
                   animator.PlayInFixedTime(StateName, currentLayer, animationEscapeTimer * 0.001f);
               }
           }
        }
        /// <summary>
        /// Applies the same life-state latch as UpdateEffect, without the EffectManager update.
        /// </summary>
        private void BornAndDieEffect()
		{
				if (!entity.isPveBot)
				{
				if (entity.IsDead)
					ResetBlink();
				else
					Blink();
				}
			
		}
        private void ThirdPersonAttackEffect(string weaponName, Animator animator)
        {
            // 判断是否带有开枪效果，目前带有枪口特效的有猫爪
            if (weaponName.Equals("cat_claw"))
            {
                Transform p3AttackEffect = this.body.transform.Find("p3AttackEffect/cat_claw");
                if (p3AttackEffect != null)
                {
                    Transform p3Effect = p3AttackEffect.Find(weaponName + "_p3AttackEffect");
                    if (p3Effect != null)
                    {
                        // Disabling and then enabling restarts the effect even if the previous
                        // shot's effect is still on; a hide is then queued through Loom with a 0.3
                        // delay argument.
                        p3Effect.gameObject.SetActive(false);
                        p3Effect.gameObject.SetActive(true);
                        Loom.QueueOnMainThread(() =>
                        {
                            p3Effect.gameObject.SetActive(false);
                        }, 0.3f);
                    }
                }
            }
        }
        /// <summary>
        /// Runs in PvE only. lastHp is seeded with MaxHP, and each change to a value other than
        /// full HP records the from and to values. "ShowHpProgress" is raised only when the old
        /// value was nonzero and the entity's ID equals BaseWeapon.LastHitBotId. Example: MaxHP
        /// 1000 dropping to 800 sends 1000 and 800.
        /// </summary>
        private void UpdateHpValue()
        {
            if (BattleGameManager.Instance.RaceType.isPve())
            {
                if (lastHp == -1)
                {
                    lastHp = entity.MaxHP;
                }
                if (lastHp != entity.HP && entity.HP != entity.MaxHP)
                {
                    Hp_FromValue = lastHp;
                    Hp_ToValue = entity.HP;
                    lastHp = entity.HP;
                    if (Hp_FromValue != 0 && entity.ID == BaseWeapon.LastHitBotId)
                    {
                        EventManager.Instance.RaiseEvent("ShowHpProgress", new object[] { entity.ID, Hp_FromValue, Hp_ToValue ,entity.MaxHP,entity.Career});
                    }
                }
            }
        }
        /// <summary>
        /// Fires torso triggers at most once per interval. A timer at 0 fires at once and restarts
        /// at 0.1, so the nonzero check lets it accumulate milliseconds; it fires again when it
        /// passes the interval from AnimationManager. Example: a 100 ms interval at 60 fps fires
        /// again on the sixth frame, at about 100.1 ms. ATTACK, MOVING_ATTACK and ATTACK2 share
        /// attackTimer.
        /// </summary>
        private void updateTorsoAnim()
        {
            if (entity.isPveBot) return;
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(currentLayer);
            torsoAnimInterval = AnimationManager.Instance.GetTorsoAnimDuration(entity, entity.TorsoAnim);
            switch (entity.TorsoAnim)
            {
                case TorsoAnimationConstant.ATTACK:
                    if(attackTimer != 0)attackTimer += Time.deltaTime * 1000;
                    if (attackTimer == 0 || attackTimer > torsoAnimInterval)
                    {
                        if (stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_STAND_IDLE) || stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_STAND_SHOOT))
                        {
                            animator.SetTrigger(ThirdPersonAnimationConstant.TRIGGER_TORSO_STAND_ATTACK);
                        }
                        else if (stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_CROUCH_IDLE) || stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_CROUCH_SHOOT))
                        {
                            animator.SetTrigger(ThirdPersonAnimationConstant.TRIGGER_TORSO_CROUCH_ATTACK);
                        }
                        attackTimer = 0.1f;
                    }
                    break;
                case TorsoAnimationConstant.MOVING_ATTACK:
                    if(attackTimer != 0)attackTimer += Time.deltaTime * 1000;
                    if (attackTimer == 0 || attackTimer > torsoAnimInterval)
                    {
                        if (stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_STAND_IDLE))
                        {
                            animator.SetTrigger(ThirdPersonAnimationConstant.TRIGGER_TORSO_STAND_ATTACK);
                        }
                        else if (stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_CROUCH_IDLE))
                        {
                            animator.SetTrigger(ThirdPersonAnimationConstant.TRIGGER_TORSO_CROUCH_ATTACK);
                        }
                        attackTimer = 0.1f;
                    }
                    // While the standing shoot state plays during a moving attack, the right-hand
                    // model is hidden once 40% of the moving-attack duration has accumulated, and
                    // the timer restarts.
                    if (stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_STAND_SHOOT))
                    {
                        hideGrenadeTimer += Time.deltaTime * 1000;
                        if(hideGrenadeTimer > AnimationManager.Instance.GetTorsoAnimDuration(entity, TorsoAnimationConstant.MOVING_ATTACK) * 0.4f)
                        {
                            if (this.rightWeapon != null) this.rightWeapon.SetActive(false);
                            hideGrenadeTimer = 0;
                        }
                    }
                    break;
                case TorsoAnimationConstant.ATTACK2:
                    if(attackTimer != 0)attackTimer += Time.deltaTime * 1000;
                    if (attackTimer == 0 || attackTimer > torsoAnimInterval)
                    {
                        animator.SetTrigger(ThirdPersonAnimationConstant.TRIGGER_TORSO_SKILL_ATTACK);
                        attackTimer = 0.1f;
                    }

                    break;
                case TorsoAnimationConstant.RELOAD:
                    if (reloadTimer != 0) reloadTimer += Time.deltaTime * 1000;
                    if (reloadTimer == 0 || reloadTimer > torsoAnimInterval)
                    {
                        if (stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_STAND_IDLE))
                        {
                            animator.SetTrigger(ThirdPersonAnimationConstant.TRIGGER_TORSO_STAND_RELOAD);
                        }
                        else if (stateInfo.IsName(ThirdPersonAnimationConstant.TORSO_CROUCH_IDLE))
                            animator.SetTrigger(ThirdPersonAnimationConstant.TRIGGER_TORSO_CROUCH_RELOAD);

                        reloadTimer = 0.1f;
                    }
                    break;
                default:
                    break;
            }
            // Humans and mechs then have their torso clip seeked explicitly by SetPlayerTorsoAnim.
            if (PlayerCareerConstant.isHumanity(entity.Career) || PlayerCareerConstant.isMech(entity.Career))
                SetPlayerTorsoAnim(animator);


        }
        #endregion

        #region Accessory Methods

        /// <summary> 获取后挂附件(背包)的锚点 </summary>
        /// <returns> 后备附件锚点 null如果失败 </returns>
        Transform GetAccessoryAnchor()
        {
            if (this.body == null)
            {
                return null;
            }
            // The anchor is the "backAccessory" child two levels above the head bone. It is looked
            // up from the animator's object, so animator must already be set.
            Transform head = AnchorConstant.GetHead(this.animator.gameObject);
            if (head)
            {
                return head.parent.parent.Find("backAccessory");
            }
            else
            {
                return null;
            }
        }

        /// <summary> 修改后挂附件 </summary>
        /// <param name="name"> 附件路径名字，""或null表示去掉附件 </param>
        public void ChangeAccessory(string name)
        {
            // The name is stored before the anchor check, so with no anchor the request still
            // counts as applied and CheckAcceChange does not retry it. Any current accessory is
            // destroyed before the new one loads.
            accessoryName = name;
            if (AccessoryAnchor == null)
            {
                return;
            }
            if (this.AccessoryGo != null)
            {
                GameObject.Destroy(this.AccessoryGo);
            }
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            string bundleName;
            // Outside ghost-explode races, "c4" shows the third-person C4 model from its weapon
            // bundle; in ghost-explode races it is loaded as an ordinary accessory bundle.
            if (name.Equals("c4") && !BattleGameManager.Instance.RaceType.isGhostExpode())
            {
                bundleName = "Weapons/weapon_" + name;
                name = "third_c4";
            }
            else
            {
                bundleName = "Accessory/accessory_" + name;
            }

            LoadAccessory(bundleName, name);
        }

        /// <summary>
        /// Does nothing if the asset is missing or not a GameObject. Otherwise the instance is
        /// named after the asset, parented to the anchor and reset to its origin.
        /// </summary>
        void LoadAccessory(string bundle, string name)
        {
            UnityEngine.Object asset = BattleUtility.LoadAsset(bundle, name);
            if (asset == null)
            {
                return;
            }
            GameObject go = (UnityEngine.Object.Instantiate(asset) as GameObject);
            if (go == null)
            {
                return;
            }
            AccessoryGo = go;
            AccessoryGo.name = name;
            AccessoryGo.transform.SetParent(AccessoryAnchor);
            AccessoryGo.transform.localPosition = Vector3.zero;
            AccessoryGo.transform.localRotation = Quaternion.identity;
        }
        #endregion

        #region DeadEffect

        public void ShowDarkDeadEffect()
        {
            EventManager.Instance.RaiseEvent("DARKWEAPONDISSOLVEEFFECT", entity.ID.ToString());
        }

        /// <summary>
        /// Plays "dead", or "dead_woman" for careers that PlayerCareerConstant.isMan rejects, from
        /// the common sound bundle.
        /// </summary>
        public void PlayDeadSound()
        {
            string name = "dead";
            if (!PlayerCareerConstant.isMan(entity.Career))
            {
                name += "_woman";
            }
            PlaySound("Sound/sound_common", name);
        }
        /// <summary>
        /// Empty names are ignored, and nothing plays without a loaded clip or an AudioSource,
        /// which bots never get. Volume is 1, against 0.5 for remote fire sounds.
        /// </summary>
        public void PlaySound(string bundleName, string soundName)
        {
            if (string.IsNullOrEmpty(bundleName) || string.IsNullOrEmpty(soundName))
            {
                return;
            }
            AudioClip clip = BattleUtility.LoadAsset<AudioClip>(bundleName, soundName);
            if (clip && audioSource)
            {
                audioSource.PlaySound(clip, 1f);
            }
        }

        #endregion

        #region Body and Accessory check


        private bool IsAccessoryChange(string name)
        {
            if (!this.accessoryName.Equals(name))
            {
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Applies to humans only. The controller comes from the animator bundle of the held
        /// weapon's animation set, "_ManAc" or "_WomanAC" by career, and the animator keeps its
        /// current controller if the asset is not loaded. Example: set name x loads x_ManAc from
        /// Characters/character_x_animator, the same asset WeaponCheckLogic waits for.
        /// </summary>
        public void SetBodyAnimator(string career)
        {
            if (!PlayerCareerConstant.isHumanity(career))
                return;

			string animName = WeaponConstant.getThirdWeaponAnimationName(getCurrentHandWeaponName());

            if (PlayerCareerConstant.isUseManAcController(career))
            {
				AnimatorOverrideController manAc = BattleUtility.LoadAsset("Characters/character_" + animName + "_animator", animName + "_ManAc") as AnimatorOverrideController;
                if (this.animator != null && manAc != null)
                    this.animator.runtimeAnimatorController = manAc;
            }
            else if (PlayerCareerConstant.isUseWomanAcController(career))
            {
				AnimatorOverrideController womanAc = BattleUtility.LoadAsset("Characters/character_" + animName + "_animator", animName + "_WomanAC") as AnimatorOverrideController;
                if (this.animator != null && womanAc != null)
                    this.animator.runtimeAnimatorController = womanAc;
            }
           
        }
    }

}
