/*
 * Holds player model data for a match. PlayerBagList keeps numbered weapon bags keyed by bag ID
 * plus one C4 weapon shared by every bag, picks the active bag through CurrentBagID, and resolves
 * numeric slot keys to weapons. It is borrowed from and returned to an object pool through
 * CreateClone and Rest. PlayerCareerConstant turns career strings into category checks, caching
 * the human and CT answers in static dictionaries shared by all callers. PlayerConf holds movement
 * speeds, while PlayerInfo and FriendlyData are field-only records.
 */
using SSJJ.Model.Weapon;
using System.Collections.Generic;

namespace SSJJ.Model
{
	/// <summary>
	/// 在大逃杀，玩家包裹列表。（插入式数组）
	/// 滑动显示 ： 
	///     null（空插槽）——firstWeapon ——secondaryWeapon ——meleeWeapon ——bombWeapon[0] ——bombWeapon[1] ——bombWeapon[2] —— C4Weapon ——（继续滑动）null 
	/// </summary>
	public class PlayerBagList
	{
		/// <summary>
		/// Keys are bag IDs. CreateClone keys each copy by its BagID, and isTheSameBagList looks up
		/// keys 1 through Count, so that comparison needs the IDs to be consecutive and start at 1.
		/// </summary>
		public Dictionary<int, PlayerBag> Bags = new Dictionary<int, PlayerBag>();
		/// <summary>
		/// Starts at 0, and Rest sets it back to 0. If no bag has this ID, CurrentBag returns null.
		/// </summary>
		public int CurrentBagID = 0;
		/// <summary>
		/// One instance serves every bag. Key 5 returns it whichever bag is asked, and CreateClone
		/// points every cloned bag's c4Weapon at the single cloned copy.
		/// </summary>
		public BaseWeapon C4Weapon;

        /// <summary>
        /// Returns null when CurrentBagID is missing. lastGetWeaponIndex,
        /// getCurrentBagNextIndexWeapon and the left side of ComparisonPridict read members through
        /// this property directly, so they need the current ID to exist in Bags.
        /// </summary>
        public PlayerBag CurrentBag
		{
            get
			{
                if (Bags.ContainsKey(CurrentBagID))
				{
					return Bags[CurrentBagID];
				}
				
				return null;
			}
		}

        /// <summary>
        /// Does nothing unless Snapshot.usePoolObject is set. Otherwise it resets each non-null
        /// bag, empties the dictionary, hands back the C4 weapon, and clears the ID before the list
        /// itself goes back to the pool.
        /// </summary>
        public void Rest()
		{
            if (Snapshot.usePoolObject)
            {
                foreach (KeyValuePair<int, PlayerBag> kvp in Bags)
                {
                    var bag = kvp.Value;
                    if (bag != null)
                        bag.Reset();
                }
                Bags.Clear();
                ReturnObject(C4Weapon);
                // Nulled after being handed back, so the pooled list keeps no reference to a
                // weapon that may be reused elsewhere.
                C4Weapon = null;
                this.CurrentBagID = 0;

                // Returned last, after every field is cleared, so a later borrow in CreateClone
                // gets an empty Bags dictionary and ID 0. Otherwise the Add calls there could hit
                // bag IDs that already exist.
                ReturnObject(this);
            }
		}

        /// <summary>
        /// Null is skipped, so Rest can pass a list that never had a C4 weapon.
        /// </summary>
        private void ReturnObject(object obj)
        {
            if (obj != null)
            {
                BSPLib.Trace.ObjectPool<System.Type>.getPool(typeof(PlayerBagList)).returnObject(obj);
            }
        }
        public PlayerBagList CreateClone()
		{
            // The "as" cast yields null when the pool has nothing or gives back a different type,
            // and a fresh list is built in that case.
            var bag = BSPLib.Trace.ObjectPool<System.Type>.getPool(typeof(PlayerBagList)).borrowObject() as PlayerBagList;
            if (bag == null)
                bag = new PlayerBagList();
            
			bag.CurrentBagID = this.CurrentBagID;

			// The C4 weapon is cloned once, before the bags, so each bag clone below can be
			// pointed at that same copy.
			if (this.C4Weapon != null)
				bag.C4Weapon = this.C4Weapon.CloneFromPool();
			else
				bag.C4Weapon = null;

			foreach (PlayerBag b in this.Bags.Values)
			{
				// Each bag is cloned with Clone(true), and its c4Weapon is then replaced with the
				// list's cloned C4. The copy keeps the source's sharing of one C4 and does not
				// hold its own.
				PlayerBag cb = b.Clone(true);
				cb.c4Weapon = bag.C4Weapon;
				// Keyed by the bag's own BagID, not by the source dictionary key. Dictionary.Add
				// throws if two bags report the same ID.
				bag.Bags.Add(b.BagID, cb);
			}

			return bag;
		}

		/// <summary>
		/// Reports the index last set on the current bag by getWeaponFormBagId or
		/// getCurrentBagNextIndexWeapon. It is 0 unless the last bomb lookup picked slot 1 or 2.
		/// </summary>
		public int lastGetWeaponIndex
		{
			get
			{
				return CurrentBag.lastGetWeaponIndex;
			}
		}

		/// <summary>
		/// Same lookup as getWeaponFormBagId, run against the active bag.
		/// </summary>
		public BaseWeapon getWeapon(int key, int index = 0, bool available = false)
		{
			return getWeaponFormBagId(CurrentBagID, key, index, available);
		}

