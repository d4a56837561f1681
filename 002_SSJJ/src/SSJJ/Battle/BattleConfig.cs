/*
 * Keeps the player's battle settings as static fields shared by the whole process: look
 * sensitivities, field-of-view values, on/off toggles, and the position, scale and alpha of each
 * on-screen control. It also moves these values to and from the key-value store behind
 * UserDataManager. Load chooses between two key layouts: if the marker key button_fire_x_anchor
 * exists it calls LoadNewData, which reads positions from keys ending in _anchor, otherwise it
 * reads positions from keys without that suffix. SaveNewData always writes the _anchor keys, so
 * after one such save the next Load takes the newer branch. Until Load or LoadNewData runs, the
 * fields without initializers hold zero or false.
 */
using UnityEngine;
using Loader;
using SSJJ.Render.FX;

namespace SSJJ.Battle
{
    /// <summary>
    /// Every member is static, so there is no per-instance state: any code that writes a field here
    /// changes the value that all other readers see. Reads and writes are plain field accesses with
    /// no locking.
    /// </summary>
    public class BattleConfig
    {
        /// <summary>
        /// These are the base look sensitivities. When the keys sensitivity_x and sensitivity_y are
        /// absent, Load falls back to SenXDefault and SenYDefault (4 and 2.5). Before any load they
        /// are 0f, because they have no initializer.
        /// </summary>
        public static float SensitivityX;
        public static float SensitivityY;

        /// <summary>
        /// This is the fallback that both load branches use for SensitivityX. Reset assigns the
        /// literal 4f instead of this constant; the two are equal today, but changing only this
        /// constant would not change what Reset restores.
        /// </summary>
        public const float SenXDefault = 4;
        public const float SenYDefault = 2.5f;
        /// <summary>
        /// These are the per-weapon-class horizontal sensitivities. Each is loaded from its own
        /// sensitivity_x_* key, with the matching *Default constant as the fallback, and Reset also
        /// restores each one from its constant.
        /// </summary>
        public static float SensitivityXKnife;
        public static float SensitivityXPrecise;
        public static float SensitivityXRifle;
        public static float SensitivityXShoot;


        /// <summary>
        /// These are the fallbacks for the four per-class horizontal sensitivities. Load,
        /// LoadNewData and Reset all refer to these constants by name, so a change here reaches
        /// every reset and missing-key path.
        /// </summary>
        public const float SensitivityXKnifeDefault = 1.0f;
        public const float SensitivityXPreciseDefault = 1.6f;
        public const float SensitivityXRifleDefault = 1.5f;
        public const float SensitivityXShootDefault = 2.4f;

        /// <summary>
        /// These are the fallbacks for the four FOV fields, used when the fov, fov_awp, fov_awp_1
        /// or fov_rifle keys are absent.
        /// </summary>
        public const float FOVDefault = 80f;
        public const float FOVAWPDefault = 20f;
        /// <summary>
        /// Reset writes the literal 5f to FOVAWP_1 rather than this constant; the values match
        /// today, but they must be kept equal by hand.
        /// </summary>
        public const float FOVAWP_1Default = 5f;
        public const float FOVRifleDefault = 30f;
        /// <summary>
        /// The horizontal view angle of a sniper scope at its second zoom step (the weapons set the
        /// player Fov to 40 and then 10).
        /// </summary>
        public const int SNIPER_H_ANGLE_1 = 10;
        /// <summary>
        /// Load, LoadNewData and Reset all use the literal 0.5f for MusicOn rather than this
        /// constant. Only the matching value keeps them consistent.
        /// </summary>
        public const float MusicOnDefault = 0.5f;
        /// <summary>
        /// No method in this class assigns YawSpeed from this constant. The YawSpeed field starts
        /// at true from its own initializer and is neither loaded nor saved here.
        /// </summary>
        public const bool YawSpeedDefault = false;

        /// <summary>
        /// These equal the literal 1f that the load branches use as the fallback for fire,
        /// fire-precise and switch-bag scale and alpha. The load branches and ResetAnchorPos never
        /// read these six constants by name.
        /// </summary>
        public const float ButtonFireScaleDefault = 1f;
        public const float ButtonFireAlphaDefault = 1f;
        public const float ButtonFirePreciseScaleDefault = 1f;
        public const float ButtonFirePreciseAlphaDefault = 1f;
        public const float ButtonSwitchBagScaleDefault = 1f;
        public const float ButtonSwitchBagAlphaDefault = 1f;

        /// <summary>
        /// Load, LoadNewData and Reset use the literals false, true, false and true for SmoothOn,
        /// AutoAdsorb, IsPrecision and BecomeHero. These literals match these constants by value
        /// only.
        /// </summary>
        public const bool SmoothOnDefault = false;
        public const bool AutoAdsorbDefault = true;
        public const bool PrecisionDefault = false;
        public const bool BecomeHeroDefault = true;


        /// <summary>
        /// These are the live FOV values. They stay 0f until a load assigns them, and Reset
        /// restores them from the *Default constants.
        /// </summary>
        public static float FOV;
        public static float FOVAWP;
        public static float FOVAWP_1;
        public static float FOVRifle;
        public static float MusicOn;
        /// <summary>
        /// ShowDebugInfo, SmoothOn and YawSpeed carry initializers. Of the three, only SmoothOn is
        /// persisted (key battle_smooth_on). The others, ManualKnifeAttack, AutoFire and
        /// AutoChangeToHero, are never loaded or saved by this class, so they return to their
        /// initializers on every process start.
        /// </summary>
        public static bool ShowDebugInfo = false;
        public static bool SmoothOn = false;
        public static bool YawSpeed = true;
        public static bool ManualKnifeAttack = true;
        public static bool AutoFire = true;
        public static bool AutoChangeToHero = true;
        /// <summary>
        /// This starts at -1 and is neither loaded nor saved here.
        /// </summary>
        public static int LastWeaponID = -1;

        /// <summary>
        /// This is the live position of the fire control; every load branch and ResetAnchorPos
        /// overwrite it. Load assigns .x and .y separately, which compiles only because this is a
        /// field. As a property, the Vector2 struct copy would make those member assignments a
        /// compile error.
        /// </summary>
        public static Vector2 ButtonFirePosition = new Vector2(0, 0);
        /// <summary>
        /// This is public and mutable, not const. It is read only by the legacy branch of Load as
        /// the fallback when button_fire_x or button_fire_y is missing.
        /// </summary>
        public static Vector2 ButtonFirePositionDefault = new Vector2(400, -50);

        /// <summary>
        /// This is the fallback used by LoadNewData and the value ResetAnchorPos restores. For the
        /// fire control it equals ButtonFirePositionDefault, (400, -50), so both branches land it
        /// in the same place. That is not true for most other controls.
        /// </summary>
        private static Vector2 ButtonFireAnchorPosition = new Vector2(400, -50);

        /// <summary>
        /// This is the live position of the precise-fire control. Both load branches replace it
        /// with (-300, 50) whenever NewBieScene.instance is not null.
        /// </summary>
        public static Vector2 ButtonFirePrecisePosition = new Vector2(0, 0);
        public static Vector2 ButtonFirePrecisePositionDefault = new Vector2(-400, 50);

        /// <summary>
        /// This matches ButtonFirePrecisePositionDefault at (-400, 50), so the fallback is the same
        /// in both load branches and in ResetAnchorPos.
        /// </summary>
        private static Vector2 ButtonFirePreciseAnchorPosition = new Vector2(-400, 50);


        public static Vector2 ButtonSwitchPosition = new Vector2(0, 0);
        /// <summary>
        /// This is the legacy-branch fallback. The anchor fallback below is (-208, 68), so with no
        /// stored key the switch control's x becomes 432 after the legacy branch but -208 after
        /// LoadNewData.
        /// </summary>
        public static Vector2 ButtonSwitchPositionDefault = new Vector2(432f, -292f);

        /// <summary>
        /// The field names are shortened here, but the stored keys are button_switchbag_x,
        /// button_switchbag_y and their _anchor forms.
        /// </summary>
        public static Vector2 ButtonSwitchBagPos = new Vector2(0, 0);
        public static Vector2 ButtonSwitchBagPosDef = new Vector2(-305, -292);

        /// <summary>
        /// These two anchors are the LoadNewData fallbacks and the ResetAnchorPos targets for the
        /// switch and switch-bag controls.
        /// </summary>
        private static Vector2 ButtonSwitchAnchorPosition = new Vector2(-208, 68);
        private static Vector2 ButtonSwitchBagAnchorPos = new Vector2(-945, 68);

        /// <summary>
        /// Unlike the const defaults above, these are static fields that can be assigned. Any write
        /// to them changes what Load, LoadNewData and ResetAnchorPos fall back to for the rest of
        /// the process.
        /// </summary>
        public static float ButtonSwitchScaleDefault = 1.0f;
        public static float ButtonSwitchAlphaDefault = 1.0f;


        public static Vector2 ButtonReloadPosition = new Vector2(0, 0);
        /// <summary>
        /// This is used only by Load's legacy branch. LoadNewData and ResetAnchorPos use
        /// ButtonReloadAnchorPosition, (-311, 68), instead.
        /// </summary>
        public static Vector2 ButtonReloadPositionDefault = new Vector2(329, -292);

