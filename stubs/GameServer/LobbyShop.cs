// Stand-in for the game's lobby server, the shop's side: the goods on sale, and for each character its
// balances (gold, GP, money) and its storage (the items it owns), kept while the server runs. A purchase
// takes the good's price from the balance of its currency (price type 5 money, or gold on the gold channel; the others GP, as the
// client's buy panel shows) and adds the item (a pack's contents); a balance that is too small is refused. Money itself is
// only bought through payment, which stays unpaid (HttpPayment.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using SSJJ.Packet.AmfData;

namespace GameServer
{
    /// <summary>common.template.bean.ShopInfo: one good on sale.</summary>
    public class ShopInfoData
    {
        public int id;
        public int kind;
        public int itemId;
        public int onShelf = 1;
        public int tab = 1;
        public int position = 1;
        public int priceType;
        public int price1;
        public int time1;
        public int price2;
        public int time2;
        public string recommend = "";
        public int recommendPos;
        public float exchangeRate = 1f;
    }

    /// <summary>bean.StorageBean: one item a character owns.</summary>
    public class StorageBeanData
    {
        public long id;
        public int type;
        public int tid;
        public int damaged;
        public long time;
        public int moneyType;
        public int cost;
        public int equipedBag = -1;
        public int equipedBoom;
        public int amount = 1;
        public long expiredTime;
        public int expiredWarn;
        public int selectFlag;
        public int weaponStorageFlag;
    }

    /// <summary>bean.WeaponUnlockBean: an unlock's state, as the client reads it (1 unlocked, 3 may be unlocked, 4 not reached).</summary>
    public class WeaponUnlockBeanData
    {
        public int id;
        public int status;
    }

    /// <summary>The goods on sale and each character's balances and storage.</summary>
    public partial class LobbyShop
    {
        public static readonly LobbyShop Shared = new LobbyShop();

        /// <summary>Price types: 5 is paid in money, every other type in GP.</summary>
        public const int PriceMoney = 5;
        public const int PriceGP = 2;
        /// <summary>The buy channel that pays a money good in gold.</summary>
        public const int ChannelGold = 5;

        /// <summary>The goods on sale (id, kind 1 weapon / 2 avatar / 3 item / 4 pack, item, price type, price, hours; 0 hours is for ever).</summary>
        public readonly List<ShopInfoData> Goods = new List<ShopInfoData>
        {
            new ShopInfoData { id = 101, kind = 1, itemId = 5, priceType = PriceGP, price1 = 300, time1 = 0, recommend = "1", recommendPos = 2 },
            new ShopInfoData { id = 102, kind = 1, itemId = 9, priceType = PriceMoney, price1 = 50, time1 = 0, recommend = "1", recommendPos = 1 },
            new ShopInfoData { id = 261, kind = 1, itemId = 125, priceType = PriceMoney, price1 = 100, time1 = 0 },
            new ShopInfoData { id = 105, kind = 4, itemId = 1101, priceType = PriceGP, price1 = 200, time1 = 0, recommend = "1", recommendPos = 3 },
        };

        /// <summary>The artifact fragments (an item), which artifact casting is paid with.</summary>
        public const int FragmentItem = 129;

        /// <summary>Each artifact's pool: the goods (shop id, kind, item) that casting it gives, in order.</summary>
        public readonly Dictionary<int, ShopInfoData[]> Artifacts = new Dictionary<int, ShopInfoData[]>
        {
            { 1, new[] { new ShopInfoData { id = 261, kind = 1, itemId = 125 }, new ShopInfoData { id = 104, kind = 1, itemId = 150 } } },
        };

        /// <summary>The fragments one casting costs, by the number of goods of the artifact already cast.</summary>
        static readonly int[] castingCost = { 300, 500, 700, 800, 900, 950, 1000, 1200, 2500, 3200 };

        public class Wallet
        {
            /// <summary>The unlocks taken.</summary>
            public readonly HashSet<int> Unlocked = new HashSet<int>();
            public int Gold = 1000;
            public int GP = 1000;
            public int Money;
            /// <summary>The character's experience: its battles' results and its rewards (the exp ranking reads it too).</summary>
            public int Exp;
            public readonly Dictionary<long, StorageBeanData> Storage = new Dictionary<long, StorageBeanData>();
            /// <summary>The shop ids each artifact has given.</summary>
            public readonly Dictionary<int, HashSet<int>> Cast = new Dictionary<int, HashSet<int>>();
        }

