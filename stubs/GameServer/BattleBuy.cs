// Stand-in for the game's battle server, its in-battle shop (the bounty bomb mode, race type 27): at the section's
// start it tells the client the buy area (a column around team 1's spawn), the buy time, the goods by kind (pistols,
// packs, tactics, rifles, equipment, the order the client's buy panel reads them in) and the player's money. A buy
// (BuyItem: the kind and the item's place, from 1) made within the buy time, standing in the buy area, with the
// money for it, takes the price and puts the item in the bag (a thrown weapon among the bag's bombs, a gun in its
// slot); otherwise nothing changes.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    public partial class BattleServer
    {
        public const int BuyItem = 17, BuyPanel = 88, BuyArea = 89, PlayerInfoId = 61, BountyExplode = 27;
        public const int BuyTime = 30000, StartMoney = 800, BuyAreaHalf = 32;
        /// <summary>The goods by kind: weapon name and price.</summary>
        public static readonly string[][] Goods =
        {
            new[] { "usp45:300" }, new string[0], new[] { "grenade:200" }, new[] { "ak47:2700" }, new[] { "armor:650" },
        };
        public static int Money = StartMoney;
        public static readonly List<string> Bombs = new List<string>();
        static long buyUntil;

        partial void OnFightMessage(int id, byte[] content);

        partial void OnFightMessage(int id, byte[] content)
        {
            if (id == Login || id == TestLogin) { Money = StartMoney; Bombs.Clear(); buyUntil = 0; Exp = 0; }
            if (id == TacticsSound) lock (Fight) OnTacticsSound(content);
            if (id == StudioSkillName) lock (Fight) OnStudioSkill(content);
            if (id != BuyItem) return;
            var data = Decode("BuyIndexData", content);
            if (data == null) return;
            lock (Fight)
            {
                string why = Buy((int)Get(data, "PackageId"), (int)Get(data, "ItemIndex"), now);
                Log(why);
                Queue(PlayerInfoId, Message(PlayerInfoId, "PlayerInfoData", "Cid", (long)SelfId, "Money", Money).Value);
            }
        }

        /// <summary>A buy: the item at the kind's place (from 1), if the time, the place and the money allow it.</summary>
        public static string Buy(int kind, int index, long at)
        {
            if (kind < 0 || kind >= Goods.Length || index < 1 || index > Goods[kind].Length) return "buy: no such item " + kind + "/" + index;
            var item = Goods[kind][index - 1].Split(':');
            int price = int.Parse(item[1]);
            if (at > buyUntil) return "buy: " + item[0] + " refused, the buy time is over";
            if (Math.Abs(X) > BuyAreaHalf || Math.Abs(Z) > BuyAreaHalf) return "buy: " + item[0] + " refused, outside the buy area";
            if (Money < price) return "buy: " + item[0] + " refused, money " + Money + " < " + price;
            Money -= price;
            if (item[0] == "grenade") Bombs.Add(item[0]);
            else if (item[0] == "usp45") Clips[2] = 12;
            else if (item[0] == "ak47") Clips[1] = 30;
            return "buy: " + item[0] + " for " + price + ", money " + Money;
        }

        /// <summary>The bag's thrown weapons (ids from 4).</summary>
        static object[] BombWeapons()
        {
            var list = new List<object>();
            for (int i = 0; i < Bombs.Count; i++)
                list.Add(Make("BaseWeaponData", "Id", 4 + i, "WeaponName", Bombs[i], "Clip", 1));
            return list.ToArray();
        }

        /// <summary>At the section's start in the bounty bomb mode: the buy area and time, the goods, the money.</summary>
        public static void OpenShop()
        {
            if (RaceType != BountyExplode) return;
            buyUntil = now + BuyTime;
            // the client's x and y across, its z from far below to far above (it falls where no floor is traced)
            var area = Make("BuyArea", "Min", new[] { -BuyAreaHalf, -BuyAreaHalf, -100000 }, "Max", new[] { BuyAreaHalf, BuyAreaHalf, 100000 }, "BuyTeam", 1);
            Queue(BuyArea, Message(BuyArea, "BuyAreaListData", "BuyTime", BuyTime, "Area", new[] { area }).Value);
            var goods = Activator.CreateInstance(typeof(List<>).MakeGenericType(DataType("BuyItemListData")));
            for (int kind = 0; kind < Goods.Length; kind++)
            {
                var items = new List<object>();
                foreach (var g in Goods[kind])
                {
                    var p = g.Split(':');
                    items.Add(Make("BuyItemData", "Weapon", p[0], "Price", int.Parse(p[1])));
                }
                ((System.Collections.IList)goods).Add(Make("BuyItemListData", "Name", kind, "ItemList", items.ToArray()));
            }
            var ms = new MemoryStream();
            Serializer.GetType().GetMethod("Serialize", new[] { typeof(Stream), typeof(object) }).Invoke(Serializer, new object[] { ms, goods });
            Queue(BuyPanel, ms.ToArray());
            Queue(PlayerInfoId, Message(PlayerInfoId, "PlayerInfoData", "Cid", (long)SelfId, "Money", Money).Value);
        }
    }
}
