/*
 * Keeps the local player's first-person weapon controllers, one per weapon name, and switches
 * between them. Init builds the starting weapon and subscribes DealCmd to the control manager's
 * user commands. Each command goes first to the current controller; then a nonzero cmd.Weapon
 * toggles between the dagger and the player's chosen weapon. Controllers are created on first use
 * and cached, so later switches only change visibility. Clear removes the subscription.
 */
using System.Collections.Generic;
using SSJJ.Event;
using SSJJ.Manager;
using SSJJ.Model;
using SSJJ.Model.Weapon;
using UnityEngine;
using SSJJ.Battle;
using SSJJ.Model.Constants;

namespace SSJJ.Pve
{
    public class WeaponMgr : BaseMono
    {
        /// <summary>
        /// Set in onAwake, so it refers to the last WeaponMgr to wake.
        /// </summary>
        public static WeaponMgr Ins;
        /// <summary>
        /// Controllers keyed by weapon name. Entries are only ever added, by SwitchWeapon.
        /// </summary>
        private Dictionary<string, WeaponCtrl> weaponDic = new Dictionary<string, WeaponCtrl>();
        public WeaponInfo Info;
        public string Career;
        public WeaponCtrl CurrenWeapon;
        public override void onAwake()
        {
            Ins = this;
        }

        public void Init(PlayerInfo info)
        {
            Info = new WeaponInfo(info.UseWeapon);
            // Career must be set before SwitchWeapon, because LoadWeapon builds the prefab name
            // from it.
            Career = info.Career;
            SwitchWeapon(Info.Weapon);
            ControlManager.Instance.Controller.OnDealUserCmd += DealCmd;
            base.Init();
        }

        /// <summary>
        /// While a melee (Type 2) weapon is current, Fov is forced back to 90 on every update.
        /// </summary>
        public override void onUpdate()
        {
            if (CurrenWeapon != null)
            {
                CurrenWeapon.Frame();
                if (CurrenWeapon.Weapon.Type == 2)//检测武器类型是不是近战武器
                {
                    MyPlayerManager.Instance.MyEntity.Fov = 90;
                }
            }
        }

        /// <summary>
        /// True after switching to the dagger and false after switching back. Each nonzero
        /// cmd.Weapon flips it.
        /// </summary>
        private bool changeKnife = false;
        /// <summary>
        /// The current weapon handles the command before any switch, so a new weapon acts from the
        /// next command on. For example, two commands with a nonzero Weapon go to the dagger and
        /// then back to PlayerMgr.Ins.Info.UseWeapon.
        /// </summary>
        private void DealCmd(UserCmd cmd)
        {
            if (CurrenWeapon != null)
            {
                CurrenWeapon.DealCmd(cmd);
            }
            if (cmd.Weapon == 0)
            {
                return;
            }

            if (!changeKnife)
            {
                changeKnife = true;
                SwitchWeapon("dagger");
            }
            else
            {
                changeKnife = false;
                SwitchWeapon(PlayerMgr.Ins.Info.UseWeapon);
            }

        }

        /// <summary>
        /// The first request loads and caches the controller; a failed load is logged and leaves
        /// the current weapon unchanged. A different cached weapon hides the old one, shows the new
        /// one, and plays animation 16. It also makes the new model the player's current weapon,
        /// calls its init, resets Fov to 90 and records the name. Requesting the current weapon
        /// changes nothing.
        /// </summary>
        public void SwitchWeapon(string weaponName)
        {
            if (!weaponDic.ContainsKey(weaponName))
            {
                GameObject weaponObject = null;
                weaponObject = LoadWeapon(weaponName);
                if (weaponObject != null)
                {
                    WeaponCtrl weaponCtrl = weaponObject.AddComponent<WeaponCtrl>();
                    weaponCtrl.Init(new WeaponInfo(weaponName));
                    weaponDic.Add(weaponName, weaponCtrl);
					// Reset runs after Init because it needs the Weapon model that Init creates.
					weaponCtrl.Reset ();
                }
                else
                {
                    Debug.LogError("Error : Load Weapon Null : " + weaponName);
                }
            }
            if (weaponDic.ContainsKey(weaponName))
            {
                if (CurrenWeapon != null&&CurrenWeapon!=weaponDic[weaponName])
                    weaponDic[CurrenWeapon.Info.Weapon].SetVisible(false);
				if (CurrenWeapon != weaponDic [weaponName]) 
				{
					weaponDic [weaponName].SetVisible (true);
					CurrenWeapon = weaponDic [weaponName];
					CurrenWeapon.PlayAnimation (16);
					MyPlayerManager.Instance.CurrentWeapon = CurrenWeapon.Weapon;
					MyPlayerManager.Instance.CurrentWeapon.init ();
					MyPlayerManager.Instance.MyEntity.Fov = 90;
					MyPlayerManager.Instance.MyEntity.CurrentWeaponName = CurrenWeapon.Info.Weapon;
				}
            }
        }

        /// <summary>
        /// The bundle comes from WeaponConstant and the career-specific prefab name from
        /// ResMgr.GetWeaponFullName. The instance is named after that prefab name. Returns null
        /// when the asset is not found.
        /// </summary>
        private GameObject LoadWeapon(string weapon)
        {
            GameObject weaponObject = null;
            string pullname = ResMgr.GetWeaponFullName(weapon, Career);
            string bundlename = WeaponConstant.getWeaponAssetBundleName(weapon);
            var asset = BattleUtility.LoadAsset("Weapons/weapon_" + bundlename, pullname);
            if (asset == null)
            {
                Debug.LogError("Error : Cann't Load First Weapon : " + weapon);
            }
            else
            {
                weaponObject = Instantiate(asset) as GameObject;
                weaponObject.name = pullname;
            }
            return weaponObject;
        }

        /// <summary>
        /// Refills ammunition on every cached weapon, not only the current one.
        /// </summary>
        public void Reset()
        {
            foreach (WeaponCtrl weaponCtrl in weaponDic.Values)
            {
                weaponCtrl.Reset();
            }
        }

        /// <summary>
        /// Removes the DealCmd subscription added in Init.
        /// </summary>
        public void Clear()
        {
			ControlManager.Instance.Controller.OnDealUserCmd -= DealCmd;
        }
    }
}