        readonly object gate = new object();
        readonly Dictionary<long, Wallet> wallets = new Dictionary<long, Wallet>();
        long nextStorageId = 1;

        public Wallet Of(long characterId)
        {
            lock (gate)
            {
                Wallet w;
                if (!wallets.TryGetValue(characterId, out w))
                {
                    wallets[characterId] = w = new Wallet();
                    // a new character starts with enough fragments for one casting
                    var fragments = new StorageBeanData { id = nextStorageId++, type = 3, tid = FragmentItem, amount = castingCost[0] };
                    w.Storage[fragments.id] = fragments;
                }
                return w;
            }
        }

        public ShopInfoData Good(int id)
        {
            return Goods.Find(g => g.id == id);
        }

        /// <summary>
        /// Buys tier `tier` (1 or 2) of good `shopId` for the character (paid in its price type's currency, or in
        /// gold on the gold channel): 0 and the new item (none for a pack) when bought, else
        /// 1 (no such good or tier) or 2 (too little of its currency), with nothing taken.
        /// </summary>
        public int Buy(long characterId, int shopId, int tier, int channel, long now, out StorageBeanData item, out int price)
        {
            item = null;
            price = 0;
            var good = Good(shopId);
            if (good == null || tier < 1 || tier > 2)
                return 1;
            price = tier == 1 ? good.price1 : good.price2;
            int hours = tier == 1 ? good.time1 : good.time2;
            if (price <= 0)
                return 1;
            var w = Of(characterId);
            lock (gate)
            {
                if (good.priceType == PriceMoney && channel == ChannelGold)
                {
                    // a money good paid in gold, at its exchange rate
                    price = (int)(price * good.exchangeRate);
                    if (w.Gold < price) return 2;
                    w.Gold -= price;
                }
                else if (good.priceType == PriceMoney)
                {
                    if (w.Money < price) return 2;
                    w.Money -= price;
                }
                else
                {
                    if (w.GP < price) return 2;
                    w.GP -= price;
                }
                // a pack gives its contents (LobbyServer.GivePack), not an item of its own
                if (good.kind == 4) return 0;
                item = new StorageBeanData
                {
                    id = nextStorageId++,
                    type = good.kind,
                    tid = good.itemId,
                    time = now,
                    moneyType = good.priceType,
                    cost = price,
                    expiredTime = hours > 0 ? now + hours * 3600000L : 0,
                };
                w.Storage[item.id] = item;
                return 0;
            }
        }
    }

    public partial class LobbyShop
    {
        /// <summary>"shop id|1 when cast, else 0" for each good of the artifact, comma separated.</summary>
        public string ArtifactRecord(long characterId, int artifactId)
        {
            ShopInfoData[] pool;
            if (!Artifacts.TryGetValue(artifactId, out pool)) return "";
            var w = Of(characterId);
            var parts = new List<string>();
            lock (gate)
                foreach (var g in pool)
                    parts.Add(g.id + "|" + (w.Cast.ContainsKey(artifactId) && w.Cast[artifactId].Contains(g.id) ? 1 : 0));
            return string.Join(",", parts);
        }

        /// <summary>
        /// Casts the artifact: takes its cost from the fragments and gives the next good of its pool not yet cast,
        /// or null (nothing taken) when the pool is cast out or the fragments are too few.
        /// </summary>
        public ShopInfoData Cast(long characterId, int artifactId, long now, out StorageBeanData fragments, out StorageBeanData item)
        {
            fragments = null;
            item = null;
            ShopInfoData[] pool;
            if (!Artifacts.TryGetValue(artifactId, out pool)) return null;
            var w = Of(characterId);
            lock (gate)
            {
                HashSet<int> cast;
                if (!w.Cast.TryGetValue(artifactId, out cast)) w.Cast[artifactId] = cast = new HashSet<int>();
                var good = Array.Find(pool, g => !cast.Contains(g.id));
                foreach (var s in w.Storage.Values)
                    if (s.tid == FragmentItem && s.type == 3) fragments = s;
                int cost = castingCost[Math.Min(cast.Count, castingCost.Length - 1)];
                if (good == null || fragments == null || fragments.amount < cost) return null;
                fragments.amount -= cost;
                cast.Add(good.id);
                item = new StorageBeanData { id = nextStorageId++, type = good.kind, tid = good.itemId, time = now };
                w.Storage[item.id] = item;
                return good;
            }
        }
    }