        private static Vector2 ButtonReloadAnchorPosition = new Vector2(-311, 68);

        /// <summary>
        /// These are mutable statics, like the switch scale and alpha defaults. Both load branches
        /// and ResetAnchorPos read them by name.
        /// </summary>
        public static float ButtonReloadScaleDefault = 1f;
        public static float ButtonReloadAlphaDefault = 1f;

        public static Vector2 ButtonJumpPosition = new Vector2(0, 0);
        /// <summary>
        /// This is the legacy fallback for the jump control; the anchor fallback is (-56, -41).
        /// </summary>
        public static Vector2 ButtonJumpPositionDefault = new Vector2(584, -39.5f);

        private static Vector2 ButtonJumpAnchorPosition = new Vector2(-56, -41);

        public static float ButtonJumpScaleDefault = 1f;
        public static float ButtonJumpAlphaDefault = 1f;

        public static Vector2 ButtonDuckPosition = new Vector2(0, 0);
        /// <summary>
        /// This is the legacy fallback for the duck control; the anchor fallback is (96, 60).
        /// </summary>
        public static Vector2 ButtonDuckPositionDefault = new Vector2(-544, -300);

        private static Vector2 ButtonDuckAnchorPosition = new Vector2(96, 60);
        public static float ButtonDuckScaleDefault = 1f;
        public static float ButtonDuckAlphaDefault = 1f;

        public static Vector2 ButtonBayonetPosition = new Vector2(0, 0);
        /// <summary>
        /// This is the legacy fallback for the bayonet control; the anchor fallback is (-52, -152).
        /// </summary>
        public static Vector2 ButtonBayonetPositionDefault = new Vector2(588, -151.5f);

        private static Vector2 ButtonBayonetAnchorPosition = new Vector2(-52, -152);
        public static float ButtonBayonetScaleDefault = 1f;
        public static float ButtonBayonetAlphaDefault = 1f;

        public static Vector2 ButtonBombPosition = new Vector2(0, 0);
        /// <summary>
        /// The legacy fallback and the anchor (-52, 70) share y = 70 and differ only in x.
        /// </summary>
        public static Vector2 ButtonBombPositionDefault = new Vector2(588, 70);

        private static Vector2 ButtonBombAnchorPosition = new Vector2(-52, 70);
        public static float ButtonBombScaleDefault = 1f;
        public static float ButtonBombAlphaDefault = 1f;


        public static Vector2 ButtonCloseFirePosition = new Vector2(0, 0);
        /// <summary>
        /// This default and the anchor below are both (-420, 146), so this control's fallback does
        /// not depend on which load branch ran.
        /// </summary>
        public static Vector2 ButtonCloseFirePositionDefault = new Vector2(-420, 146);

        private static Vector2 ButtonCloseFireAnchorPosition = new Vector2(-420, 146);
        public static float ButtonCloseFireScaleDefault = 1f;
        public static float ButtonCloseFireAlphaDefault = 1f;

        /// <summary>
        /// With no initializer, this starts as default(Vector2), which is (0, 0), the same as the
        /// explicit initializers on the other position fields.
        /// </summary>
        public static Vector2 HeroButtonPosition;
        public static Vector2 HeroButtonPositionDefault = new Vector2(230f, -292f);

        private static Vector2 HeroButtonAnchorPosition = new Vector2(-420f, 68f);
        public static float HeroButtonScaleDefault = 1f;
        public static float HeroButtonAlphaDefault = 1f;

        /// <summary>
        /// This is the live joystick position. It has no initializer, and its keys are joystick_x,
        /// joystick_y and the _anchor forms, without the button_ prefix that the other controls
        /// use.
        /// </summary>
        public static Vector2 JoystickPosition;
        public static Vector2 JoystickPositionDefault = new Vector2(-400f, -165f);

        private static Vector2 JoystickAnchorPosition = new Vector2(240, 200);
        public static float JoystickScaleDefault = 1f;
        public static float JoystickAlphaDefault = 1f;

        public static Vector2 ButtonOneSizePosition = new Vector2(0, 0);
        /// <summary>
        /// This default and the anchor are both (-420, -12), so either branch gives the same
        /// fallback.
        /// </summary>
        public static Vector2 ButtonOneSizePositionDefault = new Vector2(-420, -12);

        private static Vector2 ButtonOneSizeAnchorPosition = new Vector2(-420, -12);
        public static float ButtonOneSizeScaleDefault = 1f;
        public static float ButtonOneSizeAlphaDefault = 1f;

        public static Vector2 ButtonManualKnifeAttackPosition = new Vector2(0, 0);
        /// <summary>
        /// This is the legacy fallback for the manual knife attack control; the anchor fallback is
        /// (905, 65).
        /// </summary>
        public static Vector2 ButtonManualKnifeAttackPositionDefault = new Vector2(275, -296);

        private static Vector2 ButtonManualKnifeAttackAnchorPosition = new Vector2(905, 65);
        public static float ButtonManualKnifeAttackScaleDefault = 1f;
        public static float ButtonManualKnifeAttackAlphaDefault = 1f;

        public static Vector2 ButtonSelectWeaponsPosition = new Vector2(0, 0);
        /// <summary>
        /// This is the legacy fallback for the select-weapons control; the anchor fallback is (-88,
        /// -6).
        /// </summary>
        public static Vector2 ButtonSelectWeaponsPositionDefault = new Vector2(552, 349);

        private static Vector2 ButtonSelectWeaponsAnchorPosition = new Vector2(-88, -6);
        public static float ButtonSelectWeaponsScaleDefault = 1f;
        public static float ButtonSelectWeaponsAlphaDefault = 1f;


        /// <summary>
        /// Inside this class the simple name Debug resolves to this bool field before it resolves
        /// to UnityEngine.Debug. Logging from here therefore has to write UnityEngine.Debug in
        /// full.
        /// </summary>
        public static bool Debug = true;

        /// <summary>
        /// These are the live scale and alpha values for each control. They are 0f until Load,
        /// LoadNewData or ResetAnchorPos assigns them. Both load branches read them from the same
        /// suffix-less *_scale and *_alpha keys, so the two layouts differ only in positions.
        /// </summary>
        public static float ButtonFireScale;
        public static float ButtonFireAlpha;
        public static float ButtonFirePreciseScale;
        public static float ButtonFirePreciseAlpha;
        public static float ButtonSwitchScale;
        public static float ButtonSwitchAlpha;
        public static float ButtonSwitchBagScale;
        public static float ButtonSwitchBagAlpha;
        public static float ButtonReloadScale;
        public static float ButtonReloadAlpha;
        public static float ButtonJumpScale;
        public static float ButtonJumpAlpha;
        public static float ButtonDuckScale;
        public static float ButtonDuckAlpha;
        public static float ButtonBayonetScale;
        public static float ButtonBayonetAlpha;
        public static float ButtonBombScale;
        public static float ButtonBombAlpha;
        public static float ButtonCloseFireScale;
        public static float ButtonCloseFireAlpha;
        public static float HeroButtonScale;
        public static float HeroButtonAlpha;
        public static float JoystickScale;
        public static float JoystickAlpha;
        public static float ButtonOneSizeScale;
        public static float ButtonOneSizeAlpha;
        public static float ButtonManualKnifeAttackScale;
        public static float ButtonManualKnifeAttackAlpha;
        public static float ButtonSelectWeaponsScale;
        public static float ButtonSelectWeaponsAlpha;

        /// <summary>
        /// The field shares its name with its enum type, and C# still resolves AimType.SmallCross
        /// to the type member. Any load replaces this initializer; when the AimType key is missing,
        /// the load uses the enum value 0.
        /// </summary>
        public static AimType AimType = AimType.SmallCross;
        /// <summary>
        /// AutoAdsorb and BecomeHero have no initializer, so they are false until a load or Reset.
        /// Both load branches fall back to true for each of them.
        /// </summary>
        public static bool AutoAdsorb;
        public static bool IsPrecision = false;
        public static bool BecomeHero;

        /// <summary>
        /// This is false until loaded. Both load branches and Reset set it true when nothing is
        /// stored.
        /// </summary>
        public static bool SkyBoxOn;

        /// <summary>
        /// TacticalVoiceOn and TacticalMapOn are persisted as battle_TacticalVoice and
        /// battle_TacticalMap. ShowName is not persisted and keeps its initializer.
        /// </summary>
        public static bool TacticalVoiceOn;
        public static bool ShowName = true;
        public static bool TacticalMapOn;

        /// <summary>
        /// This is persisted as button_follow_mode by both SaveNewData and SaveMusic, and it falls
        /// back to false when the key is missing.
        /// </summary>
        public static bool ButtonFollowMode = false;
        public const bool ButtonFollowModeDefault = false;


        /// <summary>
        /// ManualKnifeAttack is not loaded, saved or reset by this class, so no method here reads
        /// this constant.
        /// </summary>
        public const bool ManualKnifeAttackDefault = true;
        public const bool SkyBoxOnDefault = true;
        public const bool TacticalVoiceOnDefault = true;
        public const bool TacticalMapOnDefault = true;

