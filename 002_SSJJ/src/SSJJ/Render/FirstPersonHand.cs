/*
 * Builds and drives the first-person weapon-and-hand rig for one weapon name. The constructor gets
 * the weapon object from RenderManager, attaches a hand camera at an anchor chosen by screen
 * aspect, and moves the hand and gun onto layers 8 and 14. It also sets up muzzle-flash objects
 * and any per-weapon effect objects, then parks the rig hidden under the player's hand node. Each
 * frame, Update advances the animation clock, keeps asking for the real weapon's bundles while a
 * default model stands in, and refreshes the M4 hero level effect. PlayAnimation is the entry
 * point for animation IDs: it resets old flashes, plays sounds, calls Shoot (which consumes the
 * isShoot flag) and starts the named state on both animators. Two light-grid samplers turn the
 * map's light grid at the player's position into a colour raised as a "LIGHTPROBE" event.
 */
using UnityEngine;
using System;
using SSJJ.Animation;
using SSJJ.Manager;
using SSJJ.Model.Weapon;
using SSJJ.Model.Entity;
using SSJJ.Battle;
using System.Collections.Generic;
using SSJJ.Loading;
using SSJJ.Sound;
using SSJJ.Model;
using SSJJ.Model.Constants;
using SSJJ.Utility;
using BSPLib.Trace;
using Loader;

namespace SSJJ.Render
{
    /// <summary>
    /// 第一人称手
    /// </summary>
    public class FirstPersonHand
    {
        /// <summary>
        /// Weapon name the rig was built for; per-weapon effects compare it with literal names such
        /// as "m4a1_hero", and WeaponCheckLogic passes it back to AddFirstPersonHand when
        /// rebuilding.
        /// </summary>
        public string Weapon;
        /// <summary>
        /// Root returned by RenderManager.GetFirstWeapon; when it is null, setup stops at once and
        /// ShowHide does nothing.
        /// </summary>
        public GameObject WeaponObject;
        public GameObject CameraObject;
        /// <summary>
        /// Holds whichever flash object was set up last; when a weapon has both fire anchors, the
        /// left block runs second, so this ends up as the left flash.
        /// </summary>
        public GameObject WeaponFireObject;
        public UnityEngine.Animation animation;
        /// <summary>
        /// The hand animator sits on the weapon root and the gun animator on its "Gun" child;
        /// PlayAnimation gives both the same state name and start time so they stay in step.
        /// </summary>
        public Animator handAnimator;
        public Animator gunAnimator;
        public UnityEngine.Animation c4animation;
        /// <summary>
        /// Flash animators for the right and left fire anchors; each is null when the weapon lacks
        /// that anchor, and Shoot chooses single or dual flash behaviour from which ones exist.
        /// </summary>
        private Animator rightfireAnimator;
        private Animator leftfireAnimator;
        /// <summary>
        /// Assigned only by GenerateLightFire.
        /// </summary>
        private Animator lightfireAnimator;
		private AudioSource audio;

        /// <summary>
        /// Its members are assigned only when Weapon is "m4a1_hero"; the other M4 methods return
        /// early for every other weapon.
        /// </summary>
        public M4HeroEffectModel M4EffectModel;

        /// <summary>
        /// Filled only for "cat_claw" by InitCatClawEffectModel.
        /// </summary>
        public CatClawEffectModel CatClawEffectM;

        /// <summary>
        /// Filled only for "bow" and "bow_god" by InitBowJiantouMode.
        /// </summary>
        public BowJiantouModel BowJianTou;

        public string CameraAnchorName
        {
            // Chooses the camera anchor from the width/height ratio: 1024x768 gives 1.333 and
            // "Camera01"; 1280x800 gives 1.6 and "Camera03" if the weapon root has that child;
            // 1920x1080 gives about 1.78 and "Camera02".
            get
            {
                float aspect = (float)Screen.width / Screen.height;
                if (aspect <= 4f / 3f) return "Camera01";
                if (aspect <= 1.6f && WeaponObject.transform.FindChild("Camera03") != null) return "Camera03";
                return "Camera02";
            }
        }
        
        /// <summary>
        /// Shoot acts only while this is true and clears it after handling the shot, so each time
        /// it is set yields one flash or effect.
        /// </summary>
        public bool isShoot = false;

        /// <summary>
        /// Stops the gun muzzle flash and some hero effects for a melee swing; Shoot clears it
        /// together with isShoot.
        /// </summary>
        public bool isKnifeAttack = false;

        public bool hasStartReady = false;
        /// <summary>
        /// While true, WeaponCheckLogic polls every Update until the real weapon's assets are
        /// present, then rebuilds the rig.
        /// </summary>
        public bool isUsingDefaultWeapon = false;
        public bool isUsingWeapon = true;
        public float alpha = 1f;
        private const float SendLoadResourceInterval = 1.0f;
        /// <summary>
        /// Static, so the one-second throttle on load requests is shared by every FirstPersonHand
        /// instance.
        /// </summary>
        private static DateTime lastSendLoadResourceTime = DateTime.MinValue;

