/*
 * Builds and drives the training-mode UI. On awake it stores itself in the static Ins. It then
 * instantiates UI prefabs from asset bundles under its own transform, creates the aim reticle and
 * five training panels, and calls Init on each panel. Each frame it forwards Update to three of
 * the panels. Event handlers are registered while the component is enabled. SetFireState, marked
 * for the "GunFire" event, chooses the reticle state and size from the local player's weapon and
 * field of view.
 */
using UnityEngine;
using SSJJ.Model;
using SSJJ.Model.Constants;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Manager;
using SSJJ.Battle;
using SSJJ.Render;
using SSJJ.Event;
using SSJJ.Pve;
using SSJJ.Render.FX;

namespace SSJJ.Pve
{
    public class TrainingUIMgr : BaseMono
    {
        /// <summary>
        /// Set in onAwake, so it is null until this component wakes, and a later instance
        /// overwrites it.
        /// </summary>
        public static TrainingUIMgr Ins;

        public global::SSJJ.Render.FX.Aim Aim;

        public TrainingGoalUI TrainingGoalUI;

        public TrainingResultUI TrainingResultUI;

        public TrainingBloorBarUI TrainingBloorBarUI;

        public TrainingMiddlePanaleUI TrainingMiddlePanaleUI;

        public TrainingSelectWeaponUI TrainingSelectWeaponUI;

        public override void onAwake()
        {
            Ins = this;
            InitUI();
            base.onAwake();
        }

        /// <summary>
        /// Prefabs are loaded first, then the panel objects are constructed and initialised. A
        /// bundle or prefab that fails to load is only logged, and the rest of the setup still
        /// runs.
        /// </summary>
        void InitUI()
        {
            AddUI("Scenes/scene_pvescene_asset", "TrainingUI");
            AddUI("FX/fx_asset", "AimAwpUI");
            AddUI("Scenes/scene_battle_asset", "ButtonUI");
            AddUI("Scenes/scene_battle_asset", "HeadPanelUI");
            AddUI("Scenes/scene_battle_asset", "TopRightUI");
            AddUI("Scenes/scene_battle_asset", "SelfKillUI");
            AddUI("Scenes/scene_pvescene_asset", "ScoreSettingUI");
            Aim = new Aim();
            this.TrainingGoalUI = new TrainingGoalUI();
            this.TrainingResultUI = new TrainingResultUI();
            this.TrainingBloorBarUI = new TrainingBloorBarUI();
            this.TrainingMiddlePanaleUI = new TrainingMiddlePanaleUI();
            this.TrainingSelectWeaponUI = new TrainingSelectWeaponUI();
            this.TrainingGoalUI.Init();
            this.TrainingResultUI.Init();
            this.TrainingBloorBarUI.Init();
            this.TrainingMiddlePanaleUI.Init();
            this.TrainingSelectWeaponUI.Init();
        }

        /// <summary>
        /// GenEvent here and ClearEvent in OnDisable are paired, so handlers exist only while the
        /// component is enabled.
        /// </summary>
        public void OnEnable()
        {
            EventBehavior.GenEvent<TrainingUIMgr>(this);
        }

        public void OnDisable()
        {
            EventBehavior.ClearEvent<TrainingUIMgr>(this);
        }

        public void ShowWeapons()
        {
            TrainingSelectWeaponUI.ShowWeapons();
            Init();
        }

        /// <summary>
        /// Only the goal, middle and weapon-select panels get per-frame updates; the result and
        /// blood-bar panels do not.
        /// </summary>
        public override void onUpdate()
        {
            base.onUpdate();
            TrainingGoalUI.Update();
            TrainingMiddlePanaleUI.Update();
            TrainingSelectWeaponUI.Update();
        }

