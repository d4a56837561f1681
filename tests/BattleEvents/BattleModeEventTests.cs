/*
 * Drives the battle server's mode rules on its static state, then hands the messages it queued in
 * Outbox to the client's own packet handlers, and checks the panels and managers those handlers
 * update. Deliver is the bridge: it picks queued messages by id, creates the handler named for
 * each id by reflection, and frames the content as a TCP packet and parses it back, so each
 * message goes through the client's usual decoding. Mode sets the race type, fresh fighters,
 * zeroed scores and an empty Outbox around each body. Panels are created as GameObjects before
 * Mode runs and destroyed after it.
 */
extern alias gs;
using System;
using System.Collections.Generic;
using SSJJ.Battle;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Server = gs::GameServer.BattleServer;

namespace Tests.BattleEvents
{
    /// <summary>
    /// A mode's events as the stand-in battle server makes them from what happened in the battle, handed to the
    /// handlers that the client registers for them and shown on the mode's own panel.
    /// </summary>
    public class BattleModeEventTests
    {
        /// <summary>The messages the server queued for the client, each through the client's handler for its id.</summary>
        static void Deliver(params int[] ids)
        {
            // Maps each message id to its handler class name. A delivered id missing here makes
            // the lookup throw, so delivering a new id needs an entry.
            var handlers = new Dictionary<int, string>
            {
                { 93, "MechHumanLvUpHandler" }, { 94, "MechWarriorLvUpHandler" }, { 102, "MechWarriorMaxScoreHandler" },
                { 86, "UpdateStrongholdHandler" }, { 87, "BladeStrongholdMessageHandler" }, { 108, "RobChickenHandler" },
                { 59, "FinalBioMessageHandler" }, { 39, "NewPlayerListHandler" }, { 40, "NewWeaponListHandler" },
                { 61, "PlayerInfoHandler" }, { 35, "GameMessageHandler" }, { 43, "ShowChangeHeroHandler" }, { 27, "SkillCdTimeHandler" },
                { 70, "ShowHpTypeHandler" }, { 71, "PveMessageHandler" }, { 68, "UpdateMpHandler" }, { 14, "OnC4ActiveHandler" }, { 16, "C4MessageHandler" },
                { 81, "PeekabooGetLikesHandler" }, { 30, "ObserverInfoHandler" }, { 64, "BigHeadProgressHandler" }, { 65, "BigHeadMessageHandler" }, { 49, "GroupKingOfGunKillNumHandler" }, { 50, "GroupKingOfGunMessageHandler" },
                { 56, "DeathMatchMessageHandler" },
            };
            foreach (var m in Server.Outbox)
            {
                // Only the ids asked for are handled. All other queued messages are dropped by the
                // Clear at the end.
                if (Array.IndexOf(ids, m.Key) < 0) continue;
                var client = typeof(SSJJ.Packet.TcpPacketHandler).Assembly;
                // Each handler is looked up under SSJJ.Packet.Handler first, then by its bare
                // name, throwing if that fails too. The true argument lets Activator use a
                // non-public constructor.
                var handler = (SSJJ.Packet.TcpPacketHandler)Activator.CreateInstance(
                    client.GetType("SSJJ.Packet.Handler." + handlers[m.Key]) ?? client.GetType(handlers[m.Key], true), true);
                // Framing the message and reading it back through FromFinalData runs the client's
                // packing and parsing as well as the handler.
                var framed = SSJJ.Packet.TcpPacket.CreateTcpPacket(new SSJJ.Data.APC { Id = m.Key, Content = m.Value });
                handler.HandleTcpPacket(SSJJ.Packet.TcpPacket.FromFinalData(framed.FinalData));
            }
            // Clearing here keeps undelivered messages from reaching the next Deliver or the next
            // test.
            Server.Outbox.Clear();
        }

        /// <summary>
        /// Runs body with RaceType set and the fight state reset. Only RaceType and the Outbox are
        /// restored in finally, so any other statics a body changes must be reset by the test
        /// itself.
        /// </summary>
        static T Mode<T>(int raceType, Func<T> body)
        {
            int saved = Server.RaceType;
            try
            {
                Server.RaceType = raceType;
                Server.Fighters = Server.NewFighters();
                Server.Team1Score = Server.Team2Score = 0;
                Server.Over = false;
                Server.Outbox.Clear();
                return body();
            }
            finally { Server.RaceType = saved; Server.Outbox.Clear(); }
        }

