/*
 * Turns the weapon names of newly added players into asset bundle paths. For each name except
 * botweapon, it builds the weapon bundle and the texture bundle. When the mapped bundle name
 * differs from the weapon name, it also builds the mapped bundle. Each path goes into a local list
 * once. The snapshot manager's total list gets the mapped bundle and the texture bundle, each
 * added only if it is missing.
 */
using System;
using System.Collections.Generic;
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Model.Weapon;

namespace SSJJ.Packet.Handler
{
    public class NewWeaponListHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            OnGameinitData data = packet.GetAPCData("OnGameinitData") as OnGameinitData;
            SnapshotManager.Instance.AddNewWeaponList = data.WeaponList.ToArray();

            List<string> totalAssetBundleList = new List<string>();
            foreach (string weaponName in SnapshotManager.Instance.AddNewWeaponList)
            {
                if (weaponName == "botweapon")
                    continue;
                // The mapped name is compared with the weapon name below to choose which bundles
                // to list.
                string bundleName = "Weapons/weapon_" + WeaponConstant.getWeaponAssetBundleName(weaponName);
                string weaponTexBundle = "Weapons/weapon_" + weaponName + "_tex";
                // For weapon ak47, weaponBundle is Weapons/weapon_ak47 and weaponTexBundle is
                // Weapons/weapon_ak47_tex.
                string weaponBundle = "Weapons/weapon_" + weaponName;
                // When the mapping returns the name itself, bundleName equals weaponBundle, so
                // only two paths are needed.
                if (weaponName == WeaponConstant.getWeaponAssetBundleName(weaponName))
                {
                    if (!totalAssetBundleList.Contains(weaponBundle))
                    {
                        totalAssetBundleList.Add(weaponBundle);
                    }
                    if (!totalAssetBundleList.Contains(weaponTexBundle))
                    {
                        totalAssetBundleList.Add(weaponTexBundle);
                    }
                }
                else
                {
                    if (!totalAssetBundleList.Contains(weaponBundle))
                    {
                        totalAssetBundleList.Add(weaponBundle);
                    }
                    if (!totalAssetBundleList.Contains(bundleName))
                    {
                        totalAssetBundleList.Add(bundleName);
                    }
                    if (!totalAssetBundleList.Contains(weaponTexBundle))
                    {
                        totalAssetBundleList.Add(weaponTexBundle);
                    }
                }
                // Here bundleName is the mapped bundle, so weapons that share one mapped bundle
                // add it to the total only once.
                if (!SnapshotManager.Instance.TotalNewWeaponList.Contains(bundleName))
                {
                    SnapshotManager.Instance.TotalNewWeaponList.Add(bundleName);
                }
                if (!SnapshotManager.Instance.TotalNewWeaponList.Contains(weaponTexBundle))
                {
                    SnapshotManager.Instance.TotalNewWeaponList.Add(weaponTexBundle);
                }
            }            
        }     
    }
}
