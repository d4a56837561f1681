/*
 * Loads a player's body and weapon assets ahead of use, and maps a weapon name plus career to the
 * first-person weapon prefab name. PreLoad passes the player's career and chosen weapon to the
 * body and weapon loaders. Each loader calls BattleUtility.LoadAsset with a bundle path built from
 * a fixed prefix and the name.
 */
using System.Collections.Generic;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using UnityEngine;
using SSJJ.Battle;

namespace SSJJ.Pve
{
    public class ResMgr : MonoBehaviour
    {
        public static void PreLoad(PlayerInfo info)
        {
            PreLoadBody(info.Career);
            PreLoadWeapon(info.Career, info.UseWeapon);
        }

        public static void PreLoadBody(string career)
        {
            BattleUtility.LoadAsset("Characters/character_" + career, career + "_t");
        }

        public static void PreLoadWeapon(string career, string weaponName)
        {
            string pullname = GetWeaponFullName(weaponName, career);
            BattleUtility.LoadAsset<GameObject>("Weapons/weapon_" + weaponName, weaponName);

        }

        public static void PreLoadWeapons(string career, List<string> preloadList)
        {
            foreach (string weapon in preloadList)
            {
                PreLoadWeapon(career, weapon);
            }
        }

        /// <summary>
        /// There are three cases. If isHumanity(weapon) is false, the suffix is dropped ("AK" gives
        /// "first_ak"). Otherwise a man career keeps "first_ak_man" and any other career gets
        /// "first_ak_woman".
        /// </summary>
        public static string GetWeaponFullName(string weapon, string career)
        {
            string weaponName = "first_" + weapon.ToLower() + "_man";
            if (!PlayerCareerConstant.isHumanity(weapon))
                weaponName = "first_" + weapon.ToLower();
            else if (!PlayerCareerConstant.isMan(career))
                weaponName = "first_" + weapon.ToLower() + "_woman";
            return weaponName;
        }

    }
}