        [Fact]
        public void MechWarrior_TheDamageDealtChargesTheHuman_AndAKillRanksTheScores()
        {
            var ui = new GameObject("BattleSceneUI_MechWarrior").AddComponent<BattleSceneUI_MechWarrior>();
            Mode(29, () =>
            {
                var enemy = Server.Fighters[1];
                Server.Hit(Server.Self, enemy, 35, false);
                Deliver(93);
                // Update is called by hand because no engine frame runs between the handler and
                // the text check.
                ui.Update();
                Assert.Equal("35", GameObject.Find("HumanEnergyText").GetComponent<Text>().text);
                // The head hit takes only the 65 the enemy has left, so the energy reaches 35 + 65
                // = 100.
                Server.Hit(Server.Self, enemy, 140, true);
                Deliver(93, 102);
                ui.Update();
                Assert.Equal("100", GameObject.Find("HumanEnergyText").GetComponent<Text>().text);
                Assert.Equal("player", GameObject.Find("PlayerName1").GetComponent<Text>().text);
                Assert.Equal("2", GameObject.Find("Contribution1").GetComponent<Text>().text);
                enemy.Dead = false; enemy.Hp = 100;
                Server.Hit(Server.Self, enemy, 100, false);
                enemy.Dead = false; enemy.Hp = 100;
                Server.Hit(Server.Self, enemy, 100, false);
                // Two more kills queue messages 94 and 101. Id 101 has no entry in the handler
                // table, so only 94 is delivered, and the Clear drops 101.
                Assert.Contains(Server.Outbox, m => m.Key == 94);
                Assert.Contains(Server.Outbox, m => m.Key == 101);
                Deliver(94);
                return 0;
            });
            UnityEngine.Object.DestroyImmediate(ui.gameObject);
        }
    
        [Fact]
        public void DeathMatch_TheClientDownWithATeammateAliveIsRelivedByIt_AndHearsWho_ButNotAtTheStart()
        {
            var heard = new List<SSJJ.Data.DeathMatchMessageData>();
            // Records each DeathMatchMessageData the client raises. EventManager.Instance outlives
            // the test, so the listener is removed in finally.
            SSJJ.Manager.EventDelegate listen = (name, args) => { if (name == "DeathMatchMessageData") heard.Add((SSJJ.Data.DeathMatchMessageData)args); };
            Server.Teammates = 1;
            SSJJ.Manager.EventManager.Instance.Event += listen;
            try
            {
                Mode(12, () =>
                {
                    // Mode 12's start message has no content, so the client hears nothing at the
                    // section's start.
                    Assert.Null(Server.ModeMessage(12).Value);
                    Server.Hit(Server.Fighters[1], Server.Self, 100, false);
                    // With a live teammate, DeathMatchRelive lets that teammate relive the client.
                    // The message 56 it queues names the reliever, mate1.
                    Server.DeathMatchRelive(Server.Self);
                    Deliver(56);
                    // its call for help is its teammate's to hear, not its own
                    Assert.Equal(new[] { SSJJ.Data.DeathMatchMessageType.CANCEL_HELP, SSJJ.Data.DeathMatchMessageType.RELIVEPLAYER_E },
                        heard.ConvertAll(d => d.type));
                    Assert.Equal("mate1", heard[1].playerName);
                    return 0;
                });
            }
            finally { SSJJ.Manager.EventManager.Instance.Event -= listen; Server.Teammates = 0; Server.Fighters = Server.NewFighters(); }
        }

