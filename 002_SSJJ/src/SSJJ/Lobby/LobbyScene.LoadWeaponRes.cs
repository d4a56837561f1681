/*
 * Coroutine that loads a weapon's asset bundles if AssetManager lacks them, then runs an optional
 * callback. It first loads the bundle named by WeaponConstant, then the weapon's own bundle.
 */
using System;
using System.Collections;
using Loader;
using UnityEngine;

namespace SSJJ.Lobby
{
    public partial class LobbyScene : MonoBehaviour
    {
        /// <summary>
        /// 加载武器资源
        /// </summary>
        private IEnumerator loadWeaponRes(string codename, Action afterAct = null)
        {
            string abName;
            abName = SSJJ.Model.Weapon.WeaponConstant.getWeaponAssetBundleName(codename);
            string weaponResPath = "Weapons/weapon_" + codename;
            string bundleResPath = "Weapons/weapon_" + abName;
            // Each load is skipped when GetBundle already returns that bundle, so a held bundle is
            // not requested again.
            if (AssetManager.GetBundle(bundleResPath) == null)
            {
                yield return StartCoroutine(AssetManager.LoadBundle(bundleResPath));
            }
            if (AssetManager.GetBundle(weaponResPath) == null)
            {
                yield return StartCoroutine(AssetManager.LoadBundle(weaponResPath));
            }

            // The callback runs only after both loads have been awaited.
            if (afterAct!=null)
            {
                afterAct();
            }
        }
    }
}
