/*
 * Keeps the client's view of lobby activities: which ones the server reports as open, how many
 * times each has been joined, and a reward state of 0, 1 or 2 per activity in activityOK. Server
 * replies come in through the set, Process and callback methods, which unpack positional ArrayList
 * payloads, update the dictionaries and then recompute states through setActivityState.
 * setActivityState raises "RefreshActivity" only when the stored state is new or different. The
 * checkActivitiesIsOK coroutine walks every template activity list, skips inactive ones and ones
 * not shown today, and either computes the state locally or sends a callRemote request. battleBack
 * and lvupFlag gate some of those requests and are cleared after a full pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Loader;
using SSJJ.Model;
using System.Text;
using UnityEngine;

namespace SSJJ.Manager
{
    public class ActivityProxy
    {
        public int UIFirstShow
        {
			get
			{ 
				return _UIFirstShow; 
			}
			set
			{
				_UIFirstShow = value;
			}
        }
        private int _UIFirstShow = -1; //用于界面初始化

        /// <summary>
        /// The constructor sets this to -1, matching the -1 default of UIFirstShow.
        /// </summary>
        public int UIFirstShowType { get; set;}

        #region 初始化

        /// <summary>
        /// Both fields are filled by ProcessFisrtLoginData from the first-login reply. The pack
        /// count later decides whether the whole first-login activity counts as claimed.
        /// </summary>
        public bool firstLoginTodayIsAwarded = false;
        public ArrayList firstLoginPacks; //在登陆一周之内的领取标记

        public ActivityProxy()
        {
            UIFirstShowType = -1;
        }
        #endregion
        
        #region 活动列表
        //开启的活动信息
        public List<int> activeActivity = new List<int>();    //开放的活动
        /// <summary>
        /// Server-time stamp of the last setList call, used by getActiveActivityList to throttle
        /// requests. Because it starts at 0, the first call goes through once server time is past
        /// 10000.
        /// </summary>
        long ActivityGetTime = 0;

        //参与过的活动ID种类
        public Dictionary<int, int> activityIds = new Dictionary<int, int>();//Activity-count

        //Buy time activity
        public Dictionary<int,int> buyTimeActInfos= new Dictionary<int,int>();//activityId - todayBuyTimes
        /// <summary>
        /// Rebuilt from scratch by each setOnlineTimeList call.
        /// </summary>
        public Dictionary<int,bool> OnlineTimeActInfos = new Dictionary<int, bool> ();//activityId - isReward
        public int todayOnlineTime = 0;//今日活动在线时长
        /// <summary>
        /// Each activity's list is replaced as a whole by setWeaponTreasureLuckyList and read back
        /// through getLuckyList.
        /// </summary>
        public Dictionary<int, ArrayList> WeaponTreasureLuckyBeanList = new Dictionary<int, ArrayList>();
        /// <summary>
        /// Entries are keyed by activityId and overwritten by setEveryDayMissionBean; nothing in
        /// this class removes them.
        /// </summary>
        public Dictionary<int, ClientEveryDayMissionBean> EveryDayMissions = new Dictionary<int, ClientEveryDayMissionBean>();
        /// <summary>
        /// Holds the "yyyy-MM-dd" day string that the server last reported for each daily-recharge
        /// activity. checkEveryRechargeGift compares it with today's server date.
        /// </summary>
        public Dictionary<int, string> everyDayRecharge = new Dictionary<int, string>();
        /// <summary>
        /// True once the daily recharge reward is claimed, set from the server callback or by
        /// ProcessNewData on a successful claim.
        /// </summary>
        public Dictionary<int, bool> everyDayRechargeState = new Dictionary<int, bool>();
        /// <summary>
        /// Activities with a getActInfo request still waiting for its reply. An id is added before
        /// the request and removed in the callback, so repeated checks send no duplicate request.
        /// </summary>
        List<int> hasCallRechargeinfo = new List<int>();
        //初始化时刷新活动标记
        public bool battleBack = true;
        /// <summary>
        /// Both flags start true so the first coroutine pass sends the gated requests;
        /// checkActivitiesIsOK clears both at the end of a full pass.
        /// </summary>
        public bool lvupFlag = true;
        //好友相关
        public bool hasCheckFirstLogin = false;
        /// <summary>
        /// Taken from para[2] of the first-login reply as a double.
        /// </summary>
        public double firstLoginTimeMis = 0;
        /// <summary>
        /// Maps an activity id to the count that checkFriendMission compares with the mission's
        /// reqMatches.
        /// </summary>
        public Dictionary<int,int> getFriendMissionMap=new Dictionary<int,int>();
        #endregion

        /// <summary>
        /// Maps an accumulated-reward activity id to whether its pack was already claimed, as
        /// reported through ProcessPackAward.
        /// </summary>
        public Dictionary<int, bool> isPackReward = new Dictionary<int, bool>();

        #region 刷新活动是否可领取的线程
        /// <summary>
        /// Incremented once at the start of each checkActivitiesIsOK run.
        /// </summary>
        public int activityOKcheckTimes = 0;
        /// <summary>
        /// An id that is not present reads as 0 through getActivityState, and setActivityState
        /// rejects values outside 0..2.
        /// </summary>
        public Dictionary<int, int> activityOK = new Dictionary<int, int>();//int: 0:未达成,1:已达成但未领取,2,已经领取

        /// <summary>
        /// Looks up localized text by numeric id; used for the notices in ProcessNewData.
        /// </summary>
        string getStr(int id)
        {
            return LanguageManager.GetString(id);
        }

        /// <summary>
        /// ActivityGetTime only changes in setList, so until a reply updates it, every call made
        /// after the interval sends another request.
        /// </summary>
        public void getActiveActivityList()
        {
            // 获得时间相差一定的间隔时间才去刷
            if (LobbyTimeManager.Instance.getServerTimeUTCLong() > ActivityGetTime + 10000)
            {
                LobbyManager.Instance.callRemote("getAvilableActivityList", null);
            }
        }

        /// <summary>
        /// Reads list as flat triples of id, start and end. For example, [5, 1600, 1700] gives
        /// activity 5 times converted from 1600000 and 1700000, because each value is multiplied by
        /// 1000 before long2DateTime. The list length must be a multiple of 3, and every id must
        /// exist in the template table. The start and end times are written onto the shared
        /// template objects.
        /// </summary>
        public void setList(ArrayList list)
        {
            ActivityGetTime = LobbyTimeManager.Instance.getServerTimeUTCLong();
            activeActivity.Clear();
            for (int i = 0; i < list.Count; i += 3)
            {
                int activityId = (int)list[i];
                long startTime = Convert.ToInt64(list[i + 1]);
                long endTime = Convert.ToInt64(list[i + 2]);
                activeActivity.Add(activityId);
                TplActivity act = TplManager.Instance.getActivityInfo()[activityId];
                act.startTime = LobbyTimeManager.Instance.long2DateTime(startTime * 1000);
                act.endTime = LobbyTimeManager.Instance.long2DateTime(endTime * 1000);
            }
        }

        /// <summary>
        /// actList is [activityId, isOpen]. Opening removes the id from the user's
        /// closedActivityIdArr and closing adds it once, with no duplicates. ActivityisActive reads
        /// that list.
        /// </summary>
        public void ChangeActivityStatus(ArrayList actList)
        {
            int actId = (int)actList[0];
            bool isOpen = (bool)actList[1];
            ArrayList activeActArr = LobbyManager.Instance.userInfo.closedActivityIdArr;
            if (isOpen)
            {
                if (activeActArr.Contains(actId))
                {
                    activeActArr.Remove(actId);
                }
            }
            else
            {
                if (!activeActArr.Contains(actId))
                {
                    activeActArr.Add(actId);
                }
            }
        }
        #endregion

        #region 在线购买活动相关

        /// <summary>
        /// isRewardList is keyed by the string form of each id. Because Add is used, a repeated id
        /// in actList throws.
        /// </summary>
        public void setOnlineTimeList(ArrayList actList, Hashtable isRewardList,int todayOnline)
        {
            OnlineTimeActInfos.Clear();
            todayOnlineTime = todayOnline;
            for (int i = 0; i < actList.Count; i++)
            {
                OnlineTimeActInfos.Add((int)actList[i], (bool)isRewardList[actList[i].ToString()]);
            }
        }

        /// <summary>
        /// Inserts or overwrites today's buy count for the activity.
        /// </summary>
        public void addBuyTimesList(int actId,int buyTimes)
        {
            if (!buyTimeActInfos.ContainsKey(actId))
                buyTimeActInfos.Add(actId,buyTimes);
            else
                buyTimeActInfos [actId] = buyTimes;
        }

        #endregion

        #region 参加活动相关
        //活动参加过的次数
        public int JoinActivityTimes(int activityid)
        {
            // Returns 0 for an activity never joined. Several checks below use a result above 0 to
            // mean the reward is already claimed.
            if (activityIds.ContainsKey(activityid))
                return activityIds[activityid];
            else
                return 0;
        }

        /// <summary>
        /// Stores the list reference itself under the activity id, replacing any earlier list.
        /// </summary>
        public void setWeaponTreasureLuckyList(int activityId, ArrayList beanList)
        {
            if (WeaponTreasureLuckyBeanList.ContainsKey(activityId))
                WeaponTreasureLuckyBeanList[activityId] = beanList;
            else
                WeaponTreasureLuckyBeanList.Add(activityId, beanList);
        }

        /// <summary>
        /// Returns the stored list object itself, or a new empty list when none is stored.
        /// </summary>
        public ArrayList getLuckyList(int activityId)
        {
            ArrayList list = new ArrayList();
            if (WeaponTreasureLuckyBeanList.ContainsKey(activityId))
                list = WeaponTreasureLuckyBeanList[activityId];

            return list;
        }


        //处理字符串解析成字典  id-count|id-count
        public void ProcessData(string activitys)
        {
            // An empty string returns early. Without this, Split would yield one empty segment and
            // int.Parse would throw. For example, "3-1|7-2" adds {3:1, 7:2}. Add throws if an id
            // is already present, including ids left over from an earlier call.
            if (activitys.Length == 0)
                return;


            string[] types = activitys.Split('|');
            for (int i = 0; i < types.Length; i++)
            {
                string type = types[i];
                string[] arry = type.Split('-');
                int actId = int.Parse(arry[0]);
                int count = int.Parse(arry[1]);
                activityIds.Add(actId, count);
            }
        }
        #endregion

        #region 日常任务
        /// <summary>
        /// Acts only on lists of type 18. It sends 34 followed by a copy of the list's activity ids
        /// in a single request.
        /// </summary>
        public void getEveryDayMissionInfo(TplActivityList tal)
        {
            if (tal.type != 18)
                return;
            ArrayList cmds = new ArrayList();
            cmds.Add(34);
            cmds.Add(new ArrayList(tal.activity));
            LobbyManager.Instance.callRemote("getMultipleActInfo", cmds);
        }

        /// <summary>
        /// Each element is cast with as and stored by its activityId; all mission states are then
        /// recomputed.
        /// </summary>
        public void setEveryDayMissionBean(ArrayList para)
        {
            for (int i = 0; i < para.Count; i++)
            {
                ClientEveryDayMissionBean bean = para[i] as ClientEveryDayMissionBean;
                EveryDayMissions[bean.activityId] = bean;
            }
            checkEverydayMissionisOK();
        }

        /// <summary>
        /// A rewarded mission gets 2. A mission whose completeNum has reached the template num gets
        /// 1; for example, num 5 and completeNum 5 give 1. Any other mission gets 0. The template
        /// is looked up by missionId, so an unknown id throws.
        /// </summary>
        void checkEverydayMissionisOK()
        {
            Dictionary<int, TplActivityEveryDayMission> edms = TplManager.Instance.getActivityEveryDayMission();
            bool isReward = false;
            foreach (var item in EveryDayMissions) {
                ClientEveryDayMissionBean bean = item.Value;
                if (bean.rewarded)
                    setActivityState(bean.activityId, 2);
                else if (edms[bean.missionId].num <= bean.completeNum)
                {
                    setActivityState(bean.activityId, 1);
                }
                else
                    setActivityState(bean.activityId, 0);
            }
        }
        #endregion

        #region 每日充值赠送
        /// <summary>
        /// para is [activityId, day string, claimed]. The pending flag is cleared before the
        /// recheck, so checkEveryRechargeGift can send a new request if the day string is still not
        /// today.
        /// </summary>
        public void callbackEverydayRechargeMisssionInfo(ArrayList para)
        {
            int actid = (int)para[0];
            string date = para[1] as string;
            bool state = (bool)para[2];

            everyDayRecharge[actid] = date;
            everyDayRechargeState[actid] = state;
            hasCallRechargeinfo.Remove(actid);
            checkEveryRechargeGift(actid);
        }

        /// <summary>
        /// Ignored while a request for the same activity is still waiting for its reply.
        /// </summary>
        public void getEveryDayRechargeMissionInfo(int actid)
        {
            if (hasCallRechargeinfo.Contains(actid))
                return;
            hasCallRechargeinfo.Add(actid);
            ArrayList cmds = new ArrayList();
            cmds.Add(actid);
            LobbyManager.Instance.callRemote("getActInfo", cmds);
        }

        /// <summary>
        /// With no cached reply, or a cached day that differs from today's server date, it requests
        /// fresh info. If the cached day is today and lastPayTime also falls on today, the state is
        /// 2 when claimed and 1 otherwise. If the last payment was on another day, the state is 0.
        /// </summary>
        public void checkEveryRechargeGift(int actid)
        {
            if (everyDayRecharge.ContainsKey(actid))
            {
                TplActivity tpa = TplManager.Instance.getActivityInfo()[actid];
                long middleTime = LobbyManager.Instance.userInfo.lastPayTime;
                DateTime dtnow = LobbyTimeManager.Instance.getServerTime();
                DateTime dt2 = LobbyTimeManager.Instance.long2DateTime(middleTime);
                string recharegeDay = everyDayRecharge[tpa.id];
                if (recharegeDay != dtnow.Date.ToString("yyyy-MM-dd"))
                {
                    getEveryDayRechargeMissionInfo(actid);
                }
                else if (dtnow.Date == dt2.Date)
                {
                    if (everyDayRechargeState[tpa.id] == true)
                        setActivityState(actid, 2);
                    else
                        setActivityState(actid, 1);
                }
                else
                {
                    setActivityState(actid, 0);
                }
            }
            else
            {
                getEveryDayRechargeMissionInfo(actid);
            }
        }
        #endregion

        #region 领取成功\
        /// <summary>
        /// para is [result code, text, activityId]. A positive code counts one more join, marks a
        /// type-51 recharge as claimed and raises two events. Codes 0, -1, -3, -8 and -5 each show
        /// their own localized notice. Other codes, such as -2, do nothing. activityOK is not
        /// changed here.
        /// </summary>
        public void ProcessNewData(ArrayList para)
        {
            int ok = (int)para[0];
            string getymb = para[1] as string;
            int activityid = (int)para[2];   
            Debug.Log ("ProcessNewData :"+ok+" "+getymb);
            if (ok > 0)  
            {
                activityIds[activityid] = JoinActivityTimes(activityid) + 1;

                TplActivity act = TplManager.Instance.getActivityInfo () [activityid];
                if(act.type ==(int)TplActivityTypes.EveryDayMissionInrecharge51)
                {
                    everyDayRechargeState[activityid] = true;
                }
                EventManager.Instance.RaiseEvent("GetMissionRewardSucceed", activityid);
                EventManager.Instance.RaiseEvent("onGetActReward", para);
            }
            else if (ok == 0)
            {
                CommonManager.Instance.openNotify(this.getStr(3317), 2);
            }
            else if (ok == -1)
            {
                CommonManager.Instance.openNotify(this.getStr(3316), 2);
            }
            else if (ok == -3)
            {
                CommonManager.Instance.openNotify(this.getStr(3315), 2);
            }
            else if (ok == -8)
            {
                CommonManager.Instance.openNotify(this.getStr(3318), 2);
            }
            else if (ok == -5)
            {
                CommonManager.Instance.openNotify(this.getStr(3319), 2);
            }
        }
        /// <summary>
        /// para is [activityId, day, time, pack list, today awarded]. hasCheckFirstLogin is set
        /// first so the coroutine stops requesting this info. The state is set to 1 or 2 from
        /// today's flag, then forced to 2 when 7 packs are marked, or 6 when hasM4A1Zhanyi is true.
        /// These are the same thresholds that checkActivitiesIsOK uses to skip the request.
        /// </summary>
        public void ProcessFisrtLoginData(ArrayList para)
		{
            hasCheckFirstLogin = true;
            int actid = (int)para[0];
            int iFirstLoginDay = (int)para[1];
            firstLoginTimeMis = (double)para[2];
            firstLoginPacks = para[3] as ArrayList;
            firstLoginTodayIsAwarded = (bool)para[4];
            if (!firstLoginTodayIsAwarded)
                setActivityState(actid, 1);
            else
                setActivityState(actid, 2);

            if (firstLoginPacks != null && ((firstLoginPacks.Count == 6 && LobbyManager.Instance.hasM4A1Zhanyi()) || (firstLoginPacks.Count == 7) ))
            {
                setActivityState(actid, 2);
            }
            EventManager.Instance.RaiseEvent("onGetFirstLoginTimerActInfo");
        }

        #endregion

        #region 友情活动
        /// <summary>
        /// Uses the same "id-count|id-count" format as ProcessData, but assigns through the
        /// indexer, so repeated ids overwrite. An empty string still triggers the recheck and the
        /// event.
        /// </summary>
        public void ProcessFriendMission(string s)
        {
            if (s.Length > 0)
            {
                string[] types = s.Split('|');
                for (int i = 0; i < types.Length; i++)
                {
                    string type = types[i];
                    string[] arry = type.Split('-');
                    getFriendMissionMap[int.Parse(arry[0])] = int.Parse(arry[1]);
                }
            }
            checkFriendMission();
            EventManager.Instance.RaiseEvent("FriendMissionInfoOK");
        }
        /// <summary>
        /// A joined activity gets 2. Otherwise the state is 1 when the count reaches reqMatches of
        /// the activity's first mission and the player level is at least charLv; for example, count
        /// 3 with reqMatches 3, level 10 and charLv 8 gives 1. Anything else gets 0.
        /// </summary>
        public void checkFriendMission()
        {
            Dictionary<int, TplActivityGatherFriends> gfm = TplManager.Instance.getActivityGatherFriendMap();
            Dictionary<int, TplActivity> acts = TplManager.Instance.getActivityInfo();
            List<TplActivityList> activityList = TplManager.Instance.getActivityList() ;
            foreach (var v in getFriendMissionMap)
            {
                TplActivity act = acts[v.Key];
				TplActivityGatherFriends mission = gfm[act.missionId[0]] ;
                // This local reads activityIds through LobbyManager and hides the field of the
                // same name.
                Dictionary<int, int> activityIds = LobbyManager.Instance.activityProxy.activityIds;
                if (activityIds.ContainsKey(act.id))
                {
                    setActivityState(act.id, 2);
                }
                else if (v.Value >= mission.reqMatches && LobbyManager.Instance.userInfo.lv >= act.charLv)
                {
                    setActivityState(act.id, 1);
                }
                else
                    setActivityState(act.id, 0);
            }
        }
        #endregion

        #region 累计奖励
        /// <summary>
        /// para[1] is not read. The online time is only copied when sign-in info exists; without
        /// it callbackcheck counts no online time.
        /// </summary>
        public void ProcessPackAward(ArrayList para)
        {
			// para[0] is the activity id, para[2] the claimed flag and para[3] the online time.
			// The flag is stored before the event and the recheck, so callbackcheck sees it.
			int activityId = (int)para[0]; 
            bool awarded = (bool)para[2];
			if(LobbyManager.Instance.signInProxy.signinInfo!=null)
				LobbyManager.Instance.signInProxy.signinInfo.onlineTime = (int)para[3];
			
			isPackReward [activityId] = awarded;
			EventManager.Instance.RaiseEvent("ProcessPackAward");
			callbackcheck(activityId);
        }
		/// <summary>
		/// Online time below the template battleTime gives 0. Otherwise a stored flag of false
		/// gives 1 and true gives 2; an activity with no stored flag also gives 2. For example,
		/// battleTime 60, online time 75 and flag false give 1.
		/// </summary>
		public void callbackcheck(int actid)
		{
			int onlinetime = LobbyManager.Instance.signInProxy.signinInfo != null ? LobbyManager.Instance.signInProxy.signinInfo.onlineTime : 0;
 	        Dictionary<int,bool> ispackReward = LobbyManager.Instance.activityProxy.isPackReward;
			TplActivity act = TplManager.Instance.getActivityInfo()[actid];
			if(onlinetime<act.battleTime)
			{
				setActivityState(act.id,0);
			}else if(ispackReward.ContainsKey(act.id))
			{
				if(ispackReward[act.id] == false)
					setActivityState(act.id,1);
				else 
					setActivityState(act.id,2);
			}
			else
				setActivityState(act.id,2);
		}
        #endregion

        #region check activity is OK
        /// <summary>
        /// Claimed (2) when the user's activityIds list contains "actid-1", for example "12-1" for
        /// activity 12. It gives 1 when the last payment time is after time and the PlayerPrefs key
        /// "hasFinish29" is not 1. Otherwise it gives 0.
        /// </summary>
        public static void processReChargeData29(DateTime time,int actid)
        {
			ActivityProxy self = LobbyManager.Instance.activityProxy;  
            long middleTime = LobbyManager.Instance.userInfo.lastPayTime > LobbyManager.Instance.userInfo.lastPayTime ? LobbyManager.Instance.userInfo.lastPayTime : LobbyManager.Instance.userInfo.lastPayTime;
            DateTime dt2 = LobbyTimeManager.Instance.long2DateTime(middleTime);
			if(LobbyManager.Instance.userInfo.activityIds.Contains( actid+"-1"))
			{
				self.setActivityState(actid,2);
			}
			else if(dt2>time && PlayerPrefs.GetInt("hasFinish29")!=1)
			{
				self.setActivityState(actid,1);
			}else
			{
				self.setActivityState(actid,0);	
			}
        }
        /// <summary>
        /// Joined gives 2. Otherwise tmpPayCount must reach price × 100 for state 1; for example,
        /// price 6 needs 600.
        /// </summary>
        public static void processFirstPay(int actid)
        {
			ActivityProxy self = LobbyManager.Instance.activityProxy;  
			TplActivity tpa = TplManager.Instance.getActivityInfo()[actid];
			if(self.JoinActivityTimes(actid)>0)
			{
				self.setActivityState(actid,2);
			}else if(LobbyManager.Instance.userInfo.tmpPayCount >= tpa.price*100)
			{
				self.setActivityState(actid,1);	
			}else
			{
				self.setActivityState(actid,0);	
			}
        }
        /// <summary>
        /// Joined gives 2. Otherwise any payment whose lastPayTime is later than the template start
        /// time, converted with ToTimestampDouble, gives 1.
        /// </summary>
        public static void processnewFirstPay(int actid)
        {
			ActivityProxy self = LobbyManager.Instance.activityProxy;  
			TplActivity tpa = TplManager.Instance.getActivityInfo()[actid];
			if(self.JoinActivityTimes(actid)>0)
			{
				self.setActivityState(actid,2);
			}
			else if(LobbyManager.Instance.userInfo.lastPayTime > LobbyTimeManager.Instance.ToTimestampDouble(tpa.startTime))
			{
				self.setActivityState(actid,1);	
			}else
			{
				self.setActivityState (actid, 0);	
			}
        }
        /// <summary>
        /// The loop starts at index 1, so activity[0] of the list is not evaluated here.
        /// </summary>
        public void refreshLevelFundData(TplActivityList ListInfo)
        {
            for(int i=1;i<ListInfo.activity.Count;i++)
            {
                setLevelFundActivityState(ListInfo.activity[i]);
            }
        }
        /// <summary>
        /// Acts only on type 53. Claimed gives 2. If the linked pack packId[0] was never joined, or
        /// the player level is below charLv, the state is 0. Otherwise it is 1; for example, pack
        /// joined, charLv 20 and level 25 give 1.
        /// </summary>
        public void setLevelFundActivityState(int actid)
        {
            TplActivity tpa = TplManager.Instance.getActivityInfo()[actid];
            int packid = tpa.packId[0];
            if (tpa.type != 53)
                return;
            if (this.JoinActivityTimes(actid) > 0)
            {
                this.setActivityState(actid, 2);
            }
            else if(this.JoinActivityTimes(packid)==0)
            {
                this.setActivityState(actid, 0);
            }else if (tpa.charLv > LobbyManager.Instance.userInfo.lv)
            {
                this.setActivityState(actid, 0);
            }else
                this.setActivityState(actid, 1);
        }

        /// <summary>
        /// Runs as a coroutine over every template activity list. After each list handled without
        /// continue, it yields for 0.1 s, so lists that finish through continue add no wait.
        /// battleBack and lvupFlag are cleared only if the loop runs to its end.
        /// </summary>
        public static IEnumerator checkActivitiesIsOK()
        {
            
            Debug.Log("checkActivitiesIsOK start");
            List<TplActivityList> activityList = TplManager.Instance.getActivityList ();
            WaitForSeconds waitTime = new WaitForSeconds(0.1f);
            ActivityProxy self = LobbyManager.Instance.activityProxy;

            self.activityOKcheckTimes++;
            for (int i = 0; i < activityList.Count; i++)
            {
                TplActivityList v = activityList[i];
                if(v.type == (int)TplActivityTypes.JiecaiQiFu19)
                    v.type = (int)TplActivityTypes.JiecaiQiFu19;
                if (!self.ActivityisActive(v))
                    continue;
                // A nonzero first entry makes show a list of days of the month. For example, show
                // [1, 15] processes the list only on the 1st and 15th by server time.
                if (v.show[0] != 0)
                {
                    bool o = false;
                    DateTime dt = LobbyTimeManager.Instance.getServerTime();
                    for (int j = 0; j < v.show.Count; j++)
                        if (dt.Day == v.show[j])
                        {
                            o = true;
                            break;
                        }
                    
                    if (o == false)            //如果当天不在这个活动打开的时间则跳到下一个活动
                        continue;
                }
                ArrayList ids;
                // The friend-mission request is sent only after a level-up or a return from
                // battle, in one call carrying all the list's activity ids.
                if (v.type == (int)TplActivityTypes.FriendFight16 &&( self.lvupFlag || self.battleBack))
                {
                    //好朋友活动//and you  lvup flag or battle flag
                    ids = new ArrayList();
                    ids.Add(new ArrayList(v.activity));
                    LobbyManager.Instance.callRemote("getGatherFriendBeanByActivityIdArr", ids);
                }
                else if(v.type == (int)TplActivityTypes.EveryDayMission18 && self.battleBack)
                {
                    self.getEveryDayMissionInfo(v);
                }
                else if(v.type == (int)TplActivityTypes.FirstLoginTimer19 && !self.hasCheckFirstLogin)
                {
                    // The first-login request is skipped once 7 rewards are taken, or 6 when
                    // hasM4A1Zhanyi is true.
                    if (self.JoinActivityTimes(v.activity[0]) >= 7)
                        continue;
                    if (self.JoinActivityTimes(v.activity[0]) >= 6 && LobbyManager.Instance.hasM4A1Zhanyi())
                        continue;
                    ids = new ArrayList();
                    ids.Add(v.activity[0]);
                    LobbyManager.Instance.callRemote("getActInfo", ids);
                }
                else if(v.type == (int)TplActivityTypes.PackAward9 && self.battleBack)
                {
                    // Sends one getActInfo request per activity id in the list.
                    ids = new ArrayList();
                    for (int j = 0; j < v.activity.Count; j++)
                    {
                        ids.Clear();
                        ids.Add(v.activity[j]);
                        LobbyManager.Instance.callRemote("getActInfo", ids);
                    }
                }
                else if (v.type == 8)
                {
                    TplActivity tpa = null;
                    tpa = TplManager.Instance.getActivityInfo()[v.activity[0]];
                    ActivityProxy.processReChargeData29(tpa.startTime, v.activity[0]);
                    continue;
                }
                else if(v.type == (int)TplActivityTypes.FirstRecharge20)
                {
                    // Evaluates the first two activities of the list, so the list needs at least
                    // two ids.
                    ActivityProxy.processFirstPay(v.activity[0]);
                    ActivityProxy.processFirstPay(v.activity[1]);
                    continue;
                }else if(v.type == (int)TplActivityTypes.EveryDayMissionInrecharge51)
                {
                    self.checkEveryRechargeGift(v.activity[0]);
                    continue;
                }
                else if (v.type == (int)TplActivityTypes.FirstRecharge2Days52)
                {
                    ActivityProxy.processnewFirstPay(v.activity[0]);
                    continue;
                }
                else if(v.type == (int)TplActivityTypes.LimitPack50)
                {
                    continue;
                }else if(v.type == (int)TplActivityTypes.LevelFund54)
                {
                    self.refreshLevelFundData(v);
                }
                yield return waitTime;
            }
            self.battleBack = false;
			self.lvupFlag = false;
        }
        #endregion
        #region 状态
        /// <summary>
        /// Returns 0 for an activity that has no state yet.
        /// </summary>
        public int getActivityState(int activityid)
        {
            if (activityOK.ContainsKey(activityid))
            {
                return activityOK[activityid];
            }
            else
                return 0;
        }
        /// <summary>
        /// Values outside 0..2 are ignored. The first state set for an id always counts as a change
        /// and raises the event.
        /// </summary>
        public void setActivityState(int activityid, int state)
        {
            if (state < 0 || state > 2)
                return;
            bool isMod = false;
            if (activityOK.ContainsKey(activityid))
            {
                if (activityOK[activityid] != state)
                {
                    isMod = true;
                    activityOK[activityid] = state;
                }
            }
            else
            {
                isMod = true;
                activityOK[activityid] = state;
            }
            if (isMod)
                EventManager.Instance.RaiseEvent("RefreshActivity", activityid);
        }

        /// <summary>
        /// When activeActivity is non-empty, the first id in list order that is either closed or
        /// open decides the result: a closed id gives false and an open one gives true. An empty
        /// activeActivity always gives false.
        /// </summary>
        public bool ActivityisActive(TplActivityList info)
        {
            for (int i = 0; i < info.activity.Count; i++)
            {
                int activityid = info.activity[i];
                for (int j = 0; j < activeActivity.Count; j++)
                {
                    if (LobbyManager.Instance.userInfo.closedActivityIdArr.Contains(activityid))
                        return false;
                    if (activeActivity[j] == activityid)
                        return true;
                }
            }
            return false;
        }



        /// <summary>
        /// True when any activity of the list is in state 1, reached but not yet claimed.
        /// </summary>
        public bool ActivityListIsOK(TplActivityList list)
        {
            for (int i = 0; i < list.activity.Count; i++)
            {
                if(activityOK.ContainsKey(list.activity[i]) && activityOK[list.activity[i]] == 1)
                    return true;
            }
            return false;
        }
        #endregion
    }
}
