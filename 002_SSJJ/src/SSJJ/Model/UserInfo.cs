/*
 * Client-side player data: a ranking entry with its tier label, storage items, quick-start
 * settings, bags, and the partial UserInfo that owns the storage caches. UserInfo keeps items in
 * storageMap under the id's decimal string and mirrors unexpired ones into type buckets: weapons
 * (1), avatars (2) and stuffs (3) keyed by long id, and packs (4) keyed by string.
 * updateStorageByType rebuilds the buckets from storageMap, while addStorage and deleteStorageItem
 * change the map and the matching bucket together. Expiry is judged either from
 * StorageProxy.getValidityPeriod text or by comparing expiredTime with server UTC time from
 * LobbyTimeManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Model.Constants;
using SSJJ.Manager;
using Loader;
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
namespace SSJJ.Model
{
	/// <summary>排行榜玩家数据
	/// </summary>
	public class RankUserBean
	{
        //得到排行榜中的段位string
        private string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// Checks rankSect 0 first, which gives the unranked text, then isKing 1, which gives the
        /// king text, and otherwise builds section name, sub-level and a suffix string. The
        /// sub-level cycles 1 to 5 below rankLv 25 and is fixed at 5 from 25 up: rankLv 7 gives
        /// (7-1)%5+1 = 2, and rankLv 24 gives 4. rankLv 0 gives 0 because the C# remainder keeps
        /// the sign.
        /// </summary>
        public string getString()
        {
            // Language string ids for the six sections, indexed by rankSect - 1, so a rankSect
            // above 6 throws IndexOutOfRangeException.
            int[] sectNames = new int[] { 1552, 444, 489, 1553, 646, 1554 };
            int tmpRankLv = 0;
            if (rankLv < 25)
            {
                tmpRankLv = (rankLv - 1) % 5 + 1;
            }
            else
            {
                tmpRankLv = 5;
            }
            if (rankSect == 0)
            {
                return LanguageManager.GetString(524);  //未上榜
            }
            else if (isKing == 1)
            {
                return LanguageManager.GetString(522);   //大神模式
            }
            else
            {
                return LanguageManager.GetString(sectNames[this.rankSect - 1]) + tmpRankLv.ToString() + getStr(1551);
            }
            
        }
		public int 		id			= 0;
		public int 		cid			= 0;
		public int 		rankState 	= 0;  	//0 首次进入该模式，1 5场模式中，2 保护期 3正常增减
		public int 		rankResult1	= -10000;  //最近1场排名分 负数表示进行中
		public int 		rankResult2	= -10000;  //最近2场排名分 负数表示进行中
		public int 		rankResult3	= -10000;  //最近3场排名分 负数表示进行中
		public int 		rankResult4	= -10000;  //最近4场排名分 负数表示进行中
		public int 		rankResult5	= -10000;  //最近5场排名分 负数表示进行中
		public int 		protectedCnt= 0;  //调入次数
        public int      lastScore	= 0;  //上一局比赛后的排位分
        public int      rankSect    = 0;  //当前段位（以后一场比赛状态为准）
        /// <summary>
        /// Starts at 1. While rankSect is still 0, getString returns the unranked text regardless
        /// of this value.
        /// </summary>
        public int      rankLv      = 1;  //当前段位等级（以后一场比赛状态为准）
        public int      rankScore	= 100;  //当前排位分（以后一场比赛状态为准）
        public int      isKing      = 0;
        public bool     isDirty     = false;
        public int historyRankSect = 0;//历史段位
        public int historyLv = 0;//历史等级
        public int historyScore = 0;//历史排位分
        public int historyKingRank = 0;//历史最高王者排名
        public int historyRank = 0;//历史最高钻石排名
        /// <summary>
        /// Null until assigned, so readers must check before iterating.
        /// </summary>
        public ArrayList historyReport = null;//历史排位统计报告
	}
	
	
	/// <summary>储藏室
	/// </summary>
	public class StorageBean
	{
        public Sprite getSprite()
        {
            return SpriteProvider.getSprite(type,tid,0);
        }
        /// <summary>
        /// Returns StorageProxy's validity text. UserInfo compares this same text with "已过期" to
        /// skip expired items.
        /// </summary>
        public string getTimeStr()
        {
            return StorageProxy.getValidityPeriod(expiredTime);
        }
        /// <summary>
        /// expiredTime 0 means permanent, so the method returns false. Otherwise expiredTime is
        /// read as milliseconds since the Unix epoch, one second is taken off, and the gap to
        /// server UTC time is converted to days. Any gap at or below zero counts as expired.
        /// Example: expiredTime 86,400,000 is expired once server time reaches 86,399,000 ms.
        /// </summary>
        public bool isExpired()
        {
            //判断过期状态
            if (expiredTime != 0)
            {
                TimeSpan span = LobbyTimeManager.Instance.getServerTimeUTC() - DateTime.Parse("1970-1-1");
                double tmp = span.TotalMilliseconds;
                long checkTime = expiredTime - 1000;
                double days = ((double)checkTime / 1000 - tmp / 1000) / (24 * 60 * 60);
                if (days <= 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// 序列化ID
        private static long serialVersionUID = 1L;

        /// 储藏室ID
        public long               id = 0;

        //显示类型; 1武器 2饰品 3道具 4卡包
        public int                type = 0;

        /// 模型ID
        public int                tid = 0;

        /// 0 正常 非0 损伤度
        public volatile int 			damaged = 0;

        /// 加入时间
        public long               time = 0;

        /// 货币类型:1 金币 2 钞票
        public int                moneyType = 0;

        /// 兑换费用
        public int                cost = 0;

        /// 装备的背包ID，如果数值为-1，则表示当前武器未装备到背包上
        public int                equipedBag = -1;
        
        //是否已经装备成爆炸武器，0未装备 1装备
        public int                equipedBoom = 0;
        
        /// 设置为脏数据
        public bool               isDirty = false;
        
        //可用数量
        public int                amount = 1;
        
        //过期时间，如果为0表示永久有效
        public long                expiredTime = 0L;
        //过期提示，0表示不提示，1表示当天已经提示过，当天不再提示
        public int                expiredWarn = 0;
        //is Buydecoration
        public int selectFlag=0;   
        //兑换接口标识，0不是兑换武器，1兑换而来,用于new标识
        public int weaponStorageFlag = 0;
        /// <summary>
        /// UserInfo.addStorage sets this to true for every type 1 item it stores.
        /// </summary>
        public bool isNew = false;
	}
    /// <summary>
    /// Quick-start choice: race type defaults to 1, and sub race type and scene default to 0.
    /// </summary>
    public class FastSettingBean
    {
        public int raceType = 1;
        public int subRaceType = 0;
        public int sceneId = 0;
    }
	/// <summary>玩家持有的背包
	/// </summary>
	public class BagBean
	{
		private static long serialVersionUID = 1133891957995842216L;
		/// 储藏室ID
		public long				id = 0;
        //主武器
        public long 				masterWeapon = 0;
        //副武器
        public long				secondaryWeapon = 0;
        //近战武器
        public long 				closedWeapon = 0;
        //道具1
        public long                boom1 = 0;
        //道具2
        public long                boom2 = 0;
        //道具3
        public long                boom3 = 0;
	}
	
	/// <summary>每个玩家登录后，服务器端会缓存需要在全局广播的数据包到本类中，当玩家身上的信息发生改变时就不断的更新本类变量
	/// </summary>
	/// <class>GameUser</class>
    public partial class UserInfo
	{
        public string isp;
        //服务器上对应的（从客户端发来的）IP地址
        public string remoteIp;

		/// <summary> 根据ID值从储藏室缓存数据中获取对应的储藏室数据
		/// </summary>
		/// <param name="id">储藏室 ID</param>
		/// <returns>储藏室对象</returns>
        public StorageBean getStorageBeanByID(long id)
		{
            if (storageMap.ContainsKey(id.ToString()))
            {
                return storageMap[id.ToString()] as StorageBean;
            }
			return null;
		}
		
		public string countryName()
		{
			return Constant.getCountryName(loginId);
		}
        //更新storageMap根据StorageBean的type类型值
        public void updateStorageByType()
        {
            if (storageMap == null)
            {
                storageMap = new Hashtable();
                return;
            }
            else
            {
                // The built-ins are keyed "-1" and "-2", both type 2 (avatar) with no expiry and
                // moneyType 1. Only "-1" is tested as the marker that both already exist.
                if (storageMap.ContainsKey("-1") == false)
                {
                    StorageBean storage = new StorageBean();
                    storage.id = -1;
                    storage.type = 2;
                    storage.tid = 5;
                    storage.expiredTime = 0;
                    storage.moneyType = 1;
                    StorageBean storage2 = new StorageBean();
                    storage2.id = -2;
                    storage2.type = 2;
                    storage2.tid = 2;
                    storage2.expiredTime = 0;
                    storage2.moneyType = 1;
                    storageMap.Add(storage.id.ToString(), storage);
                    storageMap.Add(storage2.id.ToString(), storage2);
                } 
                foreach (DictionaryEntry entry in storageMap)
                {
                    StorageBean sben = entry.Value as StorageBean;
                    string errorMsg = StorageProxy.getValidityPeriod(sben.expiredTime);
                    // Expired entries stay in storageMap but are placed in no bucket.
                    if (errorMsg == "已过期")
                    {
                        continue;
                    }
                    switch (sben.type)
                    {
                        case 1:
                            weapons[sben.id] = sben;
                            break;
                        case 2:
                            avatars[sben.id] = sben;
                            break;
                        case 3:
                            stuffs[sben.id] = sben;
                            break;
                        case 4:
                            packs[sben.id.ToString()] = sben;
                            break; 
                    }
                }
            }
        }
        /// <summary>
        /// An item whose validity text is the expired text is dropped before anything is stored or
        /// raised. Otherwise an addStorageInfo event is raised first, then the item is placed in
        /// its type bucket and finally in storageMap, replacing any earlier entry for the same id.
        /// </summary>
        public void addStorage(StorageBean sben)
        {
            string errorMsg = StorageProxy.getValidityPeriod(sben.expiredTime);
            if (errorMsg == "已过期")
            {
                return;
            }
            if (storageMap == null)
            {
                storageMap = new Hashtable();
            }
            Debug.Log(StorageProxy.getValidityPeriod(sben.expiredTime));
            if (storageMap.ContainsKey(sben.id.ToString()))
            {
                StorageBean old = storageMap[sben.id.ToString()] as StorageBean;
                long time = LobbyTimeManager.Instance.getServerTimeUTCLong();
                // When the stored copy has already lapsed, the event carries sben unchanged.
                // Otherwise it carries a copy with expiredTime new - old + now: with now 600, old
                // 1000 and new 1500, the copy gets 1100. Only the event sees this copy, because
                // the map and bucket store sben itself.
                if (old.expiredTime < time)
                {
                    EventManager.Instance.RaiseEvent("addStorageInfo", sben, null, true);
                }
                else
                {
                    //如果存在，并且有效期是公共的情况，修改有效期
                    StorageBean tmp = new StorageBean();
                    tmp.type = sben.type;
                    tmp.tid = sben.tid;
                    tmp.time = sben.time;
                    tmp.expiredTime = sben.expiredTime - old.expiredTime + time;
                    EventManager.Instance.RaiseEvent("addStorageInfo", tmp, null, true);
                }
            }
            else
                EventManager.Instance.RaiseEvent("addStorageInfo", sben, null, true);
            switch (sben.type)
            {
                case 1:
                    // PMC武器的情况
                    if (sben.weaponStorageFlag == 1)
                    {
						if (weapons.ContainsKey(sben.id)) 
						{
							StorageBean oldStorage = weapons[sben.id] as StorageBean;
							if (oldStorage.expiredTime < LobbyTimeManager.Instance.getServerTimeUTCLong())
							{
								LobbyManager.Instance.hasnewWeaponFromWeaponStorage = true;
							}
						} 
						else 
						{
							LobbyManager.Instance.hasnewWeaponFromWeaponStorage = true;
						}
					}
					
                    sben.isNew = true;
                    weapons[sben.id] = sben;
                    break;
                case 2:
                    avatars[sben.id] = sben;
                    break; 
                case 3:
                    stuffs[sben.id] = sben;
                    break;
                case 4:
                    packs[sben.id.ToString()] = sben;
                    break;
            }
            storageMap[sben.id.ToString()] = sben;
        }
        /// <summary>
        /// The id must be present in storageMap, because a missing key gives null and reading type
        /// then throws NullReferenceException. The item is removed from the bucket matching its
        /// type, using a long key for weapons, avatars and stuffs and a string key for packs, and
        /// then from storageMap.
        /// </summary>
        public void deleteStorageItem(long id)
        {
            StorageBean storageBean = storageMap[id.ToString()] as StorageBean;
            if (storageBean.type == 1)
            {
                weapons.Remove(id);
            }
            else if (storageBean.type == 2)
            {
                avatars.Remove(id);
            }
            else if (storageBean.type == 3)
            {
                stuffs.Remove(id);
            }
            else if (storageBean.type == 4)
            {
                packs.Remove(id.ToString());
            }
            storageMap.Remove(id.ToString());
        }
        /// <summary>
        /// 排位中，得到已装备的效果
        /// </summary>
        /// <returns></returns>
        public string getEquipDecorationCarrer()
        {
            foreach (KeyValuePair<long, StorageBean> entry in avatars)
            {
                TplShopAvatar shopAvatar = TplManager.Instance.getShopAvatarByID(entry.Value.tid);
                if (shopAvatar.type == 2)
                {
                    if (entry.Value.selectFlag == 1)
                        return shopAvatar.carrer;
                }
            }
            return string.Empty;
        }
        
		public int loginId			= 0;                              //登录ID
		public int			userId			= 0;                              //用户ID
		public string		username		= "";                             //用户 账号
        public long characterId = 0; //玩家角色ID
		public string playerName = "";                    //玩家角色名
		public int			lv				= 1;                              //等级
		public int			exp				= 0;                              //经验值
		public int			gold			= 0;                              //金钱
		public int      money			= 0;                              //ingot 钞票
		public int      gp            = 0;                              //GP值
		public int      gift          = 0;                              //礼券
        //本次登录携带开局爆炸武器的数量
	    public int                    boomCnt = 1; 

        public string                  AccountFlags = "";     //账户标识 0,1,2

        public int                    isadult = 0;                         //防沉迷标识 0未开启防沉迷 1已开启
        public int                    accountTag = 0;                      //账号的类别 1正常 2疲劳 3不健康

        public long                  loginTime = 0;                       //上次登录时间
        public long                  regTime = 0;      					   //注册时间
        public string                token = "";                          //客户端标识
        public int                   client = 0;                          //终端机类型 1手机 2电脑

        //快速开始各种类型的武装选择
        public int                  avatarT = 1;//对抗竞技的武装
        public int                  avatarCT = 2;//团队竞技的武装
        public int                  avatarSH = 0; //猎魂模式武装
        public int                  defaultAvatar = 1;

        //玩家装备的背包记录，记录对抗竞技和团队竞技的背包
        public ArrayList            bagBeanVec = null;

        //键值为String类型的储藏室（HashTable）
        public Hashtable 			storageMap = null;

		//武器，装备，道具 cache列表
		//模型配置  StorageBean ，  ShopXX的ID做为HCache的Key
		//模型配置里面有 技能类型，神装就不用再建实体类了
		
        #region  存储物品
        /// <summary> 玩家持有的武器 key 都是long
		/// </summary>
        public Dictionary<long, StorageBean> weapons = new Dictionary<long, StorageBean>();
		/// <summary> 玩家持有的装饰 key 都是long
		/// </summary>
        public Dictionary<long, StorageBean> avatars = new Dictionary<long, StorageBean>();
		/// <summary> 玩家持有的道具 key 都是long
        /// </summary>
        public Dictionary<long, StorageBean> stuffs = new Dictionary<long, StorageBean>();
        /// <summary> 玩家持有的卡包(卡包的id就是它的tid) key是string
		/// </summary>
        public Hashtable packs = new Hashtable();
        #endregion
		
		/// <summary> 玩家排行榜数据
        /// </summary>
        public RankUserBean rankBean = null;

        /// <summary> 是否已经打开过的活动ID集合
        /// </summary>
        public ArrayList closedActivityIdArr = new ArrayList();


        //在线时长：自上一次发奖后，客户端和服务器端分别记录玩家的在线时长。初始为0。
        public long onlineTime = 0;

        //临时存储的玩家点数（单次交易超过规定点数时保存起来，再次购买点数时纳入计算）
        public int tmpPayCount = 0;

        public FastSettingBean fastSettingBean = new FastSettingBean();
       
		/// <summary> 玩家状态 0 新手，1：战役，2：主城，3：房间，4：大战，5：小退，6：断线...
        /// 服务器端只记的：4.5.6三种情况，根据游戏中任务数据分析得到 0 1 2 3
		/// </summary>
		public int userStayStep	= 0;

        /// <summary> 已经看过的活动讯息 集合
        /// </summary>
        public string activityIds = "";

		/// <summary> 团队Id
		/// </summary>
		public int teamId = 0;

		 
		/// <summary> 当天获得的白水晶數量
		/// </summary>
		public int whiteCrystalNumCurrentDay = 0;

        //当天已经领取的任务ID
        public string missionIds = ""; 
        
        public bool isSignInedToday = false;    //今日是否已经签到

        //分期退款活动信息
        public Hashtable installmentRefundMap = null;

        public int firstPayPackFlag = 0;
        public long lastPayTime = 0;
    }
}
