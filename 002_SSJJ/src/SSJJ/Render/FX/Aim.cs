/*
 * Drives the crosshair UI held in one shared "AimAwpUI" object, which is reused if present or
 * instantiated once. UpdateAim reads the configured aim type from BattleConfig and maps the
 * requested state to a display type. It then toggles the image, cross, point and sniper objects
 * and eases the crosshair size toward a per-type target. Hits follow a flag-and-consume path:
 * OnChangeAim grows DamageScale and sets a flag, and UpdateHitEffect consumes it through HitEnemy
 * or NotHitEnemy, then OnChange clamps and applies the marker scale. BeHitEffect turns an incoming
 * hit into a directional indicator cloned from a hidden template mask.
 */
using System;
using SSJJ.UI;
using UnityEngine;
using UnityEngine.UI;
using SSJJ.Utility;
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Model.Entity;
using DG.Tweening;
namespace SSJJ.Render.FX
{
    public class Aim
    {
        /// <summary>
        /// Bounds for DamageScale, applied in OnChange as the Y scale of the four hit markers.
        /// </summary>
        public float minScale = 0.5f;
        public float maxScale = 2.5f;
        public int AlphaLerpSpeed = 2;
        public int ScaleLargenSpeed = 10;
        public int ScaleDiminishSpeed = 10;

        public Sprite AN94;
        public Sprite NormalBig;
        public Sprite NormalMedium;
        public Sprite NormalSmall;
        public Sprite TargetBig;
        public Sprite TargetMedium;
        public Sprite TargetSmall;
        public Sprite TargetAdd;
        public Sprite CircleSprite;
        public Sprite HeroAwp;
        public Sprite NormalAwp;
        public GameObject NormalAim;
        public GameObject PointAim;
        public GameObject CrossAim;
        public Image CrossAimUp;
        public Image CrossAimRight;
        public Image CrossAimDown;
        public Image CrossAimLeft;
        public Image AimImage;
        public Image DamageAim1;
        public Image DamageAim2;
        public Image DamageAim3;
        public Image DamageAim4;
        public GameObject AwpObject;
        public GameObject AimAwpUIObject;
        public CircleImage BeingHitMask1;
        public Image AwpImage;

        public AimState currentState = AimState.None;
        public AimSize currentSize = AimSize.Big;

        /// <summary>
        /// Current eased crosshair size. SizeChange moves it a fraction of the way to its target on
        /// each call, so it persists between frames.
        /// </summary>
        public float aimSize = 1;
        public float lerpSpeed = 0.1f;
        public float Big_Delta = 10;
        public float Big_MediumSize = 0.5f;
        public float Big_BigSize = 1.5f;
        public float Big_Scale = 2;
        public float Small_Delta = 6;
        public float Small_MediumSize = 0.5f;
        public float Small_BigSize = 1.5f;
        public float Circle_SmallSize = 0.4f;
        public float Circle_MediumSize = 0.6f;
        public float Circle_BigSize = 0.8f;

        private AimType aimType;
        public bool HideAim = false;

        public float DamageScale = 0;
        private bool hit = false;
        public float DamageAlpha = 0;
        public bool startChange = false;

        private AimState State;
        private AimSize Size;

        private RaycastHit hitInfo;
        private bool hitHead;
        public float originScale;