    public partial class LobbyShop
    {
        /// <summary>Each weapon unlock's (tpl_weapon_unlock) state at the character's level.</summary>
        public ArrayList UnlockStates(long characterId, int level)
        {
            var w = Of(characterId);
            var list = new ArrayList();
            lock (gate)
                foreach (var u in LobbyServer.Table("tpl_weapon_unlock.xml"))
                {
                    int id = int.Parse(u["id"]);
                    list.Add(new WeaponUnlockBeanData { id = id, status = w.Unlocked.Contains(id) ? 1 : level >= int.Parse(u["lv"]) ? 3 : 4 });
                }
            return list;
        }

        /// <summary>Takes an unlock the character's level reaches: the pack it gives (its tId), else 0.</summary>
        public int Unlock(long characterId, int level, int id)
        {
            var u = LobbyServer.Table("tpl_weapon_unlock.xml").Find(x => x["id"] == id.ToString());
            var w = Of(characterId);
            lock (gate)
                return u == null || level < int.Parse(u["lv"]) || !w.Unlocked.Add(id) ? 0 : int.Parse(u["tId"]);
        }
    }

    public partial class LobbyServer
    {
        static readonly bool shopBeans = RegisterShopBeans();

        static bool RegisterShopBeans()
        {
            lock (CAmf3Helper.classNameIndex)
            {
                CAmf3Helper.sendClassNameIndex[typeof(ShopInfoData)] = "common.template.bean.ShopInfo";
                CAmf3Helper.sendClassNameIndex[typeof(StorageBeanData)] = "bean.StorageBean";
                CAmf3Helper.sendClassNameIndex[typeof(WeaponUnlockBeanData)] = "bean.WeaponUnlockBean";
            }
            return true;
        }

        /// <summary>The login's user info carries the character's balances and storage.</summary>
        static void FillShop(UserInfoBean info, long characterId)
        {
            var w = LobbyShop.Shared.Of(characterId);
            info.gold = w.Gold;
            info.gp = w.GP;
            info.money = w.Money;
            info.exp = w.Exp;
            foreach (var s in w.Storage.Values)
            {
                info.storageMap[s.id.ToString()] = s;
                // an equipped weapon stands in its bag's slot for its type (1 main, 2 secondary, 3 close, 4 grenade)
                if (s.equipedBag < 0 || s.equipedBag >= info.bagBeanVec.Count) continue;
                var bag = (BagBeanData)info.bagBeanVec[s.equipedBag];
                switch (WeaponType(s.tid))
                {
                    case "1": bag.masterWeapon = s.id; break;
                    case "2": bag.secondaryWeapon = s.id; break;
                    case "3": bag.closedWeapon = s.id; break;
                    case "4": bag.boom1 = s.id; break;
                }
            }
        }

        /// <summary>The shop weapons' types (tpl_shop_weapon: id → type), read once.</summary>
        static readonly Lazy<Dictionary<string, string>> weaponTypes = new Lazy<Dictionary<string, string>>(() =>
        {
            var types = new Dictionary<string, string>();
            foreach (var row in Table("tpl_shop_weapon.xml")) types[row["id"]] = row["type"];
            return types;
        });

        /// <summary>The weapon type of a shop weapon (tpl_shop_weapon), null for an item that is no weapon.</summary>
        static string WeaponType(int tid)
        {
            string type;
            return weaponTypes.Value.TryGetValue(tid.ToString(), out type) ? type : null;
        }

