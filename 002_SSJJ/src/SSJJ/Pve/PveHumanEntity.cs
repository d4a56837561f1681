/*
 * Human enemy carrying a third-person weapon: it swaps the body animator for its career, layers
 * upper-body states named after STATENAME over a full-body base layer, and draws a bullet trail
 * for each attack. Movement animations play base-layer states directly instead of setting the base
 * class's animator parameters. Dying removes the weapon and drops the upper-body layer so the
 * full-body death plays alone.
 */
using UnityEngine;
using DG.Tweening;
using SSJJ.Model;
using SSJJ.Model.Constants;
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Utility;
using SSJJ.Model.Weapon;

namespace SSJJ.Pve
{
    public class PveHumanEntity : PveBaseEntity
    {
        /// <summary>
        /// Picks both the weapon asset and the animator override set; STATENAME must match the
        /// state prefix inside that controller.
        /// </summary>
        public string weaponName = "ak47";
        public int animationLayer = 1;
        public GameObject weapon;

        public string STATENAME = "AK47";

        #region 初始化人物SetSpecificProperity
        public override void SetSpecificProperity()
        {
            // The base call aims pathing at the player; setting isHuman switches BeHit to the
            // human hit effect.
            base.SetSpecificProperity();
            transform.GetChild(0).name = entityType;
            isHuman = true;
            // The controller is swapped first so the Play calls below address states in the new
            // controller.
            SetBodyAnimator(entityType);
            animator.SetLayerWeight(animationLayer, 1f);
            animator.SetFloat("Front", 1.0f);
            animator.PlayInFixedTime("Idle", 0, 0.0f);
            animator.PlayInFixedTime(STATENAME + ".TorsoStandIdle", animationLayer, 0.0f);

            // The weapon is parented to the right-hand anchor and reset to identity rotation, zero
            // offset and unit scale.
            Transform anchorTrans = AnchorConstant.GetRightWeaponAnchorTransform(transform.GetChild(0), weaponName);
            weapon = InstantiateHelper.Instance.Instantiate("Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(weaponName), "third_" + weaponName);
            weapon.transform.SetParent(anchorTrans);
            weapon.transform.localRotation = Quaternion.identity;
            weapon.transform.localPosition = Vector3.zero;
            weapon.transform.localScale = Vector3.one;
        }
        #endregion

        #region PlayAnimAudio
        public override void PlayRunAnimation()
        {
            float speedRatio = Mathf.Clamp(moveSpeed / 625f, 0, 1.5f);
            animator.SetFloat("Speed", speedRatio);
            animator.PlayInFixedTime("Run",0,0.0f);
        }

        public override void StopRunAnimation()
        {
            animator.PlayInFixedTime("Idle",0,0.0f);
        }

        public override void PlayAttackAnimation()
        {
            #region 射线轨迹
            // The trail starts 130 units above the feet and runs 10000 units along the facing
            // direction, wherever the player is.
            Vector3 startPos = transform.position + new Vector3(0f, 130f, 0f);
            Vector3 endPos = startPos + transform.forward * 10000f;

            BulletRailManager.Instance.AddBulletRail(startPos, endPos, 0, 15, 40, 15000);
            #endregion

            animator.PlayInFixedTime(STATENAME+".TorsoStandShoot",animationLayer,0.0f);
        }

        public override void StopAttackAnimation()
        {
            animator.PlayInFixedTime(STATENAME + ".TorsoStandIdle", animationLayer, 0.0f);
        }

        public override void PlayDieAnimation()
        {
            InstantiateHelper.Instance.Destroy(weapon);
            // Zero weight on the upper-body layer lets the base-layer Die play unmixed;
            // StopDieAnimation restores weight 1.
            animator.SetLayerWeight(animationLayer, 0f);
            animator.PlayInFixedTime("Die",0,0.0f);
        }

        public override void StopDieAnimation()
        {
            animator.SetLayerWeight(animationLayer, 1f);
            animator.PlayInFixedTime("Idle",0,0.0f);
        }
        #endregion

        #region 动作

        public override void update()
        {

        }
        #endregion

        #region 设置动画器Controller
        public void SetBodyAnimator(string career)
        {
            // Override controllers come from the bundle Characters/character_<weapon
            // animation>_animator, ManAc or WomanAC by career; if the career is neither, or the
            // asset or Animator is missing, the current controller stays.
            string weaponAni = WeaponConstant.getThirdWeaponAnimationName(weaponName);
            if (PlayerCareerConstant.isUseManAcController(career))
            {
                AnimatorOverrideController animator_controller = BattleUtility.LoadAsset("Characters/" + "character_" + weaponAni + "_animator", weaponAni + "_ManAc") as AnimatorOverrideController;
                if (animator != null && animator_controller != null)
                    animator.runtimeAnimatorController = animator_controller;
            }
            else if (PlayerCareerConstant.isUseWomanAcController(career))
            {
                AnimatorOverrideController animator_controller = BattleUtility.LoadAsset("Characters/" + "character_" + weaponAni + "_animator", weaponAni + "_WomanAC") as AnimatorOverrideController;
                if (animator != null && animator_controller != null)
                    animator.runtimeAnimatorController = animator_controller;
            }

        }
        #endregion
    }
}
