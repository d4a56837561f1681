/*
 * Caches animation data in three Hashtables on one shared instance: legs data per career, torso
 * data per career and weapon, and view animation arrays per weapon. It turns animation ids into
 * AnimationDesc entries and durations. Each lookup builds its key from the career or weapon name,
 * tries to fill a missing entry through a creation call, then re-reads the pool, and yields null
 * (or a duration of 0) if the data is still absent. The Play methods store the chosen id on the
 * PlayerEntity together with a timer taken from the cached TotalTime. PlayMyAnimation also
 * forwards the id to the first-person hand and, in PVE, to the current weapon. The Save and Create
 * methods keep the first value stored for a key, and Clear empties all pools.
 */
using UnityEngine;
using System.Collections;
using SSJJ.Animation;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Pve;
using SSJJ.Model;


namespace SSJJ.Manager
{
    public class AnimationManager
    {
        // 动画的处理机制 POLICY：
        // 1、动画数据本身都是直接数组格式存储的

        // V 处理视图 Aniamtor & 武器侧面动画

        // ** 项目中用得最多的动画数据类型，是: Hashtable<weaponName, AnimationArray>
        // ** 因为Equip.json配有weaponName，视图动画，跟随武器.json配置的
        #region Animation Cache

        // 只保留不同兵种的 legs 、 torso 和不同武器的动画【只缓存动画数据，动画播放统一处理】
        // 存储 Career + AnimCompId 的动画数据
        private Hashtable playerLegsAnimationPool = new Hashtable();                // 角色 腿 动画池
        /// <summary>
        /// Each value is itself a Hashtable from a third-person weapon animation data name to an
        /// AnimationArray, so torso lookups need both the career and the current weapon; legs
        /// entries hold a single AnimationArray per career key.
        /// </summary>
        private Hashtable playerTorsoAnimationPool = new Hashtable();               // 角色 上身 动画池
        /// <summary>
        /// Public because callers outside this class read it; keys here are first-person animation
        /// data names from WeaponConstant, and getPlayerViewAnimationArray derives its lookup key
        /// the same way.
        /// </summary>
        public Hashtable playerViewAnimationPool = new Hashtable();                 // 角色 手臂 动画池，+2个武器【跟随配置走】，存储 weaponName 对应的动画数据。为了保形:代码Hashtable ,这个请不要改动啊

        //动画管理类
        public static AnimationManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Created in the static initializer; with the private constructor below, Instance is the
        /// only object of this class.
        /// </summary>
        private static AnimationManager instance = new AnimationManager();

        private AnimationManager()
        {
        }

        /// <summary>
        /// Null arrays are ignored and an existing entry is never replaced, so the first array
        /// saved for a derived key wins; saving another weapon name that maps to the same data name
        /// does nothing.
        /// </summary>
        public void SaveViewAnimation(string weaponName, AnimationArray anim)
        {
            if (anim == null) return;
            if (!playerViewAnimationPool.Contains(WeaponConstant.getFirstWeaponAnimationDataName(weaponName)))
                playerViewAnimationPool[WeaponConstant.getFirstWeaponAnimationDataName(weaponName)] = anim;
        }

        /// <summary>
        /// 创建 上身 动画数据
        /// </summary>
        public void CreateTorsoAnimation(string career, Hashtable anims)
        {
            // The key is the career's third-person data name, not the career string itself; an
            // entry already present is kept.
            if (!playerTorsoAnimationPool.Contains(AnimationData.GetThirdPlayerAnimData(career)))
                playerTorsoAnimationPool[AnimationData.GetThirdPlayerAnimData(career)] = anims;
        }

        /// <summary>
        /// 创建 腿部 动画数据
        /// </summary>
        public void CreateLegsAnimation(string career, AnimationArray anim)
        {
            // Same first-write-wins rule as the torso pool; the value here is one AnimationArray
            // per career key.
            if (!playerLegsAnimationPool.Contains((AnimationData.GetThirdPlayerAnimData(career))))
                playerLegsAnimationPool[AnimationData.GetThirdPlayerAnimData(career)] = anim;
        }
        /// <summary>
        /// 返回 手部的动画
        /// </summary>
        public AnimationDesc getPlayerViewAnimation(string weaponName, string handName, int animId)
        {
            // Delegates to the array lookup, which may try creation and fall back to the
            // default-weapon key; a null array gives a null desc.
            AnimationArray arr = getPlayerViewAnimationArray(weaponName, handName);
            return (arr != null ? arr.GetAnimDesc(animId) : null);
        }

