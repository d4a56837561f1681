using System;
using Tests.Start;
using Xunit;
using static Tests.Start.LogAssert;

namespace Tests.BattleEvents
{
    /// <summary>
    /// The battle's events from the stand-in battle server, each job from the start command: through a room of the mode
    /// (RoomBattle), then the Player's keys. The personal mode (5) and the bounty bomb mode (27) are not in the game mode
    /// table, so the room settings cannot pick them: their battles go by the login's test path (Server4Button, then the
    /// Map scene's LoginButton2).
    /// </summary>
    [Collection("BattleEventRunTests runs")]
    public class BattleEventRunTests
    {
        /// <summary>Runs a battle of the race type by the login's test path; each pair is a log line's start and the input it answers with once,
        /// in turn: the first is the section's start (or a later line); after the last answer the Player quits.</summary>
        static string Battle(int raceType, int winScore, params string[] steps)
        {
            using (var run = new PlayerRun())
            {
                run.Env["GAMESERVER_WIN_SCORE"] = winScore.ToString();
                run.Env["GAMESERVER_BATTLE_PORT"] = "9000";
                run.Env["GAMESERVER_LOBBY_PORT"] = "0";
                run.Env["GAMESERVER_ROOM_PORT"] = "0";
                run.Env["GAMESERVER_RACE_TYPE"] = raceType.ToString();
                int step = 0;
                return run.Run(line =>
                {
                    if (line.StartsWith("[Player] scene Login")) return "wait 4\nclick Server4Button";
                    if (line.StartsWith("[Player] scene Map")) return "wait 2\nclick LoginButton2";
                    if (step >= steps.Length || !line.Contains(steps[step])) return null;
                    step += 2;
                    return steps[step - 1] + (step >= steps.Length ? "\nquit" : "");
                }, seconds: 75);
            }
        }

        const string SectionStart = "[GameServer.Battle] sent 13";

        [Fact]
        public void ShootingAStandInPlayer_HitsKillsAndScores_AndItsShotsKillTheClient_WhoRelives()
        {
            // personal mode (5), whose middle panel shows the kills: a body hit from beside the line, then a head shot;
            // walking up to the stand-in, its fire kills the client, who relives at the spawn
            var log = Battle(5, 100, SectionStart, "wait 3\nkey D 4\nwait 1\nkey Mouse0 3\nwait 1\nkey A 4\nwait 1\nkey Mouse0 3\nwait 1\nshow\nkey W 25",
                "[GameServer.Battle] enemy1 kills player", "wait 1\nshow", "[GameServer.Battle] player relives", "wait 1\nshow");
            // job 1: the hit mark and damage shown, the kill feed, the head shot, the score
            AssertInOrder(log, "[GameServer.Battle] player hits enemy1 for 35, hp 65", "[GameServer.Battle] player hits enemy1 in the head for 65, hp 0",
                "[GameServer.Battle] player kills enemy1 (head shot)", "HeadShotAddGold 2 True", "KillInfoText1a text=\"player\"",
                "KillInfoText1b text=\"enemy1\"", "MyKill text=\"我的击杀数：1\"", "DamagHintText(Clone)");
            Assert.Contains("Child0 text=\"65\"", log);
            // job 2: the damage taken, the death screen (the killer, the damage the client dealt), relive
            AssertInOrder(log, "[GameServer.Battle] enemy1 hits player for 25, hp 75", "[GameServer.Battle] enemy1 kills player",
                "HPText text=\"0 / 100\"", "StrokeAnalysisPlayerName1 text=\"enemy1\"", "StrokeAnalysisDamageCount1 text=\"100\"",
                "KilledPlayerName text=\"enemy1\"", "[GameServer.Battle] player relives", "HPText text=\"100 / 100\"");
            Assert.DoesNotContain("Exception", log.Substring(log.IndexOf("[GameServer.Battle] sent 13")));
        }
    