        /// <summary>
        /// Each setting is read only if its key exists, otherwise it takes its own fallback. A
        /// store holding only some keys therefore yields a mix of stored and default values, with
        /// no error.
        /// </summary>
        public static void Load()
        {
            // Only the fire button's _anchor x key decides the branch. If that key exists but
            // other _anchor keys do not, those positions fall back one by one to their private
            // anchors.
            if (HasNewData())
                LoadNewData();
            else
            {
                // The stored int is cast straight to AimType. A missing key yields enum value 0,
                // and no range check is made on the stored value.
                AimType = (AimType)(UserDataManager.UserDataExist("AimType") ? UserDataManager.GetUserDataInt("AimType") : 0);


                // The sensitivity and FOV keys are the same in both branches and in both save
                // methods, so these values round-trip no matter which layout is in use.
                SensitivityX = UserDataManager.UserDataExist("sensitivity_x") ? UserDataManager.GetUserDataFloat("sensitivity_x") : SenXDefault;
                SensitivityY = UserDataManager.UserDataExist("sensitivity_y") ? UserDataManager.GetUserDataFloat("sensitivity_y") : SenYDefault;
                SensitivityXKnife = UserDataManager.UserDataExist("sensitivity_x_knife") ? UserDataManager.GetUserDataFloat("sensitivity_x_knife") : SensitivityXKnifeDefault;
                SensitivityXPrecise = UserDataManager.UserDataExist("sensitivity_x_precise") ? UserDataManager.GetUserDataFloat("sensitivity_x_precise") : SensitivityXPreciseDefault;
                SensitivityXRifle = UserDataManager.UserDataExist("sensitivity_x_rifle") ? UserDataManager.GetUserDataFloat("sensitivity_x_rifle") : SensitivityXRifleDefault;
                SensitivityXShoot = UserDataManager.UserDataExist("sensitivity_x_shoot") ? UserDataManager.GetUserDataFloat("sensitivity_x_shoot") : SensitivityXShootDefault;
                FOV = UserDataManager.UserDataExist("fov") ? UserDataManager.GetUserDataFloat("fov") : FOVDefault;
                FOVAWP = UserDataManager.UserDataExist("fov_awp") ? UserDataManager.GetUserDataFloat("fov_awp") : FOVAWPDefault;
                FOVAWP_1 = UserDataManager.UserDataExist("fov_awp_1") ? UserDataManager.GetUserDataFloat("fov_awp_1") : FOVAWP_1Default;
                FOVRifle = UserDataManager.UserDataExist("fov_rifle") ? UserDataManager.GetUserDataFloat("fov_rifle") : FOVRifleDefault;

                // The legacy position keys have no _anchor suffix and fall back to the public
                // *PositionDefault vectors. No save method in this class writes these suffix-less
                // position keys; SaveNewData writes only the _anchor forms.
                ButtonFirePosition.x = UserDataManager.UserDataExist("button_fire_x") ? UserDataManager.GetUserDataFloat("button_fire_x") : ButtonFirePositionDefault.x;
                ButtonFirePosition.y = UserDataManager.UserDataExist("button_fire_y") ? UserDataManager.GetUserDataFloat("button_fire_y") : ButtonFirePositionDefault.y;
                ButtonFirePrecisePosition.x = UserDataManager.UserDataExist("button_fire_precise_x") ? UserDataManager.GetUserDataFloat("button_fire_precise_x") : ButtonFirePrecisePositionDefault.x;
                ButtonFirePrecisePosition.y = UserDataManager.UserDataExist("button_fire_precise_y") ? UserDataManager.GetUserDataFloat("button_fire_precise_y") : ButtonFirePrecisePositionDefault.y;
                // The literal 1f is the fallback here, equal by value to ButtonFireScaleDefault
                // and the other scale and alpha constants.
                ButtonFireScale = UserDataManager.UserDataExist("button_fire_scale") ? UserDataManager.GetUserDataFloat("button_fire_scale") : 1f;
                ButtonFireAlpha = UserDataManager.UserDataExist("button_fire_alpha") ? UserDataManager.GetUserDataFloat("button_fire_alpha") : 1f;
                ButtonFirePreciseScale = UserDataManager.UserDataExist("button_fire_precise_scale") ? UserDataManager.GetUserDataFloat("button_fire_precise_scale") : 1f;
                ButtonFirePreciseAlpha = UserDataManager.UserDataExist("button_fire_precise_alpha") ? UserDataManager.GetUserDataFloat("button_fire_precise_alpha") : 1f;
            
                // With no stored keys, this gives (432, -292) from ButtonSwitchPositionDefault.
                // LoadNewData would give (-208, 68) from the private anchor.
                ButtonSwitchPosition.x = UserDataManager.UserDataExist("button_switch_x") ? UserDataManager.GetUserDataFloat("button_switch_x") : ButtonSwitchPositionDefault.x;
                ButtonSwitchPosition.y = UserDataManager.UserDataExist("button_switch_y") ? UserDataManager.GetUserDataFloat("button_switch_y") : ButtonSwitchPositionDefault.y;
                ButtonSwitchScale = UserDataManager.UserDataExist("button_switch_scale") ? UserDataManager.GetUserDataFloat("button_switch_scale") : ButtonSwitchScaleDefault;
                ButtonSwitchAlpha = UserDataManager.UserDataExist("button_switch_alpha") ? UserDataManager.GetUserDataFloat("button_switch_alpha") : ButtonSwitchAlphaDefault;

                // The switch-bag fallbacks follow the fire control's pattern: the legacy default
                // vector for position and the literal 1f for scale and alpha.
                ButtonSwitchBagPos.x = UserDataManager.UserDataExist("button_switchbag_x") ? UserDataManager.GetUserDataFloat("button_switchbag_x") : ButtonSwitchBagPosDef.x;
                ButtonSwitchBagPos.y = UserDataManager.UserDataExist("button_switchbag_y") ? UserDataManager.GetUserDataFloat("button_switchbag_y") : ButtonSwitchBagPosDef.y;
                ButtonSwitchBagScale = UserDataManager.UserDataExist("button_switchbag_scale") ? UserDataManager.GetUserDataFloat("button_switchbag_scale") : 1f;
                ButtonSwitchBagAlpha = UserDataManager.UserDataExist("button_switchbag_alpha") ? UserDataManager.GetUserDataFloat("button_switchbag_alpha") : 1f;

                // The reload, jump, duck, bayonet and bomb blocks below have the same shape: x and
                // y from the legacy keys, then scale and alpha from the suffix-less keys, each
                // with its own *Default fallback.
                ButtonReloadPosition.x = UserDataManager.UserDataExist("button_reload_x") ? UserDataManager.GetUserDataFloat("button_reload_x") : ButtonReloadPositionDefault.x;
                ButtonReloadPosition.y = UserDataManager.UserDataExist("button_reload_y") ? UserDataManager.GetUserDataFloat("button_reload_y") : ButtonReloadPositionDefault.y;
                ButtonReloadScale = UserDataManager.UserDataExist("button_reload_scale") ? UserDataManager.GetUserDataFloat("button_reload_scale") : ButtonReloadScaleDefault;
                ButtonReloadAlpha = UserDataManager.UserDataExist("button_reload_alpha") ? UserDataManager.GetUserDataFloat("button_reload_alpha") : ButtonReloadAlphaDefault;

                ButtonJumpPosition.x = UserDataManager.UserDataExist("button_jump_x") ? UserDataManager.GetUserDataFloat("button_jump_x") : ButtonJumpPositionDefault.x;
                ButtonJumpPosition.y = UserDataManager.UserDataExist("button_jump_y") ? UserDataManager.GetUserDataFloat("button_jump_y") : ButtonJumpPositionDefault.y;
                ButtonJumpScale = UserDataManager.UserDataExist("button_jump_scale") ? UserDataManager.GetUserDataFloat("button_jump_scale") : ButtonJumpScaleDefault;
                ButtonJumpAlpha = UserDataManager.UserDataExist("button_jump_alpha") ? UserDataManager.GetUserDataFloat("button_jump_alpha") : ButtonJumpAlphaDefault;

                ButtonDuckPosition.x = UserDataManager.UserDataExist("button_duck_x") ? UserDataManager.GetUserDataFloat("button_duck_x") : ButtonDuckPositionDefault.x;
                ButtonDuckPosition.y = UserDataManager.UserDataExist("button_duck_y") ? UserDataManager.GetUserDataFloat("button_duck_y") : ButtonDuckPositionDefault.y;
                ButtonDuckScale = UserDataManager.UserDataExist("button_duck_scale") ? UserDataManager.GetUserDataFloat("button_duck_scale") : ButtonDuckScaleDefault;
                ButtonDuckAlpha = UserDataManager.UserDataExist("button_duck_alpha") ? UserDataManager.GetUserDataFloat("button_duck_alpha") : ButtonDuckAlphaDefault;

                ButtonBayonetPosition.x = UserDataManager.UserDataExist("button_bayonet_x") ? UserDataManager.GetUserDataFloat("button_bayonet_x") : ButtonBayonetPositionDefault.x;
                ButtonBayonetPosition.y = UserDataManager.UserDataExist("button_bayonet_y") ? UserDataManager.GetUserDataFloat("button_bayonet_y") : ButtonBayonetPositionDefault.y;
                ButtonBayonetScale = UserDataManager.UserDataExist("button_bayonet_scale") ? UserDataManager.GetUserDataFloat("button_bayonet_scale") : ButtonBayonetScaleDefault;
                ButtonBayonetAlpha = UserDataManager.UserDataExist("button_bayonet_alpha") ? UserDataManager.GetUserDataFloat("button_bayonet_alpha") : ButtonBayonetAlphaDefault;

                ButtonBombPosition.x = UserDataManager.UserDataExist("button_bomb_x") ? UserDataManager.GetUserDataFloat("button_bomb_x") : ButtonBombPositionDefault.x;
                ButtonBombPosition.y = UserDataManager.UserDataExist("button_bomb_y") ? UserDataManager.GetUserDataFloat("button_bomb_y") : ButtonBombPositionDefault.y;
                ButtonBombScale = UserDataManager.UserDataExist("button_bomb_scale") ? UserDataManager.GetUserDataFloat("button_bomb_scale") : ButtonBombScaleDefault;
                ButtonBombAlpha = UserDataManager.UserDataExist("button_bomb_alpha") ? UserDataManager.GetUserDataFloat("button_bomb_alpha") : ButtonBombAlphaDefault;

                // The close-fire and one-size controls have the same legacy default and anchor, so
                // for these two the choice of branch does not move an unsaved control.
                ButtonCloseFirePosition.x = UserDataManager.UserDataExist("button_closefire_x") ? UserDataManager.GetUserDataFloat("button_closefire_x") : ButtonCloseFirePositionDefault.x;
                ButtonCloseFirePosition.y = UserDataManager.UserDataExist("button_closefire_y") ? UserDataManager.GetUserDataFloat("button_closefire_y") : ButtonCloseFirePositionDefault.y;
                ButtonCloseFireScale = UserDataManager.UserDataExist("button_closefire_scale") ? UserDataManager.GetUserDataFloat("button_closefire_scale") : ButtonCloseFireScaleDefault;
                ButtonCloseFireAlpha = UserDataManager.UserDataExist("button_closefire_alpha") ? UserDataManager.GetUserDataFloat("button_closefire_alpha") : ButtonCloseFireAlphaDefault;

                ButtonOneSizePosition.x = UserDataManager.UserDataExist("button_onesize_x") ? UserDataManager.GetUserDataFloat("button_onesize_x") : ButtonOneSizePositionDefault.x;
                ButtonOneSizePosition.y = UserDataManager.UserDataExist("button_onesize_y") ? UserDataManager.GetUserDataFloat("button_onesize_y") : ButtonOneSizePositionDefault.y;
                ButtonOneSizeScale = UserDataManager.UserDataExist("button_onesize_scale") ? UserDataManager.GetUserDataFloat("button_onesize_scale") : ButtonOneSizeScaleDefault;
                ButtonOneSizeAlpha = UserDataManager.UserDataExist("button_onesize_alpha") ? UserDataManager.GetUserDataFloat("button_onesize_alpha") : ButtonOneSizeAlphaDefault;

                // The hero control's keys use the button_hero prefix, while the fields are named
                // HeroButton*.
                HeroButtonPosition.x = UserDataManager.UserDataExist("button_hero_x") ? UserDataManager.GetUserDataFloat("button_hero_x") : HeroButtonPositionDefault.x;
                HeroButtonPosition.y = UserDataManager.UserDataExist("button_hero_y") ? UserDataManager.GetUserDataFloat("button_hero_y") : HeroButtonPositionDefault.y;
                HeroButtonScale = UserDataManager.UserDataExist("button_hero_scale") ? UserDataManager.GetUserDataFloat("button_hero_scale") : HeroButtonScaleDefault;
                HeroButtonAlpha = UserDataManager.UserDataExist("button_hero_alpha") ? UserDataManager.GetUserDataFloat("button_hero_alpha") : HeroButtonAlphaDefault;

                // The joystick keys omit the button_ prefix. Renaming the field would not change
                // the keys, but renaming a key here without the matching change in SaveNewData
                // breaks the round trip silently.
                JoystickPosition.x = UserDataManager.UserDataExist("joystick_x") ? UserDataManager.GetUserDataFloat("joystick_x") : JoystickPositionDefault.x;
                JoystickPosition.y = UserDataManager.UserDataExist("joystick_y") ? UserDataManager.GetUserDataFloat("joystick_y") : JoystickPositionDefault.y;
                JoystickScale = UserDataManager.UserDataExist("joystick_scale") ? UserDataManager.GetUserDataFloat("joystick_scale") : JoystickScaleDefault;
                JoystickAlpha = UserDataManager.UserDataExist("joystick_alpha") ? UserDataManager.GetUserDataFloat("joystick_alpha") : JoystickAlphaDefault;

                // The stored keys run the words together as manualknifeattack, so they must be
                // matched exactly in SaveNewData.
                ButtonManualKnifeAttackPosition.x = UserDataManager.UserDataExist("button_manualknifeattack_x") ? UserDataManager.GetUserDataFloat("button_manualknifeattack_x") : ButtonManualKnifeAttackPositionDefault.x;
                ButtonManualKnifeAttackPosition.y = UserDataManager.UserDataExist("button_manualknifeattack_y") ? UserDataManager.GetUserDataFloat("button_manualknifeattack_y") : ButtonManualKnifeAttackPositionDefault.y;
                ButtonManualKnifeAttackScale = UserDataManager.UserDataExist("button_manualknifeattack_scale") ? UserDataManager.GetUserDataFloat("button_manualknifeattack_scale") : ButtonManualKnifeAttackScaleDefault;
                ButtonManualKnifeAttackAlpha = UserDataManager.UserDataExist("button_manualknifeattack_alpha") ? UserDataManager.GetUserDataFloat("button_manualknifeattack_alpha") : ButtonManualKnifeAttackAlphaDefault;

                ButtonSelectWeaponsPosition.x = UserDataManager.UserDataExist("button_selectweapons_x") ? UserDataManager.GetUserDataFloat("button_selectweapons_x") : ButtonSelectWeaponsPositionDefault.x;
                ButtonSelectWeaponsPosition.y = UserDataManager.UserDataExist("button_selectweapons_y") ? UserDataManager.GetUserDataFloat("button_selectweapons_y") : ButtonSelectWeaponsPositionDefault.y;
                ButtonSelectWeaponsScale = UserDataManager.UserDataExist("button_selectweapons_scale") ? UserDataManager.GetUserDataFloat("button_selectweapons_scale") : ButtonSelectWeaponsScaleDefault;
                ButtonSelectWeaponsAlpha = UserDataManager.UserDataExist("button_selectweapons_alpha") ? UserDataManager.GetUserDataFloat("button_selectweapons_alpha") : ButtonSelectWeaponsAlphaDefault;

                // Music is stored and read as a float level, not a bool, despite the On suffix.
                // SaveNewData and SaveMusic both write the float field MusicOn.
                MusicOn = UserDataManager.UserDataExist("battle_music_on") ? UserDataManager.GetUserDataFloat("battle_music_on") : 0.5f;
                // SaveNewData and SaveMusic store this from a bool field, and it is read back here
                // with GetUserDataBool.
                SmoothOn = UserDataManager.UserDataExist("battle_smooth_on") ? UserDataManager.GetUserDataBool("battle_smooth_on") : false;

                // A missing key gives false for follow mode and precision but true for auto-adsorb
                // and become-hero. These match the *Default constants above.
                ButtonFollowMode = UserDataManager.UserDataExist("button_follow_mode") ? UserDataManager.GetUserDataBool("button_follow_mode") : false;
                AutoAdsorb = UserDataManager.UserDataExist("button_auto_adsorb") ? UserDataManager.GetUserDataBool("button_auto_adsorb") : true;
                IsPrecision = UserDataManager.UserDataExist("battle_precision") ? UserDataManager.GetUserDataBool("battle_precision") : false;
                BecomeHero = UserDataManager.UserDataExist("battle_become_hero") ? UserDataManager.GetUserDataBool("battle_become_hero") : true;
                // The SkyBox, TacticalVoice and TacticalMap keys keep mixed-case names, such as
                // battle_SkyBox. They must match SaveNewData and SaveMusic character for
                // character.
                SkyBoxOn = UserDataManager.UserDataExist("battle_SkyBox") ? UserDataManager.GetUserDataBool("battle_SkyBox") : true;
                TacticalVoiceOn = UserDataManager.UserDataExist("battle_TacticalVoice") ? UserDataManager.GetUserDataBool("battle_TacticalVoice") : true;
                TacticalMapOn = UserDataManager.UserDataExist("battle_TacticalMap") ? UserDataManager.GetUserDataBool("battle_TacticalMap") : true;


                // This runs after all stored values are read, so it overrides any saved
                // precise-fire position. The override lives only in memory, but if SaveNewData
                // runs while it is in place, (-300, 50) is what gets written under the _anchor
                // keys.
                if (NewBieScene.instance != null)
                {
                    // This moves the precise-fire control 100 units right of its usual default x
                    // of -400 and keeps y at 50.
                    ButtonFirePrecisePosition = new Vector2(-300, 50);
                }
            }
        }