		/// <summary>
		/// Maps keys to slots: 1 is the primary, 2 the secondary, 3 melee, 4 the bomb slot at index
		/// 0 to 2, and 5 the shared C4. Any other key gives null. A missing bag ID logs an error
		/// and returns null without touching any bag's lastGetWeaponIndex.
		/// </summary>
		public BaseWeapon getWeaponFormBagId(int bagId, int key, int index = 0, bool available = false)
		{
			if (!Bags.ContainsKey(bagId))
			{
				UnityEngine.Debug.LogError("Bags Count =" + Bags.Count + " , " + bagId);
				return null;
			}

			PlayerBag bag = Bags[bagId];

			// Reset on every lookup against an existing bag. Only the available bomb path writes a
			// different value, so a plain key 4 lookup at index 2 still leaves 0.
			bag.lastGetWeaponIndex = 0;

			if (key == 1)
			{
				return bag.firstWeapon;
			}
			else if (key == 2)
			{
				return bag.secondaryWeapon;
			}
			else if (key == 3)
			{
				return bag.meleeWeapon;
			}
			else if (key == 4)
			{
				// Indexes outside 0 to 2 are turned away before the array is read.
				if (index > 2 || index < 0)
				{
					return null;
				}
				else if (available)
				{
					// With available set, the requested slot is used only when it exists and
					// canBeChange() allows it. Otherwise the search moves on to the next slot.
					if (bag.bombWeapons[index] != null && bag.bombWeapons[index].canBeChange())
					{
						bag.lastGetWeaponIndex = index;

						return bag.bombWeapons[index];
					}
					else
					{
						// The fallback reads CurrentBag, not the bag chosen by bagId. Example:
						// index 0 is empty, so slot 1 is tried, and if slot 1 cannot be used, slot
						// 2 is returned as is.
						return getCurrentBagNextIndexWeapon(4, index);
					}
				}
				else
				{
					return bag.bombWeapons[index];
				}
			}
			else if (key == 5)
			{
				return C4Weapon;
			}

			return null;
		}

		/// <summary>
		/// Tries the next bomb slot in cyclic order: 0 goes to 1, 1 goes to 2, and anything else
		/// goes to 0. If that slot is missing or not changeable, it returns the slot after it
		/// without any check, so the result may be null. Example: index 2 with slot 0 empty sets
		/// lastGetWeaponIndex to 1 and returns bombWeapons[1].
		/// </summary>
		public BaseWeapon getCurrentBagNextIndexWeapon(int weaponKey, int index = 0)
		{
			PlayerBag currentBag = CurrentBag;

			if (weaponKey == 4)
			{
				if(index == 0)
				{
					if(currentBag.bombWeapons[1] != null && currentBag.bombWeapons[1].canBeChange())
					{
						currentBag.lastGetWeaponIndex = 1;

						return currentBag.bombWeapons[1];
					}
					else
					{
						currentBag.lastGetWeaponIndex = 2;
						return currentBag.bombWeapons[2];
					}
				}
				else if(index == 1)
				{
					if(currentBag.bombWeapons[2] != null && currentBag.bombWeapons[2].canBeChange())
					{
						currentBag.lastGetWeaponIndex = 2;
						return currentBag.bombWeapons[2];
					}
					else
					{
						currentBag.lastGetWeaponIndex = 0;
						return currentBag.bombWeapons[0];
					}
				}
				else
				{
					if(currentBag.bombWeapons[0] != null && currentBag.bombWeapons[0].canBeChange())
					{
						currentBag.lastGetWeaponIndex = 0;
						return currentBag.bombWeapons[0];
					}
					else
					{
						currentBag.lastGetWeaponIndex = 1;
						return currentBag.bombWeapons[1];
					}

				}
				
			}
			else
			{
				// Only key 4 has a rotation. Any other key clears the index and gives null.
				currentBag.lastGetWeaponIndex = 0;
				return null;
			}
		}

        /// <summary>
        /// Writes only keys 1 and 2, and other keys are ignored. The dictionary indexer throws
        /// KeyNotFoundException when CurrentBagID is missing, unlike getWeaponFormBagId, which logs
        /// and returns null.
        /// </summary>
        public void setWeapon(int weaponKey, BaseWeapon weapon)
		{

			PlayerBag customWeapon = Bags[CurrentBagID];

			if (weaponKey == 1)
			{
				customWeapon.firstWeapon = weapon;
			}
			else if (weaponKey == 2)
			{
				customWeapon.secondaryWeapon = weapon;
			}
		}

