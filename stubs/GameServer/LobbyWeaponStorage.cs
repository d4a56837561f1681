// Stand-in for the game's lobby server, the weapon storage's side: each character's energy in the three boxes
// (silver, elite, gold), kept while the server runs. A draw from a box (storage type 1, 3 or 5) costs the box's
// crystals, 30 a draw or 270 for ten, as the client's buy buttons count them; the crystals short are paid at the
// box's price (1, 1, 3 each), the silver box's in gold and the others' in money, and too little is refused. Each
// draw gives a row of tpl_weapon_storage of that type, picked by its rate, and adds to the box's energy; a full box
// (200) gives its super draw (type 2, 4, 6) for that energy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SSJJ.Packet.AmfData;

namespace GameServer
{
    /// <summary>bean.ClientWeaponStorageBean: the energy of the character's three boxes.</summary>
    public class WeaponStorageBeanData
    {
        public int silverStorageEnergy;
        public int eliteStorageEnergy;
        public int goldStorageEnergy;
    }

    public partial class LobbyShop
    {
        /// <summary>The energy a paid draw adds, and the energy a super draw takes.</summary>
        public const int EnergyPerDraw = 10, SuperEnergy = 200;
        /// <summary>The price of a box's crystal (item 42, 43, 44) that the character lacks.</summary>
        static readonly int[] crystalPrice = { 1, 1, 3 };

        readonly Dictionary<long, WeaponStorageBeanData> boxes = new Dictionary<long, WeaponStorageBeanData>();
        readonly Random luck = new Random();

        /// <summary>What a draw took and gave.</summary>
        public class Draw
        {
            public int Box, Gold, Money, Energy;
            /// <summary>The box's crystals, when some were taken.</summary>
            public StorageBeanData Crystals;
            /// <summary>The tpl_weapon_storage rows drawn, and the items they gave.</summary>
            public readonly List<int> Rows = new List<int>();
            public readonly List<StorageBeanData> Items = new List<StorageBeanData>();
        }

        public WeaponStorageBeanData BoxesOf(long characterId)
        {
            lock (gate)
            {
                WeaponStorageBeanData b;
                if (!boxes.TryGetValue(characterId, out b)) boxes[characterId] = b = new WeaponStorageBeanData();
                return b;
            }
        }

        static ref int EnergyOf(WeaponStorageBeanData b, int box)
        {
            if (box == 1) return ref b.silverStorageEnergy;
            if (box == 2) return ref b.eliteStorageEnergy;
            return ref b.goldStorageEnergy;
        }

        /// <summary>
        /// Draws from storage type `type`: a super type (even) once for the box's full energy, a paid one `count`
        /// times (1, or 10 for the price of 9); null, with nothing taken, when the energy or the currency is short.
        /// </summary>
        public Draw LuckyDraw(long characterId, int type, int count, long now)
        {
            int box = (type + 1) / 2;
            var rows = LobbyServer.Table("tpl_weapon_storage.xml").FindAll(r => r["type"] == type.ToString() && int.Parse(r["rate"]) > 0);
            if (box < 1 || box > 3 || rows.Count == 0) return null;
            var w = Of(characterId);
            var b = BoxesOf(characterId);
            var d = new Draw { Box = box };
            lock (gate)
            {
                ref int energy = ref EnergyOf(b, box);
                if (type % 2 == 0)
                {
                    if (energy < SuperEnergy) return null;
                    count = 1;
                    d.Energy = -SuperEnergy;
                }
                else
                {
                    int cost = count == 10 ? 270 : 30, have = 0;
                    foreach (var s in w.Storage.Values)
                        if (s.type == 3 && s.tid == 41 + box) d.Crystals = s;
                    if (d.Crystals != null) have = Math.Min(d.Crystals.amount, cost);
                    int price = (cost - have) * crystalPrice[box - 1];
                    if ((box == 1 ? w.Gold : w.Money) < price) return null;
                    if (box == 1) { w.Gold -= price; d.Gold = price; }
                    else { w.Money -= price; d.Money = price; }
                    if (have > 0) d.Crystals.amount -= have; else d.Crystals = null;
                    d.Energy = EnergyPerDraw * count;
                }
                energy += d.Energy;
                for (int i = 0; i < count; i++)
                {
                    // a row by its rate among the type's rows
                    int roll = luck.Next(rows.Sum(r => int.Parse(r["rate"])));
                    var row = rows.Find(r => (roll -= int.Parse(r["rate"])) < 0);
                    d.Rows.Add(int.Parse(row["id"]));
                    d.Items.Add(Give(characterId, int.Parse(row["kind"]), int.Parse(row["itemId"]), int.Parse(row["num"]), int.Parse(row["time"]), now));
                }
                return d;
            }
        }
    }

    public partial class LobbyServer
    {
        static readonly bool weaponStorageBeans = RegisterWeaponStorageBeans();

        static bool RegisterWeaponStorageBeans()
        {
            lock (CAmf3Helper.classNameIndex)
                CAmf3Helper.sendClassNameIndex[typeof(WeaponStorageBeanData)] = "bean.ClientWeaponStorageBean";
            return true;
        }

        /// <summary>The weapon storage's calls; false for a call that is not its.</summary>
        bool HandleWeaponStorage(Session session, string function, ArrayList args)
        {
            long cid = session.Character != null ? session.Character.Id : 0;
            switch (function)
            {
                case "getWeaponStorageInfo":
                    Send(session, "callBackGetWeaponStorageInfo", LobbyShop.Shared.BoxesOf(cid));
                    return true;
                case "luckyDrawStartup":
                case "luckyDrawStartupSuper":
                {
                    // storage type, and for a paid draw 1 (one) or 2 (ten)
                    int type = IntArg(args, 0);
                    bool super = function == "luckyDrawStartupSuper";
                    var d = LobbyShop.Shared.LuckyDraw(cid, type, !super && IntArg(args, 1) == 2 ? 10 : 1, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                    Log("lucky draw type " + type + ": " + (d == null ? "refused" : "gives rows " + string.Join("|", d.Rows) + " for gold " + d.Gold + ", money " + d.Money + ", energy " + d.Energy));
                    if (d == null)
                    {
                        Send(session, super ? "callBackLuckyDrawStartupSuper" : "callBackLuckyDrawStartup", -1);
                        return true;
                    }
                    if (d.Gold > 0) Send(session, "onChangeGold", -d.Gold);
                    if (d.Money > 0) Send(session, "onChangeMoney", -d.Money);
                    if (d.Crystals != null) Send(session, "onAddStorage", d.Crystals);
                    foreach (var item in d.Items) Send(session, "onAddStorage", item);
                    Send(session, new[] { "callBackChangeSilverStorageEnergy", "callBackChangeEliteStorageEnergy", "callBackChangeGoldStorageEnergy" }[d.Box - 1], d.Energy);
                    if (d.Rows.Count == 1)
                        Send(session, "callBackLuckyDrawSingle", 1, type, d.Rows[0]);
                    else
                        Send(session, "callBackLuckyDrawBulk", 1, type, string.Join("|", d.Rows));
                    return true;
                }
            }
            return false;
        }
    }
}