        /// <summary>
        /// Scratch vectors shared by both light samplers; each sampler resets them to zero before
        /// accumulating.
        /// </summary>
        private BSPLib.Math.Vector3 ambientLight = new BSPLib.Math.Vector3();
        private BSPLib.Math.Vector3 directedLight = new BSPLib.Math.Vector3();
        /// <summary>
        /// Start time handed to PlayInFixedTime; Update advances it by Time.deltaTime only once it
        /// is zero or more, so the initial -1 stays put until PlayAnimation sets it.
        /// </summary>
        private float currentAnimTime = -1;
        /// <summary>
        /// Set by Shoot after a shot; the next PlayAnimation with an ID outside the firing set puts
        /// both flash animators back to "idle" and clears it.
        /// </summary>
        private bool lastFireState = false;
        /// <summary>
        /// State name from the previous PlayAnimation; a looping animation restarts from zero only
        /// when this name changes.
        /// </summary>
        private string preAnimName = "";
        //实现观察对象时就记录上一个动作id，以使用其他人的固定动作，即射击和换弹动作不会每帧都播放
        private int preAnim = -1;

        /// <summary>
        /// In quakeAmbientLight, the grid ambient sum is multiplied by 0.6 before the map ambient
        /// and directed light are added.
        /// </summary>
        private const float lightScale = 0.6f;
        /// <summary>
        /// Converts the 0–255 light values into the 0–1 range a Color expects.
        /// </summary>
        private const float lightRGB = 1f / 255f;

        public FirstPersonHand(string weapon)
        {
            // Set before AddFirstPersonHand, because the Init* helpers and the flash scaling read
            // Weapon rather than the parameter.
            Weapon = weapon;

            AddFirstPersonHand(weapon);
        }

        private void AddFirstPersonHand(string weapon)
        {
            // Also called again by WeaponCheckLogic after the placeholder is returned. Every step
            // therefore looks up existing "HandCamera" and "fire" children by name before
            // instantiating, so a rebuild reuses them instead of duplicating them.
            WeaponObject = RenderManager.Instance.GetFirstWeapon(weapon, this);
            if (WeaponObject == null) return;

            AssetBundle characterHand = AssetManager.GetCharacterBundle("hand");
            string anchor = CameraAnchorName;
            Transform gunTrans = WeaponObject.transform.Find("Gun");
            // Falls back to "Camera02" when the Gun child lacks the aspect-chosen anchor, e.g. a
            // 4:3 screen on a weapon that has no "Camera01".
            if (gunTrans != null && gunTrans.Find(anchor) == null) anchor = "Camera02";
            GameObject anchorObj = WeaponObject.transform.Find("Gun").Find(anchor).gameObject;
            if (anchorObj.transform.Find("HandCamera") == null)
            {
                // A new camera is created only when the anchor has none; it sits at the anchor's
                // origin, turned 270 degrees about Y.
                CameraObject = UnityEngine.Object.Instantiate(BattleUtility.LoadAsset("Characters/character_hand", "HandCamera")) as GameObject;
                CameraObject.transform.SetParent(anchorObj.transform);
                CameraObject.transform.localPosition = Vector3.zero;
                CameraObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 270, 0));
                CameraObject.name = "HandCamera";
            }
            else
            {
                CameraObject = anchorObj.transform.Find("HandCamera").gameObject;
            }
            Camera handCamera = CameraObject.GetComponent<Camera>();
            // The game's 75-degree field of view is converted for the current screen size by
            // TransformUtility; this happens only here, at setup.
            handCamera.fieldOfView = TransformUtility.SSJJFovToUnityFov1(75, Screen.width, Screen.height);
            // Renders only layers 8 and 14, the two layers SetChildLayer assigns below, so this
            // camera draws just the hand and gun.
            handCamera.cullingMask = (1 << 8) | (1 << 14);
            animation = WeaponObject.GetComponent<UnityEngine.Animation>();
            handAnimator = WeaponObject.GetComponent<Animator>();
            gunAnimator = WeaponObject.transform.Find("Gun").GetComponent<Animator>();
            // Weapons whose first-person animation data is named "gatling" set the "Gatling" bool
            // on both animators, so both controllers take that branch together.
            if (WeaponConstant.getFirstWeaponAnimationDataName(weapon) == "gatling") 
            {
                handAnimator.SetBool("Gatling", true);
                gunAnimator.SetBool("Gatling", true);
            }

            // Each Init helper returns at once unless Weapon matches its own names, so at most one
            // of them does any work.
            InitM4A1HeroEffectModel();
            InitCatClawEffectModel();
            InitBowJiantouMode();

