/*
 * Keeps weapons keyed by slot index for switching. AddWeapon, RemoveWeapon and Clear set dirty
 * when the contents change, and Sort rebuilds an ordered list of slots 0 to 2 and clears dirty.
 */
using System;
using System.Collections.Generic;
using SSJJ.Model.Weapon;

namespace SSJJ.Battle
{
    /// <summary>
    /// 枪械列表，方便切换
    /// </summary>
    public class WeaponSwitch
    {
        /// <summary>
        /// Lets callers see whether the contents changed since the last Sort.
        /// </summary>
        public bool dirty = false;

        System.Collections.Generic.Dictionary<int, SelectWeapon> dic = new System.Collections.Generic.Dictionary<int, SelectWeapon>();
        List<SelectWeapon> list = new List<SelectWeapon>();

        public void AddWeapon(int index, BaseWeapon data)
        {
            // Adding a weapon whose name matches the one already in that slot keeps the old entry
            // and leaves dirty unchanged.
            if (false == dic.ContainsKey(index))
            {
                dirty = true;
                dic.Add(index, new SelectWeapon(index, data));
            }
            else if (dic[index].Data.WeaponName != data.WeaponName)
            {
                dirty = true;
                dic[index] = new SelectWeapon(index, data);
            }
        }

        public void RemoveWeapon(int index)
        {
            if (dic.ContainsKey(index))
            {
                dirty = true;
                dic.Remove(index);
            }
        }

        public void Clear()
        {
            dirty = true;
            dic.Clear();
        }

        public List<SelectWeapon> Sort()
        {
            // The same list instance is returned each time, so a list a caller holds is rebuilt by
            // the next Sort.
            list.Clear();
            // Only slots 0, 1 and 2 are returned; weapons stored under other indices never appear.
            for (int i = 0; i < 3; i++)
            {
                if (dic.ContainsKey(i))
                {
                    list.Add(dic[i]);
                }
            }
            dirty = false;
            return list;
        }
    }

    /// <summary>
    /// Pairs a slot index with its weapon. The name and clip text are read from Data on each
    /// access, so they follow later changes to it.
    /// </summary>
    public class SelectWeapon
    {
        public int Index;
        public BaseWeapon Data;

        public string Name { get { return Data.WeaponName; } }
        /// <summary>
        /// For example, with Clip 30 and MaxCarryClip 90, ClipText is "30/90".
        /// </summary>
        public string ClipText { get { return Data.Clip + "/" + Data.MaxCarryClip; } }
        

        public SelectWeapon(int index, BaseWeapon data)
        {
            Index = index;
            Data = data;
        }
    }
}