        public Aim()
        {
            // Reusing an existing AimAwpUI keeps several Aim instances from stacking duplicate UI.
            // A new one is detached from UIPool after AddUI parents it there.
            if (GameObject.Find("AimAwpUI") == null)
            {
                AimAwpUIObject = AddUI(Loader.AssetManager.GetBundle("FX/fx_asset"), "AimAwpUI");
				AimAwpUIObject.transform.SetParent (null);
            }
            else
                AimAwpUIObject = GameObject.Find("AimAwpUI");
            var sprite = AimAwpUIObject.transform.FindChild("BeingHitSpriteHold").GetComponent<Image>().sprite;
            // CircleImage is resolved through the assembly loader by name, then fetched or added
            // by that Type, so a mask without the component still gets one.
            var type = Loader.AssemblyManager.GetAssemblyType("QUASATOR","SSJJ.UI.CircleImage");
            var maskObject = AimAwpUIObject.transform.FindChild("BeingHitMask1").gameObject;
            BeingHitMask1 = maskObject.GetComponent(type) as CircleImage;
            if (BeingHitMask1 == null)
                BeingHitMask1 = maskObject.AddComponent(type) as CircleImage;
            BeingHitMask1.sprite = sprite;
            // This mask stays hidden and serves as the template that ShowDamageDir clones for each
            // incoming hit.
            BeingHitMask1.gameObject.SetActive(false);
            BeingHitMask1.fillPercent = 0.1f;

            AwpObject = AimAwpUIObject.transform.FindChild("Awp").gameObject;
            AwpImage = AwpObject.transform.FindChild("AwpImage").gameObject.GetComponent<Image>();
            AwpObject.SetActive(false);

            NormalAim = AimAwpUIObject.transform.FindChild("NormalAim").gameObject;
            NormalAim.SetActive(false);

            PointAim = AimAwpUIObject.transform.FindChild("PointAim").gameObject;
            PointAim.SetActive(false);

            CrossAim = AimAwpUIObject.transform.FindChild("CrossAim").gameObject;
            CrossAimUp = SSJJ.Utility.UIUtility.FindImage("CrossAimUpBg");
            CrossAimRight = SSJJ.Utility.UIUtility.FindImage("CrossAimRightBg");
            CrossAimDown = SSJJ.Utility.UIUtility.FindImage("CrossAimDownBg");
            CrossAimLeft = SSJJ.Utility.UIUtility.FindImage("CrossAimLeftBg");

            // Rest positions of the cross arms are recorded before any offset, so SetCrossAimSize
            // places arms relative to these instead of compounding previous offsets.
            UpPos = CrossAimUp.transform.localPosition;
            RightPos = CrossAimRight.transform.localPosition;
            DownPos = CrossAimDown.transform.localPosition;
            LeftPos = CrossAimLeft.transform.localPosition;

            CrossAim.SetActive(false);

            AimImage = NormalAim.GetComponent<Image>();

            DamageAim1 = SSJJ.Utility.UIUtility.FindImage("DamageAim1");
            DamageAim2 = SSJJ.Utility.UIUtility.FindImage("DamageAim2");
            DamageAim3 = SSJJ.Utility.UIUtility.FindImage("DamageAim3");
            DamageAim4 = SSJJ.Utility.UIUtility.FindImage("DamageAim4");

            NormalBig = Loader.AssetManager.GetSprite("FX/fx_asset", "aim_normal_big", "aim");
            NormalMedium = Loader.AssetManager.GetSprite("FX/fx_asset", "aim_normal_medium", "aim");
            NormalSmall = Loader.AssetManager.GetSprite("FX/fx_asset", "aim_normal_small", "aim");
            TargetBig = Loader.AssetManager.GetSprite("FX/fx_asset", "aim_target_big", "aim");
            TargetMedium = Loader.AssetManager.GetSprite("FX/fx_asset", "aim_target_medium", "aim");
            TargetSmall = Loader.AssetManager.GetSprite("FX/fx_asset", "aim_target_small", "aim");
            TargetAdd = Loader.AssetManager.GetSprite("FX/fx_asset", "aim_addblood", null);
            CircleSprite = Loader.AssetManager.GetSprite("FX/fx_asset", "Aim_Circle", null);
            AN94 = Loader.AssetManager.GetSprite("FX/fx_asset", "aim_an94", null);
			NormalAwp = Loader.AssetManager.GetSprite ("FX/fx_asset", "awp", null);
            
            AimImage.sprite = NormalBig;
        }