        /// <summary>
        /// This restores the non-layout settings in memory only. It does not touch positions,
        /// scales or alphas, and it does not call Save, so the stored values return on the next
        /// Load unless a save follows.
        /// </summary>
        public static void Reset()
        {
            // AimType is assigned again at the end of this method, so this value never survives
            // Reset.
            AimType = AimType.Cross;
            // The literal 4f equals SenXDefault, so the result is the same as the load fallback.
            SensitivityX = 4f;
            SensitivityY = SenYDefault;
            SensitivityXKnife = SensitivityXKnifeDefault;
            SensitivityXPrecise = SensitivityXPreciseDefault;
            SensitivityXRifle = SensitivityXRifleDefault;
            SensitivityXShoot = SensitivityXShootDefault;
            FOV = FOVDefault;
            FOVAWP = FOVAWPDefault;
            // The literal 5f equals FOVAWP_1Default.
            FOVAWP_1 = 5f;
            FOVRifle = FOVRifleDefault;
            // These match the load-time fallbacks: follow mode off, auto-adsorb on, precision off
            // and become-hero on.
            ButtonFollowMode = false;
            AutoAdsorb = true;
            IsPrecision = false;
            BecomeHero = true;
            // This matches the 0.5f fallback used by both load branches.
            MusicOn = 0.5f;
            SmoothOn = false;
            SkyBoxOn = true;
            TacticalVoiceOn = true;
            TacticalMapOn = true;


            // This is the last assignment, so after Reset AimType is SmallCross, the same as the
            // field initializer.
            AimType = AimType.SmallCross;
        }