        public AnimationDesc getPlayerViewAnimation(PlayerEntity playerEntity, int animId)
        {
            string weaponName = playerEntity.CurrentWeaponName;
            string weaponAnimationDataName = WeaponConstant.getFirstWeaponAnimationDataName(weaponName); //默认武器动画数据存在的文件名

            // On a miss, AnimationData is asked to build this weapon's view array, and the pool is
            // read again to see whether an entry for the key now exists.
            if (playerViewAnimationPool[weaponAnimationDataName] == null)
            {
                AnimationData.CreateViewAnimationArray(weaponName);

                if (playerViewAnimationPool[weaponAnimationDataName] == null)
                {
                    // Still missing after creation: the lookup switches to the key from
                    // getDefaultWeaponName, used as is, without passing through
                    // getFirstWeaponAnimationDataName.
                    weaponAnimationDataName = WeaponConstant.getDefaultWeaponName(weaponName);
                    // 手套动画缓存里面不一定有枪的动画，装载:默认武器【根据手套名】的武器动画【socket模型挂载点，上马，等需要】
                }
            }
            // The fallback key can be absent too, in which case the caller gets null rather than
            // an exception.
            AnimationArray anim = playerViewAnimationPool[weaponAnimationDataName] as AnimationArray;
            return (anim != null ? anim.GetAnimDesc(animId) : null);
        }

        public AnimationArray getPlayerViewAnimationArray(string weaponName, string handName)
        {
            // This path is keyed by the derived data name, the same way SaveViewAnimation stores.
            string weaponAnimationDataName = WeaponConstant.getFirstWeaponAnimationDataName(weaponName);
            if (playerViewAnimationPool[weaponAnimationDataName] == null)
            {
                // Unlike the PlayerEntity overload, this path calls createViewAnimation, not
                // AnimationData.CreateViewAnimationArray, before re-checking.
                createViewAnimation(weaponName, handName);

                if (playerViewAnimationPool[weaponAnimationDataName] == null)
                {
                    weaponAnimationDataName = WeaponConstant.getDefaultWeaponName(weaponName); //快捷建拿配饰，替代武器动画，但需要处理当前武器动画
                    // 手套动画缓存里面不一定有枪的动画，装载:默认武器【根据手套名】的武器动画【socket模型挂载点，上马，等需要】
                }
            }
            return playerViewAnimationPool[weaponAnimationDataName] as AnimationArray;
        }

        // 动态创建武器动画
        public void createViewAnimation(string weaponName, string handName)
        {
            Debug.LogError("not implement ever");
        }

        /// <summary>
        /// 获取玩家腿部的动画
        /// </summary>
        public AnimationDesc getPlayerLegsAnimation(PlayerEntity playerEntity, int animId)
        {
            string playerAnimationPoolKey = AnimationData.GetThirdPlayerAnimData(playerEntity.Career);
            // Legs data is per career, not per weapon; a miss calls CreatePlayerAnimation, and if
            // the pool is still empty afterwards null is returned.
            if (playerLegsAnimationPool[playerAnimationPoolKey] == null)
            {
                CreatePlayerAnimation(playerEntity.Career);
                if (playerLegsAnimationPool[playerAnimationPoolKey] == null)
                {
                    return null;
                }
            }
            AnimationArray anim = playerLegsAnimationPool[playerAnimationPoolKey] as AnimationArray;
            return (anim != null ? anim.GetAnimDesc(animId) : null);
        }