        public void SetAim(AimState state, AimSize size)
        {
            // Skips all work when the pair is unchanged. UpdateAim also writes currentState and
            // currentSize, so a following SetAim with the same pair returns here.
            if (state == currentState && size == currentSize)
                return;
            currentState = state;
            currentSize = size;
            AimImage.transform.localScale = Vector3.one;
            AimImage.color = Color.white;
			if (state == AimState.None) {
				NormalAim.SetActive (false);
				AwpObject.SetActive (false);
			} else if (state == AimState.Awp) {
				NormalAim.SetActive (false);
				AwpObject.SetActive (true);
				AwpImage.sprite = NormalAwp;
			} else if (state == AimState.Awp_Hero) {
				// On the call that first loads HeroAwp, the normal sniper sprite is shown; HeroAwp
				// is used from the next call that reaches this branch.
				if (HeroAwp == null) {
					HeroAwp = BattleUtility.LoadAsset<Sprite> ("Weapons/weapon_awm_hero", "hero_awp");
					NormalAim.SetActive (false);
					AwpObject.SetActive (true);
					AwpImage.sprite = NormalAwp;
				} else {
					NormalAim.SetActive (false);
					AwpObject.SetActive (true);
					AwpImage.sprite = HeroAwp;
				}
			} else {
				NormalAim.SetActive(true);
				AwpObject.SetActive(false);
				if (state == AimState.Normal)
				{
					AimImage.transform.localScale = Vector3.one;
					// A size without a case here leaves the previous sprite on AimImage.
					switch (size)
					{
						case AimSize.Big:
							AimImage.sprite = NormalBig;
							break;
						case AimSize.Medium:
							AimImage.sprite = NormalMedium;
							break;
						case AimSize.Small:
							AimImage.sprite = NormalSmall;
							break;
					}
				}
				else if (state == AimState.Target)
				{
					AimImage.transform.localScale = Vector3.one;
					switch (size)
					{
						case AimSize.Big:
							AimImage.sprite = TargetBig;
							break;
						case AimSize.Medium:
							AimImage.sprite = TargetMedium;
							break;
						case AimSize.Small:
							AimImage.sprite = TargetSmall;
							break;
					}
				}
				else if (state == AimState.Add)
				{
					AimImage.sprite = TargetAdd;
					// The add-blood mark is drawn at 0.6 scale and tinted green; AN94 below uses
					// 0.2 scale.
					AimImage.transform.localScale = Vector3.one * 0.6f;
					AimImage.color = Color.green;
				}
				else if (state == AimState.AN94)
				{
					AimImage.sprite = AN94;
					AimImage.transform.localScale = Vector3.one * 0.2f;
				}
			}
        }

        public void UpdateAim(AimState state, AimSize size)
        {
            // SetAimType runs only when the configured type differs from the cached one, so arm
            // stretching is applied once per change, not every call.
            if (aimType != LoadAimType())
            {
                aimType = LoadAimType();
                SetAimType(aimType);
            }

            // HideAim overrides the caller, routing everything to the branch that hides all aim
            // objects.
            if (HideAim)
                state = AimState.None;

            AimType type = AimType.None;
            switch (state)
            {
                case AimState.None:
                    type = AimType.None;
                    break;
                case AimState.Normal:
                case AimState.Target:
                    // Normal and Target follow the player's configured aim type; the other states
                    // force a fixed type.
                    type = aimType;
                    break;
                case AimState.Add:
                    type = AimType.AddBlood;
                    break;
                case AimState.Awp:
                    type = AimType.Awp;
                    break;
					case AimState.Awp_Hero:
					type = AimType.Awp_Hero;
					break;
				case AimState.AN94:
					type = AimType.Point;
					break;
            }

            currentState = state;
            currentSize = size;

            switch (type)
            {
                case AimType.Cross:
                    SetCrossAimState();
                    SetCrossAimSize(AimType.Cross, size);
                    break;
                case AimType.SmallCross:
                    SetCrossAimState();
                    SetCrossAimSize(AimType.SmallCross, size);
                    break;
                    
                case AimType.AddBlood:
                    AimImage.sprite = TargetAdd;
                    SetNormalAimState();
                    break;

                case AimType.Circle:
                    AimImage.sprite = CircleSprite;
                    SetCircleAimState();
                    SetCircleAimSize(type, size);
                    break;

                // Point leaves every aim object as it already is.
                case AimType.Point:
                    break;

                case AimType.Awp:
                    PointAim.SetActive(false);
                    CrossAim.SetActive(false);
                    NormalAim.SetActive(false);
                    AwpObject.SetActive(true);
                    AwpImage.sprite = NormalAwp;
                    break;
				
				case AimType.Awp_Hero:
					if (HeroAwp == null) {
						HeroAwp = BattleUtility.LoadAsset<Sprite> ("Weapons/weapon_awm_hero", "hero_awp");
						PointAim.SetActive (false);
						CrossAim.SetActive (false);
						NormalAim.SetActive (false);
						AwpObject.SetActive (true);
						AwpImage.sprite = NormalAwp;
					} else {
						PointAim.SetActive (false);
						CrossAim.SetActive (false);
						NormalAim.SetActive (false);
						AwpObject.SetActive (true);
						AwpImage.sprite = HeroAwp;
					}
					break;

                // AimType.None and any type without its own case hide all four aim objects.
                default:
                    PointAim.SetActive(false);
                    CrossAim.SetActive(false);
                    NormalAim.SetActive(false);
                    AwpObject.SetActive(false);
                    break;
            }

            // Runs after the switch: AddBlood is set to half scale, and every other type is set to
            // unit scale.
            AimImage.transform.localScale = type == AimType.AddBlood ? Vector3.one * 0.5f : Vector3.one;
        }