        /// <summary>
        /// This delegates to ResetAnchorPos, which also saves. Calling it therefore persists every
        /// setting currently in memory, not only the control layout.
        /// </summary>
        public static void ResetButtonPosition()
        {
            ResetAnchorPos();
        }

        /// <summary>
        /// This always writes the _anchor layout through SaveNewData. Even a store that began with
        /// legacy keys gets the marker key, and from then on Load takes the newer branch.
        /// </summary>
        public static void Save()
        {
            SaveNewData();
        }

        /// <summary>
        /// This writes only the non-layout settings (aim type, sensitivities, FOVs, follow mode,
        /// music and toggles) and then calls UserDataManager.Save. It writes no position, scale or
        /// alpha keys, so on its own it never creates the _anchor marker that HasNewData checks.
        /// </summary>
        public static void SaveMusic()
        {
            // The enum is stored as its int value, and both load branches cast it back from
            // GetUserDataInt.
            Loader.UserDataManager.SetUserData("AimType", (int)AimType);
            Loader.UserDataManager.SetUserData("sensitivity_x", SensitivityX);
            Loader.UserDataManager.SetUserData("sensitivity_y", SensitivityY);
            Loader.UserDataManager.SetUserData("sensitivity_x_knife", SensitivityXKnife);
            Loader.UserDataManager.SetUserData("sensitivity_x_precise", SensitivityXPrecise);
            Loader.UserDataManager.SetUserData("sensitivity_x_rifle", SensitivityXRifle);
            Loader.UserDataManager.SetUserData("sensitivity_x_shoot", SensitivityXShoot);
            Loader.UserDataManager.SetUserData("fov", FOV);
            Loader.UserDataManager.SetUserData("fov_awp", FOVAWP);
            Loader.UserDataManager.SetUserData("fov_awp_1", FOVAWP_1);
            Loader.UserDataManager.SetUserData("fov_rifle", FOVRifle);
            // The key list here matches the non-layout part of SaveNewData. A key added to one
            // method and not the other would be saved by only one of the two paths.
            Loader.UserDataManager.SetUserData("button_follow_mode", ButtonFollowMode);
            Loader.UserDataManager.SetUserData("battle_music_on", MusicOn);
            Loader.UserDataManager.SetUserData("battle_smooth_on", SmoothOn);
            Loader.UserDataManager.SetUserData("button_auto_adsorb", AutoAdsorb);
            Loader.UserDataManager.SetUserData("battle_precision", IsPrecision);
            Loader.UserDataManager.SetUserData("battle_become_hero", BecomeHero);
            Loader.UserDataManager.SetUserData("battle_SkyBox", SkyBoxOn);
            Loader.UserDataManager.SetUserData("battle_TacticalVoice", TacticalVoiceOn);
            Loader.UserDataManager.SetUserData("battle_TacticalMap", TacticalMapOn);
            // This is called once after all SetUserData calls, matching the end of SaveNewData.
            Loader.UserDataManager.Save();
        }

