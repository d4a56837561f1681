// Stand-in for the game's lobby server, the shop's side: the goods on sale, and for each character its
// balances (gold, GP, money) and its storage (the items it owns), kept while the server runs. A purchase
// takes the good's price from the balance of its currency (price type 5 money, the others GP, as the
// client's buy panel shows) and adds the item; a balance that is too small is refused. Money itself is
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

    /// <summary>The goods on sale and each character's balances and storage.</summary>
    public class LobbyShop
    {
        public static readonly LobbyShop Shared = new LobbyShop();

        /// <summary>Price types: 5 is paid in money, every other type in GP.</summary>
        public const int PriceMoney = 5;
        public const int PriceGP = 2;

        /// <summary>The goods on sale (id, kind 1 weapon / 2 avatar / 3 item / 4 pack, item, price type, price, hours; 0 hours is for ever).</summary>
        public readonly List<ShopInfoData> Goods = new List<ShopInfoData>
        {
            new ShopInfoData { id = 101, kind = 1, itemId = 5, priceType = PriceGP, price1 = 300, time1 = 0, recommend = "1", recommendPos = 2 },
            new ShopInfoData { id = 102, kind = 1, itemId = 9, priceType = PriceMoney, price1 = 50, time1 = 0, recommend = "1", recommendPos = 1 },
            new ShopInfoData { id = 261, kind = 1, itemId = 125, priceType = PriceMoney, price1 = 100, time1 = 0 },
        };

        public class Wallet
        {
            public int Gold = 1000;
            public int GP = 1000;
            public int Money;
            public readonly Dictionary<long, StorageBeanData> Storage = new Dictionary<long, StorageBeanData>();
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
                    wallets[characterId] = w = new Wallet();
                return w;
            }
        }

        public ShopInfoData Good(int id)
        {
            return Goods.Find(g => g.id == id);
        }

        /// <summary>
        /// Buys tier `tier` (1 or 2) of good `shopId` for the character: 0 and the new item when bought, else
        /// 1 (no such good or tier) or 2 (too little of its currency), with nothing taken.
        /// </summary>
        public int Buy(long characterId, int shopId, int tier, long now, out StorageBeanData item, out int price)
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
                if (good.priceType == PriceMoney)
                {
                    if (w.Money < price) return 2;
                    w.Money -= price;
                }
                else
                {
                    if (w.GP < price) return 2;
                    w.GP -= price;
                }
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

    public partial class LobbyServer
    {
        static readonly bool shopBeans = RegisterShopBeans();

        static bool RegisterShopBeans()
        {
            lock (CAmf3Helper.classNameIndex)
            {
                CAmf3Helper.sendClassNameIndex[typeof(ShopInfoData)] = "common.template.bean.ShopInfo";
                CAmf3Helper.sendClassNameIndex[typeof(StorageBeanData)] = "bean.StorageBean";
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
            foreach (var s in w.Storage.Values)
                info.storageMap[s.id.ToString()] = s;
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
                    int code = shop.Buy(cid, shopId, IntArg(args, 2), DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), out item, out price);
                    Log("buy " + shopId + " tier " + IntArg(args, 2) + ": " + (code == 0 ? "bought for " + price : "refused " + code));
                    if (code != 0)
                    {
                        Send(session, "callBackBuy", code);
                        return true;
                    }
                    var w = shop.Of(cid);
                    if (shop.Good(shopId).priceType == LobbyShop.PriceMoney)
                        Send(session, "onChangeMoney", -price);
                    else
                        Send(session, "onChangeGp", w.GP);
                    Send(session, "onAddStorage", item);
                    Send(session, "callBackBuy", 0, shopId, (double)price, 1);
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
                            item.equipedBag = function == "equip" ? IntArg(args, 0) : -1;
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
            }
            return false;
        }
    }
}
