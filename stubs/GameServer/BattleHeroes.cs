// Stand-in for the game's battle server, the players' heroes and the battle's own messages: at a section's start the
// bundles of the characters and weapons the players hold (NewPlayerList, NewWeaponList), each player's level
// (playerInfo) and the game's start (GameMessage 1); in bio, the last human left becomes the hero and is offered
// the heroes to pick (ShowChangeHero); a zombie's skill (SKILLCDTIME): the client turned zombie has it ready, its use
// (the skill button, F) starts its cool-down, told to the client, which counts it down; a bio section's start clears it.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class BattleServer
    {
        public const int GameMessageId = 35, NewPlayerList = 39, NewWeaponList = 40, ShowChangeHero = 43, GameStart = 1;
        public const int SkillCdTime = 27, SkillButton = 4096, ZombieSkill = 1, SkillCd = 10000;
        public static long SkillReadyAt;
        public static bool HasSkill, SkillPressed;

        public static void StartHeroes()
        {
            var careers = new List<string>();
            var weapons = new List<string>();
            foreach (var f in Fighters)
            {
                if (!careers.Contains(f.Career)) careers.Add(f.Career);
                if (!weapons.Contains(f.Weapon)) weapons.Add(f.Weapon);
            }
            var init = Message(NewPlayerList, "OnGameinitData", "PlayerList", careers.ToArray(), "WeaponList", weapons.ToArray()).Value;
            Queue(NewPlayerList, init);
            Queue(NewWeaponList, init);
            foreach (var f in Fighters)
                Queue(PlayerInfoId, Message(PlayerInfoId, "PlayerInfoData", "Cid", (long)f.Id, "Lv", f == Self ? LobbyServer.PlayerLevel : 1).Value);
            Queue(GameMessageId, Message(GameMessageId, "GameMessageData", "Type", GameStart).Value);
        }

        /// <summary>After an infection in bio: the client, the last human, becomes the hero.</summary>
        public static void LastHuman()
        {
            Fighter human = null;
            foreach (var f in Fighters)
            {
                if (IsZombie(f) || f.Dead) continue;
                if (human != null) return;
                human = f;
            }
            if (human != Self) return;
            if (BattleLog != null) BattleLog(human.Name + " is the last human: the hero");
            Queue(ShowChangeHero, new byte[0]);
        }
    
        static byte[] SkillInfo(int type)
        {
            return Message(SkillCdTime, "SkillInfoData", "Id", SelfId, "Type", type, "SkillName", ZombieSkill, "CdTime", SkillCd, "CurrentCdTime", SkillLeft).Value;
        }

        /// <summary>The client turned zombie gets the zombie's skill, ready; a new section (-1) takes every skill away.</summary>
        public static void GiveSkill(bool give)
        {
            HasSkill = give;
            SkillReadyAt = 0;
            Queue(SkillCdTime, SkillInfo(give ? ZombieSkill : -1));
        }

        /// <summary>The cool-down left (ms).</summary>
        public static int SkillLeft { get { return (int)Math.Max(0, SkillReadyAt - now); } }

        /// <summary>Each tick: the skill pressed is used when it is ready (the client counts its cool-down down).</summary>
        public static void SkillTick()
        {
            if (SkillPressed && HasSkill && SkillLeft == 0 && !Self.Dead)
            {
                SkillReadyAt = now + SkillCd;
                if (BattleLog != null) BattleLog(Self.Name + " uses its skill, ready in " + SkillLeft / 1000 + " s");
                Queue(SkillCdTime, SkillInfo(ZombieSkill));
            }
            SkillPressed = false;
        }
    }
}