        /// <summary>
        /// This is public and can be called directly, bypassing the HasNewData check in Load. It
        /// then reads _anchor position keys even if none exist, in which case every control falls
        /// back to its private anchor.
        /// </summary>
        public static void LoadNewData()
        {
            // The AimType, sensitivity and FOV reads are the same as in the legacy branch of Load.
            AimType = (AimType)(UserDataManager.UserDataExist("AimType") ? UserDataManager.GetUserDataInt("AimType") : 0);

            SensitivityX = UserDataManager.UserDataExist("sensitivity_x") ? UserDataManager.GetUserDataFloat("sensitivity_x") : SenXDefault;
            SensitivityY = UserDataManager.UserDataExist("sensitivity_y") ? UserDataManager.GetUserDataFloat("sensitivity_y") : SenYDefault;
            SensitivityXKnife = UserDataManager.UserDataExist("sensitivity_x_knife") ? UserDataManager.GetUserDataFloat("sensitivity_x_knife") : SensitivityXKnifeDefault;
            SensitivityXPrecise = UserDataManager.UserDataExist("sensitivity_x_precise") ? UserDataManager.GetUserDataFloat("sensitivity_x_precise") : SensitivityXPreciseDefault;
            SensitivityXRifle = UserDataManager.UserDataExist("sensitivity_x_rifle") ? UserDataManager.GetUserDataFloat("sensitivity_x_rifle") : SensitivityXRifleDefault;
            SensitivityXShoot = UserDataManager.UserDataExist("sensitivity_x_shoot") ? UserDataManager.GetUserDataFloat("sensitivity_x_shoot") : SensitivityXShootDefault;
            FOV = UserDataManager.UserDataExist("fov") ? UserDataManager.GetUserDataFloat("fov") : FOVDefault;
            FOVAWP = UserDataManager.UserDataExist("fov_awp") ? UserDataManager.GetUserDataFloat("fov_awp") : FOVAWPDefault;
            FOVAWP_1 = UserDataManager.UserDataExist("fov_awp_1") ? UserDataManager.GetUserDataFloat("fov_awp_1") : FOVAWP_1Default;
            FOVRifle = UserDataManager.UserDataExist("fov_rifle") ? UserDataManager.GetUserDataFloat("fov_rifle") : FOVRifleDefault;

            // Positions come from keys ending in _anchor, with the private *AnchorPosition vectors
            // as the fallbacks. These are the keys that SaveNewData writes.
            ButtonFirePosition.x = UserDataManager.UserDataExist("button_fire_x_anchor") ? UserDataManager.GetUserDataFloat("button_fire_x_anchor") : ButtonFireAnchorPosition.x;
            ButtonFirePosition.y = UserDataManager.UserDataExist("button_fire_y_anchor") ? UserDataManager.GetUserDataFloat("button_fire_y_anchor") : ButtonFireAnchorPosition.y;
            ButtonFirePrecisePosition.x = UserDataManager.UserDataExist("button_fire_precise_x_anchor") ? UserDataManager.GetUserDataFloat("button_fire_precise_x_anchor") : ButtonFirePreciseAnchorPosition.x;
            ButtonFirePrecisePosition.y = UserDataManager.UserDataExist("button_fire_precise_y_anchor") ? UserDataManager.GetUserDataFloat("button_fire_precise_y_anchor") : ButtonFirePreciseAnchorPosition.y;
            // The scale and alpha keys carry no _anchor suffix and are shared with the legacy
            // branch. A value saved under either layout is picked up here.
            ButtonFireScale = UserDataManager.UserDataExist("button_fire_scale") ? UserDataManager.GetUserDataFloat("button_fire_scale") : 1f;
            ButtonFireAlpha = UserDataManager.UserDataExist("button_fire_alpha") ? UserDataManager.GetUserDataFloat("button_fire_alpha") : 1f;
            ButtonFirePreciseScale = UserDataManager.UserDataExist("button_fire_precise_scale") ? UserDataManager.GetUserDataFloat("button_fire_precise_scale") : 1f;
            ButtonFirePreciseAlpha = UserDataManager.UserDataExist("button_fire_precise_alpha") ? UserDataManager.GetUserDataFloat("button_fire_precise_alpha") : 1f;

            // With no stored keys the switch control lands at (-208, 68), not at the legacy
            // default (432, -292).
            ButtonSwitchPosition.x = UserDataManager.UserDataExist("button_switch_x_anchor") ? UserDataManager.GetUserDataFloat("button_switch_x_anchor") : ButtonSwitchAnchorPosition.x;
            ButtonSwitchPosition.y = UserDataManager.UserDataExist("button_switch_y_anchor") ? UserDataManager.GetUserDataFloat("button_switch_y_anchor") : ButtonSwitchAnchorPosition.y;
            ButtonSwitchScale = UserDataManager.UserDataExist("button_switch_scale") ? UserDataManager.GetUserDataFloat("button_switch_scale") : ButtonSwitchScaleDefault;
            ButtonSwitchAlpha = UserDataManager.UserDataExist("button_switch_alpha") ? UserDataManager.GetUserDataFloat("button_switch_alpha") : ButtonSwitchAlphaDefault;

            // The switch-bag fallback is (-945, 68), and its scale and alpha fall back to the
            // literal 1f as in the legacy branch.
            ButtonSwitchBagPos.x = UserDataManager.UserDataExist("button_switchbag_x_anchor") ? UserDataManager.GetUserDataFloat("button_switchbag_x_anchor") : ButtonSwitchBagAnchorPos.x;
            ButtonSwitchBagPos.y = UserDataManager.UserDataExist("button_switchbag_y_anchor") ? UserDataManager.GetUserDataFloat("button_switchbag_y_anchor") : ButtonSwitchBagAnchorPos.y;
            ButtonSwitchBagScale = UserDataManager.UserDataExist("button_switchbag_scale") ? UserDataManager.GetUserDataFloat("button_switchbag_scale") : 1f;
            ButtonSwitchBagAlpha = UserDataManager.UserDataExist("button_switchbag_alpha") ? UserDataManager.GetUserDataFloat("button_switchbag_alpha") : 1f;

            // From here to the select-weapons block, each control reads x and y from its _anchor
            // keys, falling back to its private anchor, then scale and alpha from the shared keys.
            ButtonReloadPosition.x = UserDataManager.UserDataExist("button_reload_x_anchor") ? UserDataManager.GetUserDataFloat("button_reload_x_anchor") : ButtonReloadAnchorPosition.x;
            ButtonReloadPosition.y = UserDataManager.UserDataExist("button_reload_y_anchor") ? UserDataManager.GetUserDataFloat("button_reload_y_anchor") : ButtonReloadAnchorPosition.y;
            ButtonReloadScale = UserDataManager.UserDataExist("button_reload_scale") ? UserDataManager.GetUserDataFloat("button_reload_scale") : ButtonReloadScaleDefault;
            ButtonReloadAlpha = UserDataManager.UserDataExist("button_reload_alpha") ? UserDataManager.GetUserDataFloat("button_reload_alpha") : ButtonReloadAlphaDefault;

            ButtonJumpPosition.x = UserDataManager.UserDataExist("button_jump_x_anchor") ? UserDataManager.GetUserDataFloat("button_jump_x_anchor") : ButtonJumpAnchorPosition.x;
            ButtonJumpPosition.y = UserDataManager.UserDataExist("button_jump_y_anchor") ? UserDataManager.GetUserDataFloat("button_jump_y_anchor") : ButtonJumpAnchorPosition.y;
            ButtonJumpScale = UserDataManager.UserDataExist("button_jump_scale") ? UserDataManager.GetUserDataFloat("button_jump_scale") : ButtonJumpScaleDefault;
            ButtonJumpAlpha = UserDataManager.UserDataExist("button_jump_alpha") ? UserDataManager.GetUserDataFloat("button_jump_alpha") : ButtonJumpAlphaDefault;

            ButtonDuckPosition.x = UserDataManager.UserDataExist("button_duck_x_anchor") ? UserDataManager.GetUserDataFloat("button_duck_x_anchor") : ButtonDuckAnchorPosition.x;
            ButtonDuckPosition.y = UserDataManager.UserDataExist("button_duck_y_anchor") ? UserDataManager.GetUserDataFloat("button_duck_y_anchor") : ButtonDuckAnchorPosition.y;
            ButtonDuckScale = UserDataManager.UserDataExist("button_duck_scale") ? UserDataManager.GetUserDataFloat("button_duck_scale") : ButtonDuckScaleDefault;
            ButtonDuckAlpha = UserDataManager.UserDataExist("button_duck_alpha") ? UserDataManager.GetUserDataFloat("button_duck_alpha") : ButtonDuckAlphaDefault;

            ButtonBayonetPosition.x = UserDataManager.UserDataExist("button_bayonet_x_anchor") ? UserDataManager.GetUserDataFloat("button_bayonet_x_anchor") : ButtonBayonetAnchorPosition.x;
            ButtonBayonetPosition.y = UserDataManager.UserDataExist("button_bayonet_y_anchor") ? UserDataManager.GetUserDataFloat("button_bayonet_y_anchor") : ButtonBayonetAnchorPosition.y;
            ButtonBayonetScale = UserDataManager.UserDataExist("button_bayonet_scale") ? UserDataManager.GetUserDataFloat("button_bayonet_scale") : ButtonBayonetScaleDefault;
            ButtonBayonetAlpha = UserDataManager.UserDataExist("button_bayonet_alpha") ? UserDataManager.GetUserDataFloat("button_bayonet_alpha") : ButtonBayonetAlphaDefault;

            ButtonBombPosition.x = UserDataManager.UserDataExist("button_bomb_x_anchor") ? UserDataManager.GetUserDataFloat("button_bomb_x_anchor") : ButtonBombAnchorPosition.x;
            ButtonBombPosition.y = UserDataManager.UserDataExist("button_bomb_y_anchor") ? UserDataManager.GetUserDataFloat("button_bomb_y_anchor") : ButtonBombAnchorPosition.y;
            ButtonBombScale = UserDataManager.UserDataExist("button_bomb_scale") ? UserDataManager.GetUserDataFloat("button_bomb_scale") : ButtonBombScaleDefault;
            ButtonBombAlpha = UserDataManager.UserDataExist("button_bomb_alpha") ? UserDataManager.GetUserDataFloat("button_bomb_alpha") : ButtonBombAlphaDefault;

            ButtonCloseFirePosition.x = UserDataManager.UserDataExist("button_closefire_x_anchor") ? UserDataManager.GetUserDataFloat("button_closefire_x_anchor") : ButtonCloseFireAnchorPosition.x;
            ButtonCloseFirePosition.y = UserDataManager.UserDataExist("button_closefire_y_anchor") ? UserDataManager.GetUserDataFloat("button_closefire_y_anchor") : ButtonCloseFireAnchorPosition.y;
            ButtonCloseFireScale = UserDataManager.UserDataExist("button_closefire_scale") ? UserDataManager.GetUserDataFloat("button_closefire_scale") : ButtonCloseFireScaleDefault;
            ButtonCloseFireAlpha = UserDataManager.UserDataExist("button_closefire_alpha") ? UserDataManager.GetUserDataFloat("button_closefire_alpha") : ButtonCloseFireAlphaDefault;

            ButtonOneSizePosition.x = UserDataManager.UserDataExist("button_onesize_x_anchor") ? UserDataManager.GetUserDataFloat("button_onesize_x_anchor") : ButtonOneSizeAnchorPosition.x;
            ButtonOneSizePosition.y = UserDataManager.UserDataExist("button_onesize_y_anchor") ? UserDataManager.GetUserDataFloat("button_onesize_y_anchor") : ButtonOneSizeAnchorPosition.y;
            ButtonOneSizeScale = UserDataManager.UserDataExist("button_onesize_scale") ? UserDataManager.GetUserDataFloat("button_onesize_scale") : ButtonOneSizeScaleDefault;
            ButtonOneSizeAlpha = UserDataManager.UserDataExist("button_onesize_alpha") ? UserDataManager.GetUserDataFloat("button_onesize_alpha") : ButtonOneSizeAlphaDefault;

            HeroButtonPosition.x = UserDataManager.UserDataExist("button_hero_x_anchor") ? UserDataManager.GetUserDataFloat("button_hero_x_anchor") : HeroButtonAnchorPosition.x;
            HeroButtonPosition.y = UserDataManager.UserDataExist("button_hero_y_anchor") ? UserDataManager.GetUserDataFloat("button_hero_y_anchor") : HeroButtonAnchorPosition.y;
            HeroButtonScale = UserDataManager.UserDataExist("button_hero_scale") ? UserDataManager.GetUserDataFloat("button_hero_scale") : HeroButtonScaleDefault;
            HeroButtonAlpha = UserDataManager.UserDataExist("button_hero_alpha") ? UserDataManager.GetUserDataFloat("button_hero_alpha") : HeroButtonAlphaDefault;

            // The joystick anchor fallback is (240, 200). The keys are joystick_x_anchor and
            // joystick_y_anchor, without the button_ prefix.
            JoystickPosition.x = UserDataManager.UserDataExist("joystick_x_anchor") ? UserDataManager.GetUserDataFloat("joystick_x_anchor") : JoystickAnchorPosition.x;
            JoystickPosition.y = UserDataManager.UserDataExist("joystick_y_anchor") ? UserDataManager.GetUserDataFloat("joystick_y_anchor") : JoystickAnchorPosition.y;
            JoystickScale = UserDataManager.UserDataExist("joystick_scale") ? UserDataManager.GetUserDataFloat("joystick_scale") : JoystickScaleDefault;
            JoystickAlpha = UserDataManager.UserDataExist("joystick_alpha") ? UserDataManager.GetUserDataFloat("joystick_alpha") : JoystickAlphaDefault;

            ButtonManualKnifeAttackPosition.x = UserDataManager.UserDataExist("button_manualknifeattack_x_anchor") ? UserDataManager.GetUserDataFloat("button_manualknifeattack_x_anchor") : ButtonManualKnifeAttackAnchorPosition.x;
            ButtonManualKnifeAttackPosition.y = UserDataManager.UserDataExist("button_manualknifeattack_y_anchor") ? UserDataManager.GetUserDataFloat("button_manualknifeattack_y_anchor") : ButtonManualKnifeAttackAnchorPosition.y;
            ButtonManualKnifeAttackScale = UserDataManager.UserDataExist("button_manualknifeattack_scale") ? UserDataManager.GetUserDataFloat("button_manualknifeattack_scale") : ButtonManualKnifeAttackScaleDefault;
            ButtonManualKnifeAttackAlpha = UserDataManager.UserDataExist("button_manualknifeattack_alpha") ? UserDataManager.GetUserDataFloat("button_manualknifeattack_alpha") : ButtonManualKnifeAttackAlphaDefault;

            ButtonSelectWeaponsPosition.x = UserDataManager.UserDataExist("button_selectweapons_x_anchor") ? UserDataManager.GetUserDataFloat("button_selectweapons_x_anchor") : ButtonSelectWeaponsAnchorPosition.x;
            ButtonSelectWeaponsPosition.y = UserDataManager.UserDataExist("button_selectweapons_y_anchor") ? UserDataManager.GetUserDataFloat("button_selectweapons_y_anchor") : ButtonSelectWeaponsAnchorPosition.y;
            ButtonSelectWeaponsScale = UserDataManager.UserDataExist("button_selectweapons_scale") ? UserDataManager.GetUserDataFloat("button_selectweapons_scale") : ButtonSelectWeaponsScaleDefault;
            ButtonSelectWeaponsAlpha = UserDataManager.UserDataExist("button_selectweapons_alpha") ? UserDataManager.GetUserDataFloat("button_selectweapons_alpha") : ButtonSelectWeaponsAlphaDefault;

            // The non-layout settings below use the same keys and fallbacks as the legacy branch.
            MusicOn = UserDataManager.UserDataExist("battle_music_on") ? UserDataManager.GetUserDataFloat("battle_music_on") : 0.5f;
            SmoothOn = UserDataManager.UserDataExist("battle_smooth_on") ? UserDataManager.GetUserDataBool("battle_smooth_on") : false;

            ButtonFollowMode = UserDataManager.UserDataExist("button_follow_mode") ? UserDataManager.GetUserDataBool("button_follow_mode") : false;
            AutoAdsorb = UserDataManager.UserDataExist("button_auto_adsorb") ? UserDataManager.GetUserDataBool("button_auto_adsorb") : true;
            IsPrecision = UserDataManager.UserDataExist("battle_precision") ? UserDataManager.GetUserDataBool("battle_precision") : false;
            BecomeHero = UserDataManager.UserDataExist("battle_become_hero") ? UserDataManager.GetUserDataBool("battle_become_hero") : true;
            SkyBoxOn = UserDataManager.UserDataExist("battle_SkyBox") ? UserDataManager.GetUserDataBool("battle_SkyBox") : true;
            TacticalVoiceOn = UserDataManager.UserDataExist("battle_TacticalVoice") ? UserDataManager.GetUserDataBool("battle_TacticalVoice") : true;
            TacticalMapOn = UserDataManager.UserDataExist("battle_TacticalMap") ? UserDataManager.GetUserDataBool("battle_TacticalMap") : true;

            // As in the legacy branch, this runs last and overrides any stored precise-fire
            // position. The override is written to the store if SaveNewData runs while it is in
            // place.
            if (NewBieScene.instance != null)
            {
                ButtonFirePrecisePosition = new Vector2(-300, 50);
            }
        }