        /// <summary>
        /// Compares only the two current bags and the C4 weapons. Other bags in either list are not
        /// examined. It returns false if the other list or its current bag is null, or if the bag
        /// IDs differ. Each slot is then checked with BaseWeapon.ComparisonPridict, and the first
        /// mismatch stops the check.
        /// </summary>
        public bool ComparisonPridict(PlayerBagList b)
		{
            if (b == null || b.CurrentBag == null)
                return false;
            
            if (CurrentBag.BagID != b.CurrentBag.BagID)
			{
				return false;
			}


			if (!BaseWeapon.ComparisonPridict(CurrentBag.firstWeapon, b.CurrentBag.firstWeapon))
			{
				return false;
			}

			if (!BaseWeapon.ComparisonPridict(CurrentBag.secondaryWeapon, b.CurrentBag.secondaryWeapon))
			{
				return false;
			}

			if (!BaseWeapon.ComparisonPridict(CurrentBag.meleeWeapon, b.CurrentBag.meleeWeapon))
			{
				return false;
			}

			if (!BaseWeapon.ComparisonPridict(CurrentBag.bombWeapons[0], b.CurrentBag.bombWeapons[0]))
			{
				return false;
			}

			if (!BaseWeapon.ComparisonPridict(CurrentBag.bombWeapons[1], b.CurrentBag.bombWeapons[1]))
			{
				return false;
			}

			if (!BaseWeapon.ComparisonPridict(CurrentBag.bombWeapons[2], b.CurrentBag.bombWeapons[2]))
			{
				return false;
			}

			if (!BaseWeapon.ComparisonPridict(C4Weapon, b.C4Weapon))
				return false;

			return true;
		}

		/// <summary>
		/// Two nulls count as equal, and exactly one null counts as not equal. After the counts
		/// match, bags are paired by keys 1 through Count. Example: with keys {1,2} in both lists,
		/// it compares Bags[1] with Bags[1] and Bags[2] with Bags[2]. If a key in that range is
		/// absent from either list, the indexer throws.
		/// </summary>
		public static bool isTheSameBagList(PlayerBagList a, PlayerBagList b)
		{
			if (a == null && b != null)
				return false;
			else if (a != null && b == null)
				return false;
			else if (a == null && b == null)
				return true;

			if (a.Bags.Count != b.Bags.Count)
			{
				return false;
			}

			for (int i = 1; i <= a.Bags.Count; i++)
			{
				if (!PlayerBag.isTheSameBag(a.Bags[i], b.Bags[i]))
				{
					return false;
				}
			}

			return true;
		}
	}

	/// <summary>
	/// 玩家人物职业常量类
	/// </summary>
	public class PlayerCareerConstant
	{
		/// <summary>
		/// Careers are plain strings and are compared with ==, so case and spelling must match
		/// these values exactly.
		/// </summary>
		public const string QUEEN = "queen";      //女皇
		public const string DOUN = "doun";        //显示器人
		public const string HERO = "hero";       //人类
		public const string DEATH = "death";      //死神
		public const string DEATH_RAY = "death_ray"; //死亡射线
		public const string TWINE = "twine";        //藤蔓
        public const string PHANTOM = "phantom";    //幻影
        public const string PETRIFIED = "petrified"; //僵尸
		public const string HOWITZER = "howitzer";  //追击者
		public const string HOWITZERWOMAN = "howitzerwoman";  //追击者
		public const string HEROWOMAN = "herowoman";        //无畏猎手
		public const string POLICE = "police";     //老警
		public const string SAS = "sas";        //sas
		public const string SANJIAOZHOU = "sanjiaozhou";       //三角洲
		public const string SASWOMAN = "saswoman";   //sas女性
		public const string FEIHUWOMAN = "feihuwoman";       //飞狐女性
		public const string GHOST = "ghost";   //保镖Boss
		public const string SANJIAOZHOUWOMAN = "sanjiaozhouwoman";       //三角洲女性
		public const string FEIHU = "feihu";   //非狐
		public const string LUOLI = "luoli";     //萝莉
		public const string LANBAINVPU = "lanbainvpu";   //兰白
		public const string AISHA = "aisha";    //艾莎
		public const string SCHOOLGIRLS = "schoolgirls";
		public const string TEZHONGBING = "tezhongbing";       //特种兵
		public const string HUISELV = "huiselv";       //灰狮
		public const string BAOFENG = "baofeng";        //暴风眼（废弃）
		public const string TYPE2 = "type2";    //09式
		public const string TYPE2_GOLD = "type2_gold";    //09式(金皮)
		public const string BAOFENGWOMAN = "baofengwoman";        //暴风眼
		public const string HAIYINGWOMAN = "haiyingwoman";      //海鹰
		public const string HAIYING = "haiying";    //海鹰
		public const string MEAT = "meat";        //肉
		public const string MEATWOMAN = "meatwoman";        //肉
		public const string DAJIEDA = "dajieda";      //大姐大
		public const string HEIHONGLUOLI = "heihongluoli";    //黑红萝莉
		public const string TONGYUN = "tongyun";    //瞳云
		public const string ATTENDANT = "attendant";   //护士
		public const string TURKEY = "turkey";    //土耳其(不能用)
		public const string MERCENARY = "mercenary";   //雇佣兵Bot
		public const string MERCENARY_1 = "mercenary_1";    //雇佣兵1Bot
		public const string MERCENARY_2 = "mercenary_2";    //雇佣兵2Bot
		public const string RESEARCHER = "researcher";   //研究员Bot
		public const string RESEARCHER_1 = "researcher_1"; //研究员1Bot
		public const string BLAST = "blast";     //炸弹人
		public const string PVEPETRIFIED = "pvepetrified"; //僵尸
		public const string BOSS01 = "boss01"; //大boss01
		public const string BOSS02 = "boss02"; //大boss02
		public const string BOSS02_1 = "boss02_1"; //大boss02_1
		public const string PHANTOM_UC = "phantom_uc"; //幻影换皮肤 用在炸裂上
		public const string MECHNEAR = "mechnear";    //机甲战士近
		public const string MECHFAR = "mechfar";    //机甲战士远
		public const string ZIBAOFEICHONGMUTI = "zibaofeichongmuti";    //机甲战士