        [Fact]
        public void ABlastRoundEndsWhenATeamIsDown_TheNextStarts_AndTheBattleEndsAtTheWinScore()
        {
            // a blast (2) room of three rounds: the stand-in's death ends each round (no relive within a round)
            var log = RoomBattle.Run(RoomBattle.Blast + RoomBattle.ThreeRounds, 2, null, SectionStart, "wait 3\nkey Mouse0 3",
                "[GameServer.Battle] new round", "wait 1\nkey Mouse0 3", "[GameServer.Battle] new round", "wait 1\nkey Mouse0 3",
                "[GameServer.Battle] sent 5", "wait 1\nshow");
            AssertInOrder(log, "roomRule text=\"3局\"", "[GameServer.Battle] hero1 kills enemy1", "[GameServer.Battle] round won by team 1, score 1:0",
                "[GameServer.Battle] sent 18", "[GameServer.Battle] sent 17", "[GameServer.Battle] new round", "[GameServer.Battle] sent 62",
                "[GameServer.Battle] sent 13", "[GameServer.Battle] hero1 kills enemy1", "[GameServer.Battle] round won by team 1, score 2:0",
                "[GameServer.Battle] new round", "[GameServer.Battle] hero1 kills enemy1", "[GameServer.Battle] battle won by team 1, score 3:0",
                "[GameServer.Battle] sent 5", "BestKillName text=\"hero1\"", "BestKillNum text=\"3\"");
            Assert.DoesNotContain("enemy1 relives", log);
        }
    
        [Fact]
        public void ADeathMatchEndsAtItsWinScore_AndNamesTheClientByItsCharacter()
        {
            // a death match room won at one kill: the kill feed names the client as its character, and the battle lets the
            // client go at the kill, not at the section's end: the result shows over the room; the enemy's death is not the
            // client's, so it shows no NoRelive panel
            var log = RoomBattle.Run(RoomBattle.DeathMatch, 12, run => run.Env["GAMESERVER_WIN_SCORE"] = "1", SectionStart, "wait 3\nkey Mouse0 3\nwait 1\nshow",
                "NomalBattleEndToReport", "wait 2\nshow");
            AssertInOrder(log, "[GameServer.Battle] hero1 kills enemy1", "[GameServer.Battle] battle won by team 1, score 1:0", "KillInfoText1a text=\"hero1\"",
                "[GameServer.Battle] battle over after", "[Player] scene Lobby", "NomalBattleEndToReport", "BattleResultUI", "resultcharName9 text=\"hero1\"");
            Assert.DoesNotContain("  NoRelive\n", log);
        }

        [Fact]
        public void AnItemBoughtInTheBuyArea_IsInTheBag_AndItsPriceTaken()
        {
            // the bounty bomb mode (27) opens the shop at the section's start; the grenade (tactics) costs 200 of 800
            var log = Battle(27, 100, SectionStart, "wait 5\nclick WeaponShop\nwait 1\nclick Tactics\nwait 1\nclick WeaponItem\nwait 1\nclick CloseBtn\nwait 1\nkey Alpha4",
                "[GameServer.Battle] weapon 4 (grenade)", "wait 2\nshow");
            AssertInOrder(log, "[GameServer.Battle] sent 89", "[GameServer.Battle] sent 88", "[Player] click WeaponShop", "[Player] click Tactics",
                // the server's thread may log the buy before the Player logs the click that sent it
                "[GameServer.Battle] buy: grenade for 200, money 600", "[GameServer.Battle] weapon 4 (grenade)",
                "WeaponText text=\"grenade\"", "MoneyAmount1 text=\"600\"");
            Assert.DoesNotContain("Exception", log.Substring(log.IndexOf("[GameServer.Battle] sent 13")));
        }
    
