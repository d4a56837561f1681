/*
 * Applies pose fixes for two dual-wield weapons by placing and rotating the scene's main and left
 * weapon objects. Each method branches on isGirlAvatar. For that avatar it first clears every
 * trigger listed in WeaponConstant.animToTypeName, then fires "DoubleClose". All state is read and
 * written through the LobbyScene given to the constructor.
 */
using SSJJ.Model.Weapon;
using UnityEngine;

/// <summary>
/// 特殊武器枪械上的修正
/// </summary>
namespace SSJJ.Lobby
{
    public class LobbySceneSpecialGun
    {
        private LobbyScene _scene;

        public LobbyScene scene
        {
            get { return _scene;  }
            private set { _scene = value; }
        }

        public LobbySceneSpecialGun(LobbyScene scene)
        {
            this.scene = scene;
        }

        /// <summary>
        /// 爱国者双持相关的
        /// </summary>
        public void double_maul()
        {
            if (scene.isGirlAvatar)
            {
                // Resetting every trigger first keeps a pending one from firing alongside
                // DoubleClose.
                foreach (string act_type in WeaponConstant.animToTypeName.Values)
                {
                    scene.animator.ResetTrigger(act_type);
                }
                scene.animator.SetTrigger("DoubleClose");

                // Offsets and angles are local to each weapon's parent, and the two hands differ
                // only in z rotation.
                scene.weaponLeft.transform.localPosition = new Vector3(0.03f, 0, 0);
                scene.weaponLeft.transform.localEulerAngles = new Vector3(0, 180, 173f);

                scene.weapon.transform.localPosition = new Vector3(0.03f, 0, 0);
                scene.weapon.transform.localEulerAngles = new Vector3(0, 180, 182.7f);
            }
            else
            {
                // Other avatars keep their current animation; only the two weapon transforms are
                // set.
                scene.weaponLeft.transform.localPosition = new Vector3(0.03f, 0, 0);
                scene.weaponLeft.transform.localEulerAngles = new Vector3(0, 13.64f, 344.4f);

                scene.weapon.transform.localPosition = new Vector3(0.03f, 0, 0);
                scene.weapon.transform.localEulerAngles = new Vector3(0f, 7.17f, 15.8f);
            }
        }

        /// <summary>
        /// 疯狂双持相关的
        /// </summary>
        public void double_fmg_dark()
        {
            // Only the girl avatar is adjusted, and other avatars are left untouched by this
            // method.
            if (scene.isGirlAvatar)
            {
                foreach (string act_type in WeaponConstant.animToTypeName.Values)
                {
                    scene.animator.ResetTrigger(act_type);
                }
                scene.animator.SetTrigger("DoubleClose");

                scene.weaponLeft.transform.localPosition = new Vector3(0.03f, 0, 0);
                scene.weaponLeft.transform.localEulerAngles = new Vector3(0, 180, 173f);

                scene.weapon.transform.localPosition = new Vector3(0.03f, 0, 0);
                // This matches the girl pose in double_maul, except that the main weapon is tilted
                // -11.5 on x.
                scene.weapon.transform.localEulerAngles = new Vector3(-11.5f, 180, 182.7f);
            }
        }
    }
}