		/// <summary>
		/// Values are distinct powers of two, so these flags can be combined in one int without
		/// overlap.
		/// </summary>
		public const int HAS_PETRIFIED = 1;
		public const int HAS_TWINE = 2;
		public const int HAS_PHANTOM = 4;

		/// <summary>
		/// Static fields, not const, so they can be reassigned at runtime. GetDefaultPlayerBodyName
		/// returns the literals directly and does not read these fields.
		/// </summary>
		public static string DefaultCT = TEZHONGBING;

		public static string DefaultT = HUISELV;

		/// <summary>
		/// Memo for isHumanity. Each career string is worked out once and stored, and later calls
		/// return the stored value.
		/// </summary>
		public static Dictionary<string, bool> HumanityDic = new Dictionary<string, bool>();

		/// <summary>
		/// 判断角色是否是人类
		/// </summary>
		/// <param name="career"></param>
		/// <returns></returns>
		public static bool isHumanity(string career)
		{
			bool bHumanity;

			// A null career throws ArgumentNullException here, because Dictionary does not accept
			// null keys.
			if (HumanityDic.TryGetValue(career, out bHumanity))
			{
				return bHumanity;
			}
			else
			{
				// The listed careers are non-human. Any other string, including unknown ones,
				// counts as human and is cached that way.
				if (career == DOUN ||
					career == HERO ||
					career == HOWITZER ||
			 		career == DEATH ||
					career == TWINE ||
					career == PHANTOM ||
					career == PETRIFIED ||
					career == HEROWOMAN ||
					career == HOWITZERWOMAN ||
					career == QUEEN ||
					career == DEATH_RAY ||
					career == MERCENARY||
					career == MERCENARY_1||
					career == MERCENARY_2||
					career == RESEARCHER||
					career == RESEARCHER_1 ||
					career == BLAST ||
					career == PVEPETRIFIED ||
					career == BOSS01||
					career == BOSS02||
					career == BOSS02_1||
					career == MECHNEAR ||
					career == MECHFAR ||
					career == ZIBAOFEICHONGMUTI)
				{
					bHumanity = false;
				}
				else
				{
					bHumanity = true;
				}

				// Add is safe from duplicates here because TryGetValue just reported the key as
				// absent.
				HumanityDic.Add(career, bHumanity);

				return bHumanity;
			}
		}

		/// <summary>
		/// Memo for isCT, filled the same way as HumanityDic.
		/// </summary>
		public static Dictionary<string, bool> CTDic = new Dictionary<string, bool>();

		/// <summary>
		/// 判断角色阵营是否是CT
		/// </summary>
		/// <param name="career"></param>
		/// <returns></returns>
		public static bool isCT(string career)
		{
			bool bCT;

			if (CTDic.TryGetValue(career, out bCT))
			{
				return bCT;
			}
			else
			{
				// Only these careers are CT. Everything else is false, including HUISELV, TYPE2
				// and every non-human career.
				if (career == POLICE ||
				career == SANJIAOZHOU ||
				career == SAS ||
				career == SASWOMAN ||
				career == FEIHUWOMAN ||
				career == GHOST ||
				career == SANJIAOZHOUWOMAN ||
				career == FEIHU ||
				career == LUOLI ||
				career == LANBAINVPU ||
				career == AISHA ||
				career == SCHOOLGIRLS ||
				career == TEZHONGBING)
					bCT = true;
				else
					bCT = false;

				CTDic.Add(career, bCT);

				return bCT;
			}

		}