        /// <summary>
        /// 获取玩家上身的动画
        /// </summary>
        public AnimationDesc getPlayerTorsoAnimation(PlayerEntity playerEntity, int animId)
        {
            string playerAnimationPoolKey = AnimationData.GetThirdPlayerAnimData(playerEntity.Career);
            if (playerTorsoAnimationPool[playerAnimationPoolKey] == null)
            {
                CreatePlayerAnimation(playerEntity.Career);
                if (playerTorsoAnimationPool[playerAnimationPoolKey] == null)
                {
                    return null;
                }
            }
            // Two-level lookup: the career key gives a Hashtable, then the current weapon's
            // third-person data name selects the AnimationArray; a miss at either level yields
            // null.
            Hashtable fileAnims = playerTorsoAnimationPool[playerAnimationPoolKey] as Hashtable;
            AnimationArray anim = (fileAnims != null ? fileAnims[WeaponConstant.getThirdWeaponAnimationDataName(playerEntity.CurrentWeaponName)] as AnimationArray : null);
            return (anim != null ? anim.GetAnimDesc(animId) : null);
        }

        private void CreatePlayerAnimation(string playerCareer)
        {
            AnimationArray playerLegsAnim = null;
            Hashtable playerTorsoAnim = null;  //Hashtable<String, AnimationArray>
            AnimationData.GetCareerAnimation(playerCareer, playerLegsAnim, playerTorsoAnim);
        }

        //code cache: 玩家兵种在game_idle判断 或 嵌入进入游戏检测函数中 创建
        public void CreateCareerAnimation(string career)
        {
            // Both pools are checked because legs and torso entries are stored separately; either
            // one missing triggers CreatePlayerAnimation.
            if (playerLegsAnimationPool[AnimationData.GetThirdPlayerAnimData(career)] == null || playerTorsoAnimationPool[AnimationData.GetThirdPlayerAnimData(career)] == null)
            {
                CreatePlayerAnimation(career);
            }
        }

        // V 动画配置文件.json的动画时间
        public float GetViewAnimDuration(PlayerEntity player, int aminID)
        {
            AnimationDesc ad = getPlayerViewAnimation(player, aminID);
            // A missing desc is reported as 0 seconds, which PlayMyAnimation then stores as the
            // view timer.
            if (ad == null)
            {
                return 0;
            }
            return ad.TotalTime;
        }

        public float GetLegsAnimDuration(PlayerEntity player, int animID)
        {
            AnimationDesc ad = getPlayerLegsAnimation(player, animID);
            return ad != null ? ad.TotalTime : 0;
        }
		
		// V 动画配置文件.json的动画时间
        // 角色腿部的动作
        public AnimationDesc GetLegsAnimDesc(PlayerEntity player, int animID)
        {
            // Thin wrapper with the same null rules as getPlayerLegsAnimation.
            return getPlayerLegsAnimation(player, animID);
        }

        //角色腿部的动作真实时间
        public float GetLegsRealAnimLenght(PlayerEntity player, int aimID)
        {
            // Durations are frame counts at 30 frames per second, e.g. 32 frames gives 32/30 ≈
            // 1.067 s.
            float anmespeed = 1.0f / 30.0f;
            // A mech id missing from this table does not return here; it falls through to the two
            // tables below.
            if (PlayerCareerConstant.isMech(player.Career))
            {
                switch (aimID)
                {
                    case 7:
                    case 8:
                        return 1 * anmespeed;
                    case 1:
                    case 2:
                        return 32 * anmespeed;
                    case 9:
                    case 10:
                        return 52 * anmespeed;
                    case 3:
                    case 4:
                        return 52 * anmespeed;
                    // Example: id 110 for a mech gives 56/30 ≈ 1.867 s.
                    case 110:
                        return 56 * anmespeed;
                    case 5:
                        return 47 * anmespeed;
                    case 67:
                        return 1 * anmespeed;
                    case 27:
                        return 39 * anmespeed;
                }
            }

            if (PlayerCareerConstant.isMan(player.Career))
            {
                switch (aimID)
                {
                    case 7:
                    case 8:
                        return 1 * anmespeed;
                    case 1:
                    case 2:
                        return 40 * anmespeed;
                    case 9:
                    case 10:
                        return 30 * anmespeed;
                    case 3:
                    case 4:
                        return 32 * anmespeed;
                    case 110:
                        return 60 * anmespeed;
                    case 5:
                        return 42 * anmespeed;
                }
            }
            else
            {
                // Used when isMan is false; values match the man table except id 110 (55 frames
                // instead of 60).
                switch (aimID)
                {
                    case 7:
                    case 8:
                        return 1 * anmespeed;
                    case 1:
                    case 2:
                        return 40 * anmespeed;
                    case 9:
                    case 10:
                        return 30 * anmespeed;
                    case 3:
                    case 4:
                        return 32 * anmespeed;
                    case 110:
                        return 55 * anmespeed;
                    case 5:
                        return 42 * anmespeed;
                    // Id 6 breaks out like an unlisted id and lands on the one-frame default.
                    case 6:
                        break;
                }
            }
            // Default for any unmatched id: one frame, 1/30 ≈ 0.033 s.
            return 1 * anmespeed;
        }