        [Fact]
        public void BladeStronghold_TheClientAloneInTheStrongholdTakesItOverFourSeconds_AndItsTeamScores()
        {
            var ui = new GameObject("BattleSceneUI_BladeStronghold").AddComponent<BattleSceneUI_BladeStronghold>();
            Mode(26, () =>
            {
                // The stronghold statics are reset here because Mode does not reset them.
                Server.StrongholdProgress = Server.StrongholdTeam = Server.StrongholdProgressTeam = 0;
                // X = -30 puts the client alone inside the stronghold. Each tick adds 25, so three
                // ticks give 75 and the fourth completes the capture and scores for team 1.
                Server.Self.X = -30;
                for (int i = 0; i < 3; i++) Server.StrongholdTick();
                Assert.Equal(75, Server.StrongholdProgress);
                Assert.Equal(0, Server.StrongholdTeam);
                Server.StrongholdTick();
                Assert.Equal(1, Server.StrongholdTeam);
                Assert.Equal(1, Server.Team1Score);
                Deliver(86, 87);
                Assert.True(GameObject.Find("TipIcon").activeSelf);
                // the stand-in, standing in it alone, starts taking it for team 2
                Server.Self.X = 0;
                // With the client out and the enemy alone at (-30, 0), progress turns to team 2
                // while the stronghold stays team 1's.
                Server.Fighters[1].X = -30; Server.Fighters[1].Z = 0;
                Server.StrongholdTick();
                Assert.Equal(2, Server.StrongholdProgressTeam);
                Assert.Equal(1, Server.StrongholdTeam);
                return 0;
            });
            UnityEngine.Object.DestroyImmediate(ui.gameObject);
        }

        [Fact]
        public void RobChicken_AKillRobsTheDeadPlayersChickens()
        {
            var ui = new GameObject("BattleSceneUI_RobChicken").AddComponent<BattleSceneUI_RobChicken>();
            Mode(34, () =>
            {
                // Chickens is keyed by fighter id. Mode does not reset Chickens or
                // SectionChickens, so both are cleared here.
                Server.Chickens.Clear();
                Server.Chickens[Server.SelfId] = 1; Server.Chickens[2] = 3;
                Server.SectionChickens.Clear();
                // Killing the fighter whose count is stored under id 2 moves its 3 chickens to the
                // client: 1 + 3 = 4, leaving it 0.
                Server.Hit(Server.Self, Server.Fighters[1], 100, false);
                Assert.Equal(4, Server.Chickens[Server.SelfId]);
                Assert.Equal(0, Server.Chickens[2]);
                Deliver(108);
                Assert.Equal("4", GameObject.Find("CurrentChickenNum").GetComponent<Text>().text);
                Assert.Equal("3", GameObject.Find("TotalChickenNum").GetComponent<Text>().text);
                Assert.Equal("40", GameObject.Find("TotalRobChickenHpNum").GetComponent<Text>().text);
                return 0;
            });
            UnityEngine.Object.DestroyImmediate(ui.gameObject);
        }
    
        [Fact]
        public void FinalBio_AHumansHitBreaksOffTheMotherZombiesGathering()
        {
            var ui = new GameObject("BattleSceneUI_FinalBio").AddComponent<BattleSceneUI_FinalBio>();
            Mode(14, () =>
            {
                var mother = Server.Fighters[1];
                // Team 2, the career name and ZombieHp make Fighters[1] the mother zombie for the
                // server's checks.
                mother.Team = 2; mother.Career = "petrified"; mother.Hp = Server.ZombieHp;
                // A GenerationEndsAt in the future marks the gathering as running.
                Server.GenerationEndsAt = System.Environment.TickCount64 + Server.GenerationTime;
                Server.Hit(Server.Self, mother, 35, false);
                Assert.Equal(0, Server.GenerationEndsAt);
                Assert.Contains(Server.Outbox, m => m.Key == 59);
                // Message 26 is queued alongside 59, but only 59 is delivered.
                Assert.Contains(Server.Outbox, m => m.Key == 26);
                Deliver(59);
                Assert.False(ui.EnergyDone_Img.gameObject.activeSelf);
                return 0;
            });
            UnityEngine.Object.DestroyImmediate(ui.gameObject);
        }

