/*
 * Stages a scripted tutorial scene in Unity and provides the actions that other code calls to
 * drive it step by step. Awake runs first and gathers or spawns every scene object it needs: two
 * characters, five zombies with lock circles, a boss and a mecha, as well as arrows, stand points,
 * skill points and missile points. It hides most of them until a step shows them again. Start then
 * resolves the two UI components, loads the BSP collision world and the lightmap, and starts a
 * repeating heartbeat. Each character, zombie and boss model hangs under a new empty anchor
 * object, so later moves and tweens act on the anchor while the model keeps a fixed local offset.
 * The public step methods read the fields filled in by Awake, so they must not be called before it
 * has run.
 */
using BSPLib.Trace;
using DG.Tweening;
using Loader;
using SSJJ.Manager;
using SSJJ.Sound;
using SSJJ.Trace;
using SSJJ.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SSJJ.Battle
{
    public partial class NewBieScene3 : MonoBehaviour
    {
        /// <summary>
        /// Each direction constant is a different power of two, so they can be OR-combined into one
        /// mask; UP | LEFT gives 5, and any combination stays unique.
        /// </summary>
        public const int UP = 1;
        public const int DOWN = 2;
        public const int LEFT = 4;
        public const int RIGHT = 8;
        public Transform player;
        public Transform body;
        public Transform eye;
        /// <summary>
        /// Assigned in Awake, so it refers to whichever instance woke most recently and is unset
        /// before any Awake has run.
        /// </summary>
        public static NewBieScene3 instance;
        public NewBieGuideUI UI;
        public ButtonNewBieGuideUi ButtonUI;
        public GameObject BossFall;
        public GameObject XmBeHit;
        public GameObject MechaShake;
        public Animator MechaShakeEffect;
        public GameObject ElectronicScreen;
        public GameObject BossLandEffect;
        public Animator sindy;
        public Animator xiaoming;
        public GameObject Arrow1;
        public GameObject Arrow2;
        public GameObject StandPoint1;
        public GameObject StandPoint2;
        public GameObject StandPoint3;
        public GameObject StandPoint4;
        public GameObject StandPoint5;
        public GameObject StandPoint6;
        public GameObject BossSkill1;
        public GameObject BossSkill2;
        public GameObject BossSkill3;
        public GameObject BossSkill4;
        public GameObject BossSkill5;
        public Transform MissileParent;
        public Transform MissilePoint1;
        public Transform MissilePoint2;
        public Transform MissilePoint3;
        public Transform MissilePoint4;
        public Transform MissilePoint5;
        public Transform MissilePoint6;
        public Transform MissilePoint7;
        public Transform MissilePoint8;
        public GameObject BossSkillEffect;
        public GameObject Missile;
        public GameObject ExplodeEffect;
        public GameObject aimTarget;
        public Animator Step6Zombie;
        public Animator Zombie1;
        public Animator Zombie2;
        public Animator Zombie3;
        public Animator Zombie4;
        public GameObject lock0;
        public GameObject lock1;
        public GameObject lock2;
        public GameObject lock3;
        public GameObject lock4;
        public GameObject LockCircle;
        public Animator Boss;
        public GameObject Mecha;
        public Animator MechaEffect;
        public Animator MechaAnimator;
        public GameObject MechaCamera;
        public GameObject FlyEffect;
        public Camera ThirdCamera;
        public Camera FinalCamera;
        public GameObject SkillEffectObject;
        public GameObject SkillEffectGo;
        public AudioSource bg;
        public TextAsset mapAsset;
        private void Awake()
        {
            instance = this;
            // Settings are loaded first and then overridden, so the saved follow mode and
            // sensitivity cannot replace the values this scene forces.
            Battle.BattleConfig.Load();
            Battle.BattleConfig.ButtonFollowMode = false;
            Battle.BattleConfig.SensitivityX = 3;
            // On device levels 0 and 1 the skybox is switched off. The loop below then makes each
            // camera clear to a flat dark grey instead of drawing a sky.
            if (NewDeviceManager.DeviceLevel <= 1)
            {
                GameObject.Find("Skybox").SetActive(false);
            }
            if (NewDeviceManager.DeviceLevel <= 1)
            {
                Camera[] components;
                int num;
                Camera camera;
                // FindObjectsOfType returns only active cameras, so cameras that are inactive at
                // this moment keep their own clear settings.
                components = UnityEngine.Object.FindObjectsOfType<Camera>();
                num = 0;
                while (num < components.Length)
                {
                    camera = components[num];
                    camera.clearFlags = CameraClearFlags.SolidColor;
                    camera.backgroundColor = new Color32(58, 58, 68, 255);
                    num++;
                }
            }
            // Each of these lookups overwrites any value set in the Inspector. GameObject.Find
            // sees only active objects, so each object is found before the same pass deactivates
            // it.
            this.bg = GameObject.Find("BG").GetComponent<AudioSource>();
            this.XmBeHit = GameObject.Find("XMBeHit");
            this.SetXMBeHitActive(false);
            this.BossFall = GameObject.Find("BossFall");
            this.SetBossFallActive(false);
            this.ElectronicScreen = GameObject.Find("ElectronicScreen");
            this.ElectronicScreen.SetActive(false);
            this.BossLandEffect = GameObject.Find("bossluodi");
            this.BossLandEffect.SetActive(false);
            this.MechaShake = GameObject.Find("MechaShake");
            // This Animator is reached by its full bone path under MechaShake, and the lookup has
            // to happen before MechaShake is deactivated on the next line.
            this.MechaShakeEffect = ObjectUtility.FindObject("MechaShake/PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head").GetComponent<Animator>();
            this.MechaShake.SetActive(false);
            this.sindy = GameObject.Find("XD").GetComponent<Animator>();
            // The character is moved under a fresh empty "Sindy" anchor that copies SindyPoint's
            // pose. A zero local position and a 90 degree yaw then place the model on the anchor,
            // turned a quarter turn relative to it.
            this.sindy.transform.parent = new GameObject("Sindy").transform;
            this.sindy.transform.parent.rotation = GameObject.Find("SindyPoint").transform.rotation;
            this.sindy.transform.parent.position = GameObject.Find("SindyPoint").transform.position;
            this.sindy.transform.localPosition = Vector3.zero;
            this.sindy.transform.localEulerAngles = new Vector3(0, 90, 0);
            this.xiaoming = GameObject.Find("XM").GetComponent<Animator>();
            this.xiaoming.transform.parent = new GameObject("XiaoMing").transform;
            this.xiaoming.transform.parent.rotation = GameObject.Find("XiaoMingPoint").transform.rotation;
            this.xiaoming.transform.parent.position = GameObject.Find("XiaoMingPoint").transform.position;
            this.xiaoming.transform.localPosition = Vector3.zero;
            this.xiaoming.transform.localEulerAngles = new Vector3(0, 90, 0);
            // Layer 1 gets full weight, and the base layer (index 0) restarts Idle at time 0, so
            // both characters begin in the same pose.
            this.sindy.SetLayerWeight(1, 1);
            this.xiaoming.SetLayerWeight(1, 1);
            this.sindy.PlayInFixedTime("Idle", 0, 0);
            this.xiaoming.PlayInFixedTime("Idle", 0, 0);
            this.Arrow1 = ObjectUtility.FindObject("Arrow1");
            this.Arrow2 = ObjectUtility.FindObject("Arrow2");
            this.Arrow1.SetActive(false);
            this.Arrow2.SetActive(false);
            // The first stand point is looked up under the name "StandPoint", without a number,
            // unlike the five after it.
            this.StandPoint1 = ObjectUtility.FindObject("StandPoint");
            this.StandPoint2 = ObjectUtility.FindObject("StandPoint2");
            this.StandPoint3 = ObjectUtility.FindObject("StandPoint3");
            this.StandPoint4 = ObjectUtility.FindObject("StandPoint4");
            this.StandPoint5 = ObjectUtility.FindObject("StandPoint5");
            this.StandPoint6 = ObjectUtility.FindObject("StandPoint6");
            this.StandPoint1.SetActive(false);
            this.StandPoint2.SetActive(false);
            this.StandPoint3.SetActive(false);
            this.StandPoint4.SetActive(false);
            this.StandPoint5.SetActive(false);
            this.StandPoint6.SetActive(false);
            this.BossSkill1 = ObjectUtility.FindObject("BossSkillPoint1");
            this.BossSkill2 = ObjectUtility.FindObject("BossSkillPoint2");
            this.BossSkill3 = ObjectUtility.FindObject("BossSkillPoint3");
            this.BossSkill4 = ObjectUtility.FindObject("BossSkillPoint4");
            this.BossSkill5 = ObjectUtility.FindObject("BossSkillPoint5");
            this.MissileParent = ObjectUtility.FindObject("MissileParent").transform;
            this.MissilePoint1 = ObjectUtility.FindObject("MissilePoint1").transform;
            this.MissilePoint2 = ObjectUtility.FindObject("MissilePoint2").transform;
            this.MissilePoint3 = ObjectUtility.FindObject("MissilePoint3").transform;
            this.MissilePoint4 = ObjectUtility.FindObject("MissilePoint4").transform;
            this.MissilePoint5 = ObjectUtility.FindObject("MissilePoint5").transform;
            this.MissilePoint6 = ObjectUtility.FindObject("MissilePoint6").transform;
            this.MissilePoint7 = ObjectUtility.FindObject("MissilePoint7").transform;
            this.MissilePoint8 = ObjectUtility.FindObject("MissilePoint8").transform;
            this.aimTarget = ObjectUtility.FindObject("AimTarget");
            this.aimTarget.SetActive(false);
            // One LockCircle prefab is loaded here and copied once for each of the five zombies
            // below.
            this.LockCircle = BattleUtility.LoadAsset("Scenes/scene_newbieguide_asset", "LockCircle") as GameObject;
            // GenerateObject spawns the model at the world origin with no parent. Reparenting it
            // to a new anchor at the origin keeps it there, so its local position under the anchor
            // stays zero and its world position always equals the anchor's.
            this.Step6Zombie = this.GenerateObject("Zombie", "Characters/character_blast", "blast_t", Vector3.zero, Quaternion.Euler(0f, 90f, 0f), Vector3.one, null, LayerMask.NameToLayer("Enemy")).GetComponent<Animator>();
            this.Step6Zombie.transform.localScale = (Vector3.one * 1.6f);
            this.Step6Zombie.transform.parent = new GameObject("Step6Zombie").transform;
            this.Step6Zombie.transform.parent.rotation = GameObject.Find("Step6ZombiePoint").transform.rotation;
            // The anchor starts 300 units above Step6ZombiePoint and hidden. Step6ZombieFall later
            // lowers it by those 300 units, so it lands exactly on the point.
            this.Step6Zombie.transform.parent.position = (GameObject.Find("Step6ZombiePoint").transform.position + new Vector3(0f, 300f, 0f));
            this.Step6Zombie.transform.parent.gameObject.SetActive(false);
            // Each lock circle sits 90 units above its zombie's origin as a child of the model, so
            // it follows the zombie's tweens and scale, and it stays hidden until a step turns it
            // on.
            this.lock0 = UnityEngine.Object.Instantiate<GameObject>(this.LockCircle);
            this.lock0.transform.SetParent(this.Step6Zombie.transform);
            this.lock0.transform.localPosition = new Vector3(0f, 90f, 0f);
            this.lock0.SetActive(false);
            // Zombies 1 to 4 are spawned like the first one but at scale 1.4 and directly on
            // ZombiePos1 to ZombiePos4, with no height offset; their anchors start hidden.
            this.Zombie1 = this.GenerateObject("Zombie1", "Characters/character_blast", "blast_t", Vector3.zero, Quaternion.Euler(0f, 90f, 0f), Vector3.one, null, LayerMask.NameToLayer("Enemy")).GetComponent<Animator>();
            this.Zombie1.transform.localScale = (Vector3.one * 1.4f);
            this.Zombie1.transform.parent = new GameObject("Zombie1").transform;
            this.Zombie1.transform.parent.rotation = GameObject.Find("ZombiePos1").transform.rotation;
            this.Zombie1.transform.parent.position = GameObject.Find("ZombiePos1").transform.position;
            this.Zombie1.transform.parent.gameObject.SetActive(false);
            this.lock1 = UnityEngine.Object.Instantiate<GameObject>(this.LockCircle);
            this.lock1.transform.SetParent(this.Zombie1.transform);
            this.lock1.transform.localPosition = new Vector3(0f, 90f, 0f);
            this.lock1.SetActive(false);
            this.Zombie2 = this.GenerateObject("Zombie2", "Characters/character_blast", "blast_t", Vector3.zero, Quaternion.Euler(0f, 90f, 0f), Vector3.one, null, LayerMask.NameToLayer("Enemy")).GetComponent<Animator>();
            this.Zombie2.transform.localScale = (Vector3.one * 1.4f);
            this.Zombie2.transform.parent = new GameObject("Zombie2").transform;
            this.Zombie2.transform.parent.rotation = GameObject.Find("ZombiePos2").transform.rotation;
            this.Zombie2.transform.parent.position = GameObject.Find("ZombiePos2").transform.position;
            this.Zombie2.transform.parent.gameObject.SetActive(false);
            this.lock2 = UnityEngine.Object.Instantiate<GameObject>(this.LockCircle);
            this.lock2.transform.SetParent(this.Zombie2.transform);
            this.lock2.transform.localPosition = new Vector3(0f, 90f, 0f);
            this.lock2.SetActive(false);
            this.Zombie3 = this.GenerateObject("Zombie3", "Characters/character_blast", "blast_t", Vector3.zero, Quaternion.Euler(0f, 90f, 0f), Vector3.one, null, LayerMask.NameToLayer("Enemy")).GetComponent<Animator>();
            this.Zombie3.transform.localScale = (Vector3.one * 1.4f);
            this.Zombie3.transform.parent = new GameObject("Zombie3").transform;
            this.Zombie3.transform.parent.rotation = GameObject.Find("ZombiePos3").transform.rotation;
            this.Zombie3.transform.parent.position = GameObject.Find("ZombiePos3").transform.position;
            this.Zombie3.transform.parent.gameObject.SetActive(false);
            this.lock3 = UnityEngine.Object.Instantiate<GameObject>(this.LockCircle);
            this.lock3.transform.SetParent(this.Zombie3.transform);
            this.lock3.transform.localPosition = new Vector3(0f, 90f, 0f);
            this.lock3.SetActive(false);
            this.Zombie4 = this.GenerateObject("Zombie4", "Characters/character_blast", "blast_t", Vector3.zero, Quaternion.Euler(0f, 90f, 0f), Vector3.one, null, LayerMask.NameToLayer("Enemy")).GetComponent<Animator>();
            this.Zombie4.transform.localScale = (Vector3.one * 1.4f);
            this.Zombie4.transform.parent = new GameObject("Zombie4").transform;
            this.Zombie4.transform.parent.rotation = GameObject.Find("ZombiePos4").transform.rotation;
            this.Zombie4.transform.parent.position = GameObject.Find("ZombiePos4").transform.position;
            this.Zombie4.transform.parent.gameObject.SetActive(false);
            this.lock4 = UnityEngine.Object.Instantiate<GameObject>(this.LockCircle);
            this.lock4.transform.SetParent(this.Zombie4.transform);
            this.lock4.transform.localPosition = new Vector3(0f, 90f, 0f);
            this.lock4.SetActive(false);
            // The boss already exists in the scene and is found under its scene name. It is
            // renamed "boss" further down, so this lookup works only before that rename.
            this.Boss = GameObject.Find("boss01_t").GetComponent<Animator>();
            this.Boss.transform.localScale = Vector3.one;
            // The local scale is set to one before reparenting and to two after it, because
            // reparenting keeps the world scale. The final local scale of 2 is relative to the new
            // anchor, whose scale is one.
            this.Boss.transform.parent= new GameObject("Boss").transform;
            this.Boss.transform.parent.rotation = GameObject.Find("BossBornPoint").transform.rotation;
            this.Boss.transform.parent.position = GameObject.Find("BossBornPoint").transform.position;
            this.Boss.transform.parent.gameObject.SetActive(true);
            this.Boss.transform.localScale = (Vector3.one * 2f);
            this.Boss.transform.localPosition = Vector3.zero;
            this.Boss.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
            this.Boss.SetBool("Breath", true);
            this.Boss.name = "boss";
            // The object hidden here is chosen by position in the hierarchy (the first child of
            // the second child), so reordering the boss's children changes what gets hidden.
            this.Boss.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            // Unlike the zombies, the boss comes from the scene rather than from GenerateObject,
            // so the Enemy layer is applied to its whole anchor tree here.
            SetLayer(this.Boss.transform.parent.gameObject, LayerMask.NameToLayer("Enemy"));
            // These prefabs are loaded once and instantiated later: the skill bomb by
            // ShowBossSkill, the missile by GenerateMissile, and the final effect by
            // ShowFinalSkillEffect.
            this.BossSkillEffect = BattleUtility.LoadAsset("FX/fx_asset_pve", "variantionbomb_bomb") as GameObject;
            this.Missile = BattleUtility.LoadAsset("Scenes/scene_newbieguide_asset", "missile") as GameObject;
            this.ExplodeEffect = BattleUtility.LoadAsset("Scenes/scene_newbieguide_asset", "explodeEffect") as GameObject;
            this.SkillEffectObject = BattleUtility.LoadAsset<GameObject>("Scenes/scene_newbieguide_asset", "FinalSkillEffect");
            this.Mecha = ObjectUtility.FindObject("Mecha");
            // The mecha's Animator sits on its first child, while its effect Animator and camera
            // are reached by named paths under "jijia".
            this.MechaAnimator = this.Mecha.transform.GetChild(0).GetComponent<Animator>();
            this.MechaEffect = ObjectUtility.FindObject("Mecha/jijia/PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head").GetComponent<Animator>();
            this.ThirdCamera = ObjectUtility.FindObject("ThirdCamera").GetComponent<Camera>();
            this.MechaCamera = ObjectUtility.FindObject("Mecha/jijia/PlayerMesh/Camera001");
            this.FlyEffect = ObjectUtility.FindObject("FlyEffect");
            this.FlyEffect.SetActive(false);
            this.ThirdCamera.gameObject.SetActive(false);
            this.FinalCamera = ObjectUtility.FindObject("FinalCamera").GetComponent<Camera>();
            this.FinalCamera.gameObject.SetActive(false);
        }

        /// <summary>
        /// An index of -1 hides the whole target. Any other index shows the root and only the child
        /// at that position; for example, index 2 with four children shows child 2 and hides 0, 1
        /// and 3. An index that matches no child leaves the root visible with every child hidden.
        /// </summary>
        public void SetAimTarget(int index)
        {
            if (index == -1)
            {
                this.aimTarget.gameObject.SetActive(false);
                return;
            }
            this.aimTarget.gameObject.SetActive(true);
            for (int i = 0; i < this.aimTarget.transform.childCount; i++)
            {
                if (index == i)
                {
                    this.aimTarget.transform.GetChild(i).gameObject.SetActive(true);
                    // The tween has an infinite loop count and yoyo mode, so the shown child keeps
                    // growing to a scale of 140 and shrinking back to where it started, one second
                    // each way, until the tween is killed.
                    this.aimTarget.transform.GetChild(i).DOScale(140f, 1f).SetLoops(-1, LoopType.Yoyo);
                }
                else
                {
                    this.aimTarget.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Shows the hidden anchor, triggers the landing animation, and lowers the anchor 300 units
        /// in half a second to the point set up in Awake. The landing sound plays only when the
        /// move completes.
        /// </summary>
        public void Step6ZombieFall()
        {
            this.Step6Zombie.transform.parent.gameObject.SetActive(true);
            this.Step6Zombie.SetTrigger("Landed");
            // The zombie's "AttackSpeed" animator parameter is set to 0.1 while it is shown
            // landing.
            this.Step6Zombie.SetFloat("AttackSpeed", 0.1f);
            this.Step6Zombie.transform.parent.DOMove(this.Step6Zombie.transform.position - new Vector3(0f, 300f, 0f), 0.5f, false).SetEase(Ease.OutQuad).OnComplete(delegate ()
            {
                SoundManager.PlayNewBieGunSound("BlastLanded");
            });
        }
        /// <summary>
        /// This must run through StartCoroutine. Zombies 1 to 3 drop in with a 0.2 s gap and then a
        /// 0.1 s gap. Zombie4 is not dropped here.
        /// </summary>
        public IEnumerator Step8ZombieFall()
        {
            this.Zombie1.transform.parent.gameObject.SetActive(true);
            // From() turns the tween around, so the anchor starts 300 units above its current
            // position and falls back to it over 0.5 s.
            this.Zombie1.transform.parent.DOMove(this.Zombie1.transform.position + new Vector3(0f, 300f, 0f), 0.5f, false).From();
            this.Zombie1.SetTrigger("Landed");
            yield return new WaitForSeconds(0.2f);
            this.Zombie2.transform.parent.gameObject.SetActive(true);
            this.Zombie2.transform.parent.DOMove(this.Zombie2.transform.position + new Vector3(0f, 300f, 0f), 0.5f, false).From();
            this.Zombie2.SetTrigger("Landed");
            yield return new WaitForSeconds(0.1f);
            this.Zombie3.transform.parent.gameObject.SetActive(true);
            this.Zombie3.transform.parent.DOMove(this.Zombie3.transform.position + new Vector3(0f, 300f, 0f), 0.5f, false).From();
            this.Zombie3.SetTrigger("Landed");
            yield break;
        }
        /// <summary>
        /// Restarts the "kaiguan" state on the base layer from its first frame. The speed value
        /// multiplies the playback rate of the whole Animator, so 2 plays it twice as fast.
        /// </summary>
        public void SwitchElectronicScreen(float speed)
        {
            Animator component = this.ElectronicScreen.GetComponent<Animator>();
            component.PlayInFixedTime("kaiguan", 0, 0);
            component.speed = speed;
        }
        public void SetXMBeHitActive(bool show)
        {
            this.XmBeHit.SetActive(show);
        }
        public void SetBossFallActive(bool show)
        {
            this.BossFall.SetActive(show);
        }
        /// <summary>
        /// Step6Zombie drops from 1.6 to 1.4 so it matches the other four. Every zombie returns to
        /// the Enemy layer, has its legs-dead flag cleared, and gets a current HP of 50.
        /// </summary>
        public void step14ReliveZombies()
        {
            this.Step6Zombie.transform.localScale = (Vector3.one * 1.4f);
            SetLayer(this.Step6Zombie.gameObject, LayerMask.NameToLayer("Enemy"));
            SetLayer(this.Zombie1.gameObject, LayerMask.NameToLayer("Enemy"));
            SetLayer(this.Zombie2.gameObject, LayerMask.NameToLayer("Enemy"));
            SetLayer(this.Zombie3.gameObject, LayerMask.NameToLayer("Enemy"));
            SetLayer(this.Zombie4.gameObject, LayerMask.NameToLayer("Enemy"));
            this.Step6Zombie.SetBool("IS_LEGS_DIE", false);
            this.Zombie1.SetBool("IS_LEGS_DIE", false);
            this.Zombie2.SetBool("IS_LEGS_DIE", false);
            this.Zombie3.SetBool("IS_LEGS_DIE", false);
            this.Zombie4.SetBool("IS_LEGS_DIE", false);
            // HP entries are keyed by the model's GameObject name. For the first zombie that name
            // is "Zombie", not its anchor's name "Step6Zombie"; the others use "Zombie1" to
            // "Zombie4". Only the "Zombie4" key also gets a maximum HP here.
            NewBieController3.Instance.CurrentHp[this.Step6Zombie.name] = 50;
            NewBieController3.Instance.CurrentHp[this.Zombie1.name] = 50;
            NewBieController3.Instance.CurrentHp[this.Zombie2.name] = 50;
            NewBieController3.Instance.CurrentHp[this.Zombie3.name] = 50;
            NewBieController3.Instance.CurrentHp[this.Zombie4.name] = 50;
            NewBieController3.Instance.MaxHp[this.Zombie4.name] = 50;
        }

        /// <summary>
        /// Walks the tree depth first, updating every descendant before the object itself, so the
        /// whole subtree ends up on the given layer.
        /// </summary>
        public void SetLayer(GameObject obj, int layer)
        {
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                SetLayer(obj.transform.GetChild(i).gameObject, layer);
            }
            obj.layer = layer;
        }

        /// <summary>
        /// Moves the five anchors onto ZombiePos4 to ZombiePos8 in order (Step6Zombie takes
        /// ZombiePos4 and Zombie4 takes ZombiePos8) and copies each point's rotation. It then drops
        /// each one from 300 units above its new spot over 0.5 s, shows it and triggers its
        /// landing.
        /// </summary>
        public void Step14ZombiesArrive()
        {
            this.Zombie1.transform.parent.DOMove(this.Zombie1.transform.position + new Vector3(0f, 300f, 0f), 0.5f, false).From();
            this.Step6Zombie.transform.parent.position = GameObject.Find("ZombiePos4").transform.position;
            this.Zombie1.transform.parent.position = GameObject.Find("ZombiePos5").transform.position;
            this.Zombie2.transform.parent.position = GameObject.Find("ZombiePos6").transform.position;
            this.Zombie3.transform.parent.position = GameObject.Find("ZombiePos7").transform.position;
            this.Zombie4.transform.parent.position = GameObject.Find("ZombiePos8").transform.position;
            this.Step6Zombie.transform.parent.rotation = GameObject.Find("ZombiePos4").transform.rotation;
            this.Zombie1.transform.parent.rotation = GameObject.Find("ZombiePos5").transform.rotation;
            this.Zombie2.transform.parent.rotation = GameObject.Find("ZombiePos6").transform.rotation;
            this.Zombie3.transform.parent.rotation = GameObject.Find("ZombiePos7").transform.rotation;
            this.Zombie4.transform.parent.rotation = GameObject.Find("ZombiePos8").transform.rotation;
            // Because each model sits at its anchor's origin, the model's world position here is
            // the anchor's new position, so every tween ends on its ZombiePos point.
            this.Step6Zombie.transform.parent.DOMove(this.Step6Zombie.transform.position + new Vector3(0f, 300f, 0f), 0.5f, false).From();
            this.Zombie1.transform.parent.DOMove(this.Zombie1.transform.position + new Vector3(0f, 300f, 0f), 0.5f, false).From();
            this.Zombie2.transform.parent.DOMove(this.Zombie2.transform.position + new Vector3(0f, 300f, 0f), 0.5f, false).From();
            this.Zombie3.transform.parent.DOMove(this.Zombie3.transform.position + new Vector3(0f, 300f, 0f), 0.5f, false).From();
            this.Zombie4.transform.parent.DOMove(this.Zombie4.transform.position + new Vector3(0f, 300f, 0f), 0.5f, false).From();
            this.Step6Zombie.transform.parent.gameObject.SetActive(true);
            this.Zombie1.transform.parent.gameObject.SetActive(true);
            this.Zombie2.transform.parent.gameObject.SetActive(true);
            this.Zombie3.transform.parent.gameObject.SetActive(true);
            this.Zombie4.transform.parent.gameObject.SetActive(true);
            this.Step6Zombie.SetTrigger("Landed");
            this.Zombie1.SetTrigger("Landed");
            this.Zombie2.SetTrigger("Landed");
            this.Zombie3.SetTrigger("Landed");
            this.Zombie4.SetTrigger("Landed");
        }

        /// <summary>
        /// posName must name an active scene object, since GameObject.Find ignores inactive ones.
        /// The boss anchor jumps to that object's pose with no tween.
        /// </summary>
        public void Step14BossArrive(string posName)
        {
            this.Boss.transform.parent.rotation = GameObject.Find(posName).transform.rotation;
            this.Boss.transform.parent.position = GameObject.Find(posName).transform.position;
        }
        private void Start()
        {
            // The component types are resolved by name from the "SSJJ" assembly at runtime, and
            // GetComponent takes the resulting Type. The "as" cast yields null if the found
            // component is not of the expected type.
            this.UI = (GameObject.Find("NewBieGuideUI").GetComponent(AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Battle.NewBieGuideUI")) as NewBieGuideUI);
            this.ButtonUI = (GameObject.Find("NewBieButtonUI").GetComponent(AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Battle.ButtonNewBieGuideUi")) as ButtonNewBieGuideUi);
            // Only one InstantiateHelper object is created, so reloading this scene while a helper
            // is still active does not add a second one. RandomGenerateBossEffect depends on its
            // Instance.
            if (GameObject.Find("InstantiateHelper") == null)
            {
                GameObject gameObject = new GameObject("InstantiateHelper");
                gameObject.AddComponent(AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Utility.InstantiateHelper"));
            }
            AnalyzeManager.SendStatEvent(DataType.ENTER_NEWER1_LOAD, null, false, null, null);
            this.player = ObjectUtility.FindObject("MyPlayer").transform;
            this.body = ObjectUtility.FindObject("Body").transform;
            this.eye = ObjectUtility.FindObject("Eye").transform;
            // The BSP collision world and lightmap have to exist before gameplay starts, so they
            // are loaded here at the end of setup.
            this.loadBspClipMap();
            // The method is invoked by its string name, so renaming heartBeat silently stops the
            // calls. The first call comes after 1 s and then one every 20 s while this component
            // is enabled.
            InvokeRepeating("heartBeat", 1f, 20f);
        }
        private void Update()
        {

        }

        /// <summary>
        /// Builds the scene's collision world from the "scene.SCE.bytes" map with an empty
        /// BSPClipMap and the "SCE" tag, and installs it as the global battle world. The scene's
        /// lightmaps are then replaced with a single entry.
        /// </summary>
        private void loadBspClipMap()
        {
            BSPClipMap bSPClipMap = new BSPClipMap();
            TextAsset textAsset = BattleUtility.LoadAsset<TextAsset>("Scenes/scene_battle_asset", "sceneMoveConfig.xml");
            this.mapAsset = BattleUtility.LoadAsset<TextAsset>("Scenes/scene_newbieguide_asset", "scene.SCE.bytes");
            BattleGameManager.Instance.World = new World(bSPClipMap, this.mapAsset.bytes, null, "SCE");
            LightmapData lightmapData = new LightmapData();
            lightmapData.lightmapFar = BattleUtility.LoadAsset<Texture2D>("Scenes/scene_newbieguide_asset", "Lightmap-0_comp_light.exr");
            lightmapData.lightmapNear = BattleUtility.LoadAsset<Texture2D>("Scenes/scene_newbieguide_asset", "Lightmap-0_comp_dir.exr");
            // This replaces the whole lightmap array, so renderers must use lightmap index 0 to
            // pick up these textures.
            LightmapSettings.lightmaps = new LightmapData[]
            {
                lightmapData
            };
        }

        /// <summary>
        /// Instantiates the named bundle asset, drops the "(Clone)" suffix by renaming it, can
        /// start it hidden, and sets its canvas sort order to 5. The asset's root must carry a
        /// Canvas component, or the sort order line fails.
        /// </summary>
        public GameObject AddUI(AssetBundle bundle, string name, bool visible = true)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(bundle.LoadAsset(name)) as GameObject;
            gameObject.name = name;
            if (!visible)
            {
                gameObject.SetActive(false);
            }
            gameObject.GetComponent<Canvas>().sortingOrder = 5;
            return gameObject;
        }
        private void heartBeat()
        {
            LobbyManager.Instance.heartBeat();
        }

        /// <summary>
        /// Every caller in this class passes a null parent, so the local values given here end up
        /// as world values. Setting scale, rotation and position after SetParent makes them
        /// relative to the parent when one is given.
        /// </summary>
        private GameObject GenerateObject(string name, string bundleName, string objectName, Vector3 localPosition, Quaternion localRotation, Vector3 localScale, Transform parent, int layer = 0)
        {
            UnityEngine.Object obj = BattleUtility.LoadAsset(bundleName, objectName);
            GameObject Object = UnityEngine.Object.Instantiate(BattleUtility.LoadAsset(bundleName, objectName), localPosition, localRotation) as GameObject;
            if (parent != null)
            {
                Object.transform.SetParent(parent);
            }
            // Moving the object to the first sibling index places it before its siblings in
            // hierarchy order.
            Object.transform.SetAsFirstSibling();
            Object.transform.localScale = localScale;
            Object.transform.localRotation = localRotation;
            Object.transform.localPosition = localPosition;
            Object.name = name;
            UpdateLayer(Object.transform, layer);
            return Object;
        }
        /// <summary>
        /// The root and then each child receives the layer, and recursion covers deeper levels.
        /// Direct children are assigned twice, which gives the same result.
        /// </summary>
        private void UpdateLayer(Transform root, int Layer)
        {
            root.gameObject.layer = Layer;
            foreach (Transform transform in root)
            {
                transform.gameObject.layer = Layer;
                UpdateLayer(transform, Layer);
            }
        }
        /// <summary>
        /// Renderer.material hands back this renderer's own material instance, so the scrolling
        /// below and the fade in HideArrow1 affect only this arrow.
        /// </summary>
        public void ShowArrow1()
        {
            this.StandPoint1.SetActive(true);
            this.Arrow1.SetActive(true);
            Material material = this.Arrow1.GetComponent<Renderer>().material;
            if (material)
            {
                base.StartCoroutine(TextureMove(material, -1.2f));
            }
        }

        /// <summary>
        /// Fades the arrow's material instance to transparent over one second and hides the first
        /// stand point. The scroll coroutine keeps running on the faded material.
        /// </summary>
        public void HideArrow1()
        {
            Material material = this.Arrow1.transform.GetComponent<Renderer>().material;
            material.DOColor(Color.clear, 1);
            this.StandPoint1.gameObject.SetActive(false);
        }
        public void ShowArrow2()
        {
            this.Arrow2.SetActive(true);
            Material material = this.Arrow2.GetComponent<Renderer>().material;
            if (material)
            {
                base.StartCoroutine(TextureMove(material, -1.2f));
            }
        }

        public void HideArrow2()
        {
            Material material = this.Arrow2.transform.GetComponent<Renderer>().material;
            material.DOColor(Color.clear, 1);
        }

        /// <summary>
        /// Scrolls the main texture vertically by speed units per second. At -1.2 and 60 fps each
        /// frame subtracts about 0.02, reaching -1.2 after one second. The loop never exits, so it
        /// stops only when coroutines on this component stop or the component is destroyed.
        /// </summary>
        private IEnumerator TextureMove(Material mat, float speed)
        {
            float num = 0f;
            while (true)
            {
                num += speed * Time.deltaTime;
                mat.SetTextureOffset("_MainTex", new Vector2(0f, num));
                yield return null;
            }
        }

        /// <summary>
        /// Places one copy of the bomb effect at each of the first two skill points with no
        /// rotation. These copies are not scheduled for destruction here.
        /// </summary>
        public void ShowBossSkill()
        {
            UnityEngine.Object.Instantiate(this.BossSkillEffect, this.BossSkill1.transform.position, Quaternion.identity);
            UnityEngine.Object.Instantiate(this.BossSkillEffect, this.BossSkill2.transform.position, Quaternion.identity);
        }
        /// <summary>
        /// The integer Random.Range excludes its upper bound, so the roll is 1 to 5 and picks one
        /// of the five skill points. The effect is removed through the helper after 3 s.
        /// </summary>
        public void RandomGenerateBossEffect()
        {
            GameObject gameObject = InstantiateHelper.Instance.Instantiate("FX/fx_asset_pve", "variantionbomb_bomb");
            gameObject.transform.rotation = Quaternion.identity;
            switch (UnityEngine.Random.Range(1, 6))
            {
                case 1:
                    gameObject.transform.position = this.BossSkill1.transform.position;
                    break;
                case 2:
                    gameObject.transform.position = this.BossSkill2.transform.position;
                    break;
                case 3:
                    gameObject.transform.position = this.BossSkill3.transform.position;
                    break;
                case 4:
                    gameObject.transform.position = this.BossSkill4.transform.position;
                    break;
                case 5:
                    gameObject.transform.position = this.BossSkill5.transform.position;
                    break;
            }
            InstantiateHelper.Instance.Destroy(gameObject, 3f);
        }
        /// <summary>
        /// Fires from the four corner points 1, 4, 5 and 8. Each pair keeps the two values at
        /// magnitude 2 with the signs that match its point.
        /// </summary>
        public void GenerateMissiles()
        {
            this.GenerateMissile(this.MissilePoint1, 2, -2);
            this.GenerateMissile(this.MissilePoint4, -2, -2);
            this.GenerateMissile(this.MissilePoint5, -2, 2);
            this.GenerateMissile(this.MissilePoint8, 2, 2);
        }

        /// <summary>
        /// The integer Random.Range excludes its upper bound, so the roll is 1 to 8 and picks each
        /// of the eight missile points equally. Points 1 to 4 pass a negative second value and
        /// points 5 to 8 a positive one.
        /// </summary>
        public void RandomGenerateMissile()
        {
            switch (UnityEngine.Random.Range(1, 9))
            {
                case 1:
                    this.GenerateMissile(this.MissilePoint1, 2, -2);
                    return;
                case 2:
                    this.GenerateMissile(this.MissilePoint2, 1, -3);
                    return;
                case 3:
                    this.GenerateMissile(this.MissilePoint3, -1, -3);
                    return;
                case 4:
                    this.GenerateMissile(this.MissilePoint4, -2, -2);
                    return;
                case 5:
                    this.GenerateMissile(this.MissilePoint5, -2, 2);
                    return;
                case 6:
                    this.GenerateMissile(this.MissilePoint6, -1, 3);
                    return;
                case 7:
                    this.GenerateMissile(this.MissilePoint7, 1, 3);
                    return;
                case 8:
                    this.GenerateMissile(this.MissilePoint8, 2, 2);
                    return;
                default:
                    this.GenerateMissile(this.MissilePoint1, 2, -2);
                    return;
            }
        }

        /// <summary>
        /// The MissileMove type is resolved by name from the "SSJJ" assembly. Only when that
        /// component is found is the missile attached to the point, reset locally and initialised
        /// with the given pair. Either way the instance is destroyed after 2 s.
        /// </summary>
        private void GenerateMissile(Transform point, int y, int z)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.Missile);
            MissileMove missileMove = gameObject.GetComponent(AssemblyManager.GetAssemblyType("SSJJ", "SSJJ.Battle.MissileMove")) as MissileMove;
            if (missileMove != null)
            {
                missileMove.Parent = this.MissileParent;
                gameObject.transform.SetParent(point);
                gameObject.transform.ResetLocalTrans();
                missileMove.Init(MissileType.Missile, y, z);
            }
            UnityEngine.Object.Destroy(gameObject, 2f);
        }
        /// <summary>
        /// Attaches a new copy of the final effect to the controller's current gun at a fixed local
        /// offset. Each call creates another copy and overwrites the stored reference, and nothing
        /// happens if the effect asset did not load.
        /// </summary>
        public void ShowFinalSkillEffect()
        {
            if (this.SkillEffectObject != null)
            {
                this.SkillEffectGo = UnityEngine.Object.Instantiate<GameObject>(this.SkillEffectObject);
                this.SkillEffectGo.transform.SetParent(NewBieController3.Instance.currentGun.transform);
                this.SkillEffectGo.transform.SetLocalTrans(new Vector3(-104f, 117.5f, -18.2f), Quaternion.identity, 1f);
            }
        }
    }
}
