/*
 * Resolves effect resources for battle events. Integer resource ids and weapon or projectile names
 * map to the asset names of bullet trails, impact holes and explosions, and to the bundle paths
 * that hold moving objects. Each lookup is a stateless switch with its own fallback. The id groups
 * reuse the same numbers, so an id has meaning only together with the method it is passed to. Only
 * the trail lookup with an out parameter touches assets: it loads a material through
 * BattleUtility.LoadAsset from the FX bundle.
 */
using UnityEngine;
using SSJJ.Battle;

namespace SSJJ.Model.Constants
{
    class EffectResIDConstant
    {

        /// <summary>
        /// Bullet trail indices run from 0 to 10. getRailABName gives every one of them
        /// BulletTrail1, since only BoltTrail (100) selects BulletTrail2.
        /// </summary>
        public const int BULLETRAIL_INDEX = 0;
        public const int SNOW_BULLETRAIL_INDEX = 1;
        public const int WEAPON_G_BULLETRAIL_INDEX = 2;
        public const int HERO_RPK_BULLETRAIL_INDEX = 3;
        public const int HERO_AWM_BULLETRAIL_INDEX = 4;
        public const int HERO_SANDAN_BULLETRAIL_INDEX = 5;
        public const int BOLT_BULLETRAIL_INDEX = 6;
        public const int BOW1_BULLETRAIL_INDEX = 7;
        public const int BOW2_BULLETRAIL_INDEX = 8;
        public const int AK47HERO_BULLETRAIL_INDEX = 9;
        public const int M4A1HERO_BULLETRAIL_INDEX = 10;

        /// <summary>
        /// Hole ids are passed to getHoleABName. CATCLAW_HOLE (103) has no case there and falls
        /// back to ClientKnifeHole. The values 103 and 104 are also used as explosion ids below.
        /// </summary>
        public const int DEFUALT_HOLE = 0;
        public const int GRENADE_HOLE = 1;
        public const int KNIFE_HOLE = 4;
        public const int GLOVESKNIFE_HOLE = 34;
        public const int CATCLAW_HOLE = 103;
        public const int BOW_HIT_WALL_HOL = 104;

        /// <summary>
        /// Explosion ids are passed to getExplosionABName. The numbers are not contiguous: 11, 12
        /// and 15 have no constant here and, like any other unlisted id, resolve to
        /// normal_exploade_effect.
        /// </summary>
        public const int BOMB_EXPLOSION = 0;
        public const int UCBOMB_EXPLOSION = 1;
        public const int BOMBFOOL_EXPLOSION = 2;
        public const int SLINGSHOT_EXPLOSION = 3;
        public const int BOMBY_EXPLOSION = 4;
        public const int LOVEBOMB_EXPLOSION = 5;
        public const int BOMBG_EXPLOSION = 6;
        public const int BOMBPK_EXPLOSION = 7;
        public const int BOMB_FIRECRACKERS_EXPLOSION = 8;
        public const int BIOBOMB_EXPLOSION = 9;
        public const int SNOWBALL_EXPLOSION = 13;
        public const int BOMBWUKONG_EXPLOSION = 14;
        public const int DARKBOMB_EXPLOSION = 16;
        public const int DISARM_EXPLOSION = 101;
        public const int TURKEY = 10;
        public const int BoltTrail = 100;
        public const int LIGHTNINGBOUND_EXPLOSION = 102;
        public const int BINGFENG_DIMIAN_BOMB = 103;
        public const int DARK_ASH_BOMB_EFFECT = 104;

        /// <summary>
        /// Matching is exact and case-sensitive. Several weapons share an effect: grenade_uc and
        /// candy_grenade both give ucgrenade. Unknown names, including null, return null rather
        /// than an empty string.
        /// </summary>
        public static string getEffectNameByWeaponName(string weapon)
        {
            switch (weapon)
            {
                case "grenade":
                case "highgrenade":
                case "auga3":
                    return "grenade";
                case "highgrenade_y":
                    return "grenadeY";
                case "highgrenade_g":
                    return "grenadeG";
                case "grenade_pumpkin":
                    return "pumpkingrenade";
                case "grenade_uc":
                    return "ucgrenade";
                case "grenade_love":
                    return "lovegrenade";
                case "ghost_grenade":
                    return "foolgrenade";
                case "double_grenade":
                    return "grenadefirecrackers";
                case "candy_grenade":
                    return "ucgrenade";
                case "biogrenade":
                    return "biogrenade";
                case "slingshot":
                case "howitzer":
                case "howitzerwoman":
                case "crossbow":
                case "crossbow_g":
                    return "slingshotExplosion";
                default: return null;
            }
        }