        /// <summary>The shop's calls; false for a call that is not the shop's.</summary>
        bool HandleShop(Session session, string function, ArrayList args)
        {
            long cid = session.Character != null ? session.Character.Id : 0;
            var shop = LobbyShop.Shared;
            switch (function)
            {
                case "getShopList":
                    Send(session, "callBackGetShopList", new ArrayList(shop.Goods), IntArg(args, 0));
                    return true;
                case "buy":
                {
                    // shop id, count, price tier (1-based), channel
                    StorageBeanData item;
                    int price;
                    int shopId = IntArg(args, 0);
                    int channel = IntArg(args, 3);
                    int code = shop.Buy(cid, shopId, IntArg(args, 2), channel, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), out item, out price);
                    Log("buy " + shopId + " tier " + IntArg(args, 2) + ": " + (code == 0 ? "bought for " + price : "refused " + code));
                    if (code != 0)
                    {
                        Send(session, "callBackBuy", code);
                        return true;
                    }
                    var w = shop.Of(cid);
                    if (shop.Good(shopId).priceType == LobbyShop.PriceMoney && channel == LobbyShop.ChannelGold)
                        Send(session, "onChangeGold", -price);
                    else if (shop.Good(shopId).priceType == LobbyShop.PriceMoney)
                        Send(session, "onChangeMoney", -price);
                    else
                        Send(session, "onChangeGp", w.GP);
                    if (item != null) Send(session, "onAddStorage", item);
                    else GivePack(session, shop.Good(shopId).itemId);
                    // code, shop id, the new item's storage id (which the bought-item panel equips), price tier
                    Send(session, "callBackBuy", 0, shopId, (double)(item != null ? item.id : 0), IntArg(args, 2));
                    return true;
                }
                case "equip":
                case "unequip":
                case "useStorageItem":
                {
                    // equip: bag (0-based), storage id; unequip and useStorageItem: storage id
                    var id = Arg(args, function == "equip" ? 1 : 0);
                    long storageId;
                    StorageBeanData item;
                    var w = shop.Of(cid);
                    lock (w)
                    {
                        if (!long.TryParse(id != null ? id.ToString() : "", out storageId) || !w.Storage.TryGetValue(storageId, out item))
                        {
                            Log(function + " of an item the character does not own: " + id);
                            if (function == "equip") Send(session, "onEquip", IntArg(args, 0), 0.0, 0);
                            return true;
                        }
                        if (function == "useStorageItem")
                            w.Storage.Remove(storageId);
                        else
                        {
                            // equipping takes the weapon of the same type out of that bag
                            var type = function == "equip" ? WeaponType(item.tid) : null;
                            foreach (var other in w.Storage.Values)
                                if (type != null && other.equipedBag == IntArg(args, 0) && WeaponType(other.tid) == type) other.equipedBag = -1;
                            item.equipedBag = function == "equip" ? IntArg(args, 0) : -1;
                        }
                    }
                    Log(function + " " + storageId + " (item " + item.tid + ")");
                    if (function == "equip")
                        Send(session, "onEquip", IntArg(args, 0), (double)storageId, 1);
                    else if (function == "unequip")
                        Send(session, "onUnequip", (double)storageId);
                    else
                        Send(session, "onDeleteStorage", (double)storageId);
                    return true;
                }
                case "showWeaponUnlock":
                    Send(session, "callBackShowWeaponUnlock", shop.UnlockStates(cid, PlayerLevel));
                    return true;
                case "weaponUnLockClick":
                {
                    int pack = shop.Unlock(cid, PlayerLevel, IntArg(args, 0));
                    Log("weapon unlock " + IntArg(args, 0) + ": " + (pack != 0 ? "gives pack " + pack : "refused"));
                    if (pack == 0) return true;
                    GivePack(session, pack);
                    Send(session, "callBackWeaponUnLock", new WeaponUnlockBeanData { id = IntArg(args, 0), status = 1 });
                    return true;
                }
                case "getArtifactGoodsInfo":
                    Send(session, "onGetArtifactGoodsInfo", shop.ArtifactRecord(cid, IntArg(args, 0)), "");
                    return true;
                case "castingArtifact":
                {
                    StorageBeanData fragments, item;
                    var good = shop.Cast(cid, IntArg(args, 0), DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), out fragments, out item);
                    Log("casting artifact " + IntArg(args, 0) + ": " + (good != null ? "gives " + good.id + ", fragments left " + fragments.amount : "refused"));
                    if (good == null) return true;
                    Send(session, "onAddStorage", fragments);
                    Send(session, "onAddStorage", item);
                    Send(session, "onCastingArtifact", good.id.ToString());
                    return true;
                }
            }
            return false;
        }
    }
}