        public void SetAimType(AimType type)
        {
            switch (type)
            {
                case AimType.Cross:
                    // Arms are stretched only along Y: Big_Scale 2 doubles arm length for Cross,
                    // while SmallCross keeps it at 1. Other types leave the arms untouched.
                    SetCrossAimScale(Big_Scale);
                    break;
                case AimType.SmallCross:
                    SetCrossAimScale(1);
                    break;
            }
        }

        private AimType LoadAimType()
        {
            return BattleConfig.AimType;
        }

        private void SetCrossAimScale(float scale)
        {
            CrossAimUp.transform.localScale = new Vector3(1,scale,1);
            CrossAimRight.transform.localScale = new Vector3(1, scale, 1);
            CrossAimDown.transform.localScale = new Vector3(1, scale, 1);
            CrossAimLeft.transform.localScale = new Vector3(1, scale, 1);
        }

        public void SetNormalAimState()
        {
            PointAim.SetActive(false);
            AwpObject.SetActive(false);
            CrossAim.SetActive(false);
            AimImage.gameObject.SetActive(true);
        }

        public void SetCircleAimState()
        {
            AwpObject.SetActive(false);
            CrossAim.SetActive(false);
            PointAim.SetActive(true);
            AimImage.gameObject.SetActive(true);
        }

        public void SetCrossAimState()
        {
            PointAim.SetActive(false);
            AwpObject.SetActive(false);
            AimImage.gameObject.SetActive(false);
            CrossAim.SetActive(true);
        }

        public Vector3 UpPos;
        public Vector3 RightPos;
        public Vector3 DownPos;
        public Vector3 LeftPos;
        public void SetCrossAimSize(AimType type, AimSize size)
        {
            // SizeChange runs first so the arm offset uses this call's eased aimSize.
            SizeChange(type, size);
            float delta = 1;
            switch (type)
            {
                case AimType.Cross:
                    delta = this.Big_Delta;
                    break;

                case AimType.SmallCross:
                    delta = this.Small_Delta;
                    break;
            }
            
            // Each arm moves from its rest position along its own up axis by aimSize times delta.
            // With Cross and aimSize near Big_BigSize 1.5, delta 10 gives an offset of about 15
            // units.
            CrossAimUp.transform.localPosition = UpPos + CrossAimUp.transform.up * aimSize * delta;
            CrossAimRight.transform.localPosition = RightPos + CrossAimRight.transform.up * aimSize * delta;
            CrossAimDown.transform.localPosition = DownPos + CrossAimDown.transform.up * aimSize * delta;
            CrossAimLeft.transform.localPosition = LeftPos + CrossAimLeft.transform.up * aimSize * delta;
        }

        public void SetCircleAimSize(AimType type, AimSize size)
        {
            SizeChange(type, size);
            // Circle size is a uniform scale of AimImage equal to the eased aimSize.
            AimImage.transform.localScale = Vector3.one * aimSize;
        }

        void SizeChange(AimType type, AimSize size)
        {
            // Cross and SmallCross never set smallSize, so AimSize.Small eases them toward 0,
            // which pulls the arms back to their rest positions. Unlisted types ease toward 0 for
            // every size.
            float smallSize = 0, mediumSize = 0, bigSize = 0;
            switch (type)
            {
                case AimType.Cross:
                    mediumSize = Big_MediumSize;
                    bigSize = Big_BigSize;
                    break;

                case AimType.Circle:
                    smallSize = Circle_SmallSize;
                    mediumSize = Circle_MediumSize;
                    bigSize = Circle_BigSize;
                    break;

                case AimType.SmallCross:
                    mediumSize = Small_MediumSize;
                    bigSize = Small_BigSize;
                    break;
            }

            switch (size)
            {
                case AimSize.Small:
                    // With lerpSpeed 0.1, each call covers a tenth of the remaining gap. From 1
                    // toward 1.5 that gives 1.05, then 1.095, approaching the target over repeated
                    // frames.
                    aimSize = Mathf.Lerp(aimSize, smallSize, lerpSpeed);
                    break;

                case AimSize.Medium:
                    aimSize = Mathf.Lerp(aimSize, mediumSize, lerpSpeed);
                    break;

                case AimSize.Big:
                    aimSize = Mathf.Lerp(aimSize, bigSize, lerpSpeed);
                    break;
            }
        }

