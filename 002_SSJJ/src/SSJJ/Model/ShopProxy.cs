/*
 * Keeps the client-side shop state: the server's shop entries indexed by id and split into weapon,
 * avatar, item, recommend and welfare lists; gold and hero weapon lists built from templates; and
 * a stack of saved shop-UI states for going back. Server replies arrive through initShopInfo,
 * initWelfareShopInfo, initWelfareShopGoodsRecordInfo and executeBuySucceed, while requests go out
 * through LobbyManager.callRemote. SwitchShopUI sets the current three-level button state and
 * raises "switch_shop_ui". PushRecord snapshots that state and PopRecord restores it.
 * openArtifactId, read once in the constructor, limits which artifact pools feed the weapon lists.
 */
using System.Collections;
using System.Collections.Generic;
using SSJJ.Model;
using SSJJ.Manager;
using Loader;


namespace SSJJ.Model
{
    public class ShopProxy
    {
        /// <summary>
        /// Parameter list that goes with the current UI switch; it is saved into and restored from
        /// SwitchShopUIRecord by reference together with the three button fields.
        /// </summary>
        public System.Collections.ArrayList currentpara;

        /// <summary>
        /// Keyed by shop id. initShopInfo fills it from the server list and then from opened
        /// artifact pools. getShopinfoById, getShopId and executeBuySucceed read it.
        /// </summary>
        public Dictionary<int, ShopInfo> allShopInfo = new Dictionary<int, ShopInfo>();
        public List<ShopInfo> weaponList = new List<ShopInfo>();
        public List<ShopInfo> avatarList = new List<ShopInfo>();
        public List<ShopInfo> itemList = new List<ShopInfo>();
        public List<ShopInfo> packList = new List<ShopInfo>();
        /// <summary>
        /// Built lazily by GetGoldWeaponList and GetHeroWeaponList from weapon templates rather
        /// than from the server list.
        /// </summary>
        public List<TplShopWeaponItem> goldWeaponList = new List<TplShopWeaponItem>();
        public List<TplShopWeaponItem> heroWeaponList = new List<TplShopWeaponItem>();
		public List<ShopInfo> welfareList = new List<ShopInfo>();
        public List<ShopInfo> welfareList_permanent = new List<ShopInfo>();
		public List<ShopInfo> recommendList = new List<ShopInfo>();

        /// <summary>
        /// Back-navigation history: PushRecord adds the newest state on top and PopRecord restores
        /// it.
        /// </summary>
        public Stack<SwitchShopUIRecord> switchShopUiRecords = new Stack<SwitchShopUIRecord>();
        /// <summary>
        /// Integer ids parsed from the pipe-separated string given to
        /// initWelfareShopGoodsRecordInfo.
        /// </summary>
        public List<int> welfareShopGoodsRecordList = new List<int>();
        public string welfareUpdataTime = "";
        public FirstButton _shopType = FirstButton.common;
        /// <summary>
        /// Highest artifact pool key that counts as open. It defaults to 1 unless online config
        /// overrides it, and it also decides which hero weapon ids artifactHeroWeaponItemId allows.
        /// </summary>
        private int openArtifactId = 1;

        public ShopProxy()
        {
            // The config value is only read when the key exists, so a missing entry keeps the
            // default of 1.
            if (OnlineConfigManager.Contains("artifact_id", "artifact"))
            {
                openArtifactId = OnlineConfigManager.GetInt("artifact_id", "artifact");
            }
        }

        #region 点击相关
        public FirstButton currentFirstClickButton = FirstButton.none;
        public SecondButton currentSecondClickButton = SecondButton.none;
        public ThirdButton currentThirdClickButton = ThirdButton.none;

        /// <summary>
        /// The setter ignores FirstButton.none, so once set, shopType always holds a real top-level
        /// tab.
        /// </summary>
        public FirstButton shopType
        {
            get
            {
                return this._shopType;
            }
            set
            {
                if (this._shopType != value && value != FirstButton.none)
                {
                    this._shopType = value;
                }
            }
        }

