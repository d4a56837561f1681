// Stand-in for the game's battle server, the client's teammates, only where the setting asks for them
// (GAMESERVER_TEAMMATES = how many; none by default, so the fight of the other runs stays one against one): each
// stands at a place of its own on the client's side of the field (30 to the side, 40 ahead, by turns left and right)
// and, once a second, fires at a wounded enemy within its range (the client's fight that it joins). A kill counts an
// assist for each other player of the killer's team who hit the dead player in its life: the client's own assist is
// told to it (ASSISTSNUM, its count); the scores carry each player's assists (AllKillInfo). A kill the client and a
// teammate shared, whoever made it, raises that teammate's friendliness towards the client by one (updatePlayerFriendly:
// its cid, the kills shared so far), which the client shows over the teammate's head.
namespace GameServer
{
    public partial class BattleServer
    {
        public const int AssistsNum = 28, UpdatePlayerFriendly = 57, TeammateSide = 30, TeammateAhead = 40;
        public static int Teammates = Env("GAMESERVER_TEAMMATES", 0);

        /// <summary>The setting's teammates (team 1, ids after the stand-in enemy's).</summary>
        static void AddTeammates(System.Collections.Generic.List<Fighter> fighters)
        {
            for (int i = 1; i <= Teammates; i++)
            {
                float x = i % 2 == 1 ? TeammateSide : -TeammateSide;
                fighters.Add(new Fighter { Id = fighters.Count + 1, Team = 1, Name = "mate" + i, X = x, Z = TeammateAhead, SpawnX = x, SpawnZ = TeammateAhead });
            }
        }

        /// <summary>Once a second: each living teammate fires at the nearest wounded living enemy within its range.</summary>
        static void TeamTick(int seq)
        {
            if (seq % 10 != 0 || Over) return;
            foreach (var mate in Fighters.ToArray())
            {
                if (mate == Self || mate.Team != Self.Team || mate.Dead) continue;
                Fighter target = null;
                float best = EnemyRange * EnemyRange;
                foreach (var f in Fighters)
                {
                    if (f.Team == mate.Team || f.Dead || f.Hp >= (IsZombie(f) ? ZombieHp : 100)) continue;
                    float dx = f.X - mate.X, dz = f.Z - mate.Z;
                    if (dx * dx + dz * dz > best) continue;
                    best = dx * dx + dz * dz;
                    target = f;
                }
                if (target != null) Hit(mate, target, EnemyDamage, false);
            }
        }

        /// <summary>A kill's assists: each other player of the killer's team who hit the dead player in its life.</summary>
        static void Assists(Fighter killer, Fighter dead)
        {
            foreach (var f in Fighters)
            {
                if (f == killer || f.Team != killer.Team || !dead.HitBy.Contains(f.Id)) continue;
                f.Assists++;
                if (BattleLog != null) BattleLog(f.Name + " assists " + killer.Name + " in killing " + dead.Name + ", assists " + f.Assists);
                if (f == Self) Queue(AssistsNum, Message(AssistsNum, "IntData", "Data", f.Assists).Value);
                var mate = f == Self ? killer : killer == Self ? f : null;
                if (mate == null) continue;
                mate.Friendly++;
                if (BattleLog != null) BattleLog(mate.Name + "'s friendliness " + mate.Friendly);
                Queue(UpdatePlayerFriendly, Message(UpdatePlayerFriendly, "UpdatePlayerFriendlyData", "cid", (long)mate.Id, "friendly", mate.Friendly).Value);
            }
            dead.HitBy.Clear();
        }
    }
}