        public float GetTorsoAnimDuration(PlayerEntity playerEntity, int animId)
        {
            AnimationDesc ad = getPlayerTorsoAnimation(playerEntity, animId);
            return (ad != null ? ad.TotalTime : 0);
        }

        // 角色动作播放
        // V 视图手臂的动画桢指针 与时间
        public void PlayMyAnimation(PlayerEntity player, int animID, bool play = true)
        {
            if (player != null)
            {
                // Observers leave ViewAnimationTimer untouched, but ViewAnim is still set below.
                if (!MyPlayerManager.Instance.isObserver)
                {
                    // For ids 34, 14 and 24 a timer that is still non-zero keeps running instead
                    // of restarting; any other id, or a timer at exactly 0, takes a fresh
                    // duration.
                    if ((animID == 34
                        || animID == 14
                        || animID == 24)
                        && player.ViewAnimationTimer != 0.0f)
                    {

                    }
                    else
                    {
                        player.ViewAnimationTimer = GetViewAnimDuration(player, animID);
                    }
                }
                player.ViewAnim = animID;
            }
            // Runs even when player is null; with play set to false only the entity state changes
            // and the hand is skipped.
            if (RenderManager.Instance.FirstPerson.CurrentHand != null && play)
            {
                RenderManager.Instance.FirstPerson.CurrentHand.PlayAnimation(animID);
            }
            //PVE模式 - 玩家属于场景第一人称
            if (PveCharacterController.instance != null)
            {
                // In PVE the current weapon plays the id regardless of the play flag.
                WeaponMgr.Ins.CurrenWeapon.PlayAnimation(animID);
            }
        }

        /// <summary>
        /// 设置非自己身上的动画
        /// </summary>
        public void PlayLeftViewAnimation(PlayerEntity p, int anim)
        {
            p.LeftViewAnim = anim;

            //设置动画时间
            switch (anim)
            {
                case 15:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 15);
                    break;
                case 30:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 30);
                    break;
                case 31:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 31);
                    break;
                case 32:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 32);
                    break;
                case 29:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 29);
                    break;
                case 20:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 20);
                    break;
                case 16:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 16);
                    break;
                case 19:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 19);
                    break;
                case 17:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 17);
                    break;
                case 18:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 18);
                    break;
                case 21:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 21);
                    break;
                case 22:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 22);
                    break;
                case 23:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 23);
                    break;
                case 28:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 28);
                    break;
                case 33:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 33);
                    break;
                case 34:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 34);
                    break;
                case 35:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 35);
                    break;
                case 25:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, 25);
                    break;
                default:
                    p.LeftViewAnimationTimer = GetViewAnimDuration(p, anim);
                    break;
            }
        }
        public void PlayLegsAnimation(PlayerEntity player, int animID)
        {
            player.LegsAnim = animID;
            // The id is stored first, then the timer; a missing legs desc sets the timer to 0.
            player.LegsAnimationTimer = GetLegsAnimDuration(player, animID);
        }

        public void PlayTorsoAnimation(PlayerEntity player, int animID)
        {
            player.TorsoAnim = animID;
            // Same order as for legs; the torso desc depends on the player's current weapon, so a
            // weapon without torso data gives 0.
            player.TorsoAnimationTimer = GetTorsoAnimDuration(player, animID);
        }

        /// <summary>
        /// Drops all cached data; later lookups go through the create-and-recheck paths again.
        /// </summary>
        public void Clear()
        {
            playerLegsAnimationPool.Clear();
            playerTorsoAnimationPool.Clear();
            playerViewAnimationPool.Clear();
        }
        #endregion
    }
}