        private void SetCrossAimColor(Color color)
        {
            // Tints the first child image of each arm, not the arm background itself.
            CrossAimUp.transform.GetChild(0).GetComponent<Image>().color = color;
            CrossAimRight.transform.GetChild(0).GetComponent<Image>().color = color;
            CrossAimDown.transform.GetChild(0).GetComponent<Image>().color = color;
            CrossAimLeft.transform.GetChild(0).GetComponent<Image>().color = color;
        }

        public void OnChangeAim(float damage, bool hitHead)
        {
            // The flag is consumed by the next UpdateHitEffect. Several hits before then add their
            // scale together, but only the last hitHead value is kept.
            hit = true;
            this.hitHead = hitHead;
            // Damage grows the marker by 1.5 per 100 damage: 40 damage adds 0.6.
            DamageScale += damage / 100 * 1.5f;
        }

        public void UpdateHitEffect()
        {
            // Without a local player entity, nothing is updated, not even the fade.
            if (MyPlayerManager.Instance.MyEntity == null)
                return;
            if (MyPlayerManager.Instance.MyEntity.IsDead)
            {
                // A dead player drops any pending hit, so the markers take the fade path instead.
                hit = false;
            }
            if (hit)
            {
                hit = false;
                HitEnemy(hitHead);
            }
                
            else
            {
                NotHitEnemy();
            }
            // OnChange runs on both paths so the clamp and marker scale are applied every call.
            OnChange();
        }

        public void HitEnemy(bool hitHead)
        {
            // Each hit restores full alpha. originScale is taken only at the first hit of a
            // streak, so it includes the damage already added for that hit.
            DamageAlpha = 1;
            if (!startChange)
            {
                startChange = true;
                originScale = DamageScale;
            }
                
            if (hitHead)
            {
                // Head hits use red markers and body hits use white, both at the current alpha.
                DamageAim1.color = DamageAim2.color = DamageAim3.color = DamageAim4.color = new Color(Color.red.r, Color.red.g, Color.red.b, DamageAlpha);
                DamageAim1.setActive(DamageAlpha != 0);
            }
            else
            {
                DamageAim1.color = DamageAim2.color = DamageAim3.color = DamageAim4.color = new Color(1,1,1, DamageAlpha);
                DamageAim1.setActive(DamageAlpha != 0);
            }
        }

        public void NotHitEnemy()
        {
            // With AlphaLerpSpeed 2, alpha falls from 1 to 0 in half a second of calls without
            // hits.
            DamageAlpha -= Time.deltaTime * AlphaLerpSpeed;
            DamageAlpha = Mathf.Clamp(DamageAlpha, 0, 1);

            // Each call halves the gap between DamageScale and originScale, so grown markers
            // shrink back quickly.
            DamageScale = Mathf.Lerp(DamageScale, originScale, 0.5f);

            // The RGB is read from DamageAim3, and all four markers share it, so only alpha
            // changes here and the red or white tint from the last hit is kept.
            DamageAim1.color = DamageAim2.color = DamageAim3.color = DamageAim4.color = new Color(DamageAim3.color.r, DamageAim3.color.g, DamageAim3.color.b, DamageAlpha);

            DamageAim1.setActive(DamageAlpha != 0);
        }

        public void OnChange()
        {
            // Below 0.2 alpha (about 0.4 seconds after a hit), the streak ends. originScale
            // becomes 0, so later calls pull DamageScale down until the clamp holds it at
            // minScale.
            if (DamageAlpha < 0.2f)
            {
                startChange = false;
                originScale = 0;
            }
            // The scale is clamped to 0.5 through 2.5 and applied only to Y, lengthening the
            // markers.
            DamageScale = Mathf.Clamp(DamageScale, minScale, maxScale);

            DamageAim1.transform.localScale = DamageAim2.transform.localScale = DamageAim3.transform.localScale = DamageAim4.transform.localScale = new Vector3(1, DamageScale, 1);
        }