        [GenEventable("GunFire")]
        public void SetFireState(bool[] agrs)
        {
            bool fire = agrs[0];
            bool hitTarget = agrs[1];

            AimState state = AimState.Normal;
            AimSize size = AimSize.Medium;

            PlayerEntity entity = MyPlayerManager.Instance.MyEntity;
            BaseWeapon weapon = WeaponMgr.Ins.CurrenWeapon.Weapon;
            // Without a local entity or weapon, the aim is not updated at all.
            if (entity == null || weapon == null) return;

            // && binds tighter than ||, so the aim is hidden when the player is dead, or when the
            // player is an observer with observerMode 2.
            if (entity.IsDead || ClientEntityManager.Instance.isObserver && ClientEntityManager.Instance.observerMode == 2)
            {
                state = AimState.None;
            }
            else
            {
                // Rifle-type weapons choose only a scope overlay from Fov: 40 or 10 shows a scope,
                // 90 shows none, and any other value is logged and hidden. Hit and fire flags
                // never change the size here.
                if (weapon.Type == (int)WeaponType.WEAPONTYPE_RIFLE)
                {
                    if (entity.Fov == 40 || entity.Fov == 10)
                    {
                        if (weapon.WeaponName.Equals("awm_hero"))
                            state = AimState.Awp_Hero;
                        else state = AimState.Awp;
                    }
                        
                    else if (entity.Fov == 90)
                        state = AimState.None;
                    else
                    {
                        Debug.LogError("awp fov : " + entity.Fov);
                        state = AimState.None;
                    }
                }
                else if (weapon.WeaponName == "an94_ma")
                {
                    if (entity.Fov == 40)
                    {
                        state = AimState.AN94;
                    }
                }
                else
                {
                    // Other weapons: a hit sets the Target state, and firing or the WalkingAndFire
                    // animation enlarges it. For example, fire = true and hit = false give Normal
                    // with Big.
                    if (hitTarget)
                    {
                        state = AimState.Target;
                    }
                    if (fire || entity.ViewAnim == (int)PlayerAnim.WalkingAndFire)
                    {
                        size = AimSize.Big;
                    }
                }
            }

            // Whenever the early return is not taken, the hit effect is refreshed after the aim
            // state is applied.
            Aim.UpdateAim(state, size);
            Aim.UpdateHitEffect();
        }

        /// <summary>
        /// Returns null and logs when the bundle or prefab is missing. The instance is renamed to
        /// name, which drops Unity's "(Clone)" suffix, and is parented under MyTrans; passing
        /// visible = false leaves it inactive.
        /// </summary>
        private GameObject AddUI(string bundleName, string name, bool visible = true)
        {
            AssetBundle bundle = Loader.AssetManager.GetBundle(bundleName);
            if (bundle == null)
            {
                Debug.LogError("Error : Cann't Load Bundle : " + bundleName);
                return null;
            }
            var prefab = BattleUtility.LoadAsset<GameObject>(bundle, name, bundleName);
            if (prefab == null)
            {
                Debug.LogError("Error : Cann't Load UI :" + name);
                return null;
            }
            var go = Instantiate(prefab) as GameObject;
            go.name = name;
            go.transform.SetParent(MyTrans);
            if (!visible) go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Same as AddUI, but the prefab comes from a Resources path, and that path also becomes
        /// the object name.
        /// </summary>
        public GameObject LoadFromRes(string name, bool visible = true)
        {
            GameObject prefab = Resources.Load(name) as GameObject;
            if (prefab == null)
            {
                Debug.LogError("Error : Cann't Load UI :" + name);
                return null;
            }
            var go = Instantiate(prefab) as GameObject;
            go.name = name;
            go.transform.SetParent(MyTrans);
            if (!visible) go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Only the weapon-select panel is reset.
        /// </summary>
        public void Reset()
        {
            TrainingSelectWeaponUI.Reset();
        }

        /// <summary>
        /// Only the result panel is cleared.
        /// </summary>
        public void Clear()
        {
            TrainingResultUI.Clear();
        }
    }
}