        /// <summary>
        /// Unknown ids fall back to the knife hole rather than the default bullet hole. For
        /// example, 103 returns ClientKnifeHole, while only GRENADE_HOLE gives ClientGrenadeHole.
        /// </summary>
        public static string getHoleABName(int resid)
        {
            switch (resid)
            {
                case DEFUALT_HOLE:
                    return "ServerBulletEffect";
                case GRENADE_HOLE:
                    return "ClientGrenadeHole";
                case KNIFE_HOLE:
                    return "ClientKnifeHole";
                case GLOVESKNIFE_HOLE:
                    return "ClientGlovesHole";
                case BOW_HIT_WALL_HOL:
                    return "ClientBowHole";
                default: return "ClientKnifeHole";
            }
        }

        /// <summary>
        /// Both branches load the same BulletMaterial1 from the FX bundle, so the material never
        /// depends on resid and a load is issued on every call. Only the returned prefab name
        /// changes: BulletTrail2 for BoltTrail and BulletTrail1 otherwise.
        /// </summary>
        public static string getRailABName(int resid, out Material mat)
        {
            mat = null;
            switch (resid)
            {
                case BoltTrail:
                    mat = BattleUtility.LoadAsset<Material>(BundleConstant.FX, "BulletMaterial1");
                    return "BulletTrail2";
                default:
                    mat = BattleUtility.LoadAsset<Material>(BundleConstant.FX, "BulletMaterial1");
                    return "BulletTrail1";
            }
        }

        /// <summary>
        /// Returns the same names as the overload above but loads no material.
        /// </summary>
        public static string getRailABName(int resid)
        {
            switch (resid)
            {
                case BoltTrail:
                    return "BulletTrail2";
                default:
                    return "BulletTrail1";
            }
        }

        /// <summary>
        /// Maps a projectile or moving-object name to the bundle that holds it. Weapon bundles are
        /// written as Weapons/ literals, while effect-based objects reuse BundleConstant paths.
        /// Names are case-sensitive, since M4A1_HERO and the PVE_ entries are uppercase, and
        /// unknown names give an empty string.
        /// </summary>
        public static string getMoveObjectABName(string name)
        {
            switch (name)
            {
                case "m249_howitzer":
                    return "Weapons/weapon_m249_howitzer";
                case "howitzer":
                    return "Weapons/weapon_howitzer";
                case "howitzerwoman":
                    return "Weapons/weapon_howitzerwoman";
                case "disarm":
                    return BundleConstant.FX_Bio;
                case "PVE_PARTICLETRACK":
                case "PVE_DARTS_D":
                case "PVE_DARTS_M":
                    return BundleConstant.FX_Pve;
                case "lightningbound":
                    return BundleConstant.FX;
                case "death_ray":
                case "PVE_MEDICALBAG":
                    return BundleConstant.FX;
                case "slingshot":
                    return "Weapons/weapon_slingshot";
                case "auga3":
                    return "Weapons/weapon_auga3";
                case "PVE_FLYBOMB":
                    return "Weapons/weapon_mechfar";
                case "sandan_hero":
                    return "Weapons/weapon_sandan_hero";
                case "snowball_gun":
                    return "Weapons/weapon_snowball_gun";
                case "M4A1_HERO":
                    return "Weapons/weapon_m4a1_hero";
                default: return "";
            }
        }

        /// <summary>
        /// Case order does not matter in a switch. Several ids share normal_exploade_effect, which
        /// is also the default, so a new id without a case shows the normal explosion instead of
        /// failing. For example, 103 gives specialBomb here but ClientKnifeHole from getHoleABName.
        /// </summary>
        public static string getExplosionABName(int resid)
        {
            switch (resid)
            {
                case DARK_ASH_BOMB_EFFECT:
                    return "DarkAshEffect";

                case BOMB_EXPLOSION:
                    return "normal_exploade_effect";
                case UCBOMB_EXPLOSION:
                    return "Candy_Grenade_Effect";
                case BOMBFOOL_EXPLOSION:
                    return "Ghost_Grenade_Effect";
                case SLINGSHOT_EXPLOSION:
                    return "BoltExplosion";
                case BOMBY_EXPLOSION:
                    return "HighGrenade_Y_Effect";
                case LOVEBOMB_EXPLOSION:
                    return "normal_exploade_effect";
                case BOMBG_EXPLOSION:
                    return "normal_exploade_effect";
                case BOMBPK_EXPLOSION:
                    return "Grenade_Pumpkin_Effect";
                case BOMB_FIRECRACKERS_EXPLOSION:
                    return "normal_exploade_effect";
                case BIOBOMB_EXPLOSION:
                    return "normal_exploade_effect";
                case TURKEY:
                    return "turkey";
                case DISARM_EXPLOSION:
                    return "disarmexplosion_effect";
                case LIGHTNINGBOUND_EXPLOSION:
                    return "LightningBoundExplosion";
                case SNOWBALL_EXPLOSION:
                    return "snowball_explosion";
                case BOMBWUKONG_EXPLOSION:
                    return "wukongGrenadeEffect";
                case DARKBOMB_EXPLOSION:
                    return "DarkGrenadeEffect";
                case BINGFENG_DIMIAN_BOMB:
                    return "specialBomb";
                default: return "normal_exploade_effect";
            }
        }
    }
}