            // Order matters: Gun is a child of the weapon root, so the first call also puts Gun on
            // layer 8, and the second call moves the Gun subtree to 14.
            SetChildLayer(handAnimator.transform, 8);
            SetChildLayer(gunAnimator.transform, 14);
            // Either anchor may be null for weapons without that fire point; the blocks below skip
            // a null anchor and leave that flash animator null.
            Transform rightFireTransform = (AnchorConstant.GetRightWeaponAnchorFireTransform(WeaponObject.transform, weapon));
            Transform leftFireTransform = (AnchorConstant.GetLeftWeaponAnchorFireTransform(WeaponObject.transform, weapon));
            GameObject rightFireObj = rightFireTransform != null ? rightFireTransform.gameObject : null;
            GameObject leftFireObj = leftFireTransform != null ? leftFireTransform.gameObject : null; 
            if (rightFireObj != null)
            {
                // A rebuild finds the "fire" child from the previous setup and reuses it.
                if (rightFireObj.transform.Find("fire") == null)
                {
                    var obj = BattleUtility.LoadAsset("FX/fx_asset", "Prefab_WeaponFire") as GameObject;
                    WeaponFireObject = UnityEngine.Object.Instantiate(obj) as GameObject;
                    // The flash prefab is scaled to 30, or to 40 when the weapon name starts with
                    // "gatling"; the test is on the name, not the weapon type.
                    WeaponFireObject.transform.localScale = new Vector3(30, 30, 30);
                    if (Weapon.StartsWith("gatling")) WeaponFireObject.transform.localScale = new Vector3(40, 40, 40);
                    WeaponFireObject.transform.SetParent(rightFireObj.transform);
                    WeaponFireObject.transform.localRotation = Quaternion.identity;
                    WeaponFireObject.transform.localPosition = Vector3.zero;
                    WeaponFireObject.name = "fire";
                }
                else
                {
                    WeaponFireObject = rightFireObj.transform.Find("fire").gameObject;
                }
				rightfireAnimator = WeaponFireObject.GetComponent<Animator>();
            }
            if (leftFireObj != null)
            {
                if (leftFireObj.transform.Find("fire") == null)
                {
                    var obj = BattleUtility.LoadAsset("FX/fx_asset", "Prefab_WeaponFire") as GameObject;
                    WeaponFireObject = UnityEngine.Object.Instantiate(obj) as GameObject;
                    WeaponFireObject.transform.localScale = new Vector3(30, 30, 30);
                    if (Weapon.StartsWith("gatling")) WeaponFireObject.transform.localScale = new Vector3(40, 40, 40);
                    WeaponFireObject.transform.SetParent(leftFireObj.transform);
                    WeaponFireObject.transform.localRotation = Quaternion.identity;
                    WeaponFireObject.transform.localPosition = Vector3.zero;
                    WeaponFireObject.name = "fire";
                }
                else
                {
                    WeaponFireObject = leftFireObj.transform.Find("fire").gameObject;
                }
				leftfireAnimator = WeaponFireObject.GetComponent<Animator>();
            }
            audio = SoundManager.BrocastAudio;