        /// <summary>
        /// This moves every control to its private anchor and sets each scale and alpha to its
        /// default. It then calls Save, which writes the whole settings set, including any unsaved
        /// non-layout changes in memory.
        /// </summary>
        public static void ResetAnchorPos()
        {
            // Copying x and y one at a time has the same effect as assigning the whole vector,
            // because Vector2 is a value type and the anchor is not aliased.
            ButtonFirePosition.x = ButtonFireAnchorPosition.x;
            ButtonFirePosition.y = ButtonFireAnchorPosition.y;
            // The fire, fire-precise and switch-bag scale and alpha use the literal 1f here, as in
            // the load branches. The other controls use their *ScaleDefault and *AlphaDefault
            // fields.
            ButtonFireScale = 1f;
            ButtonFireAlpha = 1f;
            ButtonFirePrecisePosition.x = ButtonFirePreciseAnchorPosition.x;
            ButtonFirePrecisePosition.y = ButtonFirePreciseAnchorPosition.y;
            ButtonFirePreciseScale = 1f;
            ButtonFirePreciseAlpha = 1f;
            ButtonSwitchPosition.x = ButtonSwitchAnchorPosition.x;
            ButtonSwitchPosition.y = ButtonSwitchAnchorPosition.y;
            // ButtonSwitchScaleDefault and the similar defaults below are mutable statics, so this
            // restores whatever value they hold now, not necessarily 1.
            ButtonSwitchScale = ButtonSwitchScaleDefault;
            ButtonSwitchAlpha = ButtonSwitchAlphaDefault;
            ButtonSwitchBagPos.x = ButtonSwitchBagAnchorPos.x;
            ButtonSwitchBagPos.y = ButtonSwitchBagAnchorPos.y;
            ButtonSwitchBagScale = 1f;
            ButtonSwitchBagAlpha = 1f;
            ButtonReloadPosition.x = ButtonReloadAnchorPosition.x;
            ButtonReloadPosition.y = ButtonReloadAnchorPosition.y;
            ButtonReloadScale = ButtonReloadScaleDefault;
            ButtonReloadAlpha = ButtonReloadAlphaDefault;
            ButtonJumpPosition.x = ButtonJumpAnchorPosition.x;
            ButtonJumpPosition.y = ButtonJumpAnchorPosition.y;
            ButtonJumpScale = ButtonJumpScaleDefault;
            ButtonJumpAlpha = ButtonJumpAlphaDefault;
            ButtonDuckPosition.x = ButtonDuckAnchorPosition.x;
            ButtonDuckPosition.y = ButtonDuckAnchorPosition.y;
            ButtonDuckScale = ButtonDuckScaleDefault;
            ButtonDuckAlpha = ButtonDuckAlphaDefault;
            ButtonBayonetPosition.x = ButtonBayonetAnchorPosition.x;
            ButtonBayonetPosition.y = ButtonBayonetAnchorPosition.y;
            ButtonBayonetScale = ButtonBayonetScaleDefault;
            ButtonBayonetAlpha = ButtonBayonetAlphaDefault;
            ButtonBombPosition.x = ButtonBombAnchorPosition.x;
            ButtonBombPosition.y = ButtonBombAnchorPosition.y;
            ButtonBombScale = ButtonBombScaleDefault;
            ButtonBombAlpha = ButtonBombAlphaDefault;
            ButtonCloseFirePosition.x = ButtonCloseFireAnchorPosition.x;
            ButtonCloseFirePosition.y = ButtonCloseFireAnchorPosition.y;
            ButtonCloseFireScale = ButtonCloseFireScaleDefault;
            ButtonCloseFireAlpha = ButtonCloseFireAlphaDefault;
            ButtonOneSizePosition.x = ButtonOneSizeAnchorPosition.x;
            ButtonOneSizePosition.y = ButtonOneSizeAnchorPosition.y;
            ButtonOneSizeScale = ButtonOneSizeScaleDefault;
            ButtonOneSizeAlpha = ButtonOneSizeAlphaDefault;
            HeroButtonPosition.x = HeroButtonAnchorPosition.x;
            HeroButtonPosition.y = HeroButtonAnchorPosition.y;
            HeroButtonScale = HeroButtonScaleDefault;
            HeroButtonAlpha = HeroButtonAlphaDefault;
            // The joystick goes back to (240, 200), its private anchor, not to
            // JoystickPositionDefault.
            JoystickPosition.x = JoystickAnchorPosition.x;
            JoystickPosition.y = JoystickAnchorPosition.y;
            JoystickScale = JoystickScaleDefault;
            JoystickAlpha = JoystickAlphaDefault;
            ButtonManualKnifeAttackPosition.x = ButtonManualKnifeAttackAnchorPosition.x;
            ButtonManualKnifeAttackPosition.y = ButtonManualKnifeAttackAnchorPosition.y;
            ButtonManualKnifeAttackScale = ButtonManualKnifeAttackScaleDefault;
            ButtonManualKnifeAttackAlpha = ButtonManualKnifeAttackAlphaDefault;
            ButtonSelectWeaponsPosition.x = ButtonSelectWeaponsAnchorPosition.x;
            ButtonSelectWeaponsPosition.y = ButtonSelectWeaponsAnchorPosition.y;
            ButtonSelectWeaponsScale = ButtonSelectWeaponsScaleDefault;
            ButtonSelectWeaponsAlpha = ButtonSelectWeaponsAlphaDefault;

            // This persists the reset layout right away through SaveNewData, which also writes
            // every non-layout setting currently held in memory.
            Save();
        }