        /// <summary>
        /// Set by SwitchShopUI only when switching into the detail view, so the detail screen knows
        /// which top-level tab to return to.
        /// </summary>
        public FirstButton LastFirstButton = FirstButton.none;    //供详情界面进行信息返回

        public void PushRecord(SwitchShopUIRecord record)
        {
            switchShopUiRecords.Push(record);
        }

        public void PushRecord(FirstButton first, SecondButton second, ThirdButton third, System.Collections.ArrayList para = null)
        {
            PushRecord(new SwitchShopUIRecord(first, second, third, para));
        }

        /// <summary>
        /// Snapshots the current button state and para. Call it before SwitchShopUI when the new
        /// screen should be able to pop back to the current one.
        /// </summary>
        public void PushRecord()
        {
            SwitchShopUIRecord record = new SwitchShopUIRecord(currentFirstClickButton, currentSecondClickButton, currentThirdClickButton, currentpara);
            this.PushRecord(record);
        }

        public void clearRecord()
        {
            switchShopUiRecords.Clear();
        }

        /// <summary>
        /// Resets only the current selection; the record stack and LastFirstButton are left as they
        /// are.
        /// </summary>
        public void clearData()
        {
            currentFirstClickButton = FirstButton.none;
            currentSecondClickButton = SecondButton.none;
            currentThirdClickButton = ThirdButton.none;
            currentpara = null;
        }