            // The rig is parented under the player's hand node and starts inactive; ShowHide makes
            // it visible.
            WeaponObject.transform.SetParent(RenderManager.Instance.FirstPerson.NodeMyHand.transform);
            WeaponObject.SetActive(false);
        }

        /// <summary>
        /// Finds the laser-sword, laser and three power-level effects along fixed bone paths under
        /// the gun and hides them all; UpdateM4A1HeroEffectModel then keeps one level effect on.
        /// </summary>
        private void InitM4A1HeroEffectModel()
        {
            if (Weapon != "m4a1_hero") return;
            M4EffectModel.M4LaserSwordEffect = gunAnimator.transform.FindChild("m4jiguangjianEffect").gameObject;
            M4EffectModel.M4LaserEffect = gunAnimator.transform.FindChild("PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/m4a1_hero_jiguang/m4jiguangEffect").gameObject;
            //武器的大招相关的光效

            M4EffectModel.M4Level1Effect = gunAnimator.transform.FindChild("PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/WeaponAnchor/level1Effect").gameObject;
            M4EffectModel.M4Level2Effect = gunAnimator.transform.FindChild("PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/WeaponAnchor/level2Effect").gameObject;
            M4EffectModel.M4Level3Effect = gunAnimator.transform.FindChild("PlayerMesh/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/WeaponAnchor/level3Effect").gameObject;

            M4EffectModel.M4LaserSwordEffect.SetActive(false);
            M4EffectModel.M4LaserEffect.SetActive(false);
            M4EffectModel.M4Level1Effect.SetActive(false);
            M4EffectModel.M4Level2Effect.SetActive(false);
            M4EffectModel.M4Level3Effect.SetActive(false);
        }

        private void UpdateM4A1HeroEffectModel()
        {
            if (Weapon != "m4a1_hero") return;

            // Returns when the current weapon is not a Weapon_M4A1_HERO, leaving the level effects
            // as they were.
            Weapon_M4A1_HERO m4a = MyPlayerManager.Instance.CurrentWeapon as Weapon_M4A1_HERO;

            if (m4a == null)
            {
                return;
            }

            // Power of 200 or more shows level 3, 100–199 shows level 2 and anything lower shows
            // level 1; for example, a power of 150 shows only level 2.
            if (m4a.getPower() >= 200)
            {
                M4EffectModel.M4Level3Effect.SetActive(true);
                M4EffectModel.M4Level1Effect.SetActive(false);
                M4EffectModel.M4Level2Effect.SetActive(false);
            }
            else if (m4a.getPower() >= 100)
            {
                M4EffectModel.M4Level1Effect.SetActive(false);
                M4EffectModel.M4Level2Effect.SetActive(true);
                M4EffectModel.M4Level3Effect.SetActive(false);
            }
            else
            {
                M4EffectModel.M4Level1Effect.SetActive(true);
                M4EffectModel.M4Level2Effect.SetActive(false);
                M4EffectModel.M4Level3Effect.SetActive(false);
            }
        }

        public void PlayM4A1LaserSwordEffect()
        {
            if (Weapon != "m4a1_hero") return;

            // Shown now; hidden by the action queued on Loom with 0.5 as its time argument.
            M4EffectModel.M4LaserSwordEffect.SetActive(true);
			Loom.QueueOnMainThread(() =>
            {
                M4EffectModel.M4LaserSwordEffect.SetActive(false);
            }, 0.5f);
        }

        public void PlayM4A1LaserEffect()
        {
            if (Weapon != "m4a1_hero") return;

            // Same pattern as the sword effect, with 1.0 as the time argument.
            M4EffectModel.M4LaserEffect.SetActive(true);
			Loom.QueueOnMainThread(() =>
            {
                M4EffectModel.M4LaserEffect.SetActive(false);
            }, 1.0f);
        }

        /// <summary>
        /// 光照测试方法
        /// </summary>
        private GameObject GenerateLightFire()
        {
            // The light is created at the prefab's own position and rotation with no parent; its
            // culling mask matches the hand camera, so it lights only layers 8 and 14.
            var obj = BattleUtility.LoadAsset("Characters/character_common", "FireLight") as GameObject;
            GameObject go = UnityEngine.Object.Instantiate(obj, obj.transform.position, obj.transform.rotation) as GameObject;
            //为去掉画集里的灯光作准备
            go.GetComponent<Light>().cullingMask = (1 << 8) | (1 << 14);
            lightfireAnimator = go.GetComponent<Animator>();
            return go;
        }

        private void SetChildLayer(Transform root, int layer)
        {
            // Walks the whole subtree depth-first, so every descendant, not just the direct
            // children, ends up on the given layer.
            root.gameObject.layer = layer;
            foreach (Transform t in root)
            {
                t.gameObject.layer = layer;
                SetChildLayer(t, layer);
            }
        }

        public void ShowHide(bool show)
        {
            if (WeaponObject == null) return;
            // Toggles only when the wanted state differs from activeSelf.
            if (show && !WeaponObject.activeSelf)
            {
                WeaponObject.SetActive(true);
            }
            else if (!show && WeaponObject.activeSelf)
            {
                WeaponObject.SetActive(false);
            }
        }

        public void Update()
        {
            if (handAnimator != null)
            {
                // Runs before WeaponCheckLogic, which may rebuild the rig, and before the M4
                // effect refresh.
                if (currentAnimTime >= 0) currentAnimTime += Time.deltaTime;
                
            }
            WeaponCheckLogic();

            UpdateM4A1HeroEffectModel();
        }

        private void WeaponCheckLogic()
        {
            if (isUsingDefaultWeapon)
            {
                // Looks up the cached model under the weapon's asset bundle name, using the first
                // name LoadingScene lists for this weapon.
                UnityEngine.Object asset = BattleUtility.GetCacheAsset("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(Weapon), LoadingScene.GetFirstWeaponNames(Weapon)[0]);
                // True when the weapon's bundle name differs from its own name, meaning its model
                // lives in another bundle; then both bundles are requested below.
                bool shareComponent = Weapon != WeaponConstant.getWeaponAssetBundleName(Weapon);
                bool trueBundle = shareComponent ? AssetManager.GetWeaponBundle(Weapon) != null : true;

                // Rebuilds once the model is cached and either ResourceManager reports the weapon
                // loaded or its bundle exists; the flag is cleared first and the placeholder is
                // returned to RenderManager before setup runs again.
                if (asset != null && (ResourceManager.Instance.HasLoadedFirstWeapon(Weapon) || AssetManager.GetWeaponBundle(Weapon) != null))
                {
                    isUsingDefaultWeapon = false;
                    RenderManager.Instance.ReturnFirstWeapon(WeaponObject);
                    AddFirstPersonHand(Weapon);
                }
                else
                {
                    // Sends at most one request per second across all instances; a call 0.3 s
                    // after the last request returns without sending.
                    if ((DateTime.Now - lastSendLoadResourceTime).TotalSeconds < SendLoadResourceInterval) return;
                    lastSendLoadResourceTime = DateTime.Now;

                    // For a weapon "ak47" whose bundle name is also "ak47", the list is
                    // "Weapons/weapon_ak47", "Weapons/weapon_ak47_tex", "first"; a shared bundle
                    // adds its own entry after the first.
                    List<string> loadObjList = new List<string>();
                    loadObjList.Add("Weapons/weapon_" + Weapon);
                    if (shareComponent) loadObjList.Add("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(Weapon));
                    loadObjList.Add("Weapons/weapon_" + Weapon + "_tex");
                    loadObjList.Add("first");
                    EventManager.Instance.RaiseEvent("LoadNewBundleList", loadObjList);
                }
            }
        }

        /// <summary>
        /// 环境光效果计算
        /// </summary>
        private void quakeAmbientLight()
        {
            // Samples the map's light grid at the player's position by trilinear blending of the
            // eight surrounding cells, taking ambient and directed colour from each.
            PlayerEntity My = MyPlayerManager.Instance.MyEntity;
            BSPClipMap cm = BattleGameManager.Instance.World.mp;
            int i = 0;
            int j = 0;
            float[] lightOrigin = new float[3];
            int[] lightPos = new int[3];
            float[] lightFrac = new float[3];
            int[] pos = new int[3];
            int gridStep = 0;
            float totalFactor = 0;

            ambientLight.setTo(0, 0, 0);
            directedLight.setTo(0, 0, 0);

            BSPLib.Math.Vector3 vec = new BSPLib.Math.Vector3(My.X, My.Y, My.Z);
            lightOrigin[0] = vec.x;
            lightOrigin[1] = vec.y;
            lightOrigin[2] = vec.z;
            for (i = 0; i < 3; i++)
            {
                // Makes the position relative to the grid origin before it is scaled into cell
                // units.
                lightOrigin[i] -= cm.lightGridOrigin[i];
            }

            

            for (i = 0; i < 3; i++)
            {
                float v = 0f;
                // Cell coordinate = offset × inverse cell size; with an offset of 200 and an
                // inverse size of 1/64, v is 3.125, giving cell 3 and fraction 0.125. The cell
                // index is then clamped to 0 through bounds−1.
                v = lightOrigin[i] * cm.lightGridInverseSize[i];
                lightPos[i] = (int)UnityEngine.Mathf.FloorToInt(v);
                lightFrac[i] = v - lightPos[i];
                if (lightPos[i] < 0)
                {
                    lightPos[i] = 0;
                }
                else if (lightPos[i] >= cm.lightGridBounds[i] - 1)
                {
                    lightPos[i] = cm.lightGridBounds[i] - 1;
                }
            }
            gridStep = 8; // 源码中的 lightGridData[ 0 ] ;
            // Each cell spans 8 entries of lightGridData, so the axis strides are 8, 8×bx and
            // 8×bx×by; with bounds 10×20, cell (3,2,1) starts at 24+160+1600 = 1784.
            pos[0] = gridStep;
            pos[1] = gridStep * cm.lightGridBounds[0];
            pos[2] = gridStep * cm.lightGridBounds[0] * cm.lightGridBounds[1];
            int lightDataPos = lightPos[0] * pos[0] + lightPos[1] * pos[1] + lightPos[2] * pos[2];
            totalFactor = 0;
            // Bit j of i picks the upper neighbour on axis j, weighted by its fraction, and
            // otherwise the lower one, weighted by 1−fraction; i = 5 (binary 101) takes upper x,
            // lower y and upper z, with weight fx·(1−fy)·fz.
            for (i = 0; i < 8; i++)
            {
                float factor = 0f;
                int dataOffset = 0;
                factor = 1f;
                dataOffset = lightDataPos;
                for (j = 0; j < 3; j++)
                {
                    if ((i & 1 << j) > 0)
                    {
                        factor *= lightFrac[j];
                        dataOffset += pos[j];
                    }
                    else
                    {
                        factor *= 1f - lightFrac[j];
                    }
                }
                // Corners whose three ambient channels sum to zero are skipped and left out of
                // totalFactor, so the weight of the remaining corners is rescaled below.
                if (cm.lightGridData[dataOffset] + cm.lightGridData[dataOffset + 1] + cm.lightGridData[dataOffset + 2] == 0)
                {
                    continue;
                }
                totalFactor += factor;
                ambientLight.x += (factor * cm.lightGridData[dataOffset]);
                ambientLight.y += (factor * cm.lightGridData[dataOffset + 1]);
                ambientLight.z += (factor * cm.lightGridData[dataOffset + 2]);
                directedLight.x += (factor * cm.lightGridData[dataOffset + 3]);
                directedLight.y += (factor * cm.lightGridData[dataOffset + 4]);
                directedLight.z += (factor * cm.lightGridData[dataOffset + 5]);
            }

            // Renormalises when the surviving weight is under 0.99: if only corners totalling 0.5
            // remain, every channel is doubled. A total of zero leaves the vectors at zero.
            if (totalFactor > 0 && totalFactor < 0.99)
            {
                totalFactor = 1f / totalFactor;
                ambientLight.scaleBy(totalFactor);
                directedLight.scaleBy(totalFactor);
            }

            // Final colour = ambient×0.6 + map ambient + directed, clamped to 255 and scaled to
            // 0–1; ambient 100, map ambient 10 and directed 50 give 120, or about 0.47.
            ambientLight.scaleBy(lightScale);
            ambientLight.x += cm.lightAmbient;       // 额外环境光，尝试不影响同watch
            ambientLight.y += cm.lightAmbient;
            ambientLight.z += cm.lightAmbient;
            ambientLight.Add(directedLight);
            if (ambientLight.x > 255) ambientLight.x = 255;
            if (ambientLight.y > 255) ambientLight.y = 255;
            if (ambientLight.z > 255) ambientLight.z = 255;
            ambientLight.scaleBy(lightRGB);

            EventManager.Instance.RaiseEvent("LIGHTPROBE", new UnityEngine.Color(ambientLight.x, ambientLight.y, ambientLight.z));
        }

        private void unityAmbientLight()
        {
             // A variant of the sampler above: it reads only three ambient values per cell,
             // samples one z layer, and skips the 0.6 scale, the map ambient and the directed
             // light.
             PlayerEntity My = MyPlayerManager.Instance.MyEntity;
            BSPClipMap cm = BattleGameManager.Instance.World.mp;
            int i = 0;
            int j = 0;
            float[] lightOrigin = new float[3];
            int[] lightPos = new int[3];
            float[] lightFrac = new float[3];
            int[] pos = new int[3];
            int gridStep = 0;
            float totalFactor = 0;

            ambientLight.setTo(0, 0, 0);
            directedLight.setTo(0, 0, 0);

            BSPLib.Math.Vector3 vec = new BSPLib.Math.Vector3(My.X, My.Y, My.Z);
            lightOrigin[0] = vec.x;
            lightOrigin[1] = vec.y;
            lightOrigin[2] = vec.z;

            for (i = 0; i < 3; i++)
            {
                lightOrigin[i] -= cm.lightGridOrigin[i];
            }

            for (i = 0; i < 3; i++)
            {
                float v = 0f;
                v = lightOrigin[i] * cm.lightGridInverseSize[i];
                lightPos[i] = (int)UnityEngine.Mathf.FloorToInt(v);
                lightFrac[i] = v - lightPos[i];
                if (lightPos[i] < 0)
                {
                    lightPos[i] = 0;
                }
                else if (lightPos[i] >= cm.lightGridBounds[i] - 1)
                {
                    lightPos[i] = cm.lightGridBounds[i] - 1;
                }
            }
            //由于是投影，且角色偏前，导致z方向坐标位置偏后，光效低，找不到正确点位，添加下列注释解决问题
            lightPos[2]++;

            // Here each cell spans 3 entries, the RGB ambient values only.
            gridStep = 3;//源码中的 lightGridData[ 0 ] ;
            pos[0] = gridStep;
            pos[1] = gridStep * cm.lightGridBounds[0];
            pos[2] = gridStep * cm.lightGridBounds[0] * cm.lightGridBounds[1];
            int lightDataPos = lightPos[0] * pos[0] + lightPos[1] * pos[1] + lightPos[2] * pos[2];
            totalFactor = 0;
            // Only i = 0..3, so bit 2 is never set and every sample comes from the z layer at
            // lightPos[2], while each weight still carries 1−fracZ. With fracZ at 0.25 the weights
            // total at most 0.75, which the renormalisation below scales back to 1.
            for (i = 0; i < 4; i++)
            {
                float factor = 0f;
                int dataOffset = 0;
                factor = 1f;
                dataOffset = lightDataPos;
                for (j = 0; j < 3; j++)
                {
                    if ((i & 1 << j) > 0)
                    {
                        factor *= lightFrac[j];
                        dataOffset += pos[j];
                    }
                    else
                    {
                        factor *= 1f - lightFrac[j];
                    }
                }
                if (cm.lightGridData[dataOffset] + cm.lightGridData[dataOffset + 1] + cm.lightGridData[dataOffset + 2] == 0)
                {
                    continue;
                }
                totalFactor += factor;
                ambientLight.x += (factor * cm.lightGridData[dataOffset]);
                ambientLight.y += (factor * cm.lightGridData[dataOffset + 1]);
                ambientLight.z += (factor * cm.lightGridData[dataOffset + 2]);
            }

            if (totalFactor > 0 && totalFactor < 0.99)
            {
                totalFactor = 1f / totalFactor;
                ambientLight.scaleBy(totalFactor);
            }

            // Clamped and converted without the extra scaling or ambient terms used by
            // quakeAmbientLight.
            if (ambientLight.x > 255) ambientLight.x = 255;
            if (ambientLight.y > 255) ambientLight.y = 255;
            if (ambientLight.z > 255) ambientLight.z = 255;
            ambientLight.scaleBy(lightRGB);

            EventManager.Instance.RaiseEvent("LIGHTPROBE", new UnityEngine.Color(ambientLight.x, ambientLight.y, ambientLight.z));
        }

        /// <summary>
        /// 播放动作
        /// </summary>
        public void PlayAnimation(int animID)
        {

            // Nothing plays for a dead player, with no current weapon, or while either animator is
            // missing or inactive.
            if (MyPlayerManager.Instance.MyEntity.IsDead) return;
            if (MyPlayerManager.Instance.CurrentWeapon == null) return;

            if (gunAnimator == null || handAnimator == null) return;
            if (!gunAnimator.isActiveAndEnabled || !handAnimator.isActiveAndEnabled) return;
            // 武器状态

            if (animID != 15
                && animID != 32
                && animID != 40
                && animID != 41
                && animID != 20
                && animID != 29 && animID != 31)
            {
                // Any ID outside the set 15, 32, 40, 41, 20, 29, 31 returns a flash left from the
                // previous shot to "idle"; lastFireState ensures this happens once per shot.
                if (lastFireState)
                {
                    lastFireState = false;
                    if (rightfireAnimator != null) rightfireAnimator.PlayInFixedTime("idle");
                    if (leftfireAnimator != null) leftfireAnimator.PlayInFixedTime("idle");
                   
                }
            }
            // Outside observer mode a sound plays for every call. In observer mode it plays only
            // when the ID changed since the last one and is outside that same set.
            if (!MyPlayerManager.Instance.isObserver || (preAnim != animID && animID != 15
                && animID != 32
                && animID != 40
                && animID != 41
                && animID != 20
                && animID != 29 && animID != 31))
            {
                if (MyPlayerManager.Instance.isObserver) preAnim = animID;
                // Only a knife-type weapon with ID 20 uses the knife sound; every other case goes
                // to the gun sound for the entity's current weapon name.
                if (MyPlayerManager.Instance.CurrentWeapon != null && MyPlayerManager.Instance.CurrentWeapon.Type == (int)SSJJ.Model.Weapon.Weapon.WeaponType.KNIVES && animID == 20)
                {//只在kf播放刀挥舞声音
                    SoundManager.PlayKnifeSound(MyPlayerManager.Instance.MyEntity.CurrentWeaponName, animID);
                }
                else
                {
                    SoundManager.PlayGunSound(MyPlayerManager.Instance.MyEntity.CurrentWeaponName, animID);
                }
            }

            // Called before the animation lookup, so a pending shot is handled even when the ID
            // maps to no torso animation.
            Shoot(animID);

            string startName = AnimationConstant.GetTorsoAnimationName(animID);
            if (string.IsNullOrEmpty(startName)) return;
            if (gunAnimator == null || handAnimator == null) return;

            AnimationDesc desc = AnimationManager.Instance.getPlayerViewAnimation(MyPlayerManager.Instance.MyEntity, animID);
            if (desc == null) return;

            // A looping animation restarts from 0 only when its state name changes; otherwise it
            // resumes at the time Update has accumulated.
            if (!preAnimName.Equals(startName) && desc.IsLoop) currentAnimTime = 0;

            float totalTime = desc.TotalTime;
            // A one-shot animation restarts when the entity's ViewAnimationTimer still equals the
            // full TotalTime, i.e. it has just begun.
            if (!desc.IsLoop && totalTime == MyPlayerManager.Instance.MyEntity.ViewAnimationTimer) currentAnimTime = 0;
            if (MyPlayerManager.Instance.isObserver && !desc.IsLoop)
            {
                //观察模式下，部分动作需要长时间播放
                float rest = MyPlayerManager.Instance.MyEntity.ViewAnimationTimer - (TimeManager.Instance.RenderTime - MyPlayerManager.Instance.MyEntity.CurrentServerTime);
                if (rest > totalTime) rest = totalTime;
                currentAnimTime = (totalTime - rest) * 0.001f;
            }
            
            // Both animators get the same state, layer 0 and start time, which keeps the hand and
            // gun in step.
            handAnimator.PlayInFixedTime(startName, 0, currentAnimTime);
            gunAnimator.PlayInFixedTime(startName, 0, currentAnimTime);

            preAnimName = startName;
        }

        /// <summary>
        ///第一人称视角所带的不同武器的特效及开枪动画播放
        /// </summary>
        public void Shoot(int animId )
        {

            // Runs only for a pending shot; both branches below clear isShoot and isKnifeAttack
            // and set lastFireState.
            if (isShoot)
            {
                bool isGatling = MyPlayerManager.Instance.CurrentWeapon.Type == (int)SSJJ.Model.Weapon.Weapon.WeaponType.GATLING;
                bool isKnight = MyPlayerManager.Instance.CurrentWeapon.WeaponName == "rpk_hero";
                bool isTaoWeaphon = MyPlayerManager.Instance.CurrentWeapon.WeaponName == "awm_hero";
                bool isLaser = MyPlayerManager.Instance.CurrentWeapon.WeaponName == "sandan_hero";
                bool isPunish = MyPlayerManager.Instance.CurrentWeapon.WeaponName == "ak47_hero";
                bool isM4 = MyPlayerManager.Instance.CurrentWeapon.WeaponName == "m4a1_hero";
                bool isGun = MyPlayerManager.Instance.CurrentWeapon.WeaponName == "blunderbuss";
                bool isShuangJinJi = MyPlayerManager.Instance.CurrentWeapon.WeaponName == "double_fmg_dark";
                // An observer also calls fireBullets on the watched weapon with the entity and its
                // command sequence.
                if (MyPlayerManager.Instance.isObserver)
                    MyPlayerManager.Instance.CurrentWeapon.fireBullets(MyPlayerManager.Instance.MyEntity, MyPlayerManager.Instance.MyEntity.CmdSquence, 0);

                // These hero weapons raise "ShowFirstAttackEffect" instead of muzzle flashes; &&
                // binds before ||, so sandan_hero, ak47_hero and m4a1_hero qualify only when the
                // shot is not a knife attack.
                if (isKnight || isTaoWeaphon 
                    || (isLaser && !isKnifeAttack) || isGun || isPunish && !isKnifeAttack 
                    || (isM4 && !isKnifeAttack))
                {
                    EventManager.Instance.RaiseEvent("ShowFirstAttackEffect");
                    lastFireState = true;
                    isKnifeAttack = false;
                    isShoot = false;
                }
                else
                {
                    // double_fmg_dark with ID 20 fires both flashes here and still goes through
                    // the generic checks below.
                    if (isShuangJinJi && animId == 20)
                    {
                        if (rightfireAnimator != null)
                        {
                            rightfireAnimator.transform.localRotation = GetFireRandomRotation();
                            rightfireAnimator.PlayInFixedTime("fire");
                        }

                        if (leftfireAnimator != null)
                        {
                            leftfireAnimator.transform.localRotation = GetFireRandomRotation();
                            leftfireAnimator.PlayInFixedTime("fire");
                        }
                    }
                    // With both flashes present, the right one fires only for IDs 15 and 32 and
                    // the left only for 29 and 32, so 32 fires both; a weapon with one flash fires
                    // it for any ID. Knife attacks and gatling-type weapons get no flash here.
                    if (rightfireAnimator != null && !isKnifeAttack && !isGatling)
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
                    if (leftfireAnimator != null && !isKnifeAttack && !isGatling)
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
                    // Set even when no flash played, so the next non-firing ID still resets the
                    // flashes to "idle".
                    lastFireState = true;
                    isKnifeAttack = false;
                    isShoot = false;
                }
            }
        }

        public Quaternion GetFireRandomRotation()
        {
            // The integer Range excludes 4, so the result is 0–3 and each picks one of four
            // 22.5-degree turns about Z; the default case is unreachable.
            int randomRoate = UnityEngine.Random.Range(0, 4);
            switch (randomRoate)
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

        private void InitCatClawEffectModel()
        {
            // For "cat_claw", finds the left, right and double attack effects under the gun and
            // starts them all hidden.
            if (Weapon != "cat_claw") return;

            CatClawEffectM.LeftCatClawEffect = gunAnimator.transform.FindChild("LeftAttack").gameObject; 
            CatClawEffectM.RightCatClawEffect = gunAnimator.transform.FindChild("RightAttack").gameObject;
            CatClawEffectM.DoubleAttatckEffect = gunAnimator.transform.FindChild("DoubleAttack").gameObject;

            CatClawEffectM.LeftCatClawEffect.SetActive(false);
            CatClawEffectM.RightCatClawEffect.SetActive(false);
            CatClawEffectM.DoubleAttatckEffect.SetActive(false);
        }

        public void PlayCatClawEffect(string attackSort)
        {
            if (Weapon != "cat_claw") return;

            // Only "left", "right" and "double" show an effect; any other value does nothing. Each
            // shown effect is hidden by an action queued with 0.42.
            if (attackSort.Equals("left"))
            {

                CatClawEffectM.LeftCatClawEffect.SetActive(true);
                Loom.QueueOnMainThread(() =>
                {
                    CatClawEffectM.LeftCatClawEffect.SetActive(false);
                }, 0.42f);
            }
            else if(attackSort.Equals("right"))
            {
                CatClawEffectM.RightCatClawEffect.SetActive(true);
                Loom.QueueOnMainThread(() =>
                {
                    CatClawEffectM.RightCatClawEffect.SetActive(false);
                }, 0.42f);
            }
            else if (attackSort.Equals("double"))
            {
                CatClawEffectM.DoubleAttatckEffect.SetActive(true);
                Loom.QueueOnMainThread(() =>
                {
                    CatClawEffectM.DoubleAttatckEffect.SetActive(false);
                }, 0.42f);
            }
        }

        /// <summary>
        /// 初始化箭头属性
        /// </summary>
        private void InitBowJiantouMode()
        {
            // For "bow" and "bow_god", the rig starts with ChuantouJian and its effect shown and
            // BingFengJian and its effect hidden; the two effects are optional and null-checked.
            if (Weapon != "bow" && Weapon != "bow_god") return;

            BowJianTou.BingFengJian = gunAnimator.transform.FindChild("PlayerMesh/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Neck/Bip01_R_Clavicle/Bip01_R_UpperArm/Bip01_R_Forearm/Bip01_R_Hand/gongjian/bingdongjian").gameObject;
            BowJianTou.ChuantouJian = gunAnimator.transform.FindChild("PlayerMesh/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Neck/Bip01_R_Clavicle/Bip01_R_UpperArm/Bip01_R_Forearm/Bip01_R_Hand/gongjian/chuantoujian").gameObject;
            BowJianTou.BingFengJian.SetActive(false);
            BowJianTou.ChuantouJian.SetActive(true);
            Transform BingFengEffect = gunAnimator.transform.FindChild("PlayerMesh/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Neck/Bip01_R_Clavicle/Bip01_R_UpperArm/Bip01_R_Forearm/Bip01_R_Hand/bingfengjianeffect");
            if (BingFengEffect != null)
            {
                BowJianTou.BingFengEffect = BingFengEffect.gameObject;
                BowJianTou.BingFengEffect.SetActive(false);
            }
            Transform ChuantouEffect = gunAnimator.transform.FindChild("PlayerMesh/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Neck/Bip01_R_Clavicle/Bip01_R_UpperArm/Bip01_R_Forearm/Bip01_R_Hand/chuantoujianeffect");
            if (ChuantouEffect != null)
            {
                BowJianTou.ChuantouEffect = ChuantouEffect.gameObject;
                BowJianTou.ChuantouEffect.SetActive(true);
            }
        }

        /// <summary>
        /// 显示冰冻箭/穿透箭
        /// </summary>
        /// <param name="show"></param>
        public void showBingDongJian(bool show)
        {
            // Expects a bow rig, since the two arrow objects are used without null checks; true
            // shows BingFengJian and its effect, false shows ChuantouJian and its effect.
            BowJianTou.BingFengJian.SetActive(show);
            BowJianTou.ChuantouJian.SetActive(!show);
            if (BowJianTou.BingFengEffect != null) BowJianTou.BingFengEffect.SetActive(show);
            if (BowJianTou.ChuantouEffect != null) BowJianTou.ChuantouEffect.SetActive(!show);
        }

        /// <summary>
        /// 隐藏箭头
        /// </summary>
        public void HideJianTou()
        {
            // Turns off only these two objects; the next showBingDongJian call sets all four
            // again.
            if (BowJianTou.BingFengEffect != null) BowJianTou.BingFengEffect.SetActive(false);
            if (BowJianTou.ChuantouJian != null) BowJianTou.ChuantouJian.SetActive(false);
        }
    }
}