        [Fact]
        public void FinalBio_AGatheringBrokenOffDrainsTheBar_WithoutTheDoneImage()
        {
            var ui = new GameObject("BattleSceneUI_FinalBio").AddComponent<BattleSceneUI_FinalBio>();
            Mode(14, () =>
            {
                var mother = Server.Fighters[1];
                mother.Team = 2; mother.Career = "petrified"; mother.Hp = Server.ZombieHp;
                // the mother zombie gathers energy (as when it turns): the bar charges
                typeof(Server).GetMethod("StartGeneration", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
                Deliver(59);
                // Ten engine frames of 0.1 s move the bar partway, neither empty nor full, so the
                // charge runs on the client's frames.
                for (int i = 0; i < 10; i++) EngineLoop.Frame(0.1f);
                Assert.InRange(ui.EnergyProgress.fillAmount, 0.01f, 0.99f);
                // a human's hit breaks it off: the bar drains, and the charge's done image is not shown
                Server.Hit(Server.Self, mother, 35, false);
                Deliver(59);
                // Thirty frames, 3 s in all, let the drain reach 0.
                for (int i = 0; i < 30; i++) EngineLoop.Frame(0.1f);
                Assert.Equal(0f, ui.EnergyProgress.fillAmount);
                Assert.False(ui.EnergyDone_Img.gameObject.activeSelf);
                return 0;
            });
            UnityEngine.Object.DestroyImmediate(ui.gameObject);
        }

        [Fact]
        public void Heroes_TheSectionStartListsThePlayersBundlesAndLevels_AndTheLastHumanInBioIsOfferedTheHeroes()
        {
            // the weapons' bundle names come from the lobby's tables
            Run(Loader.FileManager.LoadStreamAssetsListFile());
            Run(Loader.AssetManager.LoadBundle("Scenes/scene_lobby_data"));
            Run(Loader.AssetManager.LoadBundle("Scenes/scene_common_asset"));
            Run(Loader.AssetManager.LoadBundle("Scenes/scene_battle_asset"));
            var ui = new GameObject("BattleSceneUI").AddComponent<BattleSceneUI>();
            var bio = new GameObject("BattleSceneUI_BIO").AddComponent<BattleSceneUI_BIO>();
            // One engine frame lets the new panels run their start-up before any message arrives.
            EngineLoop.Frame(0.02f);
            Mode(6, () =>
            {
                Server.Fighters[1].Weapon = "m4a1";
                // StartHeroes queues the section-start messages: player list 39, weapon list 40,
                // player info 61 and game message 35.
                Server.StartHeroes();
                Deliver(39, 40, 61, 35);
                Assert.Equal(new[] { "tezhongbing", "huiselv" }, SSJJ.Manager.SnapshotManager.Instance.AddNewPlayerList);
                Assert.Contains("Characters/character_huiselv", SSJJ.Manager.SnapshotManager.Instance.TotalNewPlayerList);
                // The weapon list holds the client's ak47 and the m4a1 set on Fighters[1] above.
                Assert.Equal(new[] { "ak47", "m4a1" }, SSJJ.Manager.SnapshotManager.Instance.AddNewWeaponList);
                Assert.Equal(gs::GameServer.LobbyServer.PlayerLevel, SSJJ.Manager.BattleGameManager.Instance.PlayerInfoList.getLv(Server.SelfId));
                Assert.True(ui.GameStartText.enabled);
                // the mother zombie turns: the client is the last human
                Server.Fighters[1].Career = "petrified";
                // LastHuman queues message 43, which brings up the hero selection.
                Server.LastHuman();
                Deliver(43);
                Assert.NotNull(GameObject.Find("HeroSelect"));
                // infected, the client has the zombie's skill, ready; its use starts the cool-down, not used again within it
                var skills = SSJJ.Manager.BattleGameManager.Instance.PlayerInfoList;
                // The client's id is added to the player info list before its skill times are read
                // from it.
                skills.addIdList(Server.SelfId, Server.SelfId);
                Server.Infect(Server.Fighters[1], Server.Self);
                Deliver(27);
                // Message 27 from the infection sets the skill's current time to SkillCd.
                Assert.Equal(Server.SkillCd, skills.getSkillCurrentTime(Server.SelfId, 1));
                Server.SkillPressed = true;
                Server.SkillTick();
                Deliver(27);
                // After the press, message 27 sets the time to between 0 and 100.
                Assert.InRange(skills.getSkillCurrentTime(Server.SelfId, 1), 0, 100);
                long readyAt = Server.SkillReadyAt;
                Server.SkillPressed = true;
                Server.SkillTick();
                // A second press inside the cool-down leaves SkillReadyAt unchanged and queues
                // nothing.
                Assert.Equal(readyAt, Server.SkillReadyAt);
                Assert.Empty(Server.Outbox);
                return 0;
            });
            UnityEngine.Object.DestroyImmediate(ui.gameObject);
            UnityEngine.Object.DestroyImmediate(bio.gameObject);
        }

        [Fact]
        public void Pve_TheLevelsLastMonsterIsItsBoss_AndTheClientsHitsChargeItsEnergyUpToTheMost()
        {
            // the PVE panel (internal to the client) keeps the boss's id
            var panel = typeof(BattleSceneUI).Assembly.GetType("SSJJ.Battle.PVEUI", true);
            // BossID is read and written with a null target, so it is static and outlives the
            // panel. The finally block sets it back to 0.
            var bossId = panel.GetField("BossID");
            var ui = new GameObject("PVEUI").AddComponent(panel);
            Mode(1002, () =>
            {
                // pveMonsters is a static count that Mode does not reset. With one monster, that
                // monster, id 2, is the boss.
                Server.pveMonsters = 1;
                try
                {
                    Server.StartPveEvents();
                    Deliver(70);
                    Assert.Equal(2, bossId.GetValue(null));
                    Server.Hit(Server.Self, Server.Fighters[1], 35, false);
                    Assert.Equal(3, Server.Mp);
                    // After thirty charges of 65, Mp stands at MaxMp, so charging stops at the
                    // cap.
                    for (int i = 0; i < 30; i++) Server.ChargeMp(Server.Self, 65);
                    Assert.Equal(Server.MaxMp, Server.Mp);
                    Deliver(68);
                }
                finally { Server.pveMonsters = 0; bossId.SetValue(null, 0); }
                return 0;
            });
            UnityEngine.Object.DestroyImmediate(ui.gameObject);
        }

        [Fact]
        public void PveMessage_TheSectionsMonstersComeAsItsWave_AndTheBossKilledAndTheEnemyEliminatedAreBannered()
        {
            // the PVE panel (internal to the client), its banners found by their names
            var panel = typeof(BattleSceneUI).Assembly.GetType("SSJJ.Battle.PVEUI", true);
            var ui = new GameObject("PVE_UI").AddComponent(panel);
            // Reads any instance field of the panel by name, public or not.
            Func<string, object> field = n => panel.GetField(n, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ui);
            // UIDic holds the banners the panel has shown. The Contains checks below look them up
            // in it.
            var shown = (System.Collections.IDictionary)field("UIDic");
            // Awake stops short of the later banners here (no PVE bundles, no UI camera): they are looked up as it does
            foreach (var name in new[] { "PVE_BossKill", "EnemyEliminatedNormal" })
                if (field(name) == null) panel.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(ui, GameObject.Find(name.StartsWith("PVE_") ? name : "PVE_" + name));
            panel.GetField("PVE_BossKill_Text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(ui, ((GameObject)field("PVE_BossKill")).transform.Find("PVE_Info").GetComponent<Text>());
            var battle = SSJJ.Manager.BattleGameManager.Instance;
            var room = battle.RoomData;
            // The client's room data is replaced with a level-1 room of race type 1001. The old
            // room data is put back in finally.
            battle.RoomData = new SSJJ.Data.RoomData { RaceType = 1001, PveLevel = 1 };
            Mode(1001, () =>
            {
                Server.pveMonsters = 1;
                Server.PveWave = 0;
                try
                {
                    // StartPveEvents queues message 71 for the first wave, so the panel's
                    // currentWave becomes 1.
                    Server.StartPveEvents();
                    Deliver(71);
                    Assert.Equal(1, field("currentWave"));
                    Assert.EndsWith(" 1", ((Text)field("EnemyWave_Info")).text);
                    Assert.True(shown.Contains(field("EnemyWave")));
                    // the client kills the level's one monster, its boss
                    for (int i = 0; i < 3; i++) Server.Hit(Server.Self, Server.Fighters[1], 35, false);
                    Deliver(71);
                    Assert.Equal("player", ((Text)field("PVE_BossKill_Text")).text);
                    Assert.True(shown.Contains(field("PVE_BossKill")));
                    Assert.True(shown.Contains(field("EnemyEliminatedNormal")));
                }
                finally { Server.pveMonsters = Server.PveWave = 0; battle.RoomData = room; }
                return 0;
            });
            UnityEngine.Object.DestroyImmediate(ui.gameObject);
        }

        [Fact]
        public void Blast_TheStandInDefusesThePlantedBombUnlessKilled_AndItsTeamWinsTheRound()
        {
            Mode(2, () =>
            {
                var enemy = Server.Fighters[1];
                // A planted bomb is set up by hand, due to explode BombTime from now.
                long explodesAt = Environment.TickCount64 + Server.BombTime;
                Server.explodesAt = explodesAt;
                Server.StartDefuse(-30, 0);
                Assert.Same(enemy, Server.Defuser);
                // The defuser stands DefuseAside along X from the bomb's spot at -30.
                Assert.Equal(-30 + Server.DefuseAside, enemy.X);
                // killed while defusing: the bomb goes on
                Server.Hit(Server.Self, enemy, 100, false);
                // The defuser is dead, so the tick drops it and leaves the explosion time
                // unchanged.
                Server.DefuseTick();
                Assert.Null(Server.Defuser);
                Assert.Equal(explodesAt, Server.explodesAt);
                // left alone, it defuses the bomb at its time
                enemy.Dead = false; enemy.Hp = 100;
                Server.StartDefuse(-30, 0);
                Server.DefuseTick();
                // The tick right after the start leaves the bomb running, because the defuse time
                // has not passed yet.
                Assert.Equal(explodesAt, Server.explodesAt);
                // c4Active is set on the client first so the delivered messages can be seen to
                // clear it.
                SSJJ.Manager.BattleGameManager.Instance.c4Active = true;
                // DefusedAt = 0 puts the defuse's end in the past, so the next tick completes it
                // and scores for team 2.
                Server.DefusedAt = 0;
                Server.DefuseTick();
                Assert.Equal(0, Server.explodesAt);
                Assert.Equal(1, Server.Team2Score);
                Deliver(14, 16);
                Assert.False(SSJJ.Manager.BattleGameManager.Instance.c4Active);
                return 0;
            });
        }

        [Fact]
        public void GroupGunKing_TheTeamFirstToTheStagesKillsWinsIt_AndTheNextStageBegins()
        {
            var ui = new GameObject("GroupGunkingUI").AddComponent<GroupGunkingUI>();
            Mode(10, () =>
            {
                Server.StartGroupGunKing();
                var enemy = Server.Fighters[1];
                // The client's team reaches GroupStageKills and wins the stage. GroupLv goes to 1
                // and both teams' kills restart, so the enemy's following kill is team 2's first
                // of the new stage.
                for (int i = 0; i < Server.GroupStageKills; i++)
                {
                    enemy.Dead = false; enemy.Hp = 100;
                    Server.Hit(Server.Self, enemy, 100, false);
                }
                Server.Hit(enemy, Server.Self, 100, false);
                Assert.Equal(1, Server.GroupLv);
                Assert.Equal(0, Server.GroupTeam1Kills);
                Assert.Equal(1, Server.GroupTeam2Kills);
                Deliver(49, 50);
                Assert.Equal(1, SSJJ.Manager.BattleGameManager.Instance.GroupGunkingCurrentLv);
                Assert.Equal("3", GameObject.Find("Score").GetComponent<Text>().text);
                Assert.Equal("3", GameObject.Find("rightScore").GetComponent<Text>().text);
                return 0;
            });
            UnityEngine.Object.DestroyImmediate(ui.gameObject);
        }

        [Fact]
        public void BigHead_TheClientsKillsGrowItsHeadPhaseByPhase_UpToTheHerosDebut()
        {
            Mode(19, () =>
            {
                Server.StartBigHead();
                var enemy = Server.Fighters[1];
                for (int i = 0; i < 3; i++)
                {
                    enemy.Dead = false; enemy.Hp = 100;
                    Server.Hit(Server.Self, enemy, 100, false);
                }
                // After three kills, message 64 gives the client phase 1 with progress 50.
                Deliver(64);
                var head = SSJJ.Manager.MyPlayerManager.Instance._bigHeadData;
                Assert.Equal(1, head._phase);
                Assert.Equal(50, head._progress);
                for (int i = 0; i < 20; i++)
                {
                    enemy.Dead = false; enemy.Hp = 100;
                    Server.Hit(Server.Self, enemy, 100, false);
                }
                Assert.Equal(Server.BigHeadLastPhase, Server.BigHeadPhase);
                Assert.Equal(0, Server.BigHeadProgress);
                // Deliver(64) emptied the Outbox, so this single message comes from the twenty
                // later kills.
                Assert.Single(Server.Outbox, m => m.Key == Server.BigHeadMessageId);
                return 0;
            });
        }

        [Fact]
        public void Peekaboo_APlayerTheClientKillsLikesIt()
        {
            // the likes as the head panel hears them
            int likes = 0;
            // Listens on the dispatcher as the head panel does. The listener is removed after
            // Mode.
            Action<object> onLikes = n => likes = (int)n;
            SSJJ.Event.EventDispatcher.AddEventListener("LikesCountChange", onLikes);
            Mode(25, () =>
            {
                Server.Likes = 0;
                var enemy = Server.Fighters[1];
                // Being killed gives the client no like.
                Server.Hit(enemy, Server.Self, 100, false);
                Assert.Equal(0, Server.Likes);
                for (int i = 0; i < 2; i++)
                {
                    enemy.Dead = false; enemy.Hp = 100;
                    Server.Hit(Server.Self, enemy, 100, false);
                }
                // Two kills by the client give two likes, delivered in message 81.
                Deliver(81);
                Assert.Equal(2, likes);
                return 0;
            });
            SSJJ.Event.EventDispatcher.RemoveEventListener("LikesCountChange", onLikes);
        }

        [Fact]
        public void Observer_TheClientDeadInABlastRoundWatchesItsKiller_AndHearsItsRecord()
        {
            SSJJ.Data.ObserverInfoData info = null;
            Action<object> onInfo = d => info = (SSJJ.Data.ObserverInfoData)d;
            SSJJ.Event.EventDispatcher.AddEventListener("ObserverInfoChange", onInfo);
            Mode(2, () =>
            {
                // Two rounds played and one earlier death for the enemy feed the ratios checked
                // below.
                Server.RoundsPlayed = 2;
                var enemy = Server.Fighters[1];
                enemy.Deaths = 1;
                // The enemy's kill of the client makes the enemy the fighter the client watches.
                Server.Hit(enemy, Server.Self, 100, false);
                Assert.Equal(enemy.Id, Server.ObservedId);
                Deliver(30);
                Assert.Equal(enemy.Id, info.Id);
                // Kd is the enemy's 1 kill over its 1 death. Each efficiency comes to 1 out of the
                // 2 rounds, 0.5.
                Assert.Equal(1f, info.Kd);
                Assert.Equal(0.5f, info.KillEfficiency);
                Assert.Equal(0.5f, info.AliveEfficiency);
                // ObservedId is a static that Mode does not reset.
                Server.ObservedId = 0;
                return 0;
            });
            SSJJ.Event.EventDispatcher.RemoveEventListener("ObserverInfoChange", onInfo);
        }

        /// <summary>
        /// Runs the routine through Then and pumps engine frames of 0.02 s until it finishes. On a
        /// 5 s timeout it returns with no error.
        /// </summary>
        static void Run(System.Collections.IEnumerator routine)
        {
            bool done = false;
            SSJJ.Util.MonoSingleton<SSJJ.Util.CoroutineTaskManager>.Instance.StartCoroutine(Then(routine, () => done = true));
            var w = System.Diagnostics.Stopwatch.StartNew();
            while (!done && w.ElapsedMilliseconds < 5000) EngineLoop.Frame(0.02f);
        }

        static System.Collections.IEnumerator Then(System.Collections.IEnumerator routine, Action after)
        {
            // Yielding on the nested coroutine means after runs only once the routine has
            // finished.
            yield return SSJJ.Util.MonoSingleton<SSJJ.Util.CoroutineTaskManager>.Instance.StartCoroutine(routine);
            after();
        }

        [Fact]
        public void MechWarriorWaitingMessageFromTheServer_ShowsTheWaitingBar()
        {
            var ui = new GameObject("BattleSceneUI_MechWarrior").AddComponent<BattleSceneUI_MechWarrior>();
            Assert.False(ui.WarriorMessageBg.activeSelf);

            // the handler the client registers for the message (mechWarriorMessage, 95)
            var message = gs::GameServer.BattleServer.ModeMessage(29);
            var handler = (SSJJ.Packet.TcpPacketHandler)Activator.CreateInstance(
                typeof(SSJJ.Packet.TcpPacketHandler).Assembly.GetType("SSJJ.Packet.Handler.MechWarriorMessageHandler", true), true);
            var framed = SSJJ.Packet.TcpPacket.CreateTcpPacket(new SSJJ.Data.APC { Id = message.Key, Content = message.Value });
            handler.HandleTcpPacket(SSJJ.Packet.TcpPacket.FromFinalData(framed.FinalData));

            // The message reports one player waited for, and the waiting background is shown.
            Assert.Equal(1, ui.waitPlayerNum);
            Assert.True(ui.WarriorMessageBg.activeSelf);
            UnityEngine.Object.DestroyImmediate(ui.gameObject);
        }
    }
}