        public void BeHitEffect(BeingHitEventEntity beingHitEvent)
        {
            Camera camera = Camera.main;
            PlayerEntity entity = MyPlayerManager.Instance.MyEntity;
            if (camera == null || entity == null)
                return;

            float ori_damage = beingHitEvent.damage;

            // Indicator fill grows with damage relative to max HP. With MaxHP 100, a 50-damage hit
            // gives 0.05 + 0.5 * 0.15 = 0.125.
            float damage = 0.05f + ori_damage / entity.MaxHP * 0.15f;

            // The event's Z is passed as the vector's y and Y as its z, swapping those axes of the
            // source position.
            ShowDamageDir(RenderManager.Instance.FirstPerson.nodeEye.transform, damage, new Vector3(beingHitEvent.X, beingHitEvent.Z, beingHitEvent.Y));
        }

        public void ShowDamageDir(Transform MyTrans, float damage, Vector3 shootPosition)
        {
            Transform _transform = MyTrans;
            var _matrix = new Matrix4x4();
            // Rows of right, up and forward form the inverse of the eye's rotation, so
            // MultiplyVector below expresses the shooter offset in eye-local axes: x right, y up,
            // z forward.
            _matrix.SetRow(0, _transform.right);
            _matrix.SetRow(1, _transform.up);
            _matrix.SetRow(2, _transform.forward);

            shootPosition = _matrix.MultiplyVector(shootPosition - _transform.position);

            float length = UnityEngine.Random.Range(Screen.height * 0.1f, Screen.height * 0.3f);

            // The up component is dropped and forward becomes screen y, so a shooter ahead puts
            // the indicator at the top of the screen and a shooter to the right puts it on the
            // right.
            shootPosition = new Vector3(shootPosition.x, shootPosition.z, 0);
            Vector3 dir = new Vector3(shootPosition.x, shootPosition.y, 0);

            var beHitMask1 = InstantiateHelper.Instance.InstantiateT<CircleImage>(BeingHitMask1, "null", "null");
            beHitMask1.transform.SetParent(BeingHitMask1.transform.parent);
            // The clone sits 150 units from the center in that direction. If the shooter is
            // straight above or below, the normalized vector is zero and it lands at the center.
            beHitMask1.transform.localPosition = shootPosition.normalized * 150;
            beHitMask1.transform.localScale = Vector3.one * 1.5f;
            // Rotating the clone so its up axis points along dir orients the mask toward the
            // shooter.
            beHitMask1.transform.up = dir;
            // Fill is capped at 0.2, so heavy hits never draw more than a fifth of the circle.
            beHitMask1.fillPercent = damage > 0.2f ? 0.2f : damage;
            Vector3 oriPos = beHitMask1.transform.position;
            // The clone slides 10 units back along its up axis over 0.2 seconds. Both tweens use
            // the clone as their id, so they can be found by that object.
            beHitMask1.transform.DOMove(-10 * beHitMask1.transform.up + oriPos, 0.2f).SetEase(Ease.OutCubic).SetId(beHitMask1);
            beHitMask1.color = Color.white;
            beHitMask1.DOFade(0, 0.4f).SetDelay(0.1f).SetId(beHitMask1);
            // The clone is handed off for destruction after one second. The callback passed along
            // restores its white color and starting position.
            SSJJ.Utility.InstantiateHelper.Instance.Destroy(beHitMask1, 1,
                () =>
                {
                    beHitMask1.color = Color.white;
                    beHitMask1.transform.position = oriPos;
                });
        }

        public GameObject AddUI(AssetBundle bundle, string name, bool visible = true)
        {
            // UIPool and UICamera are looked up by name, so both objects must exist in the scene
            // before any Aim is constructed.
            Transform UIPool = GameObject.Find("UIPool").transform;
            Camera UICamera = GameObject.Find("UICamera").GetComponent<Camera>();

            if (bundle == null)
                Debug.LogError("Null Bundle");

            // The prefab is fetched by name from the FX/fx_asset bundle path.
            GameObject obj = UnityEngine.Object.Instantiate<GameObject>(Loader.AssetManager.GetGameObject("FX/fx_asset", name));
            obj.name = name;
            obj.transform.SetParent(UIPool.transform);

            Canvas canvas = obj.GetComponent<Canvas>();
            // A ScreenSpaceCamera canvas bound to UICamera makes the aim render through the UI
            // camera rather than as an overlay.
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = UICamera;

            if (!visible)
                obj.SetActive(false);

            return obj;
        }

    }
}