        [Fact]
        public void Blast_TheC4HeldOutInItsAreaIsPlanted_AndShown()
        {
            // blast (2): the client carries the C4; left of the spawn is bomb area A, where holding attack plants it
            var log = RoomBattle.Run(RoomBattle.Blast, 2, null, SectionStart, "wait 3\nkey A 15\nwait 1\nkey Alpha5\nwait 1\nkey Mouse0 200",
                "[GameServer.Battle] the bomb is planted", "wait 1\nshow");
            AssertInOrder(log, "[GameServer.Battle] sent 16", "[GameServer.Battle] weapon 5 (c4)", "[GameServer.Battle] planting the bomb",
                "[GameServer.Battle] sent 15", "[GameServer.Battle] the bomb is planted at -", "[GameServer.Battle] sent 14",
                "[GameServer.Battle] sent 16", "BlastTextInfo text=\"C4炸弹已埋放!\"");
        }
    
        [Fact]
        public void Bio_TheMotherZombieInfectsTheClient_WhoPicksAZombie_AndTheZombiesWinTheRound()
        {
            // bio (6): after the count-down the stand-in turns; the client's hit counts as damage, walking up gets it infected
            var log = RoomBattle.Run(RoomBattle.Bio, 6, null, "[GameServer.Battle] enemy1 is the mother zombie", "wait 1\nkey Mouse0 3\nwait 2\nkey W 25",
                "[GameServer.Battle] sent 60", "wait 1\nshow");
            AssertInOrder(log, "[GameServer.Battle] sent 25", "[GameServer.Battle] enemy1 is the mother zombie",
                "[GameServer.Battle] hero1 hits enemy1 in the head for 140, hp 860", "[GameServer.Battle] sent 26",
                "[GameServer.Battle] enemy1 infects hero1, infected 1", "[GameServer.Battle] round won by team 2",
                "[GameServer.Battle] sent 41", "[GameServer.Battle] sent 23", "[GameServer.Battle] sent 19", "[GameServer.Battle] sent 60",
                "HPText text=\"1000 / 1000\"", "VariantSelect", "BestHumanName text=\"hero1\"", "BestHumanNum text=\"140\"",
                "BestDounName text=\"enemy1\"", "BestDounNum text=\"1\"");
        }
    
        [Fact]
        public void GunKing_TwoKillsRaiseTheClientToTheNextWeapon_AndMakeItKing()
        {
            // gun king (9, which the battle gives as the personal mode of sub race type 9): the weapon list, then two kills a level
            var log = RoomBattle.Run(RoomBattle.GunKing, 9, null, SectionStart, "wait 3\nkey Mouse0 3", "[GameServer.Battle] enemy1 relives", "wait 1\nkey Mouse0 3",
                "[GameServer.Battle] gun king: hero1 rises", "wait 2\nshow");
            AssertInOrder(log, "[GameServer.Battle] sent 47", "[GameServer.Battle] sent 46", "[GameServer.Battle] hero1 kills enemy1",
                "[GameServer.Battle] sent 46", "[GameServer.Battle] hero1 kills enemy1", "[GameServer.Battle] gun king: hero1 rises to level 2 (usp45)",
                "[GameServer.Battle] sent 48", "[GameServer.Battle] sent 46", "[GameServer.Battle] sent 45", "Gunking_UI", "WeaponText text=\"USP手枪\"",
                "theBeatName text=\"hero1\"");
        }
    
        [Fact]
        public void DeathMatch_TheClientKilledWithNoTeammateLeft_HearsNoOneCanReliveIt_ThenRelivesItself()
        {
            // death match (12): walking up to the stand-in gets the client killed; its team has no one else
            var log = RoomBattle.Run(RoomBattle.DeathMatch, 12, null, SectionStart, "wait 3\nkey W 25", "[GameServer.Battle] hero1: no one can relive them", "wait 1\nshow",
                "[GameServer.Battle] hero1 relives", "wait 1\nshow");
            AssertInOrder(log, "[GameServer.Battle] enemy1 kills hero1", "[GameServer.Battle] hero1: no one can relive them",
                "[GameServer.Battle] sent 56", "HPText text=\"0 / 100\"", "  NoRelive\n", "[GameServer.Battle] hero1 relives",
                "[GameServer.Battle] sent 56", "[GameServer.Battle] sent 56", "HPText text=\"100 / 100\"", "  Reliving\n");
        }
    }
}