		public static bool isMech(string career)
		{

			if (career == MECHFAR || 
				career == MECHNEAR) 
			{
				return true;
			}

			return false;
	
		}
		public static bool isMechFar(string career)
		{

			if (career == MECHFAR)
			{
				return true;
			}

			return false;
		}
		public static bool isMechNear(string career)
		{
			if (career == MECHNEAR)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// CT careers map to POLICE and everything else maps to TYPE2, non-human careers included.
		/// </summary>
		public static string getDefaultCarre(string career)
        {
			if (isCT(career))
				return POLICE;
			else
				return TYPE2;
		}

		/// <summary>
		/// True for DOUN, TWINE, PHANTOM and PETRIFIED. All four also pass hasSkill and fail
		/// isHumanity.
		/// </summary>
		public static bool isDoun(string career)
		{
			if (career == DOUN ||
			 career == TWINE ||
			 career == PHANTOM ||
			 career == PETRIFIED)
				return true;
			else
				return false;
		}

		/// <summary>
		/// 判断人物是否有技能
		/// </summary>
		/// <param name="career"></param>
		/// <returns></returns>
		public static bool hasSkill(string career)
		{
			// The isDoun careers plus DEATH and both mech careers.
			if (career == DOUN ||
			 career == TWINE ||
			 career == PHANTOM ||
			 career == PETRIFIED ||
			 career == DEATH ||
			 career == MECHFAR||
			 career == MECHNEAR
			 )
				return true;
			else
				return false;
		}

		/// <summary>
		/// True for DEATH as well as QUEEN. isQueen below matches QUEEN alone.
		/// </summary>
		public static bool isEmpress(string career)
		{
			if (career == DEATH ||
			 career == QUEEN
			 )
				return true;
			else
				return false;
		}
		public static bool isQueen(string carrer)
		{
			return carrer == QUEEN;
		}
		/// <summary>
		/// The four hero careers, male and female, near and far. IsHeroFar narrows this to the two
		/// HOWITZER variants.
		/// </summary>
		public static bool isHero(string career)
		{
			if (career == HERO ||
			 career == HOWITZER ||
			 career == HEROWOMAN ||
			 career == HOWITZERWOMAN)
				return true;
			else
				return false;
		}

		/// <summary>
		/// 是不是远程英雄
		/// </summary>
		/// <param name="career"></param>
		/// <returns></returns>
		public static bool IsHeroFar(string career)
		{
			if (career == HOWITZER ||
			 career == HOWITZERWOMAN)
				return true;
			else
				return false;
		}

		/// <summary>
		/// This list mixes human, non-human, bot and mech careers. Careers absent from it, such as
		/// POLICE, SAS, MEAT, HAIYING and SANJIAOZHOU, return false.
		/// </summary>
		public static bool isFbxCareerModel(string career)
		{
			if (career == SASWOMAN ||
				career == BAOFENGWOMAN ||
				career == HAIYINGWOMAN ||
			 career == FEIHUWOMAN ||
				career == SANJIAOZHOUWOMAN ||
				career == MEATWOMAN ||
				career == DAJIEDA ||
				career == LUOLI ||
				career == LANBAINVPU ||
				career == HEIHONGLUOLI ||
				career == TONGYUN ||
				career == AISHA ||
				career == SCHOOLGIRLS ||
				career == ATTENDANT ||
				career == DEATH ||
				career == TWINE ||
				career == PHANTOM ||
				career == PETRIFIED ||
				career == HEROWOMAN ||
				career == HOWITZERWOMAN ||
				career == BLAST ||
				career == BOSS01 ||
				career == BOSS02 ||
				career == BOSS02_1 ||
				career == MERCENARY ||
				career == MERCENARY_1 ||
				career == MERCENARY_2 ||
				career == PVEPETRIFIED ||
				career == RESEARCHER ||
				career == RESEARCHER_1 ||
				career == QUEEN ||
				career == FEIHU ||
				career == HUISELV ||
				career == TEZHONGBING ||
				career == SASWOMAN ||
				career == GHOST ||
				career == MECHNEAR ||
				career == MECHFAR ||
				career == TYPE2_GOLD ||
				career == TYPE2 ||
				career == ZIBAOFEICHONGMUTI
			)
				return true;
			else
				return false;
		}

		/// <summary>
		/// The same set as isUseManAcController, plus HERO and HOWITZER.
		/// </summary>
		public static bool isMan(string career)
		{
			if (	career == TYPE2 ||
					career == POLICE ||
					career == MEAT ||
					career == HUISELV ||
					career == SANJIAOZHOU ||
					career == FEIHU ||
		 			career == HAIYING ||
					career == TEZHONGBING ||
					career == GHOST ||
					career == TYPE2_GOLD ||
					career == HERO ||
					career == HOWITZER 
				)
				return true;
			else
				return false;
		}

		public static bool isUseManAcController(string career)
		{
			if (career == TYPE2 ||
				career == POLICE ||
				career == MEAT ||
				career == HUISELV ||
				career == SANJIAOZHOU ||
				career == FEIHU ||
				career == HAIYING ||
				career == TEZHONGBING ||
				career == GHOST ||
				career == TYPE2_GOLD
				)
				return true;
			else
				return false;
		}

		/// <summary>
		/// No overlap with isUseManAcController. A career in neither list returns false from both.
		/// </summary>
		public static bool isUseWomanAcController(string career)
		{
			if (career == DAJIEDA ||
				career == FEIHUWOMAN ||
				career == HAIYINGWOMAN ||
				career == HEIHONGLUOLI ||
				career == LUOLI ||
				career == SASWOMAN
				)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Human careers fall back to the CT or T default body by side, and non-human careers keep
		/// their own name. Example: "police" is human and CT, so it returns "tezhongbing". "boss01"
		/// is non-human, so it returns "boss01".
		/// </summary>
		public static string GetDefaultPlayerBodyName(string career)
		{
			if (isHumanity(career))
			{
				if (isCT(career))
				{
					return TEZHONGBING;
				}
				else
				{
					return HUISELV;
				}
			}
			else
				return career;
		}

		//上浓雾的人物 : 蛊影
		public static bool hasDenseFog(string career)
		{
			// True only for the two BOSS02 careers and PHANTOM_UC. The three alpha getters below
			// use the same grouping.
			if (career == BOSS02 ||
				career == BOSS02_1 ||
				career == PHANTOM_UC)
			{
				return true;
			}
			else
				return false;
		}
		/// <summary>
		/// BOSS02 and BOSS02_1 get 4. PHANTOM_UC and every other career share the fallback value 5,
		/// so the PHANTOM_UC branch gives the same result as the default.
		/// </summary>
		public static int getDenseFogStartAlpha(string career)
		{
			if (career == BOSS02 ||
				career == BOSS02_1)
			{
				return 4;
			}
			else if (career == PHANTOM_UC)
			{
				return 5;
			}
			else
				return 5;
		}
		/// <summary>
		/// BOSS02 variants get -2. PHANTOM_UC and all other careers get -1.
		/// </summary>
		public static int getDenseFogKeepAlpha(string career)
		{
			if (career == BOSS02 ||
				career == BOSS02_1)
			{
				return -2;
			}
			else if (career == PHANTOM_UC)
			{
				return -1;
			}
			else
				return -1;
		}
		/// <summary>
		/// BOSS02 variants get -4. PHANTOM_UC and all other careers get -5.
		/// </summary>
		public static int getDenseFogEndAlpha(string career)
		{
			if (career == BOSS02 ||
				career == BOSS02_1)
			{
				return -4;
			}
			else if (career == PHANTOM_UC)
			{
				return -5;
			}
			else
				return -5;
		}

		/// <summary>
		/// Every career here except BLAST and the two BOSS02 variants also appears in isHumanity's
		/// non-human list. BLAST and the BOSS02 variants are in that list too, so every PvE bot is
		/// non-human.
		/// </summary>
		public static bool isPveBot(string career)
		{
			if (career == BLAST ||
				career == MERCENARY ||
				career == MERCENARY_1 ||
				career == MERCENARY_2 ||
				career == RESEARCHER ||
				career == RESEARCHER_1 ||
				career == PVEPETRIFIED ||
				career == BOSS01 ||
				career == BOSS02 ||
				career == BOSS02_1
				)
				return true;
			else
				return false;
		}


		//获取人物全身模型资源的 URL
		public static string getBundleNameByCarreId(int carreId)
		{
			// Takes a numeric career ID, not a career string. HaiYingGold and HaiYingNormal share
			// one bundle, AnQiGold reuses AnQier's bundle, and an unmatched ID returns an empty
			// string.
			switch (carreId)
			{
				case (int)CareerId.HaBo:
					return "Scenes/scene_lobby_avatar_habo";
				case (int)CareerId.LuoYing:
					return "Scenes/scene_lobby_avatar_luoying";
				case (int)CareerId.AnQier:
					return "Scenes/scene_lobby_avatar_anqier";
				case (int)CareerId.TeZhongBing:
					return "Scenes/scene_lobby_avatar_tezhongbing";
				case (int)CareerId.XinDi:
					return "Scenes/scene_lobby_avatar_xindi";
				case (int)CareerId.GuiWu:
					return "Scenes/scene_lobby_avatar_guiwu";
				case (int)CareerId.DaJieDa:
					return "Scenes/scene_lobby_avatar_djd";
				case (int)CareerId.RuiQiu:
					return "Scenes/scene_lobby_avatar_ruiqiu";
				case (int)CareerId.FeiHuMan:
					return "Scenes/scene_lobby_avatar_feihuman";
				case (int)CareerId.HaiYingGold:
					return "Scenes/scene_lobby_avatar_bibo";
				case (int)CareerId.HaiYingNormal:
					return "Scenes/scene_lobby_avatar_bibo";
				case (int)CareerId.AnQiGold:
					return "Scenes/scene_lobby_avatar_anqier";
			}
			return "";
		}

		//获取人物全身在默认展示界面提肩头的方法资源的 URL
		public static string getAvatarPrfebName(int carreId)
		{
			// Unlike the bundle lookup, the gold and normal variants get separate prefab names. An
			// unmatched ID returns an empty string.
			switch (carreId)
			{
				case (int)CareerId.HaBo:
					return "HaBoAv8";
				case (int)CareerId.LuoYing:
					return "luoyingAv12";
				case (int)CareerId.AnQier:
					return "anqierAv2";
				case (int)CareerId.TeZhongBing:
					return "tezhongbingAv2";
				case (int)CareerId.XinDi:
					return "XindiAv2";
				case (int)CareerId.GuiWu:
					return "GuiWuAv1";
				case (int)CareerId.DaJieDa:
					return "dajiedaAv1";
				case (int)CareerId.RuiQiu:
					return "ruiqiou";
				case (int)CareerId.FeiHuMan:
					return "feihuAv1";
				case (int)CareerId.HaiYingGold:
					return "bibo_glod";
				case (int)CareerId.HaiYingNormal:
					return "bibo_normal";
				case (int)CareerId.AnQiGold:
					return "anqierAv2_Gold";
			}
			return "";
		}
	}

	/// <summary>
	/// 玩家配置
	/// </summary>
	public class PlayerConf
	{
		/// <summary>
		/// Forward, back and side speeds are equal. The last three speeds are getter properties
		/// returning fixed numbers, not const fields.
		/// </summary>
		public const int ForwardSpeed = 1014;
		public const int BackSpeed = 1014;
		public const int SideSpeed = 1014;
		public const int RunSpeed = 635;
		public const int WalkSpeed = 305;
		public static int crouchMoveSpeed { get { return 203; } }
		public static int sprintSpeed { get { return 1500; } }
		public static int flySprintSpeed { get { return 1500; } }
	}

	/// <summary>
	/// 玩家数据
	/// </summary>
	public class PlayerInfo
	{
		/// <summary>
		/// 角色ID
		/// </summary>
		public long cid = 0;
		/// <summary>
		/// 等级
		/// </summary>
		public int lv = 0;
		/// <summary>
		/// 击杀标记
		/// </summary>
		public bool kd = false;
		/// <summary>
		/// 1级王者标记
		/// </summary>
		public bool ace1 = false;
		/// <summary>
		/// 2级王者
		/// </summary>
		public bool ace2 = false;
		/// <summary>
		/// 3级王者
		/// </summary>
		public bool ace3 = false;
		/// <summary>
		/// MVP标记
		/// </summary>
		public bool mvp = false;
		/// <summary>
		/// 水王标记
		/// </summary>
		public bool wet = false;
		/// <summary>
		/// 队长标记
		/// </summary>
		public bool leader = false;
		/// <summary>
		/// 职业
		/// </summary>
		public string career = null;
		/// <summary>
		/// 好感度
		/// </summary>
		public int favor = 0;

		/// <summary>
		/// 友方标记
		/// </summary>
		public bool friendly = false;

		/// <summary>
		/// 击杀数量
		/// </summary>
		public int evenkillCount = 0;

		/// <summary>
		/// 技能信息
		/// </summary>
		public SkillModel skillList = null;

		/// <summary>
		/// 是否持有C4
		/// </summary>
		public bool hasC4 = false;

		/// <summary>
		/// 是否是自爆者
		/// </summary>
		public bool blaster = false;

		/// <summary>
		/// 是否为特工
		/// </summary>
		public bool specialists = false;

		/// <summary>
		/// 隐身标记(0显示模型名字,1不显示)
		/// </summary>
		public int stealthFlag = 0;
		/// <summary>
		/// 侦探隐身标记
		/// </summary>
		public int detsctorStealthFlag = 3;
		/// <summary>
		/// 隐身标记透明度
		/// </summary>
		public float stealthAlpha = 1.0f;
		/// <summary>
		/// 过载标记
		/// </summary>
		public bool overload = false;
		/// <summary>
		/// 击杀者标记
		/// </summary>
		public bool terminator = false;

		//寄生虫破坏者
		/// <summary>
		/// 寄生虫破坏者标记
		/// </summary>
		public bool beParasitic = false;
		/// <summary>
		/// 寄生虫ID
		/// </summary>
		public int parasiticId = 0;

		/// <summary>
		/// 导弹感染标记
		/// </summary>
		public bool beVirusmissile = false;

		/// <summary>
		/// 加速标记
		/// </summary>
		public bool beAccelerate = false;
		/// <summary>
		/// Two separate flags, each defaulting to false.
		/// </summary>
		public bool soullink1 = false;
		public bool soullink2 = false;
		/// <summary>
		/// 金钱
		/// </summary>
		public int money = 0;
		/// <summary>
		/// 复活钱
		/// </summary>
		public int reliveMoney = 0;

		/// <summary>
		/// 禁锢世界标记
		/// </summary>
		public bool theGripOfDeath = false;
		/// <summary>
		/// 雷电缠绕标记
		/// </summary>
		public bool lightningbound = false;
		/// <summary>
		/// 雷电缠绕时间
		/// </summary>
		public int lightningboundTime = 0;
		/// <summary>
		/// 禁锢世界时间
		/// </summary>
		public int theGripOfDeathTime = 0;


		/// <summary>
		/// 击杀目标id
		/// </summary>
		public int killPlayerID = 0;
		/// <summary>
		/// 击杀目标时间
		/// </summary>
		public int killPlayerTime = 0;

		/// <summary>
		/// 治疗目标标记
		/// </summary>
		public bool isTreatmentPlayer = false;
		/// <summary>
		/// 治疗目标时间
		/// </summary>
		public int isTreatmentPlayerTime = 0;

		/// <summary>
		/// 经验
		/// </summary>
		public int gp = 0;
		/// <summary>
		/// 吃鸡次数
		/// </summary>
		public int chickennum = 0;
		/// <summary>
		/// 参赛场数
		/// </summary>
		public int chickensectionnum = 0;

		/// <summary>
		/// Both counters start at 0. They are plain fields and nothing here keeps them in step.
		/// </summary>
		public int currentReliveTime = 0;
		public int maxReliveTime = 0;

		/// <summary>
		/// 技能封锁的对象
		/// </summary>
		public int skillLockPlayerID = 0;

		/// <summary>
		/// 浓雾会改变的透明度
		/// </summary>
		public float denseFogAlpha = 0;

		/// <summary>
		/// 是否受飞镖影响
		/// </summary>
		public bool useDarts = false;
		/// <summary>
		/// 受飞镖影响时间
		/// </summary>
		public int useDartsTime = 0;

		/// <summary>
		/// 是否受传送符影响
		/// </summary>
		public bool useTeleportation = false;
		/// <summary>
		/// 受传送符影响时间
		/// </summary>
		public int useTeleportationTime = 0;

		/// <summary>
		/// Starts fully at 1, matching the defaults of stealthAlpha and useGhostshockAlpha.
		/// </summary>
		public float inShadowAlpha = 1f;

		/// <summary>
		/// Defaults to -1, unlike the other IDs in this class, which default to 0.
		/// </summary>
		public int tacticsSoundID = -1;
		public int tacticsSoundTime = 0;

		/// <summary>
		/// 5倍伤害
		/// </summary>
		public bool damageDeep = false;

		/// <summary>
		/// 赞赏过队友
		/// </summary>
		public bool hasLikes = false;

		/// <summary>
		/// An int state code, starting at 0.
		/// </summary>
		public int controlState = 0;

		/// <summary>
		/// Starts as an empty string, while career and nationality start as null.
		/// </summary>
		public string playerName = "";
		public int playerTeam = 0;

		public int starsCount = 0;

		/// <summary>
		/// 力量对走速的影响
		/// </summary>
		public float carboxylicAddMp = 0;
		/// <summary>
		/// A separate value from carboxylicAddMp above, also starting at 0.
		/// </summary>
		public float carboxylicMp = 0;

		/// <summary>
		/// 被诅咒 队伍被他击杀获得经验经验*2
		/// </summary>
		public bool beCursed = false;

		/// <summary>
		/// 被雷电伤害 顾视野模糊 弹力符无效
		/// </summary>
		public bool inLaserAttack = false;

		public bool goldHunter = false;

		public bool iceBound = false;

		/// <summary>
		/// 减速效果
		/// </summary>
		public bool slowDown = false;

		/// <summary>
		/// 技能释放过程中的标签
		/// </summary>
		public bool thermalfield = false;
		/// <summary>
		/// Kept apart from thermalfield, so both can be set at once.
		/// </summary>
		public bool thermalfield2 = false;
		/// <summary>
		/// 保护色
		/// </summary>
		public bool protectiveColor = false;

		/// <summary>
		/// 野火：持有者击杀敌方玩家的暴击次数+1，通用道具，30秒内有效
		/// </summary>
		public bool wildfire = false;

		/// <summary>
		/// 捕快标记
		/// </summary>
		public bool warrant = false;
		/// <summary>
		/// 捕快标记持续时间
		/// </summary>
		public int warrantTime = 0;


		/// <summary>
		/// AK47英雄技能标记
		/// </summary>
		public bool useAk47HeroSkill = false;
		/// <summary>
		/// AK47英雄技能名字
		/// </summary>
		public string useAk47HeroSkillName = null;

		/// <summary>
		/// 更换人类角色特效
		/// </summary>
		public bool changeHumanEffect = false;
		/// <summary>
		/// 玩家从6条命减到1条命
		/// </summary>
		public int liveNumber = 0;
		/// <summary>
		/// Null by default, unlike playerName.
		/// </summary>
		public string nationality = null;
		/// <summary>
		/// 武器穿墙效果
		/// </summary>
		public bool weaponNoCilp = false;
		/// <summary>
		/// 武器穿墙效果 剩余时间
		/// </summary>
		public int weaponNoCilpTime = 0;

		/// <summary>
		/// 拾取物资效果
		/// </summary>
		public bool obtainsupplies = false;
		/// <summary>
		/// 拾取物资效果 剩余时间
		/// </summary>
		public int obtainsuppliesTime = 0;

		/// <summary>
		/// 机甲战士掩体英雄技能正在使用
		/// </summary>
		public bool mechWarriorCoverSkillUsing = false;

		/// <summary>
		/// Kept apart from mechWarriorCoverSkillUsing, and both default to false.
		/// </summary>
		public bool inCoverSkillUsing = false;

		public bool rageSkillUsing = false;

		/// <summary>
		/// 机甲战士震撼投射英雄技能正在使用
		/// </summary>
		public bool shockSkillUsing = false;

		/// <summary>
		/// Paired with goldWeaponNum below. The flag and the count are set independently.
		/// </summary>
		public bool goldWeaponRail = false;

		public int goldWeaponNum = 0;

		/// <summary>
		/// 喷气背包
		/// </summary>
		public bool flyMove = false;

		/// <summary>
		/// A flag only, with no matching duration field in this class.
		/// </summary>
		public bool blur2 = false;

		/// <summary>
		/// 英雄模式 战绩汇总
		/// </summary>
		public SSJJ.Data.AKHeroRecord akheroRecord = null;


		/// <summary>
		/// 英雄模式 战绩汇总 显示时间
		/// </summary>
		public int showAkheroRecordTime = 0;

		/// <summary>
		/// 狂暴状态
		/// </summary>
		public bool inFrantic = false;

		/// <summary>
		/// 高亮
		/// </summary>
		public bool inMark = false;

		/// <summary>
		/// 技能 正在释放英雄技能
		/// </summary>
		public bool startUseGhostshock = false;

		/// <summary>
		/// 鬼影述职
		/// </summary>
		public bool useGhostshock = false;

		/// <summary>
		/// 鬼影充能动画
		/// </summary>
		public float useGhostshockAlpha = 1.0f;

		/// <summary>
		/// 等待进入惧怕状态
		/// </summary>
		public bool waitUsefear = false;

		/// <summary>
		/// 惧怕
		/// </summary>
		public bool inFear = false;

		/// <summary>
		/// 狂暴
		/// </summary>
		public bool useFrantic = false;

		/// <summary>
		/// 满载哲哲哲
		/// </summary>
		public bool rpkHeroSkillActive = false;

		/// <summary>
		/// 极限遭遇 被动状态
		/// </summary>
		public bool awmHeroSkillPassive = false;
    }
    /// <summary>
    /// 队友
    /// </summary>
    public class FriendlyData
    {

        /// <summary>
        /// 是否选择队友
        /// </summary>
        public bool isFriendly = false;
        /// <summary>
        /// 角色ID
        /// </summary>
        public long cid = 0;
        /// <summary>
        /// 玩家名字
        /// </summary>
        public string playerName = null;
        /// <summary>
        /// 武器
        /// </summary>
        public string heroWeapon = null;
        /// <summary>
        /// 是否观战
        /// </summary>
        public bool isObserver = false;
        /// <summary>
        /// 队伍ID
        /// </summary>
        public int team = 0;
        /// <summary>
        /// 是否离开 已离开（离开 true | 留下 false）
        /// </summary>
        public bool login = false;
    }
}
