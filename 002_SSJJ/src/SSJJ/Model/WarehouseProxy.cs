using System;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Manager;

namespace SSJJ.Model
{
    /// <summary>
    /// State of the warehouse screen that outlives the screen itself: the open tab (TypeIndex 1
    /// weapons, 2 avatars, 3 extras, 4 items, 5 expired), its sub tab and bag, the weapon-compare
    /// list, the storage ids the server warned about as expired and the expired items picked for
    /// renewal with their chosen price option.
    /// </summary>
    public class WarehouseProxy
    {
        public int TypeIndex = 1;
        public int SubTypeIndex = 0;
        public int BagIndex = 1;

        public int BaseWeaponCompareTid;
        public List<int> weaponListTid = new List<int>();
        public List<string> weaponListTime = new List<string>();
        public Dictionary<int, int> BagID = new Dictionary<int, int>();

        /// <summary>Storage ids the server reported as expired (onStorageExpiredWarn).</summary>
        public List<long> StorageExpiredWarn = new List<long>();

        /// <summary>Picked expired items: storage id → shop id.</summary>
        public Dictionary<long, int> ExpiredSelectFlag = new Dictionary<long, int>();

        /// <summary>Chosen price option (1-based) per expired storage id.</summary>
        public Dictionary<long, int> ExpiredSelectPrice = new Dictionary<long, int>();

        /// <summary>Stuff template ids shown on the extras tab (and left out of the item list).</summary>
        private static readonly int[] ExtraTids = { 8, 9, 10, 11, 12, 55, 4, 3, 27, 26, 5 };

        public bool inExtarData(int tid)
        {
            return Array.IndexOf(ExtraTids, tid) >= 0;
        }

        /// <summary>
        /// Opens the warehouse on the tab of an item just received: kind 1 weapons, 2 avatars,
        /// 3 stuff (the extras tab for extras, else the item list).
        /// </summary>
        public void initWareHoursePara(int kind, int tid)
        {
            SubTypeIndex = 0;
            if (kind == 2)
                TypeIndex = 2;
            else if (kind == 3)
                TypeIndex = inExtarData(tid) ? 3 : 4;
            else
                TypeIndex = 1;
        }

        public void saveStorageExpiredWarn(ArrayList list)
        {
            StorageExpiredWarn.Clear();
            if (list == null) return;
            foreach (object id in list)
                StorageExpiredWarn.Add(Convert.ToInt64(id));
        }

        /// <summary>Drops picked items that are no longer in the player's storage.</summary>
        public void refreshExpiredSelectFlag()
        {
            Hashtable storage = LobbyManager.Instance.userInfo.storageMap;
            List<long> gone = new List<long>();
            foreach (var kv in ExpiredSelectFlag)
            {
                if (storage == null || !storage.ContainsKey(kv.Key.ToString()))
                    gone.Add(kv.Key);
            }
            foreach (long id in gone)
                ExpiredSelectFlag.Remove(id);
        }
    }
}
