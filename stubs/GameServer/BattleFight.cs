// Stand-in for the game's battle server, its fight half: the battle's players (the client, id 1, team 1, and
// stand-in enemies of team 2 at places of their own), the client's shots worked out from its user commands (a shot
// along the view, yaw 0 being +Z, that passes within a body's half width of a stand-in hits it; within a head's, a
// head shot at four times the damage; the damage is the client's own weapon class's), kills, deaths and the team
// scores; a stand-in fires at the client once a second while the client stands within its range. It sends what the
// client's handlers wait for: the damage shown (snapshot event entities), the hit mark and being hit (beingHitMessage), the kill feed (KillPlayerInfo), the scores
// (BroadcastScore, AllKillInfo), head shots (headShot), the death screen (BeKill, damageCount)
// and relive (the snapshot's own player alive again after the room's relive time).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace GameServer
{
    public partial class BattleServer
    {
        public const int BroadcastScore = 4, KillPlayerInfo = 6, BeKill = 7, AllKillInfo = 8, DamageCountId = 20, HeadShot = 90, BeingHit = 428;
        public const float BodyRadius = 16f, HeadRadius = 4f, KnifeRange = 64f, GunRange = 4096f, EnemyRange = 40f;
        public const int ReliveTime = 3000, EnemyDamage = 25;

        public class Fighter
        {
            public int Id, Team, Hp = 100, Kills, Deaths, Score, Assists, Friendly;
            public string Name, Career = "huiselv", Weapon = "ak47";
            public float X, Z, SpawnX, SpawnZ;
            public bool Dead;
            public long ReliveAt;
            public readonly Dictionary<int, int> DamageTo = new Dictionary<int, int>();
            /// <summary>Who hit this player in its life (the assists of its death).</summary>
            public readonly HashSet<int> HitBy = new HashSet<int>();
        }

        public static readonly object Fight = new object();
        public static List<Fighter> Fighters = NewFighters();
        public static int Team1Score, Team2Score, WinScore = Env("GAMESERVER_WIN_SCORE", 100);
        /// <summary>The client's name: its character's in a room's battle (BattleRooms), else "player".</summary>
        public static string SelfName = "player";
        public static float Yaw;
        /// <summary>A press of fire since the last snapshot: a short press between two snapshots still fires once.</summary>
        public static bool FirePressed;
        static NetworkStream battleClient;
        static int nextEventId = 1000;
        static bool missed;
        static readonly List<KeyValuePair<int, byte[]>> pendingEntities = new List<KeyValuePair<int, byte[]>>();
        static long now { get { return Environment.TickCount64; } }

        /// <summary>The client (id 1, team 1, at the server's X, Z) and one stand-in enemy straight ahead of it.</summary>
        public static List<Fighter> NewFighters()
        {
            var fighters = new List<Fighter>
            {
                new Fighter { Id = SelfId, Team = 1, Name = SelfName, Career = "tezhongbing" },
                new Fighter { Id = 2, Team = 2, Name = "enemy1", X = 0, Z = 60, SpawnX = 0, SpawnZ = 60 },
            };
            AddTeammates(fighters);
            return fighters;
        }

        public static Fighter Self { get { return Fighters[0]; } }

        static Fighter FighterById(int id)
        {
            foreach (var f in Fighters) if (f.Id == id) return f;
            return null;
        }

        /// <summary>A new battle: the players at their places, full health, no scores.</summary>
        static void StartFight(NetworkStream stream)
        {
            lock (Fight)
            {
                battleClient = stream;
                Fighters = NewFighters();
                Team1Score = Team2Score = Likes = RoundsPlayed = 0;
                Over = HasC4 = false;
                sectionStartedAt = newRoundAt = 0;
                Yaw = 0;
                pendingEntities.Clear();
            }
        }

        /// <summary>The weapon's base damage from the client's own weapon class (SSJJ.Model.Weapon.Weapon_NAME), else 30.</summary>
        public static int WeaponDamage(string weapon)
        {
            try
            {
                var t = FindAssembly("Assembly-CSharp").GetType("SSJJ.Model.Weapon.Weapon_" + weapon.ToUpperInvariant());
                var f = t == null ? null : t.BaseType.GetField("damage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (f != null) return (int)f.GetValue(Activator.CreateInstance(t));
            }
            catch (Exception) { }
            return 30;
        }

        /// <summary>Who a shot from (x, z) along yaw (degrees, 0 = +Z) hits within range: the nearest living
        /// fighter of another team whose body the line passes; head is set when it passes within the head's half width.</summary>
        public static Fighter Trace(Fighter shooter, float yaw, float range, out bool head)
        {
            head = false;
            Fighter hit = null;
            float best = float.MaxValue;
            double a = yaw * Math.PI / 180;
            float dirX = (float)Math.Sin(a), dirZ = (float)Math.Cos(a);
            foreach (var f in Fighters)
            {
                if (f == shooter || f.Dead || f.Team == shooter.Team) continue;
                float dx = f.X - shooter.X, dz = f.Z - shooter.Z;
                float along = dx * dirX + dz * dirZ;
                float side = Math.Abs(dx * dirZ - dz * dirX);
                if (along <= 0 || along > range || side > BodyRadius || along >= best) continue;
                best = along;
                hit = f;
                head = side <= HeadRadius;
            }
            return hit;
        }

        /// <summary>One shot of the client's weapon (called by the snapshot that reports it).</summary>
        static void ClientShot()
        {
            lock (Fight)
            {
                var self = Self;
                self.X = X; self.Z = Z;
                if (self.Dead || Over || CurrentWeapon >= 4) return; // a grenade is thrown and the C4 planted, not shot
                if (!IsZombie(self)) self.Weapon = WeaponNames[CurrentWeapon];
                bool head;
                var target = Trace(self, Yaw, CurrentWeapon == 3 ? KnifeRange : GunRange, out head);
                // a miss is told once, until a shot hits again
                if (target == null && !missed && BattleLog != null) BattleLog("shot from " + self.X + "," + self.Z + " along " + Yaw + " misses");
                missed = target == null;
                if (target == null) return;
                Hit(self, target, WeaponDamage(self.Weapon) * (head ? 4 : 1), head);
            }
        }

        /// <summary>Applies a hit: the damage shown where the target stands, and the kill at zero health.</summary>
        public static void Hit(Fighter shooter, Fighter target, int damage, bool head)
        {
            damage = Math.Min(damage, target.Hp);
            target.Hp -= damage;
            int dealtBefore = Dealt(shooter);
            int dealt;
            shooter.DamageTo.TryGetValue(target.Id, out dealt);
            shooter.DamageTo[target.Id] = dealt + damage;
            target.HitBy.Add(shooter.Id);
            if (BattleLog != null) BattleLog(shooter.Name + " hits " + target.Name + (head ? " in the head" : "") + " for " + damage + ", hp " + target.Hp);
            if (shooter == Self) pendingEntities.Add(new KeyValuePair<int, byte[]>(12, Message(0, "ShowDamageEventEntityData",
                "BaseEventEntity", Make("BaseEventEntityData", "Id", nextEventId++, "EType", 12, "X", target.X, "Y", 0f, "Z", target.Z, "OwnerId", shooter.Id),
                "Headshot", head, "Damage", damage).Value));
            // the client's own hit mark (it shot) or the direction it was hit from (the shooter's place)
            if (target == Self || shooter == Self)
                Queue(BeingHit, Message(BeingHit, "BeingHitEventEntityData",
                    "BaseEventEntity", Make("BaseEventEntityData", "Id", nextEventId++, "EType", 4, "X", shooter.X, "Y", 0f, "Z", shooter.Z, "OwnerId", shooter.Id),
                    "ParentId", target.Id, "ShootId", shooter.Id, "WeaponName", shooter.Weapon, "Damage", damage, "IsKill", target.Hp <= 0,
                    "Hitgroup", head ? 1 : 2, "ShootEndPositionX", target.X, "ShootEndPositionY", 0f, "ShootEndPositionZ", target.Z).Value);
            if (shooter == Self) MechCharge(dealtBefore);
            ChargeMp(shooter, damage);
            if (IsZombie(target)) InterruptGeneration(shooter);
            if (IsBioMode(RaceType) && shooter == Self) Queue(BioDamage, Message(BioDamage, "IntData", "Data", Dealt(Self)).Value);
            if (target.Hp <= 0) Kill(shooter, target, head);
        }

        /// <summary>A kill: the feed, the team's score (a kill scores one), the head shot's crystals, the dead player's
        /// relive time and, for the client, its death screen (the damage it dealt, player by player).</summary>
        static void Kill(Fighter killer, Fighter dead, bool head)
        {
            bool firstBlood = Team1Score + Team2Score == 0;
            dead.Dead = true;
            dead.Deaths++;
            // a round mode has no relive within the round; the others score a kill for the team
            dead.ReliveAt = IsRoundMode(RaceType) ? long.MaxValue : now + ReliveTime;
            killer.Kills++;
            killer.Score += head ? 2 : 1;
            if (IsRoundMode(RaceType)) { }
            else if (killer.Team == 1) Team1Score++; else Team2Score++;
            if (BattleLog != null) BattleLog(killer.Name + " kills " + dead.Name + (head ? " (head shot)" : "") + ", score " + Team1Score + ":" + Team2Score);
            Queue(KillPlayerInfo, Message(KillPlayerInfo, "KillPlayerInfoData", "KillPlayerId", killer.Id, "KillPlayerName", killer.Name,
                "KillTeam", killer.Team, "BeKillPlayerId", dead.Id, "BeKillPlayerName", dead.Name, "BekillTeam", dead.Team,
                "WeaponName", killer.Weapon, "WeaponType", killer.Weapon == "dagger" ? 2 : killer.Weapon == "usp45" ? 0 : 1,
                "Headshot", head, "KillNum", killer.Kills, "CurKillNum", killer.Kills, "FirstBlood", firstBlood).Value);
            if (killer == Self) GunKingKill();
            GroupGunKingKill(killer);
            BigHeadKill(killer);
            PeekabooKill(killer, dead);
            PveKill(killer, dead);
            Observe(killer, dead);
            if (head && killer == Self)
                Queue(HeadShot, Message(HeadShot, "CrystalDropData", "Num", killer.Score, "FirstDrop", killer.Kills == 1).Value);
            DeathMatchDeath(dead);
            RobChickens(killer, dead);
            KillExperience(killer);
            SkillKill(killer);
            if (dead == Self)
            {
                Queue(BeKill, Message(BeKill, "IntData", "Data", ReliveTime).Value);
                var list = new List<object>();
                foreach (var d in Self.DamageTo)
                {
                    var f = FighterById(d.Key);
                    list.Add(Make("DamageData", "PlayerName", f.Name, "Damage", d.Value, "IsDead", f.Dead));
                }
                Queue(DamageCountId, Message(DamageCountId, "DamageCountData", "List", list.ToArray()).Value);
            }
            Assists(killer, dead);
            Queue(BroadcastScore, ScoreMessage());
            Queue(AllKillInfo, KillList());
            MechScores();
            if (!IsRoundMode(RaceType) && Math.Max(Team1Score, Team2Score) >= BattleWinScore) EndRound(killer.Team);
        }

        public static byte[] ScoreMessage()
        {
            return Message(BroadcastScore, "BroadcastScoreData", "Team1Score", Team1Score, "Team2Score", Team2Score, "WinScore", BattleWinScore,
                "CurrentScore", Self.Score, "Team1Kill", Team1Score, "Team2Kill", Team2Score).Value;
        }

        static byte[] KillList()
        {
            var list = new List<object>();
            foreach (var f in Fighters)
                list.Add(Make("OneKillInfoData", "Id", f.Id, "Team", f.Team, "PlayerName", f.Name, "KillNum", f.Kills, "BeKillNum", f.Deaths,
                    "IsDead", f.Dead, "Career", f.Career, "Score", f.Score, "AssistsNum", f.Assists));
            return Message(AllKillInfo, "AllKillInfoData", "List", list.ToArray()).Value;
        }

        /// <summary>The messages for the client that the next tick sends.</summary>
        public static readonly List<KeyValuePair<int, byte[]>> Outbox = new List<KeyValuePair<int, byte[]>>();

        static void Queue(int id, byte[] content)
        {
            Outbox.Add(new KeyValuePair<int, byte[]>(id, content));
        }

        public static Action<string> BattleLog;

        /// <summary>Each snapshot's tick (every 100 ms): relives, the stand-ins' fire at a client within their
        /// range (once a second), then the queued messages go out.</summary>
        void FightTick(NetworkStream stream, int seq)
        {
            List<KeyValuePair<int, byte[]>> send;
            lock (Fight)
            {
                if (BattleLog == null) BattleLog = Log;
                var self = Self;
                self.X = X; self.Z = Z;
                foreach (var f in Fighters)
                    if (f.Dead && now >= f.ReliveAt)
                    {
                        f.Dead = false;
                        f.Hp = 100;
                        f.X = f.SpawnX; f.Z = f.SpawnZ;
                        if (f == self) { X = f.X; Z = f.Z; }
                        Log(f.Name + " relives");
                        DeathMatchRelive(f);
                        ChickenRelive(f);
                        ResetView(f);
                    }
                if (seq % 10 == 0 && !self.Dead && !Over) StandInsFire();
                TeamTick(seq);
                ExtrasTick(seq);
                OnFightTick(seq);
                send = new List<KeyValuePair<int, byte[]>>(Outbox);
                Outbox.Clear();
            }
            foreach (var m in send) Send(stream, m.Key, m.Value);
        }

        partial void OnFightTick(int seq);

        /// <summary>Each living stand-in of another team within its range fires at the client; in bio a zombie infects
        /// the human client instead, and a human of the other side leaves a zombie client be.</summary>
        public static void StandInsFire()
        {
            var self = Self;
            foreach (var f in Fighters)
            {
                if (f.Dead || f.Team == self.Team || self.Dead) continue;
                float dx = self.X - f.X, dz = self.Z - f.Z;
                if (dx * dx + dz * dz > EnemyRange * EnemyRange) continue;
                if (!IsBioMode(RaceType)) Hit(f, self, EnemyDamage, false);
                else if (IsZombie(f)) Infect(f, self);
            }
        }

        /// <summary>The stand-in players and this snapshot's events, as snapshot entity records (type, length, data).</summary>
        static void WriteFightEntities(Stream ms)
        {
            lock (Fight)
            {
                foreach (var f in Fighters)
                {
                    if (f.Id == SelfId) continue;
                    var pe = Message(0, "PlayerEntityData", "Id", f.Id, "EType", 1, "X", f.X, "Y", 0f, "Z", f.Z, "PlayerName", f.Name, "CharacterId", (long)f.Id,
                        "Career", f.Career, "CurrentWeaponName", f.Weapon, "CurrentWeapon", 1, "Hp", f.Hp, "MaxHp", IsZombie(f) ? ZombieHp : 100, "Team", f.Team, "TeamId", f.Team,
                        "IsDead", f.Dead, "OnGround", true, "Fov", 75, "ViewYaw", 180f).Value;
                    ms.WriteByte(1);
                    WriteLength(ms, pe.Length);
                    ms.Write(pe, 0, pe.Length);
                }
                foreach (var e in pendingEntities)
                {
                    ms.WriteByte((byte)e.Key);
                    WriteLength(ms, e.Value.Length);
                    ms.Write(e.Value, 0, e.Value.Length);
                }
                pendingEntities.Clear();
            }
        }
    }
}
