/*
 * Holds one player's weapons by slot and moves bags and weapons through an object pool keyed by
 * runtime type. GetWeapon maps slots 1 to 5 to firstWeapon, secondaryWeapon, meleeWeapon,
 * bombWeapons[0] and c4Weapon. CreatePlayerBag builds a bag from PlayerBagData on top of a clone
 * of an earlier bag. isTheSameBag compares two bags slot by slot through GetWeapon.
 */
using System;

using Loader;
using BSPLib.Trace;
using SSJJ.Model.Weapon;
using SSJJ.Data;
using SSJJ.Model;

namespace SSJJ.Model
{
    /// <summary>
    /// 角色的武器集合
    /// </summary>
    public class PlayerBag
	{

		public int BagID;
        public BaseWeapon firstWeapon;
        public BaseWeapon secondaryWeapon;
        public BaseWeapon meleeWeapon;
        public BaseWeapon c4Weapon;
		/// <summary>
		/// PlayerBagData listing more than three grenade entries makes CreatePlayerBag throw.
		/// </summary>
		public BaseWeapon[] bombWeapons = new BaseWeapon[3];

		//最后一次获得如库的槽
		public int lastGetWeaponIndex = 0;

		/// <summary>
		/// Slot 4 gives bombWeapons[0] or null, and the other grenade slots are not reachable here.
		/// Any slot outside 1 to 5 gives null.
		/// </summary>
		public BaseWeapon GetWeapon(int index){
			if (index == 1)
				return this.firstWeapon;
			else if (index == 2)
				return this.secondaryWeapon;
			else if (index == 3)
				return this.meleeWeapon;
			else if (index == 4) {
				if (bombWeapons != null && bombWeapons.Length > 0) {
					if (bombWeapons [0] != null && bombWeapons [0].canBeChange ()) {
						return bombWeapons [0];
                    }
                    else if (bombWeapons[0] != null)
                    {
						return bombWeapons[0];
					} else return null;
				}
			} else if (index == 5) {
				return this.c4Weapon;
            } else return null;

			return null;
		}
		

		void ReturnObject(Object obj)
		{
			if (obj != null)
				ObjectPool<Type>.getPool(obj.GetType()).returnObject(obj);
		}

		public void Reset()
		{
			BagID =0;
			this.ReturnObject(firstWeapon);
			firstWeapon = null;
			this.ReturnObject(secondaryWeapon);
			secondaryWeapon = null;
			this.ReturnObject(meleeWeapon);
			meleeWeapon = null;
			for (int i = 0; i < this.bombWeapons.Length; i++) {
				this.ReturnObject (bombWeapons[i]);
				bombWeapons[i] = null;
			}
			this.c4Weapon = null;
			// The bag returns itself to the pool last, so the caller must drop its reference after
			// Reset.
			ReturnObject (this);
		}
		
		public PlayerBag Clone(bool cloneWeapon = true)
		{
            // Borrows a pooled bag when one is available. c4Weapon and lastGetWeaponIndex are not
            // copied. With cloneWeapon false, the weapon fields stay as the borrowed bag had them.
            PlayerBag bag = ObjectPool<Type>.getPool(typeof(PlayerBag)).borrowObject() as PlayerBag;
			if(bag == null)
                bag = new PlayerBag();
			bag.BagID = this.BagID ;
			
			if (cloneWeapon) {
				if(this.firstWeapon != null)
					bag.firstWeapon = this.firstWeapon.CloneFromPool ();

				if(this.secondaryWeapon != null)
					bag.secondaryWeapon = this.secondaryWeapon.CloneFromPool ();

				if(this.meleeWeapon != null)
					bag.meleeWeapon = this.meleeWeapon.CloneFromPool ();

				for (int i = 0; i < this.bombWeapons.Length; i++) {
					BaseWeapon b = this.bombWeapons [i];
					if(b != null)
						bag.bombWeapons[i] = b.CloneFromPool();
				}
			}
			return bag;
		}
		
		/// <summary>
		/// 创建一个玩家背包   在已有背包的基础上更新 减少产生数量
		/// </summary>
		/// <returns>The player bag.</returns>
		public static PlayerBag CreatePlayerBag(PlayerBagData data, PlayerBag b)
		{
            // Works on a clone, so b itself is left unchanged. Each present slot hands its cloned
            // weapon and the new data to CreateBaseWeapon, and each absent slot is cleared.
            PlayerBag i = b != null?b.Clone(true):new PlayerBag();
			
			i.BagID = data.BagId;
			if(data.FirstWeapon != null)
                i.firstWeapon = BaseWeapon.CreateBaseWeapon(i.firstWeapon, data.FirstWeapon);
            else
            {
                i.firstWeapon = null;
            }
			if(data.SecondaryWeapon != null)
			{
                i.secondaryWeapon = BaseWeapon.CreateBaseWeapon(i.secondaryWeapon, data.SecondaryWeapon);
            }
            else
            {
                i.secondaryWeapon = null;
            }
			if(data.MeleeWeapon != null)
                i.meleeWeapon = BaseWeapon.CreateBaseWeapon(i.meleeWeapon, data.MeleeWeapon);
            else
            {
                i.meleeWeapon = null;
            }

			for(int j=0; j<data.BombWeapons.Count; j++)
			{
				BaseWeaponData w = data.BombWeapons[j];
				if(w != null)
                    i.bombWeapons[j] = BaseWeapon.CreateBaseWeapon(i.bombWeapons[j], data.BombWeapons[j]);
                else
                {
                    i.bombWeapons[j] = null;
                }
			}

			// Clears grenade slots past the data's count; for example, one grenade in the data
			// nulls slots 1 and 2.
			for (int z = data.BombWeapons.Count; z<i.bombWeapons.Length; z++) {
				i.bombWeapons[z] = null;
			}
			
			return i;
		}
		
		/// <summary>
		/// 是否是同一个背包  主要对比武器ID和数量
		/// </summary>
		/// <returns><c>true</c>, if the same bag, <c>false</c> otherwise.</returns>
		public static bool isTheSameBag(PlayerBag a, PlayerBag b)
		{
			// Two null bags count as the same, and one null bag does not. Otherwise slots 1 to 5
			// are compared, so only the first grenade slot takes part.
			if(a == null && b != null)
				return false;
			else if(a != null && b == null)
				return false;
			else if(a == null && b == null)
				return true;
			
			if(!BaseWeapon.isTheSameWeapon(a.GetWeapon(1), b.GetWeapon(1)))
				return false;
			if(!BaseWeapon.isTheSameWeapon(a.GetWeapon(2), b.GetWeapon(2)))
				return false;
			if(!BaseWeapon.isTheSameWeapon(a.GetWeapon(3), b.GetWeapon(3)))
				return false;
			if(!BaseWeapon.isTheSameWeapon(a.GetWeapon(4), b.GetWeapon(4)))
				return false;
			if(!BaseWeapon.isTheSameWeapon(a.GetWeapon(5), b.GetWeapon(5)))
				return false;
			
			return true;
		}
		
		
	}
}