        /// <summary>
        /// Restores the current button fields and para from the newest record. On an empty stack it
        /// returns null and changes nothing, so callers must handle null.
        /// </summary>
        public SwitchShopUIRecord PopRecord()
        {
            if (switchShopUiRecords.Count > 0)
            {
                SwitchShopUIRecord record = switchShopUiRecords.Pop();
                currentFirstClickButton = record.recordFirstClickButton;
                currentSecondClickButton = record.recordSecondClickButton;
                currentThirdClickButton = record.recordThirdClickButton;
                currentpara = record.para;
                return record;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Requests the full shop list with argument 0, but only while the lobby manager's shop
        /// proxy has no entries yet. The reply is expected to come back through initShopInfo.
        /// </summary>
        public void callServerShopInfo()
        {
            System.Collections.ArrayList paras = new System.Collections.ArrayList();
            if (LobbyManager.Instance.shopProxy.allShopInfo.Count == 0)
            {
                paras.Add(0);
                LobbyManager.Instance.callRemote("getShopList", paras);
            }
        }

        public void callServerWelfareShopInfo()
        {
            // Sent on every call with no arguments, unlike callServerShopInfo, which skips the
            // request once data is present.
            LobbyManager.Instance.callRemote("getWelfareShopList", null);
        }

        public string getAccessoryNameById(int id)
        {
            // Only ids 201 and 202 have a name; any other id gives null.
            switch (id)
            {
                case 201:
                    return "xiongmao";
                case 202:
                    return "lollipop";
                default:
                    return null;
            }
        }

        #region 界面信息

        public void SwitchShopUI(FirstButton first, SecondButton second, ThirdButton third, System.Collections.ArrayList para = null)
        {
            // The old top-level button must be saved before the fields below overwrite it,
            // otherwise the detail view loses the tab it came from.
            if (ThirdButton.detial == third) {
                this.LastFirstButton = this.currentFirstClickButton;
            }
            currentFirstClickButton = first;
            currentSecondClickButton = second;
            currentThirdClickButton = third;
            currentpara = para;
            // Listeners read the new state from currentFirstClickButton, currentSecondClickButton,
            // currentThirdClickButton and currentpara after this event, so the fields are assigned
            // first.
            EventManager.Instance.RaiseEvent("switch_shop_ui", null, null, true);
        }

        /// <summary>
        /// Returns null for an id that initShopInfo has not loaded.
        /// </summary>
        public ShopInfo getShopinfoById(int id)
        {
            if (allShopInfo.ContainsKey(id))
                return allShopInfo[id];
            else
                return null;
        }

        /// <summary>
        /// Built on first use. If building yields no entries, the list stays empty and every later
        /// call scans the templates again.
        /// </summary>
        public List<TplShopWeaponItem> GetGoldWeaponList()
        {
            if (goldWeaponList == null || goldWeaponList.Count <= 0)
            {
                initGoldWeaponList();
            }
            return goldWeaponList;
        }

        public List<TplShopWeaponItem> GetHeroWeaponList()
        {
            if (heroWeaponList == null || heroWeaponList.Count <= 0)
            {
                initHeroWeaponList();
            }
            return heroWeaponList;
        }

        /// <summary>
        /// Takes color-4 shop weapon templates whose id is allowed for the open artifact level,
        /// re-sorting by ascending id after each add.
        /// </summary>
        private void initHeroWeaponList() {
             //英雄武器
            foreach (KeyValuePair<int, TplShopWeaponItem> item in TplManager.Instance.getShopWeapon())
            {
                if (item.Value.color == 4)
                {
                    if (artifactHeroWeaponItemId(openArtifactId).Contains(item.Value.id))
                    {
                        heroWeaponList.Add(item.Value);
                        heroWeaponList.Sort(CompareShopById);
                    }
                }
            }
        }
        /// <summary>
        /// Hero weapon ids unlocked by artifact level, growing with the level. For example, level 1
        /// gives {125, 182, 211}, level 2 gives {125, 182, 211, 145} and level 3 or more adds 231.
        /// A level below 1 leaves only {125, 182}.
        /// </summary>
        List<int> artifactHeroWeaponItemId(int artifactId){
            List<int> idList = new List<int>{125, 182};
            if (artifactId >= 1) {
                idList.Add (211);
            }
            if (artifactId >= 2) {
                idList.Add (145);
            }
            if (artifactId >= 3) {
                idList.Add(231);
            }
            return idList;
        }

        /// <summary>
        /// A color-5 template joins the list if a weapon storage entry with nonzero rate and kind 1
        /// points at its id, or if an opened artifact pool holds a gold-weapon shop id whose
        /// template item id matches. The Contains checks stop a weapon matched by both paths from
        /// being added twice.
        /// </summary>
        private void initGoldWeaponList()
        {
            //黄金武器
            foreach (KeyValuePair<int, TplShopWeaponItem> item in TplManager.Instance.getShopWeapon())
            {
                if (item.Value.color == 5)
                {
                    int itemId = item.Value.id;
                    foreach (KeyValuePair<int, TplWeaponStorage> itemStorage in TplManager.Instance.getWeaponStorage())
                    {
                        // Storage entries with rate 0 are skipped, so they never qualify a weapon.
                        if (itemStorage.Value.rate == 0)
                        {
                            continue;
                        }
                        if (itemStorage.Value.kind == 1 && itemStorage.Value.itemId == itemId)
                        {
                            if (goldWeaponList.Contains(item.Value) == false)
                            {
                                goldWeaponList.Add(item.Value);
                                goldWeaponList.Sort(CompareShopById);
                            }
                        }
                    }

                    foreach (KeyValuePair<int, ArtifactPool> itemArtifactInfo in TplManager.Instance.getTplArtifactInfos())
                    {
                        //没开放的神器武器不添加
                        if (itemArtifactInfo.Key > this.openArtifactId)
                        {
                            continue;
                        }
                        foreach (KeyValuePair<int, int> itemShopid_count in itemArtifactInfo.Value.shopid_count)  //<shopid,count>
                        {
                            ShopInfo shopInfo = TplManager.Instance.getTplShopInfosById(itemShopid_count.Key);
                            if (shopInfo == null)
                            {
                                continue;
                            }

                            if (IsGoldWeapon(itemShopid_count.Key) && shopInfo.itemId == itemId)
                            {
                                if (goldWeaponList.Contains(item.Value) == false)
                                {
                                    goldWeaponList.Add(item.Value);
                                    goldWeaponList.Sort(CompareShopById);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes a shop id, maps it to its template item id, and then checks whether a shop weapon
        /// template with that key has color 5. Unknown shop ids give false.
        /// </summary>
        public bool IsGoldWeapon(int id)
        {
            if (!TplManager.Instance.getTplShopInfos().ContainsKey(id))
            {
                return false;
            }
            int itemId = TplManager.Instance.getTplShopInfos()[id].itemId;

            foreach (KeyValuePair<int, TplShopWeaponItem> item in TplManager.Instance.getShopWeapon())
            {
                if (itemId == item.Key)
                {
                    if (item.Value.color == 5)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same color-5 test as IsGoldWeapon, but it takes the item id directly and skips the
        /// shop-id lookup.
        /// </summary>
        public bool IsGoldWeapon4Itemid(int id)
        {
            foreach (KeyValuePair<int, TplShopWeaponItem> item in TplManager.Instance.getShopWeapon())
            {
                if (id == item.Key)
                {
                    if (item.Value.color == 5)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private TplShopWeaponItem getShopWeapon(int id)
        {
            return TplManager.Instance.getShopWeapon()[id];
        }

        /// <summary>
        /// A null list leaves all state untouched. allShopInfo is cleared and refilled here, but
        /// the category lists are only added to. Dictionary.Add throws if the list repeats an id.
        /// </summary>
        public void initShopInfo(System.Collections.ArrayList para)
        {
            if (para == null) return;

            allShopInfo.Clear();
            foreach (ShopInfo info in para)
            {
                allShopInfo.Add(info.id, info);

                // Kind 1 weapons go to weaponList unless they are one of the hero shop ids. Kind 2
                // goes to avatarList, and kind 3 goes to itemList except ids 132, 136 and 137,
                // which are shown with avatars.
                if (info.kind == 1)
                {
                    if (!IsHeroWeapon(info.id))
                    {
                        weaponList.Add(info);
                        weaponList.Sort(CompareShopByPos);
                    }
                }
                else if (info.kind == 2)
                {
                    avatarList.Add(info);
                    avatarList.Sort(CompareShopByPos);
                }
                else if (info.kind == 3)
                {
                    if (info.id == 132 ||
                        info.id == 136 ||
                        info.id == 137)
                    {
                        avatarList.Add(info);
                        avatarList.Sort(CompareShopByPos);
                    }
                    else
                    {
                        itemList.Add(info);
                        itemList.Sort(CompareShopByPos);
                    }
                }
                
                // Any kind qualifies for recommendList when it has recommend info. That list is
                // kept in descending recommendPos order.
                if (info.getRecommendInfo().Count > 0)
                {
                    recommendList.Add(info);
                    recommendList.Sort(CompareShopByRecomPos);
                }
            }
            // These hero weapon ids come from templates rather than the server list, so they are
            // added to recommendations separately.
            addHeroWeapon2RecommendList(261);
            addHeroWeapon2RecommendList(339);
            addHeroWeapon2RecommendList(379);

            // Adds weapon shop entries from opened artifact pools that the server list did not
            // include. Hero and gold weapons are skipped here because they have their own lists.
            foreach (KeyValuePair<int, ArtifactPool> itemArtifactInfo in TplManager.Instance.getTplArtifactInfos())
            {
                //没开放的神器武器不添加
                if (itemArtifactInfo.Key > this.openArtifactId)
                {
                    continue;
                }

                foreach (KeyValuePair<int, int> itemShopid_count in itemArtifactInfo.Value.shopid_count)  //<shopid,count>
                {
                    if (IsHeroWeapon(itemShopid_count.Key) || IsGoldWeapon(itemShopid_count.Key))
                    {
                        continue;
                    }
                    ShopInfo shopInfo = TplManager.Instance.getTplShopInfosById(itemShopid_count.Key);
                    if (shopInfo == null)
                    {
                        // A missing template ends the whole method, so pools after it are not
                        // processed.
                        return;
                    }
                    if (!allShopInfo.ContainsKey(itemShopid_count.Key))
                    {
                        allShopInfo.Add(itemShopid_count.Key, shopInfo);
                    }
                    // Only kind-1 entries are listed, and Contains keeps an entry already added
                    // from the server list from appearing twice.
                    if (!weaponList.Contains(shopInfo) && shopInfo.kind == 1)
                    {
                        weaponList.Add(shopInfo);
                        weaponList.Sort(CompareShopByPos);
                    }
                }
            }
        }

        /// <summary>
        /// The id is looked up in the shop templates; the entry is added only if it has recommend
        /// info and that same object is not already listed.
        /// </summary>
        private void addHeroWeapon2RecommendList(int id)
        {
            ShopInfo heroInfo = TplManager.Instance.getTplShopInfosById(id);
            if (heroInfo.getRecommendInfo().Count > 0 && !recommendList.Contains(heroInfo))
            {
                recommendList.Add(heroInfo);
                recommendList.Sort(CompareShopByRecomPos);
            }
        }

        /// <summary>
        /// Fixed set of five shop ids treated as hero weapons. They are kept out of weaponList and
        /// out of the artifact additions in initShopInfo.
        /// </summary>
        public bool IsHeroWeapon(int id)
        {
            if (id == 228 || id == 261 || id == 302 || id == 379 || id == 339)
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// Both welfare lists are cleared and rebuilt, each kept in descending position order. A
		/// null list leaves them unchanged.
		/// </summary>
		public void initWelfareShopInfo(System.Collections.ArrayList para)
		{
			if (para == null) return;
			
			welfareList.Clear();
            welfareList_permanent.Clear();
			foreach (ShopInfo info in para)
			{
                // The test is a substring check on the recommend string for "7". Matching entries
                // go to the permanent list and all others to the regular welfare list.
                if (info.recommend.Contains(7.ToString()))
                {
                    welfareList_permanent.Add(info);
                    welfareList_permanent.Sort(CompareShopByPos);
                }
                else
                {
                    welfareList.Add(info);
                    welfareList.Sort(CompareShopByPos);
                }
			}
		}

		/// <summary>
		/// Splits on '|' and skips empty pieces, so "3||5|" gives [3, 5]. info must not be null,
		/// and a non-numeric piece makes int.Parse throw after the list was already cleared.
		/// </summary>
		public void initWelfareShopGoodsRecordInfo(string info)
		{
			welfareShopGoodsRecordList.Clear();
			string[] info2 = info.Split('|');
			for(int i = 0;i < info2.Length;i ++)
			{
				if(!string.IsNullOrEmpty(info2[i]))
				{
					welfareShopGoodsRecordList.Add(int.Parse(info2[i]));
				}
			}
		}


        public void executeBuySucceed(System.Collections.ArrayList paras)
        {
            // The unboxing casts need an int at indexes 1 and 3 and a double at index 2. The
            // charge is truncated, so 1500.0 becomes 1500.
            int id = (int)paras[1];
            long charge = (long)(double)paras[2];
            int num = (int)paras[3];

            ShopInfo shopInfo = getShopinfoById(id);
            if (shopInfo == null)
            {
                return;
            }
            // Kinds 1 to 4 raise "buySucceed" with the same array {itemId, charge, num, shop id,
            // kind}. Any other kind raises nothing.
            if (shopInfo.kind == 1)
            {
                int[] paraV = new int[] { shopInfo.itemId, (int)charge, num, id, shopInfo.kind };
                EventManager.Instance.RaiseEvent("buySucceed", paraV, null, true);
            }
            else if (shopInfo.kind == 2)
            {
                int[] paraV = new int[] { shopInfo.itemId, (int)charge, num, id, shopInfo.kind };
                EventManager.Instance.RaiseEvent("buySucceed", paraV, null, true);
            }
            else if (shopInfo.kind == 3)
            {
                int[] paraV = new int[] { shopInfo.itemId, (int)charge, num, id, shopInfo.kind };
                EventManager.Instance.RaiseEvent("buySucceed", paraV, null, true);
            }
            else if (shopInfo.kind == 4)
            {
                int[] paraV = new int[] { shopInfo.itemId, (int)charge, num, id, shopInfo.kind };
                EventManager.Instance.RaiseEvent("buySucceed", paraV, null, true);
            }
        }
        #endregion

        #region 排序相关
        /// <summary>
        /// Sorts by descending position, with nulls first. For example, positions 3, 9, 5 sort as
        /// 9, 5, 3.
        /// </summary>
        private static int CompareShopByPos(ShopInfo x, ShopInfo y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                else
                {
                    if (x.position > y.position)
                        return -1;
                    else if (x.position == y.position)
                        return 0;
                    else return 1;
                }
            }
        }
        /// <summary>
        /// Same pattern as CompareShopByPos but on recommendPos: higher values first, nulls first.
        /// </summary>
        private static int CompareShopByRecomPos(ShopInfo x, ShopInfo y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                else
                {
                    if (x.recommendPos > y.recommendPos)
                        return -1;
                    else if (x.recommendPos == y.recommendPos)
                        return 0;
                    else return 1;
                }
            }
        }

        /// <summary>
        /// Ascending by goldenWeapon with nulls first, the opposite direction from the two position
        /// comparers.
        /// </summary>
        private static int CompareShopByGoldenPos(TplShopWeaponItem x, TplShopWeaponItem y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                else
                {
                    if (x.goldenWeapon > y.goldenWeapon)
                        return 1;
                    else if (x.goldenWeapon == y.goldenWeapon)
                        return 0;
                    else return -1;
                }
            }
        }
        /// <summary>
        /// Ascending by template id with nulls first. Used for both the gold and hero weapon lists.
        /// </summary>
        private static int CompareShopById(TplShopWeaponItem x, TplShopWeaponItem y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                else
                {
                    if (x.id > y.id)
                        return 1;
                    else if (x.id == y.id)
                        return 0;
                    else
                        return -1;
                }
            }
        }
        #endregion

		/// <summary>
		/// Linear scan over allShopInfo that returns the first shop id whose kind and item id both
		/// match, or -1 if none does.
		/// </summary>
		public int getShopId(int kind, int tid)
		{
			foreach(KeyValuePair<int, ShopInfo> si in allShopInfo){
				if(si.Value.kind == kind && si.Value.itemId == tid)
					return si.Key;
			}	
			return -1;
		}

		#region	界面武器模型
		/// <summary>
		/// Forwards to the lobby scene; the default arguments pass an empty weapon name and false.
		/// </summary>
		public void Shop3DWeaponView(string weaponName = "", bool revertToLobbyAvatar = false)
		{
			LobbyManager.Instance.Scene.Shop3DWeaponView(weaponName, revertToLobbyAvatar);
		}

		public void Hide3DWeaponView()
		{
			LobbyManager.Instance.Scene.Hide3DWeaponView();
		}
		#endregion
    }

    /// <summary>
    /// Snapshot of one shop-UI state (three button levels plus para) held on ShopProxy's navigation
    /// stack.
    /// </summary>
    public class SwitchShopUIRecord
    {
        public FirstButton recordFirstClickButton = FirstButton.none;
        public SecondButton recordSecondClickButton = SecondButton.none;
        public ThirdButton recordThirdClickButton = ThirdButton.none;
        /// <summary>
        /// Holds the caller's ArrayList reference, so later changes to that list show up when the
        /// record is popped.
        /// </summary>
        public System.Collections.ArrayList para;

        public SwitchShopUIRecord(FirstButton first, SecondButton second, ThirdButton third, System.Collections.ArrayList para = null)
        {
            recordFirstClickButton = first;
            recordSecondClickButton = second;
            recordThirdClickButton = third;
            this.para = para;
        }
    }

    /// <summary>
    /// Plain holder pairing a skill name with its level; both default to empty and 0.
    /// </summary>
    internal class PassiveSkill
    {
        public string skillName = "";
        public int skillLV = 0;
    }
}
