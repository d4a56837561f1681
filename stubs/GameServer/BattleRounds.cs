// Stand-in for the game's battle server, its rounds: a round mode (the bomb modes, as the client's Rule.isExploade
// names them: no relive within a round) ends its round when one team has no one left alive or the section's time
// is up; the round's winner (the team left, else the one ahead, else team 2) scores a round, the client is told the
// round's result (MissionSuccess / MissionFailed) and its best player (LastMvp), and after a pause the next round
// starts (clearForNewSection, StartNewSection with the section's whole time, everyone alive at their places). The
// other modes have one section, which ends when its time is up. The battle ends when a team's score reaches the
// room's win score (its rounds, else GAMESERVER_WIN_SCORE; kills, or rounds in a round mode): Win, with the winning team, and the
// client's experience from the battle (updateExp).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class BattleServer
    {
        public const int UpdateExp = 66, WinId = 5, LastMvp = 17, MissionSuccess = 18, MissionFailed = 19, ClearForNewSection = 62;
        public const int RoundPause = 3000;
        public static bool Over;
        static long sectionStartedAt, newRoundAt;

        public static bool IsRoundMode(int raceType)
        {
            return raceType == 2 || IsBioMode(raceType) || raceType == 8 || raceType == 13 || raceType == 23 || raceType == 27;
        }

        partial void OnFightTick(int seq)
        {
            if (seq == 2) { sectionStartedAt = now; newRoundAt = 0; Over = false; OpenShop(); HandC4(); StartBio(); StartGunKing(); StartStronghold(); StartRobChicken(); StartHeroes(); StartPveEvents(); StartGroupGunKing(); StartBigHead(); }
            if (sectionStartedAt == 0 || Over) return;
            SkillTick();
            BombTick();
            BioTick();
            GenerationTick();
            if (seq % 10 == 0) StrongholdTick();
            if (newRoundAt != 0)
            {
                if (now >= newRoundAt) NewRound();
                return;
            }
            int winner = RoundWinner(RaceType, now - sectionStartedAt);
            if (winner != 0) EndRound(winner);
        }

        /// <summary>The team that has won the section so far, or 0: in a round mode the only team with players
        /// alive; when the section's time is up, the team ahead (team 2 on a draw).</summary>
        public static int RoundWinner(int raceType, long elapsed)
        {
            if (IsBioMode(raceType) && infectAt != 0) return 0; // no zombie yet
            if (IsRoundMode(raceType))
            {
                bool alive1 = false, alive2 = false;
                foreach (var f in Fighters)
                    if (!f.Dead) { if (f.Team == 1) alive1 = true; else alive2 = true; }
                // a planted bomb keeps the round on until it explodes, whoever is left
                if (alive1 != alive2 && (alive1 || !BombPlanted)) return alive1 ? 1 : 2;
            }
            if (elapsed < SectionTime) return 0;
            return Team1Score > Team2Score ? 1 : 2;
        }

        /// <summary>The round's (or the single section's) end: its result for the client, its best player, the
        /// round scored in a round mode; the battle's end at the win score or after a single section, else the next round, each after a pause.</summary>
        public static void EndRound(int winner)
        {
            if (IsRoundMode(RaceType))
            {
                if (winner == 1) Team1Score++; else Team2Score++;
                Queue(BroadcastScore, ScoreMessage());
            }
            if (BattleLog != null) BattleLog("round won by team " + winner + ", score " + Team1Score + ":" + Team2Score);
            // bio: the humans' (team 1) win is the mission's success, whoever the client is by then
            Queue((IsBioMode(RaceType) ? winner == 1 : Self.Team == winner) ? MissionSuccess : MissionFailed, new byte[0]);
            if (IsBioMode(RaceType)) BioBest();
            ChickenBest();
            Fighter best = Fighters[0], bestDamage = Fighters[0];
            foreach (var f in Fighters)
            {
                if (f.Kills > best.Kills) best = f;
                if (Dealt(f) > Dealt(bestDamage)) bestDamage = f;
            }
            Queue(LastMvp, Message(LastMvp, "LastMvpData", "KillPlayerName", best.Name, "KillData", best.Kills,
                "DamagePlayerName", bestDamage.Name, "DamageData", Dealt(bestDamage)).Value);
            // the pause before the next round, or before the battle's end lets the client go (BattleRooms)
            newRoundAt = now + RoundPause;
            if (!IsRoundMode(RaceType) || Math.Max(Team1Score, Team2Score) >= BattleWinScore) EndBattle(winner);
        }

        static int Dealt(Fighter f)
        {
            int sum = 0;
            foreach (var d in f.DamageTo.Values) sum += d;
            return sum;
        }

        /// <summary>The battle's end: Win with the winning team; no more hits or rounds.</summary>
        public static void EndBattle(int winner)
        {
            Over = true;
            if (BattleLog != null) BattleLog("battle won by team " + winner + ", score " + Team1Score + ":" + Team2Score);
            Queue(WinId, Message(WinId, "IntData", "Data", winner).Value);
            // the battle's experience: what the client's kills brought (updateExp)
            Queue(UpdateExp, Message(UpdateExp, "ExpData", "BaseExp", Exp, "BattleAddExp", Exp).Value);
        }

        /// <summary>The next round: everyone alive at their places with full health, the section's whole time.</summary>
        static void NewRound()
        {
            newRoundAt = 0;
            foreach (var f in Fighters)
            {
                f.Dead = false;
                f.Hp = 100;
                f.HitBy.Clear();
                f.Team = f.Id == SelfId || f.Id > 2 ? 1 : 2; // the client and its teammates (ids after the enemy's)
                f.Career = f.Id == SelfId ? "tezhongbing" : "huiselv";
                f.Weapon = "ak47";
                f.X = f.SpawnX; f.Z = f.SpawnZ;
            }
            X = Self.X; Z = Self.Z;
            sectionStartedAt = now;
            if (BattleLog != null) BattleLog("new round");
            Queue(ClearForNewSection, new byte[0]);
            Queue(StartNewSection, Message(StartNewSection, "TimeData", "Time", SectionTime).Value);
            Queue(AllKillInfo, KillList());
            OpenShop();
            HandC4();
            StartBio();
        }
    }
}