        /// <summary>
        /// This writes every persisted setting under the newer layout and then calls
        /// UserDataManager.Save once at the end.
        /// </summary>
        public static void SaveNewData()
        {
            // AimType, the sensitivities and the FOVs use the same keys that both load branches
            // read.
            Loader.UserDataManager.SetUserData("AimType", (int)AimType);
            Loader.UserDataManager.SetUserData("sensitivity_x", SensitivityX);
            Loader.UserDataManager.SetUserData("sensitivity_y", SensitivityY);
            Loader.UserDataManager.SetUserData("sensitivity_x_knife", SensitivityXKnife);
            Loader.UserDataManager.SetUserData("sensitivity_x_precise", SensitivityXPrecise);
            Loader.UserDataManager.SetUserData("sensitivity_x_rifle", SensitivityXRifle);
            Loader.UserDataManager.SetUserData("sensitivity_x_shoot", SensitivityXShoot);
            Loader.UserDataManager.SetUserData("fov", FOV);
            Loader.UserDataManager.SetUserData("fov_awp", FOVAWP);
            Loader.UserDataManager.SetUserData("fov_awp_1", FOVAWP_1);
            Loader.UserDataManager.SetUserData("fov_rifle", FOVRifle);

            // Writing this key creates the marker that HasNewData checks, so every call switches
            // future Loads to LoadNewData.
            Loader.UserDataManager.SetUserData("button_fire_x_anchor", ButtonFirePosition.x);
            Loader.UserDataManager.SetUserData("button_fire_y_anchor", ButtonFirePosition.y);
            // Scale and alpha go to the suffix-less keys that both load branches read.
            Loader.UserDataManager.SetUserData("button_fire_scale", ButtonFireScale);
            Loader.UserDataManager.SetUserData("button_fire_alpha", ButtonFireAlpha);
            // The precise-fire position saved here may be the (-300, 50) override applied at load
            // time when NewBieScene.instance was not null.
            Loader.UserDataManager.SetUserData("button_fire_precise_x_anchor", ButtonFirePrecisePosition.x);
            Loader.UserDataManager.SetUserData("button_fire_precise_y_anchor", ButtonFirePrecisePosition.y);
            Loader.UserDataManager.SetUserData("button_fire_precise_scale", ButtonFirePreciseScale);
            Loader.UserDataManager.SetUserData("button_fire_precise_alpha", ButtonFirePreciseAlpha);

            // Each control below repeats the pattern: x and y under *_x_anchor and *_y_anchor,
            // then scale and alpha. The key strings must match LoadNewData exactly, or the value
            // silently falls back to its default on the next load.
            Loader.UserDataManager.SetUserData("button_switch_x_anchor", ButtonSwitchPosition.x);
            Loader.UserDataManager.SetUserData("button_switch_y_anchor", ButtonSwitchPosition.y);
            Loader.UserDataManager.SetUserData("button_switch_scale", ButtonSwitchScale);
            Loader.UserDataManager.SetUserData("button_switch_alpha", ButtonSwitchAlpha);

            Loader.UserDataManager.SetUserData("button_switchbag_x_anchor", ButtonSwitchBagPos.x);
            Loader.UserDataManager.SetUserData("button_switchbag_y_anchor", ButtonSwitchBagPos.y);
            Loader.UserDataManager.SetUserData("button_switchbag_scale", ButtonSwitchBagScale);
            Loader.UserDataManager.SetUserData("button_switchbag_alpha", ButtonSwitchBagAlpha);

            Loader.UserDataManager.SetUserData("button_reload_x_anchor", ButtonReloadPosition.x);
            Loader.UserDataManager.SetUserData("button_reload_y_anchor", ButtonReloadPosition.y);
            Loader.UserDataManager.SetUserData("button_reload_scale", ButtonReloadScale);
            Loader.UserDataManager.SetUserData("button_reload_alpha", ButtonReloadAlpha);

            Loader.UserDataManager.SetUserData("button_jump_x_anchor", ButtonJumpPosition.x);
            Loader.UserDataManager.SetUserData("button_jump_y_anchor", ButtonJumpPosition.y);
            Loader.UserDataManager.SetUserData("button_jump_scale", ButtonJumpScale);
            Loader.UserDataManager.SetUserData("button_jump_alpha", ButtonJumpAlpha);

            Loader.UserDataManager.SetUserData("button_duck_x_anchor", ButtonDuckPosition.x);
            Loader.UserDataManager.SetUserData("button_duck_y_anchor", ButtonDuckPosition.y);
            Loader.UserDataManager.SetUserData("button_duck_scale", ButtonDuckScale);
            Loader.UserDataManager.SetUserData("button_duck_alpha", ButtonDuckAlpha);

            Loader.UserDataManager.SetUserData("button_bayonet_x_anchor", ButtonBayonetPosition.x);
            Loader.UserDataManager.SetUserData("button_bayonet_y_anchor", ButtonBayonetPosition.y);
            Loader.UserDataManager.SetUserData("button_bayonet_scale", ButtonBayonetScale);
            Loader.UserDataManager.SetUserData("button_bayonet_alpha", ButtonBayonetAlpha);

            Loader.UserDataManager.SetUserData("button_bomb_x_anchor", ButtonBombPosition.x);
            Loader.UserDataManager.SetUserData("button_bomb_y_anchor", ButtonBombPosition.y);
            Loader.UserDataManager.SetUserData("button_bomb_scale", ButtonBombScale);
            Loader.UserDataManager.SetUserData("button_bomb_alpha", ButtonBombAlpha);

            Loader.UserDataManager.SetUserData("button_closefire_x_anchor", ButtonCloseFirePosition.x);
            Loader.UserDataManager.SetUserData("button_closefire_y_anchor", ButtonCloseFirePosition.y);
            Loader.UserDataManager.SetUserData("button_closefire_scale", ButtonCloseFireScale);
            Loader.UserDataManager.SetUserData("button_closefire_alpha", ButtonCloseFireAlpha);

            Loader.UserDataManager.SetUserData("button_onesize_x_anchor", ButtonOneSizePosition.x);
            Loader.UserDataManager.SetUserData("button_onesize_y_anchor", ButtonOneSizePosition.y);
            Loader.UserDataManager.SetUserData("button_onesize_scale", ButtonOneSizeScale);
            Loader.UserDataManager.SetUserData("button_onesize_alpha", ButtonOneSizeAlpha);

            Loader.UserDataManager.SetUserData("button_hero_x_anchor", HeroButtonPosition.x);
            Loader.UserDataManager.SetUserData("button_hero_y_anchor", HeroButtonPosition.y);
            Loader.UserDataManager.SetUserData("button_hero_scale", HeroButtonScale);
            Loader.UserDataManager.SetUserData("button_hero_alpha", HeroButtonAlpha);

            // The joystick keys omit the button_ prefix, matching LoadNewData.
            Loader.UserDataManager.SetUserData("joystick_x_anchor", JoystickPosition.x);
            Loader.UserDataManager.SetUserData("joystick_y_anchor", JoystickPosition.y);
            Loader.UserDataManager.SetUserData("joystick_scale", JoystickScale);
            Loader.UserDataManager.SetUserData("joystick_alpha", JoystickAlpha);

            Loader.UserDataManager.SetUserData("button_manualknifeattack_x_anchor", ButtonManualKnifeAttackPosition.x);
            Loader.UserDataManager.SetUserData("button_manualknifeattack_y_anchor", ButtonManualKnifeAttackPosition.y);
            Loader.UserDataManager.SetUserData("button_manualknifeattack_scale", ButtonManualKnifeAttackScale);
            Loader.UserDataManager.SetUserData("button_manualknifeattack_alpha", ButtonManualKnifeAttackAlpha);

            Loader.UserDataManager.SetUserData("button_selectweapons_x_anchor", ButtonSelectWeaponsPosition.x);
            Loader.UserDataManager.SetUserData("button_selectweapons_y_anchor", ButtonSelectWeaponsPosition.y);
            Loader.UserDataManager.SetUserData("button_selectweapons_scale", ButtonSelectWeaponsScale);
            Loader.UserDataManager.SetUserData("button_selectweapons_alpha", ButtonSelectWeaponsAlpha);

            // These nine keys are the same ones SaveMusic writes, with the same types: a float for
            // music and bools for the rest.
            Loader.UserDataManager.SetUserData("button_follow_mode", ButtonFollowMode);
            Loader.UserDataManager.SetUserData("battle_music_on", MusicOn);
            Loader.UserDataManager.SetUserData("battle_smooth_on", SmoothOn);
            Loader.UserDataManager.SetUserData("button_auto_adsorb", AutoAdsorb);
            Loader.UserDataManager.SetUserData("battle_precision", IsPrecision);
            Loader.UserDataManager.SetUserData("battle_become_hero", BecomeHero);
            Loader.UserDataManager.SetUserData("battle_SkyBox", SkyBoxOn);
            Loader.UserDataManager.SetUserData("battle_TacticalVoice", TacticalVoiceOn);
            Loader.UserDataManager.SetUserData("battle_TacticalMap", TacticalMapOn);
            // This is called once after every SetUserData call in this method.
            Loader.UserDataManager.Save();
        }

        /// <summary>
        /// This checks only the fire button's _anchor x key. Its presence stands for the whole
        /// newer layout, even if other _anchor keys are missing.
        /// </summary>
        public static bool HasNewData()
        {
            return UserDataManager.UserDataExist("button_fire_x_anchor");
        }

        /// <summary>
        /// This is true when either the legacy key button_fire_x or the newer marker key exists.
        /// When it is false, both load branches take the fallback for every position.
        /// </summary>
        public static bool HasData()
        {
            return UserDataManager.UserDataExist("button_fire_x") || HasNewData();
        }
    }
}
