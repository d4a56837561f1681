/*
 * Tracks which weapon, body, body-data and accessory assets have been preloaded, in name-keyed
 * dictionaries, and releases the matching asset bundles with AssetBundle.Unload(false) once every
 * expected part has been marked. Each Preload method records its name and then re-runs the release
 * check. A weapon bundle is unloaded only after first-person, third-person, scene, sound and data
 * entries all exist for that weapon. A character bundle is unloaded after both body and body data
 * are recorded. Counters for third-person weapons, scene weapons and bodies feed the CanLoad
 * properties, which also throttle by device level and by two static timestamps.
 */
using Loader;
using ShareEnum;
using SSJJ.Battle;
using SSJJ.Model.Entity;
using SSJJ.Model.Weapon;
using SSJJ.Sound;
using SSJJ.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SSJJ.Manager
{
    public partial class ResourceManager
    {
        public const int PRELOADFIRSTWEAPON = 0;
        public const int PRELOADTHIRDEAPON = 1;
        public const int PRELOADSCENEWEAPON = 2;
        public const int PRELOADALLWEAPON = 3;
        public const int PRELOADSOUND = 4;

        /// <summary>
        /// Minimum gap in seconds between load requests; the CanLoad properties compare with strict
        /// greater-than, so exactly 3.0 seconds after the last send still gives false.
        /// </summary>
        public const float SendLoadBodyResourceIntervalTime = 3f;
        public const float SendLoadWeaponResourceIntervalTime = 3f;

        public static ResourceManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Cap for the third-person and scene weapon counters; CanLoadThirdWeapon already rejects
        /// LOW devices, so the value 15 only matters to CanLoadSceneWeapon.
        /// </summary>
        public int MaxWeaponNum
        {
            get
            {
                if (NewDeviceManager.DeviceLevel == NEWDEVICELEVEL.LOW)
                    return 15;
                else
                    return 30;
            }
        }

        /// <summary>
        /// Cap for currentBodyNum; CanLoadBody returns false for LOW devices before this is read.
        /// </summary>
        public int MaxBodyNum
        {
            get
            {
                if (NewDeviceManager.DeviceLevel == NEWDEVICELEVEL.LOW)
                    return 15;
                else
                    return 30;
            }
        }

        private DateTime gcTime = DateTime.MinValue;


        /// <summary>
        /// True only on devices above LOW, with fewer than MaxBodyNum bodies counted and more than
        /// 3 seconds since lastSendLoadBodyResourceTime. Example on a non-LOW device: 29 bodies
        /// with the last send 4 s ago gives true, while 30 bodies gives false at any time. Because
        /// the timestamp starts at DateTime.MinValue, the first check passes the time test.
        /// </summary>
        public bool CanLoadBody
        {
            get
            {
                if (NewDeviceManager.DeviceLevel <= NEWDEVICELEVEL.LOW)
                    return false;

                if (currentBodyNum < MaxBodyNum)
                {
                    return (DateTime.Now - lastSendLoadBodyResourceTime).TotalSeconds > SendLoadBodyResourceIntervalTime;
                }
                return false;
            }
        }

        /// <summary>
        /// Same rule as CanLoadBody, applied to the third-person weapon count. It reads the weapon
        /// timestamp that CanLoadSceneWeapon also uses, so one weapon send throttles both.
        /// </summary>
        public bool CanLoadThirdWeapon
        {
            get
            {
                if (NewDeviceManager.DeviceLevel <= NEWDEVICELEVEL.LOW)
                    return false;
                if (currentThirdWeaponNum < MaxWeaponNum)
                {
                    return (DateTime.Now - lastSendLoadWeaponResourceTime).TotalSeconds > SendLoadWeaponResourceIntervalTime;
                }
                return false;
            }
        }

        /// <summary>
        /// Has no device-level check, so LOW devices may load scene weapons up to their cap of 15.
        /// </summary>
        public bool CanLoadSceneWeapon
        {
            get
            {
                if (currentSceneWeaponNum < MaxWeaponNum)
                {
                    return (DateTime.Now - lastSendLoadWeaponResourceTime).TotalSeconds > SendLoadWeaponResourceIntervalTime;
                }
                return false;
            }
        }

        private static ResourceManager instance = new ResourceManager();
        /// <summary>
        /// Entries are only ever added with the value true, so the HasLoaded lookups in effect test
        /// key presence. Weapon dictionaries are keyed by the raw weapon name, not the bundle name.
        /// </summary>
        public Dictionary<string, bool> PreLoadFirstWeaponDic = new Dictionary<string, bool>();
        public Dictionary<string, bool> PreLoadThirdWeaponDic = new Dictionary<string, bool>();
        public Dictionary<string, bool> PreLoadSceneWeaponDic = new Dictionary<string, bool>();
        public Dictionary<string, bool> PreLoadWeaponDataDic = new Dictionary<string, bool>();
        public Dictionary<string, bool> PreLoadBodyDic = new Dictionary<string, bool>();
        public Dictionary<string, bool> PreLoadBodyDataDic = new Dictionary<string, bool>();
        public Dictionary<string, bool> PreLoadWeaponSoundDic = new Dictionary<string, bool>();
        public Dictionary<string, bool> PreLoadAccessoryDic = new Dictionary<string, bool>();

        /// <summary>
        /// Reset puts these back to MinValue, which makes the next CanLoad time test pass.
        /// </summary>
        public static DateTime lastSendLoadBodyResourceTime = DateTime.MinValue;
        public static DateTime lastSendLoadWeaponResourceTime = DateTime.MinValue;


        /// <summary>
        /// Raised only when a name is first added to the third-person, scene or body dictionary, so
        /// repeated preloads of one name count once; they drop only on Reset.
        /// </summary>
        private int currentThirdWeaponNum = 0;
        private int currentSceneWeaponNum = 0;
        public int currentBodyNum = 0;

        /// <summary>
        /// A null or empty name counts as loaded; any other unrecorded name returns false.
        /// </summary>
        public bool HasLoadedAccessory(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return true;
            }
            if (PreLoadAccessoryDic.ContainsKey(name))
                return PreLoadAccessoryDic[name];
            return false;
        }

        /// <summary>
        /// Returns the stored flag, or false for a career never preloaded; the other HasLoaded
        /// methods follow the same pattern on their own dictionaries.
        /// </summary>
        public bool HasLoadedBody(string career)
        {
            if (PreLoadBodyDic.ContainsKey(career))
                return PreLoadBodyDic[career];
            return false;
        }

        public bool HasLoadedBodyData(string career)
        {
            if (PreLoadBodyDataDic.ContainsKey(career))
                return PreLoadBodyDataDic[career];
            return false;
        }

        public bool HasLoadedFirstWeapon(string weaponName)
        {
            if (PreLoadFirstWeaponDic.ContainsKey(weaponName))
                return PreLoadFirstWeaponDic[weaponName];
            return false;
        }

        public bool HasLoadedThirdWeapon(string weaponName)
        {
            if (PreLoadThirdWeaponDic.ContainsKey(weaponName))
                return PreLoadThirdWeaponDic[weaponName];
            return false;
        }

        public bool HasLoadedWeaponData(string weaponName)
        {
            if (PreLoadWeaponDataDic.ContainsKey(weaponName))
                return PreLoadWeaponDataDic[weaponName];
            return false;
        }

        public bool HasLoadedSceneWeapon(string weaponName)
        {
            if (PreLoadSceneWeaponDic.ContainsKey(weaponName))
                return PreLoadSceneWeaponDic[weaponName];
            return false;
        }

        public bool HasLoadedWeaponSound(string weaponName)
        {
            if (PreLoadWeaponSoundDic.ContainsKey(weaponName))
                return PreLoadWeaponSoundDic[weaponName];
            return false;
        }

        /// <summary>
        /// 预加载一人称武器
        /// </summary>
        /// <param name="weaponName"></param>
        /// <returns></returns>
        public void PreloadFirstWeapon(string weaponName)
        {
            // The bundle name is used only to locate the bundle; the dictionary key and the
            // completeness check use the raw name.
            string _weaponName = WeaponConstant.getWeaponAssetBundleName(weaponName);
            if (!PreLoadFirstWeaponDic.ContainsKey(weaponName))
            {
                PreLoadFirstWeaponDic.Add(weaponName, true);
            }

            // Unloads the weapon bundle only if the other four weapon dictionaries already hold
            // this name too; otherwise the last of the five preloads does it.
            UnloadWeapon(_weaponName, weaponName);
        }

        public void PreloadWeaponData(string weaponName)
        {
            string _weaponName = WeaponConstant.getWeaponAssetBundleName(weaponName);
            if (!PreLoadWeaponDataDic.ContainsKey(weaponName))
            {
                PreLoadWeaponDataDic.Add(weaponName, true);
            }

            // The dictionary entry is added right away on the calling thread, while the bundle
            // lookup and unload go through Loom.QueueOnMainThread, since Unity's AssetBundle API
            // is main-thread only.
            Loom.QueueOnMainThread(() =>
            {
                UnloadWeapon(_weaponName, weaponName);
            });
        }

        public void PreloadWeaponSound(string weaponName)
        {
            string _weaponName = WeaponConstant.getWeaponAssetBundleName(weaponName);
            if (!PreLoadWeaponSoundDic.ContainsKey(weaponName))
            {
                PreLoadWeaponSoundDic.Add(weaponName, true);
            }

            UnloadWeapon(_weaponName, weaponName);
        }

        /// <summary>
        /// 预加载第三人称武器
        /// </summary>
        /// <param name="weaponName"></param>
        /// <returns></returns>
        public void PreloadThirdWeapon(string weaponName)
        {
            string _weaponName = WeaponConstant.getWeaponAssetBundleName(weaponName);
            if (!PreLoadThirdWeaponDic.ContainsKey(weaponName))
            {
                // Counted only on first insertion, so the value tracks distinct names against
                // MaxWeaponNum.
                currentThirdWeaponNum++;
                PreLoadThirdWeaponDic.Add(weaponName, true);
            }

            UnloadWeapon(_weaponName, weaponName);
        }

        /// <summary>
        /// 预加载场景武器
        /// </summary>
        /// <param name="weaponName"></param>
        /// <returns></returns>
        public void PreloadSceneWeapon(string weaponName)
        {
            string _weaponName = WeaponConstant.getWeaponAssetBundleName(weaponName);
            if (!PreLoadSceneWeaponDic.ContainsKey(weaponName))
            {
                currentSceneWeaponNum++;
                PreLoadSceneWeaponDic.Add(weaponName, true);
            }

            UnloadWeapon(_weaponName, weaponName);
        }

        /// <summary>
        /// 预加载配饰
        /// </summary>
        /// <param name="name"></param>
        public void PreLoadAccessory(string name)
        {
            if (!PreLoadAccessoryDic.ContainsKey(name))
            {
                PreLoadAccessoryDic.Add(name, true);
            }

            // Accessories get no completeness check; Unload(false) frees the bundle while objects
            // already loaded from it stay alive.
            AssetBundle ab = AssetManager.GetBundle("Accessory/accessory_" + name);
            if (ab != null)
                ab.Unload(false);
        }

        /// <summary>
        /// 预加载角色模型
        /// </summary>
        /// <param name="bodyName"></param>
        public void PreloadBody(string bodyName)
        {
            if (!PreLoadBodyDic.ContainsKey(bodyName))
            {
                currentBodyNum++;
                PreLoadBodyDic.Add(bodyName, true);
            }

            // The character bundle is unloaded only once both PreloadBody and PreloadBodyData have
            // recorded this name; whichever of the pair runs second does the unload.
            if (PreLoadBodyDataDic.ContainsKey(bodyName))
            {
                AssetBundle ab = AssetManager.GetBundle("Characters/character_" + bodyName);
                if (ab != null)
                    ab.Unload(false);
            }
        }

        /// <summary>
        /// 预加载角色模型参数
        /// </summary>
        /// <param name="bodyName"></param>
        public void PreloadBodyData(string bodyName)
        {
            if (!PreLoadBodyDataDic.ContainsKey(bodyName))
            {
                PreLoadBodyDataDic.Add(bodyName, true);
                Debug.Log("PreloadBodyData " + bodyName);
            }

            if (PreLoadBodyDic.ContainsKey(bodyName))
            {
                AssetBundle ab = AssetManager.GetBundle("Characters/character_" + bodyName);
                if (ab != null)
                    ab.Unload(false);
            }
        }

        /// <summary>
        /// 卸载武器
        /// </summary>
        /// <param name="weaponName"></param>
        public void UnloadWeapon(string weaponName, string rawWeaponName)
        {
            //判断加载了第一人称，第三人称，场景武器，武器声音，武器数据
            if (PreLoadFirstWeaponDic.ContainsKey(rawWeaponName) && PreLoadSceneWeaponDic.ContainsKey(rawWeaponName) &&
                PreLoadThirdWeaponDic.ContainsKey(rawWeaponName) && PreLoadWeaponSoundDic.ContainsKey(rawWeaponName) && PreLoadWeaponDataDic.ContainsKey(rawWeaponName))
            {
                // Reached only when all five dictionaries hold rawWeaponName; a bundle GetBundle
                // cannot find is skipped.
                AssetBundle ab = AssetManager.GetBundle("Weapons/weapon_" + weaponName);
                if (ab != null)
                {
                    ab.Unload(false);
                }
            }
        }

        /// <summary>
        /// Unloads the weapon bundle without the five-dictionary check that UnloadWeapon applies.
        /// </summary>
        private void unloadWeapon(string weaponName)
        {
            AssetBundle ab = AssetManager.GetBundle("Weapons/weapon_" + weaponName);
            if (ab != null)
                ab.Unload(false);
        }

        /// <summary>
        /// Clears counters, timestamps and every preload dictionary, so all HasLoaded checks return
        /// false again, and also empties GameObjectExt.GameObjPosDic and SoundManager.footTimerDic;
        /// no bundle is unloaded here.
        /// </summary>
        public void Reset()
        {
            lastSendLoadBodyResourceTime = DateTime.MinValue;
            lastSendLoadWeaponResourceTime = DateTime.MinValue;
            currentSceneWeaponNum = 0;
            currentThirdWeaponNum = 0;
            currentBodyNum = 0;
            PreLoadBodyDic.Clear();
            PreLoadFirstWeaponDic.Clear();
            PreLoadThirdWeaponDic.Clear();
            PreLoadSceneWeaponDic.Clear();
            PreLoadWeaponSoundDic.Clear();
            PreLoadAccessoryDic.Clear();
            PreLoadBodyDataDic.Clear();
            PreLoadWeaponDataDic.Clear();
            GameObjectExt.GameObjPosDic.Clear();
            SoundManager.footTimerDic.Clear();
        }
    }
}
