/*
 * A lazily filled cache of game configuration tables, each read from an XML file through XmlReader
 * as a list of rows, where each row maps column names to strings. Each getter builds its table on
 * its first call by parsing the needed columns into typed objects, stores the table in a field and
 * returns that same object on later calls. Some tables are built from others: the weapon unlock
 * maps come from the sorted unlock list, the name-keyed weapon resource lookup comes from the
 * id-keyed one, and shop notices find item ids through the shop id table. The shop weapon table
 * also gets per-channel entry replacements once it has loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using SSJJ.Lobby;
using SSJJ.Data;
using System;
using SSJJ.Channel;
using SSJJ.Util;

namespace SSJJ.Model {
    public partial class TplManager {
        /// <summary>
        /// Built eagerly when the class is first used. With the private constructor, every caller
        /// reaches the same caches through Instance.
        /// </summary>
        private static TplManager instance = new TplManager();

        public static TplManager Instance {
            get {
                return instance;
            }
        }

        /// <summary>
        /// Each of these fields stays null until its getter first runs. After that the getter
        /// returns the same object every time, so a caller that modifies a returned dictionary
        /// changes it for every other caller too.
        /// </summary>
        private Dictionary<int, TplActivityEveryDayMission> ActivityEveryDayMission;
        private Dictionary<int, TplShopStuffItem> ShopStuffItem;
        private int[] signInPack;
        private Dictionary<int, TplMastery> masteries;
        private Dictionary<int, TplShopNotice> shopNotice;
        private Dictionary<int, int> tplShopId2ItemId;
        private Dictionary<int, ShopInfo> tplShopInfos;
        private Dictionary<int, ArtifactPool> artifactInfo;
        private Dictionary<int, TplWeaponUnlock> tplWeaponUnlockDic;

        /// <summary>
        /// Builds one ShopInfo per row of tpl_shop.xml, keyed by its id. Each listed column must be
        /// present, or the indexer throws KeyNotFoundException. int.Parse and float.Parse throw on
        /// empty or malformed text, and a repeated id makes Add throw. Because the field is
        /// assigned before the loop, a throw partway through leaves a partly filled table that
        /// later calls return without reading the file again.
        /// </summary>
        public Dictionary<int, ShopInfo> getTplShopInfos() {
            if (tplShopInfos == null) {
                tplShopInfos = new Dictionary<int, ShopInfo>();

                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_shop.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    ShopInfo item = new ShopInfo();
                    Dictionary<string, string> dict = arrList[i];

                    item.id = int.Parse(dict["id"]);
                    item.kind = int.Parse(dict["kind"]);
                    item.itemId = int.Parse(dict["itemId"]);
                    item.onShelf = int.Parse(dict["onShelf"]);
                    item.tab = int.Parse(dict["tab"]);
                    item.comment = dict["comment"];

                    // The six price and time pairs are copied column by column. priceType is
                    // stored beside them and is not interpreted here.
                    item.priceType = int.Parse(dict["priceType"]);
                    item.price1 = int.Parse(dict["price1"]);
                    item.time1 = int.Parse(dict["time1"]);
                    item.price2 = int.Parse(dict["price2"]);
                    item.time2 = int.Parse(dict["time2"]);
                    item.price3 = int.Parse(dict["price3"]);
                    item.time3 = int.Parse(dict["time3"]);
                    item.price4 = int.Parse(dict["price4"]);
                    item.time4 = int.Parse(dict["time4"]);
                    item.price5 = int.Parse(dict["price5"]);
                    item.time5 = int.Parse(dict["time5"]);
                    item.price6 = int.Parse(dict["price6"]);
                    item.time6 = int.Parse(dict["time6"]);

                    // float.Parse uses the current culture, so the decimal separator in
                    // exchangeRate is read according to the device locale.
                    item.exchangeRate = float.Parse(dict["exchangeRate"]);
                    item.recommend = dict["recommend"];
                    item.recommendPos = int.Parse(dict["recommendPos"]);
                    tplShopInfos.Add(item.id, item);
                }
            }
            return tplShopInfos;
        }

        /// <summary>
        /// Builds one ArtifactPool per row of tpl_artifact.xml, keyed by id. A repeated id makes
        /// Add throw.
        /// </summary>
        public Dictionary<int, ArtifactPool> getTplArtifactInfos() {
            if (artifactInfo == null) {
                artifactInfo = new Dictionary<int, ArtifactPool>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_artifact.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    ArtifactPool item = new ArtifactPool();
                    Dictionary<string, string> dict = arrList[i];

                    int id = int.Parse(dict["id"]);
                    string name = dict["name"];
                    // shopId and amount are '|'-separated lists paired by position. For example,
                    // shopId "10|11" with amount "2|5" gives 10→2 and 11→5. amount needs at least
                    // as many entries as shopId, or amounts[j] goes out of range; extra amounts
                    // are ignored.
                    string[] shopids = dict["shopId"].Split('|');
                    string[] stages = dict["stage"].Split('|');
                    string[] amounts = dict["amount"].Split('|');

                    item.id = id;
                    item.name = name;
                    for (int j = 0; j < shopids.Length; j++) {
                        item.shopid_count.Add(int.Parse(shopids[j]), int.Parse(amounts[j]));
                    }
                    artifactInfo.Add(id, item);
                }
            }
            return artifactInfo;
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing, unlike getShopPackByID,
        /// getHongBaoByID and getShopAvatarByID.
        /// </summary>
        public ShopInfo getTplShopInfosById(int id) {
            if (getTplShopInfos().ContainsKey(id))
                return getTplShopInfos()[id];
            return null;
        }

        // Tpl file readed only once
        private Dictionary<string, string> languageMessageMap = null;
        private Dictionary<int, ShopPackInfo> shopPackMap = null;
        private List<TplAnnounce> tplAnnounce = null;
        private List<TplWeaponUnlock> tplWeaponUnlock = null;
        private Dictionary<int, TplWeaponUnlock> tplWeaponUnlockmap = null;
        private Dictionary<int, TplExp> tplMapExp = null;
        private Dictionary<int, TplHongBao> tplHongbaoMap = null;
        private Dictionary<int, TplSignInInfoPerDay> tplSignInPerDay = null;
        private Dictionary<int, TplShopWeaponItem> tplShopWeapon = null;
        private Dictionary<int, TplShopAvatar> tplShopAvatar = null;
        private Dictionary<int, TplWeaponStorage> tplWeaponStorage = null;
        private Dictionary<int, TplActivity> tplActivityInfo = null;
        private List<TplActivityList> tplActivityList = null;
        private Dictionary<int, TplActivityGatherFriends> gatherFriendMap = null;
        private Dictionary<string, TplWeaponResource> WeaponResourceDict = null;
        /// <summary>
        /// weaponResourceInfoMap differs from the others: its getter rebuilds it whenever it is
        /// null or empty.
        /// </summary>
        private Dictionary<int, TplWeaponResource> weaponResourceInfoMap = null;

        /// <summary>
        /// Private, so the static instance is the only TplManager.
        /// </summary>
        private TplManager() { }

        /// <summary>
        /// Reads tpl_shop.xml again, independently of getTplShopInfos, and keeps only the id→itemId
        /// pairs in a separate cache. Using both getters parses the file twice. A repeated id makes
        /// Add throw.
        /// </summary>
        public Dictionary<int, int> getTplShopId2ItemId() {
            if (tplShopId2ItemId == null) {
                tplShopId2ItemId = new Dictionary<int, int>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_shop.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    Dictionary<string, string> obj = arrList[i];

                    tplShopId2ItemId.Add(int.Parse(obj["id"]), int.Parse(obj["itemId"]));
                }
            }
            return tplShopId2ItemId;
        }

        /// <summary>
        /// Fills shopPackMap from tpl_shop_pack.xml. getShopPackByID and getShopPacks call it when
        /// the map is null. It has no null check of its own and assigns a new map up front, so
        /// calling it again replaces the cached table.
        /// </summary>
        private void populateData() {
            shopPackMap = new Dictionary<int, ShopPackInfo>();
            List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_shop_pack.xml");
            for (int i = 0; i < arrList.Count; i++) {
                Dictionary<string, string> dict = arrList[i];
                ShopPackInfo packInfo = new ShopPackInfo();
                packInfo.id = int.Parse(dict["id"]);
                packInfo.packName = dict["packName"];
                packInfo.res = dict["res"];
                packInfo.useMode = int.Parse(dict["useMode"]);
                // type, tid, num and time are parallel '|' lists. getShopPackItemListByID combines
                // the nth entry of each into the nth item of the pack.
                packInfo.type = getPackInfos(dict["type"]);
                packInfo.tid = getPackInfos(dict["tid"]);
                packInfo.num = getPackInfos(dict["num"]);
                packInfo.time = getPackInfos(dict["time"]);
                shopPackMap.Add(packInfo.id, packInfo);
            }
        }

        /// <summary>
        /// Splits on '|' and parses each segment; empty segments stay 0. For example, "3||7" gives
        /// [3,0,7], and "" gives the one-element array [0], never an empty array. A non-empty
        /// segment that is not a number throws FormatException.
        /// </summary>
        public int[] getPackInfos(string types) {
            string[] result = types.Split('|');
            int[] r = new int[result.Length];
            for (int i = 0; i < r.Length; i++) {
                if (result[i].Length > 0)
                    r[i] = int.Parse(result[i]);
            }
            return r;
        }

        /// <summary>
        /// Indexes the map directly, so an id missing from tpl_shop_pack.xml throws
        /// KeyNotFoundException.
        /// </summary>
        public ShopPackInfo getShopPackByID(int id) {
            if (shopPackMap == null) {
                populateData();
            }
            return shopPackMap[id];
        }

        /// <summary>
        /// Returns the cached map itself, not a copy.
        /// </summary>
        public Dictionary<int, ShopPackInfo> getShopPacks() {

            if (shopPackMap == null) {
                populateData();
            }
            return shopPackMap;
        }

        /// <summary>
        /// One entry of a pack. Its properties can be set only through the constructor.
        /// </summary>
        public class ShopPackItem {
            public int type {
                get; private set;
            }
            public int tid {
                get; private set;
            }
            public int num {
                get; private set;
            }
            public int time {
                get; private set;
            }

            public ShopPackItem(int type, int tid, int num, int time) {
                this.type = type;
                this.tid = tid;
                this.num = num;
                this.time = time;
            }
        }

        /// <summary>
        /// Creates one ShopPackItem for each position of the type array. tid, num and time must
        /// each have at least that many entries, or indexing throws. For example, type "1|3", tid
        /// "12|5", num "1|10" and time "7|0" give (1,12,1,7) and (3,5,10,0). A new list is built on
        /// every call.
        /// </summary>
        public List<ShopPackItem> getShopPackItemListByID(int id) {
            ShopPackInfo packInfo = getShopPackByID(id);

            List<ShopPackItem> itemList = new List<ShopPackItem>();
            for (int i = 0; i < packInfo.type.Length; i++) {
                itemList.Add(new ShopPackItem(packInfo.type[i], packInfo.tid[i], packInfo.num[i], packInfo.time[i]));
            }
            return itemList;
        }

        /// <summary>
        /// Replaces the announcement cache with a caller-supplied list, which getAnnounceList then
        /// returns unchanged. Passing null makes the next getAnnounceList call read
        /// tpl_announce.xml again.
        /// </summary>
        public void setAnnounceList(List<TplAnnounce> tplAnnounce) {
            this.tplAnnounce = tplAnnounce;
        }

        /// <summary>
        /// Keeps rows in file order as a list rather than keyed by id, so rows with the same id are
        /// all kept.
        /// </summary>
        public List<TplAnnounce> getAnnounceList() {

            if (tplAnnounce == null) {
                tplAnnounce = new List<TplAnnounce>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_announce.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplAnnounce item = new TplAnnounce();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.name = dict["name"];
                    item.title = dict["title"];
                    item.type = int.Parse(dict["type"]);
                    item.description = dict["description"];
                    tplAnnounce.Add(item);
                }
            }
            return tplAnnounce;
        }

        /// <summary>
        /// Loads tpl_hongbao.xml into tplHongbaoMap on the first call, then indexes it directly. An
        /// unknown id throws KeyNotFoundException, and a repeated id in the file makes Add throw.
        /// </summary>
        public TplHongBao getHongBaoByID(int id) {
            if (tplHongbaoMap == null) {
                tplHongbaoMap = new Dictionary<int, TplHongBao>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_hongbao.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplHongBao item = new TplHongBao();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.pool = int.Parse(dict["pool"]);
                    item.kind = int.Parse(dict["kind"]);
                    item.itemId = int.Parse(dict["itemId"]);
                    item.num = int.Parse(dict["num"]);
                    item.time = int.Parse(dict["time"]);
                    item.rate = int.Parse(dict["rate"]);
                    item.commnet = dict["commnet"];
                    tplHongbaoMap.Add(item.id, item);
                }
            }
            return tplHongbaoMap[id];
        }

        /// <summary>
        /// Builds the unlock list from tpl_weapon_unlock.xml. The list is sorted with
        /// sortUnlockItem after each row is added, so it is returned ordered by group and then lv.
        /// </summary>
        public List<TplWeaponUnlock> getWeaponUnlock() {
            if (tplWeaponUnlock == null) {
                tplWeaponUnlock = new List<TplWeaponUnlock>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_weapon_unlock.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplWeaponUnlock item = new TplWeaponUnlock();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.mode = int.Parse(dict["mode"]);
                    item.kind = int.Parse(dict["kind"]);
                    item.type = int.Parse(dict["type"]);
                    item.lv = int.Parse(dict["lv"]);
                    item.tId = int.Parse(dict["tId"]);
                    item.group = int.Parse(dict["group"]);
                    tplWeaponUnlock.Add(item);
                    tplWeaponUnlock.Sort(sortUnlockItem);
                }
            }
            return tplWeaponUnlock;
        }

        /// <summary>
        /// Indexes the sorted unlock list by id using indexer assignment, so a repeated id keeps
        /// the later entry in sorted order instead of throwing. The loop counts items but reads
        /// tplWeaponUnlock; after getWeaponUnlock both refer to the same list.
        /// </summary>
        public Dictionary<int, TplWeaponUnlock> getWeaponUnlockMap() {
            if (tplWeaponUnlockmap == null) {
                List<TplWeaponUnlock> items = getWeaponUnlock();
                tplWeaponUnlockmap = new Dictionary<int, TplWeaponUnlock>();
                for (int i = 0; i < items.Count; i++) {
                    tplWeaponUnlockmap[tplWeaponUnlock[i].id] = tplWeaponUnlock[i];
                }
            }
            return tplWeaponUnlockmap;
        }

        /// <summary>
        /// Comparison for List.Sort. Nulls go after every non-null entry; otherwise entries sort by
        /// ascending group, with ties broken by ascending lv. For example, (group 2, lv 5), (group
        /// 1, lv 9) and (group 1, lv 3) sort to (1,3), (1,9), (2,5). Entries with equal group and
        /// lv compare as 0, and List.Sort is not stable, so their relative order is not fixed.
        /// </summary>
        public static int sortUnlockItem(TplWeaponUnlock x, TplWeaponUnlock y) {
            if (x == null) {
                if (y == null) {
                    return 0;
                } else {
                    return 1;
                }
            } else {
                if (y == null) {
                    return -1;
                } else {
                    if (x.group > y.group)
                        return 1;
                    else if (x.group == y.group) {
                        if (x.lv > y.lv)
                            return 1;
                        else if (x.lv == y.lv)
                            return 0;
                        else
                            return -1;
                    } else return -1;
                }
            }
        }

        /// <summary>
        /// Builds the same id-keyed view as getWeaponUnlockMap in a separate cache, but with Add,
        /// so a repeated id throws ArgumentException here.
        /// </summary>
        public Dictionary<int, TplWeaponUnlock> getWeaponUnlockDic() {
            if (tplWeaponUnlockDic == null) {
                tplWeaponUnlockDic = new Dictionary<int, TplWeaponUnlock>();
                List<TplWeaponUnlock> items = getWeaponUnlock();
                foreach (TplWeaponUnlock item in items) {
                    tplWeaponUnlockDic.Add(item.id, item);
                }
            }
            return tplWeaponUnlockDic;
        }

        /// <summary>
        /// Builds the exp table from tpl_exp.xml, keyed by id; every column is parsed as an int.
        /// </summary>
        public Dictionary<int, TplExp> getExpMap() {
            if (tplMapExp == null) {
                tplMapExp = new Dictionary<int, TplExp>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_exp.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplExp item = new TplExp();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.exp = int.Parse(dict["exp"]);
                    item.title = int.Parse(dict["title"]);
                    tplMapExp.Add(item.id, item);
                }
            }
            return tplMapExp;
        }

        /// <summary>
        /// Builds the per-day sign-in rows from tpl_signinperday.xml, keyed by id. The itemID
        /// column name is case-sensitive, unlike itemId in the other tables.
        /// </summary>
        public Dictionary<int, TplSignInInfoPerDay> getSignInPerDay() {
            if (tplSignInPerDay == null) {
                tplSignInPerDay = new Dictionary<int, TplSignInInfoPerDay>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_signinperday.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplSignInInfoPerDay item = new TplSignInInfoPerDay();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.type = int.Parse(dict["type"]);
                    item.itemID = int.Parse(dict["itemID"]);
                    item.time = int.Parse(dict["time"]);
                    item.amount = int.Parse(dict["amount"]);
                    tplSignInPerDay.Add(item.id, item);
                }
            }
            return tplSignInPerDay;
        }

        /// <summary>
        /// Builds the weapon table from tpl_shop_weapon.xml. kind is fixed to 1, matching the type
        /// 1 branch of getBaseInfoByTypeAndTid.
        /// </summary>
        public Dictionary<int, TplShopWeaponItem> getShopWeapon() {
            if (tplShopWeapon == null) {
                tplShopWeapon = new Dictionary<int, TplShopWeaponItem>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_shop_weapon.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplShopWeaponItem item = new TplShopWeaponItem();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.kind = 1;
                    item.name = dict["name"];
                    item.icon = dict["icon"];
                    item.description = dict["description"];
                    // description2 is optional. When the column is missing, this gives an empty
                    // string and description2ID below gives 0. When it is present, the same text
                    // is also parsed as an int, so it must then be numeric.
                    item.description2 = dict.ContainsKey("description2") ? dict["description2"] : string.Empty;
                    item.accurate = float.Parse(dict["accurate"]);
                    item.bullet = int.Parse(dict["bullet"]);
                    item.bulletMax = int.Parse(dict["bulletMax"]);
                    item.durability = int.Parse(dict["durability"]);
                    item.heroWeapon = int.Parse(dict["heroWeapon"]);
                    item.limitCycle = float.Parse(dict["limitCycle"]);
                    item.codeName = dict["codeName"];
                    item.comment = dict["comment"];
                    item.otherExp = float.Parse(dict["otherExp"]);
                    item.otherGp = float.Parse(dict["otherGp"]);
                    item.penetrate = float.Parse(dict["penetrate"]);
                    item.power = float.Parse(dict["power"]);
                    item.priceType = int.Parse(dict["priceType"]);
                    item.res = dict["res"];
                    item.scope = float.Parse(dict["scope"]);
                    item.selfExp = float.Parse(dict["selfExp"]);
                    item.selfGp = float.Parse(dict["selfGp"]);
                    item.stability = float.Parse(dict["stability"]);
                    item.subType = int.Parse(dict["subType"]);
                    item.type = int.Parse(dict["type"]);
                    item.weight = float.Parse(dict["weight"]);
                    item.color = int.Parse(dict["color"]);
                    item.description2ID = dict.ContainsKey("description2") ? int.Parse(dict["description2"]) : 0;
                    item.tabIcon = dict["tabIcon"];
                    item.bulletBuffNum = int.Parse(dict["bulletBuffNum"]);
                    item.goldenWeapon = int.Parse(dict["goldenWeapon"]);
                    tplShopWeapon.Add(item.id, item);
                }

                // After loading, channel-specific rows replace fixed entries: 157, 79, 56 or 12
                // takes the object stored under 900, 901, 902 or 903, and that object's id is
                // rewritten. The object stays under its 90x key as well, so that entry also
                // reports the new id. For the current channel, the 90x row must exist or the read
                // throws KeyNotFoundException.
                if (ChannelManager.CurrentChannel is Channel_Galvorio) {
                    tplShopWeapon[157] = tplShopWeapon[900];
                    tplShopWeapon[157].id = 157;
                }
                if (ChannelManager.CurrentChannel is Channel_360) {
                    tplShopWeapon[79] = tplShopWeapon[901];
                    tplShopWeapon[79].id = 79;
                }
                if (ChannelManager.CurrentChannel is Channel_UC) {
                    tplShopWeapon[56] = tplShopWeapon[902];
                    tplShopWeapon[56].id = 56;
                }
                if (ChannelManager.CurrentChannel is Channel_oppo) {
                    tplShopWeapon[12] = tplShopWeapon[903];
                    tplShopWeapon[12].id = 12;
                }

            }
            return tplShopWeapon;
        }

        /// <summary>
        /// Caches the packId list of the row in tpl_signin.xml with the largest id. For example,
        /// ids 3, 7, 5 give maxId 7 at index 1. If no id is above 0, index stays 0 and the first
        /// row is used. An empty file makes arrList[0] throw.
        /// </summary>
        public int[] getSigninPack() {
            if (signInPack == null) {
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_signin.xml");
                int maxId = 0, index = 0;
                for (int i = 0; i < arrList.Count; i++) {
                    Dictionary<string, string> t = arrList[i];
                    int curId = int.Parse(t["id"]);
                    if (curId > maxId) {
                        maxId = curId;
                        index = i;
                    }
                }
                Dictionary<string, string> dict = arrList[index];
                // Uses the array overload of splitIDs, so an empty packId gives [0] and empty
                // segments give 0.
                signInPack = splitIDs(dict["packId"]);
            }
            return signInPack;
        }

        /// <summary>
        /// Searches the weapon table by codeName with ordinal, case-sensitive string.Equals. It
        /// returns the first match in dictionary enumeration order, or null if none matches.
        /// </summary>
        public TplShopWeaponItem getWeaponItem(string weaponName) {
            foreach (KeyValuePair<int, TplShopWeaponItem> each in getShopWeapon()) {
                if (each.Value.codeName.Equals(weaponName)) {
                    return each.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取武器的配置信息
        /// </summary>
        public TplWeaponResource getWeaponResourceInfoByName(string weaponName) {
            // Built once from getWeaponResourceInfoMap, keyed by codeName. A repeated codeName
            // makes Add throw. After this dictionary exists it is not rebuilt, even if the
            // id-keyed map is rebuilt later.
            if (WeaponResourceDict == null) {
                WeaponResourceDict = new Dictionary<string, TplWeaponResource>();
                foreach (KeyValuePair<int, TplWeaponResource> each in getWeaponResourceInfoMap()) {
                    WeaponResourceDict.Add(each.Value.codeName, each.Value);
                }
            }

            // TryGetValue leaves info null on a miss, so an unknown name returns null.
            TplWeaponResource info = null;
            WeaponResourceDict.TryGetValue(weaponName, out info);
            return info;
        }

        /// <summary>
        /// 获取武器偏移信息
        /// </summary>
        public Vector3 getWeaponOffset(string weaponName, OffsetType type, bool isWoman) {
            // weaponName must exist in the resource table. Otherwise the lookup returns null and
            // reading WeaponOffset throws NullReferenceException.
            string info = getWeaponResourceInfoByName(weaponName).WeaponOffset;
            // With no offset text, Scale defaults to Vector3.one, and Position and Rotation
            // default to Vector3.zero.
            if (string.IsNullOrEmpty(info)) {
                if (type == OffsetType.Scale)
                    return Vector3.one;

                return Vector3.zero;
            }

            // WeaponOffset holds six '|'-separated vectors. When isWoman is true, entries 0–2 give
            // position, rotation and scale; otherwise entries 3–5 do. For example, Rotation with
            // isWoman false reads index 1+3=4. The text needs enough entries or indexing throws,
            // and each entry is parsed by StringEx.GetValue<Vector3>.
            string[] array = info.Split('|');
            return StringEx.GetValue<Vector3>(array[((int)type) + (isWoman ? 0 : 3)]);
        }

        /// <summary>
        /// Builds the avatar table from tpl_shop_avatar.xml. kind is fixed to 2, matching the type
        /// 2 branch of getBaseInfoByTypeAndTid. The "group" column is stored as groupID.
        /// </summary>
        public Dictionary<int, TplShopAvatar> getShopAvatar() {
            if (tplShopAvatar == null) {
                tplShopAvatar = new Dictionary<int, TplShopAvatar>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_shop_avatar.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplShopAvatar item = new TplShopAvatar();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.kind = 2;
                    item.sex = int.Parse(dict["sex"]);
                    item.groupID = int.Parse(dict["group"]);
                    item.charId = int.Parse(dict["charId"]);
                    item.name = dict["name"];
                    item.carrer = dict["carrer"];
                    item.icon = dict["icon"];
                    item.description = dict["description"];
                    item.res = dict["res"];
                    item.subType = int.Parse(dict["subType"]);
                    item.type = int.Parse(dict["type"]);
                    item.renew = int.Parse(dict["renew"]);
                    item.buffType = int.Parse(dict["buffType"]);
                    item.buffValue = int.Parse(dict["buffValue"]);
                    tplShopAvatar.Add(item.id, item);
                }
            }
            return tplShopAvatar;
        }

        /// <summary>
        /// Indexes directly, so an unknown id throws KeyNotFoundException.
        /// </summary>
        public TplShopAvatar getShopAvatarByID(int id) {
            return getShopAvatar()[id];
        }

        /// <summary>
        /// Builds the weapon storage rows from tpl_weapon_storage.xml, keyed by id; every column is
        /// parsed as an int.
        /// </summary>
        public Dictionary<int, TplWeaponStorage> getWeaponStorage() {
            if (tplWeaponStorage == null) {
                tplWeaponStorage = new Dictionary<int, TplWeaponStorage>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_weapon_storage.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplWeaponStorage item = new TplWeaponStorage();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.position = int.Parse(dict["position"]);
                    item.type = int.Parse(dict["type"]);
                    item.kind = int.Parse(dict["kind"]);
                    item.itemId = int.Parse(dict["itemId"]);
                    item.num = int.Parse(dict["num"]);
                    item.time = int.Parse(dict["time"]);
                    item.rate = int.Parse(dict["rate"]);

                    tplWeaponStorage.Add(item.id, item);
                }
            }
            return tplWeaponStorage;
        }

        /// <summary>
        /// Builds the activity table from tpl_activity.xml, keyed by id. A repeated id makes Add
        /// throw.
        /// </summary>
        public Dictionary<int, TplActivity> getActivityInfo() {
            if (tplActivityInfo == null) {
                tplActivityInfo = new Dictionary<int, TplActivity>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_activity.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplActivity item = new TplActivity();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.type = int.Parse(dict["type"]);
                    item.name = dict["name"];
                    // packId and missionId are appended into the lists held by the new
                    // TplActivity, using the list overload of splitIDs. An empty column or empty
                    // segments add nothing.
                    splitIDs(item.packId, dict["packId"]);
                    // An empty startTime or endTime leaves the field at its default value.
                    // Non-empty text is parsed by DateTime.Parse under the current culture.
                    if (dict["startTime"].Length > 0)
                        item.startTime = DateTime.Parse(dict["startTime"]);
                    if (dict["endTime"].Length > 0)
                        item.endTime = DateTime.Parse(dict["endTime"]);
                    item.priceType = int.Parse(dict["priceType"]);
                    splitIDs(item.missionId, dict["missionId"]);
                    item.price = int.Parse(dict["price"]);
                    item.buyTimes = int.Parse(dict["buyTimes"]);
                    item.charLv = int.Parse(dict["charLv"]);
                    item.pool = int.Parse(dict["pool"]);
                    // battleTime and onlineTime are optional columns. When a column is absent, the
                    // field keeps whatever value TplActivity gives it.
                    if (dict.ContainsKey("battleTime"))
                        item.battleTime = int.Parse(dict["battleTime"]);
                    if (dict.ContainsKey("onlineTime"))
                        item.onlineTime = int.Parse(dict["onlineTime"]);
                    tplActivityInfo.Add(item.id, item);
                }
            }
            return tplActivityInfo;
        }

        /// <summary>
        /// Builds the item table from tpl_shop_item.xml. kind is fixed to 3, matching the type 3
        /// branch of getBaseInfoByTypeAndTid.
        /// </summary>
        public Dictionary<int, TplShopStuffItem> getShopStuffItem() {
            if (ShopStuffItem == null) {
                ShopStuffItem = new Dictionary<int, TplShopStuffItem>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_shop_item.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplShopStuffItem item = new TplShopStuffItem();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.kind = 3;
                    item.useMode = int.Parse(dict["useMode"]);
                    item.useType = int.Parse(dict["useType"]);
                    item.type = int.Parse(dict["type"]);
                    item.icon = dict["icon"];
                    item.script = dict["script"];
                    item.name = dict["name"];
                    item.num = int.Parse(dict["num"]);
                    item.stack = int.Parse(dict["stack"]);
                    // A missing description column defaults to the text "0", not to an empty
                    // string.
                    if (dict.ContainsKey("description2"))
                        item.description2 = dict["description2"];
                    else
                        item.description2 = "0";
                    if (dict.ContainsKey("description"))
                        item.description = dict["description"];
                    else
                        item.description = "0";
                    ShopStuffItem.Add(item.id, item);
                }
            }
            return ShopStuffItem;
        }

        /// <summary>
        /// Keeps activity list rows in file order. show and activity are '|' lists appended into
        /// the item's own lists, skipping empty segments.
        /// </summary>
        public List<TplActivityList> getActivityList() {
            if (tplActivityList == null) {
                tplActivityList = new List<TplActivityList>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_activityList.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplActivityList item = new TplActivityList();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.type = int.Parse(dict["type"]);
                    item.description = dict["description"];
                    item.name = dict["name"];
                    item.asset = dict["asset"];
                    item.bundle = dict["bundle"];
                    splitIDs(item.show, dict["show"]);
                    splitIDs(item.activity, dict["activity"]);
                    tplActivityList.Add(item);
                }
            }
            return tplActivityList;
        }

        /// <summary>
        /// Scans the list linearly and returns the first row with a matching id, or null. Instance
        /// is this same object, so the shared cache is used.
        /// </summary>
        public TplActivityList getActivityListByID(int id) {
            List<TplActivityList> list = TplManager.Instance.getActivityList();
            for (int i = 0; i < list.Count; i++) {
                if (list[i].id == id) {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the daily mission rows from tpl_activity_everyday_mission.xml, keyed by id.
        /// </summary>
        public Dictionary<int, TplActivityEveryDayMission> getActivityEveryDayMission() {
            if (ActivityEveryDayMission == null) {
                ActivityEveryDayMission = new Dictionary<int, TplActivityEveryDayMission>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_activity_everyday_mission.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplActivityEveryDayMission item = new TplActivityEveryDayMission();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.num = int.Parse(dict["num"]);
                    item.raceId = int.Parse(dict["raceId"]);
                    ActivityEveryDayMission.Add(item.id, item);
                }
            }
            return ActivityEveryDayMission;
        }

        /// <summary>
        /// Builds the friend-gathering rows from tpl_activity_gatherFriends.xml, keyed by id. A
        /// repeated id makes Add throw.
        /// </summary>
        public Dictionary<int, TplActivityGatherFriends> getActivityGatherFriendMap() {
            if (gatherFriendMap == null) {
                gatherFriendMap = new Dictionary<int, TplActivityGatherFriends>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_activity_gatherFriends.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplActivityGatherFriends item = new TplActivityGatherFriends();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.reqLv = int.Parse(dict["reqLv"]);
                    item.reqNum = int.Parse(dict["reqNum"]);
                    item.activityId = int.Parse(dict["activityId"]);
                    item.reqMatches = int.Parse(dict["reqMatches"]);
                    gatherFriendMap.Add(item.id, item);

                }
            }
            return gatherFriendMap;
        }

        /// <summary>
        /// 武器的显示信息
        /// </summary>
        public Dictionary<int, TplWeaponResource> getWeaponResourceInfoMap() {
            // Rebuilds while the map is null or empty, so an empty tpl_weapon_resource.xml is read
            // again on every call.
            if (weaponResourceInfoMap == null || weaponResourceInfoMap.Count == 0) {
                weaponResourceInfoMap = new Dictionary<int, TplWeaponResource>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_weapon_resource.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplWeaponResource item = new TplWeaponResource();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.name = dict["name"];
                    item.codeName = dict["codeName"];
                    item.ThirdWeaponLayerIndex = int.Parse(dict["ThirdWeaponLayerIndex"]);
                    // bool.Parse accepts only "True" or "False" (case-insensitive, surrounding
                    // whitespace allowed) and throws on anything else. ThirdWeaponHitBack goes
                    // through StringEx.GetValue<int> rather than int.Parse.
                    item.ThirdWeaponLobbyPrefabeEnable = bool.Parse(dict["ThirdWeaponLobbyPrefabeEnable"]);
                    item.ThirdWeaponAnimationDataName = dict["ThirdWeaponAnimationDataName"];
                    item.LobbyWeaponAnchorName = dict["LobbyWeaponAnchorName"];
                    item.WeaponAssetBundleName = dict["WeaponAssetBundleName"];
                    item.DefaultWeaponName = dict["DefaultWeaponName"];
                    item.WeaponOffset = dict["WeaponOffset"];
                    item.ThirdWeaponHitBack = StringEx.GetValue<int>(dict["ThirdWeaponHitBack"]);
                    weaponResourceInfoMap.Add(item.id, item);
                }
            }
            return weaponResourceInfoMap;
        }
        /// <summary>
        /// List overload: appends each non-empty segment as an int to the given list. An empty
        /// string adds nothing. For example, "4||9" appends 4 and 9, while the array overload below
        /// keeps a 0 for the empty slot.
        /// </summary>
        private void splitIDs(List<int> ids, string str) {
            if (ids == null)
                ids = new List<int>();
            if (str.Length == 0)
                return;

            string[] splits = str.Split('|');
            for (int i = 0; i < splits.Length; i++) {
                if (splits[i].Length > 0)
                    ids.Add(int.Parse(splits[i]));
            }
        }

        /// <summary>
        /// Types 1, 2 and 3 match the kind values set by getShopWeapon, getShopAvatar and
        /// getShopStuffItem. An unknown tid throws KeyNotFoundException, and any other type returns
        /// null.
        /// </summary>
        public TplShopBase getBaseInfoByTypeAndTid(int type, int tid) {
            if (type == 1)
                return getShopWeapon()[tid];
            else if (type == 2)
                return getShopAvatar()[tid];
            else if (type == 3)
                return getShopStuffItem()[tid];
            return null;
        }
        /// <summary>
        /// Builds the mastery table from tpl_mastery.xml. An empty pre_id becomes 0. number and
        /// price use the array overload, so empty segments become 0 in place.
        /// </summary>
        public Dictionary<int, TplMastery> getMastery() {
            if (masteries == null) {
                masteries = new Dictionary<int, TplMastery>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXML("tpl_mastery.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplMastery item = new TplMastery();
                    Dictionary<string, string> dict = arrList[i];
                    item.id = int.Parse(dict["id"]);
                    item.name = dict["name"];
                    item.maxnum = int.Parse(dict["maxnum"]);
                    item.needlv = int.Parse(dict["needlv"]);
                    item.type = int.Parse(dict["type"]);
                    if (dict["pre_id"].Length > 0)
                        item.preId = int.Parse(dict["pre_id"]);
                    else
                        item.preId = 0;
                    item.number = splitIDs(dict["number"]);
                    item.price = splitIDs(dict["price"]);
                    item.description = dict["description"];

                    masteries.Add(item.id, item);
                }
            }
            return masteries;
        }
        /// <summary>
        /// Reads rows through readXMLShopNotice and maps each shopid to its item via
        /// getTplShopId2ItemId, which throws if the shopid is not in tpl_shop.xml. The result is
        /// keyed by itemid, not shopid, so two rows whose shops point at the same item make Add
        /// throw.
        /// </summary>
        public Dictionary<int, TplShopNotice> GetShopNotice() {
            if (shopNotice == null) {
                shopNotice = new Dictionary<int, TplShopNotice>();
                List<Dictionary<string, string>> arrList = XmlReader.Instance.readXMLShopNotice("tpl_shopNotice.xml");
                for (int i = 0; i < arrList.Count; i++) {
                    TplShopNotice item = new TplShopNotice();
                    Dictionary<string, string> dict = arrList[i];
                    item.shopid = int.Parse(dict["shopid"]);
                    item.itemid = getTplShopId2ItemId()[item.shopid];

                    // Every column whose name starts with "id" becomes a notice entry: "id3" gives
                    // id 3, with the column value as its name. Replace strips every "id" in the
                    // key, and "shopid" does not start with "id", so it is not picked up. infoList
                    // follows the row dictionary's enumeration order.
                    foreach (KeyValuePair<string, string> pair in dict) {
                        if (pair.Key.StartsWith("id")) {
                            TplShopNoticeItem noticeInfo = new TplShopNoticeItem();
                            noticeInfo.id = int.Parse(pair.Key.Replace("id", ""));
                            noticeInfo.name = pair.Value;
                            item.infoList.Add(noticeInfo);
                        }
                    }

                    shopNotice.Add(item.itemid, item);
                }
            }
            return shopNotice;
        }

        /// <summary>
        /// Array overload: one slot per segment, with empty segments left at 0. For example, "5||2"
        /// gives [5,0,2], and "" gives [0].
        /// </summary>
        private int[] splitIDs(string str) {
            string[] splits = str.Split('|');
            int[] ids = new int[splits.Length];
            for (int i = 0; i < splits.Length; i++) {
                if (splits[i].Length > 0)
                    ids[i] = int.Parse(splits[i]);
            }
            return ids;
        }

        /// <summary>
        /// getWeaponOffset adds these values (0 to 2) to a base of 0 or 3 to pick the part of
        /// WeaponOffset to parse.
        /// </summary>
        public enum OffsetType {
            Position = 0,
            Rotation = 1,
            Scale = 2,
        }
    }
}
