// Stand-in for the game's battle server, the players' heroes and the battle's own messages: at a section's start the
// bundles of the characters and weapons the players hold (NewPlayerList, NewWeaponList), each player's level
// (playerInfo) and the game's start (GameMessage 1); in bio, the last human left becomes the hero and is offered
// the heroes to pick (ShowChangeHero).
using System.Collections.Generic;

namespace GameServer
{
    public partial class BattleServer
    {
        public const int GameMessageId = 35, NewPlayerList = 39, NewWeaponList = 40, ShowChangeHero = 43, GameStart = 1;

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
    }
}
