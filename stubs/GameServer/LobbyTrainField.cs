// Stand-in for the lobby server's training field calls (TrainFieldUI), from the character's state for the run: the
// goals met in each level the character played to its end (getUserPVELevelStar: level id → "True|False|True", as the
// level's end, PVELeaveBattle, reported them; a goal once met stays met), the chapters' star rewards taken
// (FullPVEUserRewardInfo: each chapter → star count → true) and a reward taken (PVEUserGetReward: once, when the
// chapter's stars reach it). The reward is the chapter's Reward pack (StreamingAssets/GameData/tpl_pve_chapter.xml,
// tpl_shop_pack): its items go to the character's storage, its gold (item 120) to the wallet.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace GameServer
{
    public partial class LobbyServer
    {
        /// <summary>One character's training field: the goals met in each level, the star rewards taken in each chapter.</summary>
        public class TrainField
        {
            public readonly Dictionary<int, bool[]> Goals = new Dictionary<int, bool[]>();
            public readonly Dictionary<int, HashSet<int>> Taken = new Dictionary<int, HashSet<int>>();

            /// <summary>A level's end: its goals ("True|False|True") are added to those met before.</summary>
            public void Ended(int levelId, string goals)
            {
                var met = Array.ConvertAll(goals.Split('|'), g => g.Trim().Equals("true", StringComparison.OrdinalIgnoreCase));
                bool[] had;
                if (Goals.TryGetValue(levelId, out had))
                    for (int i = 0; i < met.Length && i < had.Length; i++) met[i] |= had[i];
                Goals[levelId] = met;
            }

            /// <summary>The stars of a chapter: the goals met in its levels (level ids (chapter - 1) * 100 + n).</summary>
            public int Stars(int chapter)
            {
                int sum = 0;
                foreach (var level in Goals)
                    if ((level.Key - 1) / 100 + 1 == chapter)
                        foreach (bool g in level.Value) if (g) sum++;
                return sum;
            }
        }

        static readonly Dictionary<long, TrainField> trainFields = new Dictionary<long, TrainField>();

        public static TrainField TrainFieldOf(long characterId)
        {
            lock (trainFields)
            {
                TrainField t;
                if (!trainFields.TryGetValue(characterId, out t)) trainFields[characterId] = t = new TrainField();
                return t;
            }
        }

        /// <summary>The chapters of the training field (tpl_pve_chapter rows).</summary>
        public static IEnumerable<XElement> Chapters()
        {
            return XDocument.Load(Path.Combine(ClientRoot(), "StreamingAssets", "GameData", "tpl_pve_chapter.xml")).Root.Elements();
        }

        /// <summary>The chapter's Reward column: star count → shop pack id ("5:1001|15:1002").</summary>
        public static Dictionary<int, int> ChapterRewards(int chapter)
        {
            var rewards = new Dictionary<int, int>();
            foreach (var row in Chapters())
                if ((string)row.Attribute("ChapterId") == chapter.ToString())
                    foreach (var pair in ((string)row.Attribute("Reward") ?? "").Split('|', StringSplitOptions.RemoveEmptyEntries))
                        rewards[int.Parse(pair.Split(':')[0])] = int.Parse(pair.Split(':')[1]);
            return rewards;
        }

        bool HandleTrainField(Session session, string function, ArrayList args)
        {
            if (session.Character == null) return false;
            var field = TrainFieldOf(session.Character.Id);
            lock (field)
            {
                switch (function)
                {
                    case "getUserPVELevelStar":
                    {
                        var stars = new Hashtable();
                        foreach (var level in field.Goals)
                            stars[level.Key.ToString()] = string.Join("|", Array.ConvertAll(level.Value, g => g ? "True" : "False"));
                        Send(session, "onGetUserPVELevelStar", stars);
                        return true;
                    }
                    case "FullPVEUserRewardInfo":
                    {
                        // every chapter, with the star rewards taken in it (none yet: empty)
                        var info = new Hashtable();
                        foreach (var row in Chapters())
                        {
                            var taken = new Hashtable();
                            HashSet<int> stars;
                            if (field.Taken.TryGetValue((int)row.Attribute("ChapterId"), out stars))
                                foreach (int star in stars) taken[star.ToString()] = true;
                            info[(string)row.Attribute("ChapterId")] = taken;
                        }
                        Send(session, "onFullPVEUserRewardInfo", info);
                        return true;
                    }
                    case "PVEUserGetReward":
                    {
                        int chapter = IntArg(args, 0), star = IntArg(args, 1), pack;
                        HashSet<int> taken;
                        if (!field.Taken.TryGetValue(chapter, out taken)) field.Taken[chapter] = taken = new HashSet<int>();
                        // once, and only when the chapter's stars reach it: else no answer, as for a call refused
                        if (!ChapterRewards(chapter).TryGetValue(star, out pack) || field.Stars(chapter) < star || !taken.Add(star))
                        {
                            Log("PVE reward " + chapter + ":" + star + " refused");
                            return true;
                        }
                        GivePack(session, pack);
                        Log("PVE reward " + chapter + ":" + star + " given (pack " + pack + ")");
                        Send(session, "onPVEUserGetReward", star);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>A shop pack's items (tpl_shop_pack: type, tid, num, time in hours) to the character: gold (item 120)
        /// to the wallet, the rest to its storage, each told to the client.</summary>
        void GivePack(Session session, int packId)
        {
            var hall = HallOf(session.Character.Id);
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            foreach (var row in Table("tpl_shop_pack.xml"))
            {
                if (row["id"] != packId.ToString()) continue;
                var types = row["type"].Split('|');
                for (int i = 0; i < types.Length; i++)
                {
                    int type = int.Parse(types[i]), tid = int.Parse(row["tid"].Split('|')[i]);
                    int num = int.Parse(row["num"].Split('|')[i]), hours = int.Parse(row["time"].Split('|')[i]);
                    if (type == 3 && tid == 120)
                    {
                        lock (hall) hall.AddGold("pvegetgold", num);
                        Send(session, "onChangeGold", num);
                    }
                    else Send(session, "onAddStorage", LobbyShop.Shared.Give(session.Character.Id, type, tid, num, hours, now));
                }
            }
        }
    }

    public partial class LobbyShop
    {
        /// <summary>An item given (a reward): into the character's storage, for `hours` (0: for good).</summary>
        public StorageBeanData Give(long characterId, int type, int tid, int amount, int hours, long now)
        {
            var w = Of(characterId);
            lock (gate)
            {
                var item = new StorageBeanData { id = nextStorageId++, type = type, tid = tid, amount = amount, time = now, expiredTime = hours > 0 ? now + hours * 3600000L : 0 };
                w.Storage[item.id] = item;
                return item;
            }
        }
    }
}
