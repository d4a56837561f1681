/*
 * Gathers asset bundle paths as constants: battle-mode scene assets under Scenes/, effect bundles
 * under FX/, and single character and sound bundles. The class has no access modifier, so it is
 * internal to its assembly. EffectResIDConstant reads FX, FX_Bio and FX_Pve from it when resolving
 * effect and projectile bundles.
 */
namespace SSJJ.Model.Constants
{
    class BundleConstant
    {
        /// <summary>
        /// Each battle mode has its own bundle next to the shared Battle and Common ones. Each path
        /// is stored whole, not built from the mode name.
        /// </summary>
        public const string Battle = "Scenes/scene_battle_asset";
        public const string Battle_Bio = "Scenes/scene_battle_asset_bio";
        public const string Battle_BigHead = "Scenes/scene_battle_asset_bighead";
        public const string Battle_Blast = "Scenes/scene_battle_asset_blast";
        public const string Battle_Death = "Scenes/scene_battle_asset_death";
        public const string Battle_Personal = "Scenes/scene_battle_asset_personal";
        public const string Battle_GhostExplode = "Scenes/scene_battle_asset_ghostexplode";
        public const string Battle_FinalBio = "Scenes/scene_battle_asset_finalbio";
        /// <summary>
        /// This path has no _asset segment, unlike the other battle bundles, so it must be used
        /// exactly as written rather than derived from the naming pattern.
        /// </summary>
        public const string Battle_BountyExplode = "Scenes/scene_battle_bountyexplode";
        public const string Battle_MechWarriors = "Scenes/scene_battle_asset_mechwarriors";
        public const string Battle_PVE = "Scenes/scene_battle_asset_pve";
        /// <summary>
        /// The PVE scene has both a level bundle and an asset bundle, separate from Battle_PVE.
        /// </summary>
        public const string PVESCENELEVEL = "Scenes/scene_pvescene_level";
        public const string PVESCENEASSET = "Scenes/scene_pvescene_asset";
        public const string Battle_GroupGunKing = "Scenes/scene_battle_asset_groupgunking";
        public const string Battle_GunKing = "Scenes/scene_battle_asset_gunking";
        public const string Battle_RobChicken = "Scenes/scene_battle_asset_robchicken";
        public const string Battle_ObserverMode = "Scenes/scene_battle_asset_observermode";
        public const string Battle_BladeStronghold = "Scenes/scene_battle_asset_bladestronghold";
        public const string Tactics_Sound = "Scenes/scene_battle_asset_tacticssound";
        public const string Common = "Scenes/scene_common_asset";
        public const string Character_Common = "Characters/character_common";
        /// <summary>
        /// FX is also the bundle from which EffectResIDConstant loads the bullet trail material.
        /// </summary>
        public const string FX = "FX/fx_asset";
        public const string FX_Bio = "FX/fx_asset_bio";
        public const string FX_Pve = "FX/fx_asset_pve";
        public const string FX_BigHead = "FX/fx_asset_bighead";
        public const string FX_Blast = "FX/fx_asset_blast";
        public const string FX_Scene_45 = "FX/fx_asset_scene_45";
        public const string FX_Scene_42 = "FX/fx_asset_scene_42";
        public const string FX_Scene_32 = "FX/fx_asset_scene_32";
        public const string FX_Scene_40 = "FX/fx_asset_scene_40";
        public const string FX_Scene_50 = "FX/fx_asset_scene_50";
        public const string FX_Death = "FX/fx_asset_death";
        public const string FX_GhostExplode = "FX/fx_asset_ghostexplode";
        public const string FX_BladeStronghold = "FX/fx_asset_bladestronghold";
        public const string FX_MechWarrior = "FX/fx_asset_mechwarrior";
        public const string NewBieAsset = "Scenes/scene_newbieguide_asset";
        public const string Sound_Common = "Sound/sound_common";
        public const string Lobby = "Scenes/scene_lobby_asset";
    }
}
