/*
 * Exercises the battle server's fight rules directly on its static state, with no client or
 * socket. Most tests rebuild the fighter list with NewFighters and zero the scores they read, then
 * call Trace, Hit, RoundWinner, Buy, StandInsFire or GunKingKill and check the fields those calls
 * change. RaceType, Teammates, WinScore, Over, CurrentWeapon and the lists are shared statics, so
 * tests that change them restore or reset them in finally blocks, leaving the defaults for the
 * tests that follow.
 */
extern alias gs;
using Xunit;
using Server = gs::GameServer.BattleServer;

namespace Tests.BattleEvents
{
    /// <summary>The stand-in battle server's fight rules: what a shot hits, the damage, death at zero health.</summary>
    public class BattleFightRulesTests
    {
        /// <summary>
        /// Trace takes the shooter, a view angle in degrees and a reach, and returns the fighter
        /// the shot line reaches or null, setting head when the line passes through the head.
        /// </summary>
        [Fact]
        public void AShotHitsTheBodyOrHeadItPasses_AndOneThatPassesWideOrOutOfRangeDoesNot()
        {
            // In a fresh list the enemy stands straight ahead at angle 0, so from X = 0 the line
            // runs through its head.
            Server.Fighters = Server.NewFighters();
            var self = Server.Self;
            var enemy = Server.Fighters[1];
            bool head;
            Assert.Same(enemy, Server.Trace(self, 0, Server.GunRange, out head));
            Assert.True(head);
            // Moving the shooter 8 units sideways still crosses the body but misses the head. At
            // 20 the line passes wide of both.
            self.X = 8;
            Assert.Same(enemy, Server.Trace(self, 0, Server.GunRange, out head));
            Assert.False(head);
            self.X = 20;
            Assert.Null(Server.Trace(self, 0, Server.GunRange, out head));
            // along the view: turned away, or with a knife's reach, the stand-in ahead is not hit
            self.X = 0;
            Assert.Null(Server.Trace(self, 180, Server.GunRange, out head));
            // enemy.Z - 1 is one unit short of the enemy's distance along Z, so the reach alone
            // rules the hit out.
            Assert.Null(Server.Trace(self, 0, enemy.Z - 1, out head));
            enemy.X = 60; enemy.Z = 0;
            // With the enemy at X = 60, Z = 0, angle 90 reaches it, so 90 degrees turns the line
            // towards +X.
            Assert.Same(enemy, Server.Trace(self, 90, Server.GunRange, out head));
            // A dead fighter is skipped even though the line and the reach both fit.
            enemy.Dead = true;
            Assert.Null(Server.Trace(self, 90, Server.GunRange, out head));
        }

        /// <summary>
        /// With 35 + 35, health drops to 100 - 70 = 30. The 140 head hit is cut to the 30 left, so
        /// health stops at 0 and DamageTo records 35 + 35 + 30 = 100.
        /// </summary>
        [Fact]
        public void HitsTakeHealth_AndTheHitThatReachesZeroKillsAndScores()
        {
            Server.Fighters = Server.NewFighters();
            // The scores are static and carry over from earlier tests, so they are zeroed before
            // Team1Score is checked.
            Server.Team1Score = Server.Team2Score = 0;
            var self = Server.Self;
            var enemy = Server.Fighters[1];
            Assert.Equal(35, Server.WeaponDamage("ak47"));
            Server.Hit(self, enemy, 35, false);
            Server.Hit(self, enemy, 35, false);
            Assert.Equal(30, enemy.Hp);
            Assert.False(enemy.Dead);
            Server.Hit(self, enemy, 140, true);
            Assert.Equal(0, enemy.Hp);
            Assert.True(enemy.Dead);
            Assert.Equal(1, self.Kills);
            Assert.Equal(1, enemy.Deaths);
            Assert.Equal(1, Server.Team1Score);
            Assert.Equal(100, self.DamageTo[enemy.Id]);
        }
    
        /// <summary>
        /// Teammates = 2 makes NewFighters add two team-1 fighters at Fighters[2] and [3]. The
        /// finally block sets it back to 0 and rebuilds the list, so later tests see a single enemy
        /// again.
        /// </summary>
        [Fact]
        public void AKillIsAnAssistForTheKillersTeammatesWhoHitTheDeadInItsLife_AndASharedKillRaisesTheMatesFriendliness()
        {
            Server.Teammates = 2;
            try
            {
                Server.Fighters = Server.NewFighters();
                // Outbox collects the messages queued for the client. It is cleared so the Single
                // checks count only the messages from this test's kills.
                Server.Outbox.Clear();
                var self = Server.Self;
                var enemy = Server.Fighters[1];
                var mate1 = Server.Fighters[2];
                var mate2 = Server.Fighters[3];
                Assert.Equal(1, mate1.Team);
                // The client deals 35 and mate1 finishes the enemy with 65 (35 + 65 = 100). mate1
                // gets the kill, and the client, who hit the enemy in the same life, gets the
                // assist. mate2 never hit it, so it gets nothing. The enemy's hit on the client
                // plays no part.
                Server.Hit(self, enemy, 35, false);
                Server.Hit(enemy, self, 25, false);
                Server.Hit(mate1, enemy, 65, false);
                Assert.True(enemy.Dead);
                Assert.Equal(new[] { 1, 0, 0 }, new[] { self.Assists, mate1.Assists, mate2.Assists });
                Assert.Equal(new[] { 1, 0 }, new[] { mate1.Friendly, mate2.Friendly });
                Assert.Single(Server.Outbox, m => m.Key == Server.AssistsNum);
                Assert.Single(Server.Outbox, m => m.Key == Server.UpdatePlayerFriendly);
                // the next life: the hits of the last one count no more; the client's kill is mate2's assist
                enemy.Dead = false; enemy.Hp = 100;
                // mate2 deals 30 and the client finishes with 70. Only mate2 gains an assist,
                // because mate1's hit from the previous life no longer counts.
                Server.Hit(mate2, enemy, 30, false);
                Server.Hit(self, enemy, 70, false);
                Assert.Equal(new[] { 1, 0, 1 }, new[] { self.Assists, mate1.Assists, mate2.Assists });
                Assert.Equal(new[] { 1, 1 }, new[] { mate1.Friendly, mate2.Friendly });
                // The Outbox was not cleared, so this check covers both kills: across them there
                // is still exactly one AssistsNum message.
                Assert.Single(Server.Outbox, m => m.Key == Server.AssistsNum);
            }
            finally
            {
                Server.Teammates = 0;
                Server.Fighters = Server.NewFighters();
            }
        }

        /// <summary>
        /// RoundWinner takes the race type and the elapsed time. It returns 0 while the round is
        /// undecided and otherwise the winning team.
        /// </summary>
        [Fact]
        public void ARoundModesRoundIsWonByTheTeamLeftStanding_OrAtTheTimeByTheTeamAhead()
        {
            Server.Fighters = Server.NewFighters();
            Server.Team1Score = Server.Team2Score = 0;
            // At time 0 with everyone alive nothing is decided.
            Assert.Equal(0, Server.RoundWinner(2, 0));
            Server.Fighters[1].Dead = true;
            Assert.Equal(1, Server.RoundWinner(2, 0));
            // a mode without rounds goes on while players are down, until its time is up
            Assert.Equal(0, Server.RoundWinner(12, Server.SectionTime - 1));
            Server.Fighters[1].Dead = false;
            Server.Team1Score = 1;
            // At SectionTime, mode 12 at 1:0 goes to team 1. The 1:1 tie in mode 2 at SectionTime
            // goes to team 2.
            Assert.Equal(1, Server.RoundWinner(12, Server.SectionTime));
            Server.Team2Score = 1;
            Assert.Equal(2, Server.RoundWinner(2, Server.SectionTime));
        }

        [Fact]
        public void TheBattleEndsWhenAKillBringsATeamToTheWinScore()
        {
            // RaceType and WinScore are saved here and put back in finally.
            int raceType = Server.RaceType, winScore = Server.WinScore;
            try
            {
                Server.RaceType = 12;
                Server.WinScore = 2;
                Server.Fighters = Server.NewFighters();
                Server.Team1Score = Server.Team2Score = 0;
                Server.Over = false;
                var enemy = Server.Fighters[1];
                // With WinScore 2, the first kill makes it 1:0 and the battle goes on. The second
                // kill reaches 2:0 and sets Over.
                Server.Hit(Server.Self, enemy, 100, false);
                Assert.False(Server.Over);
                // Dead and Hp are reset by hand so the same fighter can be killed a second time.
                enemy.Dead = false; enemy.Hp = 100;
                Server.Hit(Server.Self, enemy, 100, false);
                Assert.True(Server.Over);
                Assert.Equal(2, Server.Team1Score);
            }
            finally { Server.RaceType = raceType; Server.WinScore = winScore; }
        }
    
        /// <summary>
        /// Buy returns the line the server logs. Its first two arguments pick the item: 3,1 is ak47
        /// at 2700, 2,1 is the grenade at 200, and 1,1 is nothing. The last argument is the tick
        /// count the buy time is checked against.
        /// </summary>
        [Fact]
        public void ABuyNeedsTheBuyTimeTheBuyAreaAndTheMoney()
        {
            int raceType = Server.RaceType;
            try
            {
                Server.RaceType = 27;
                Server.Money = 800;
                Server.Bombs.Clear();
                // Server.X and Server.Z are the position checked against the buy area. X =
                // BuyAreaHalf + 1 puts it one unit outside.
                Server.X = Server.Z = 0;
                long now = System.Environment.TickCount64;
                Server.OpenShop();
                Assert.Equal("buy: ak47 refused, money 800 < 2700", Server.Buy(3, 1, now));
                Server.X = Server.BuyAreaHalf + 1;
                Assert.StartsWith("buy: grenade refused, outside", Server.Buy(2, 1, now));
                Server.X = 0;
                // now + BuyTime + 1000 lies past the buy time, so the grenade is refused there.
                Assert.StartsWith("buy: grenade refused, the buy time is over", Server.Buy(2, 1, now + Server.BuyTime + 1000));
                Assert.Empty(Server.Bombs);
                // The refused buys took nothing, so this buy starts from 800 and leaves 800 - 200
                // = 600.
                Assert.Equal("buy: grenade for 200, money 600", Server.Buy(2, 1, now));
                Assert.Equal(new[] { "grenade" }, Server.Bombs);
                Assert.StartsWith("buy: no such item", Server.Buy(1, 1, now));
            }
            finally { Server.RaceType = raceType; Server.Bombs.Clear(); }
        }
    
        [Fact]
        public void TheBombIsPlantedOnlyInsideAreaA()
        {
            // Area A lies on the negative X side. (-30, 0) is inside and the origin is not. One
            // unit past AreaAHalfZ on Z, or one unit below AreaAMinX on X, is outside.
            Assert.True(Server.InAreaA(-30, 0));
            Assert.False(Server.InAreaA(0, 0));
            Assert.False(Server.InAreaA(-30, Server.AreaAHalfZ + 1));
            Assert.False(Server.InAreaA(Server.AreaAMinX - 1, 0));
        }
    
        [Fact]
        public void AZombieWithinReachInfectsTheClient_ATeammateNever_AndTheRoundGoesToTheZombiesWhenNoHumanIsLeft()
        {
            int raceType = Server.RaceType;
            // Teammates = 1 adds a third fighter. Every fighter is set to team 1, and then
            // Fighters[1] alone is made a zombie by team 2 and the career name.
            Server.Teammates = 1;
            try
            {
                Server.RaceType = 6;
                Server.Fighters = Server.NewFighters();
                foreach (var f in Server.Fighters) f.Team = 1;
                var zombie = Server.Fighters[1];
                var mate = Server.Fighters[2];
                zombie.Team = 2; zombie.Career = "petrified";
                // beside the teammate, out of the zombie's reach, then within it: infected, with the zombie's weapon in hand
                Server.Self.X = mate.X; Server.Self.Z = 20;
                Server.StandInsFire();
                Assert.False(Server.IsZombie(Server.Self));
                Server.Self.X = 0; Server.Self.Z = 30;
                Server.StandInsFire();
                // The infection moves the client to team 2 with ZombieHp.
                Assert.True(Server.IsZombie(Server.Self));
                Assert.Equal(2, Server.Self.Team);
                Assert.Equal(Server.ZombieHp, Server.Self.Hp);
                // After the next snapshot the client holds weapon slot 3, and its weapon is the
                // zombie's career name.
                Server.Snapshot(0);
                Assert.Equal(3, Server.CurrentWeapon);
                Assert.Equal("petrified", Server.Self.Weapon);
                // the teammate, human still, leaves the zombie client be
                Server.Self.X = mate.X;
                // Clearing the Outbox makes the Empty check cover only this StandInsFire call.
                Server.Outbox.Clear();
                Server.StandInsFire();
                Assert.Empty(Server.Outbox);
                mate.Dead = true;
                // With the human teammate dead and the client infected, no human is left, so mode
                // 6's round goes to team 2 even at time 0.
                Assert.Equal(2, Server.RoundWinner(6, 0));
            }
            finally { Server.RaceType = raceType; Server.Teammates = 0; Server.Fighters = Server.NewFighters(); Server.CurrentWeapon = 1; Server.Outbox.Clear(); }
        }
    
        /// <summary>
        /// Kills step the gun king level up every two. Kills 1 and 2 reach level 2, kills 3 and 4
        /// reach level 3, kill 5 leaves it at 3, and kill 6, the second kill at the last level,
        /// sets Over.
        /// </summary>
        [Fact]
        public void GunKingKillsRaiseTheLevelEveryTwo_AndTheLastLevelsKillWins()
        {
            int raceType = Server.RaceType;
            try
            {
                Server.RaceType = 9;
                Server.Fighters = Server.NewFighters();
                Server.Over = false;
                Server.GunLevel = 1; Server.LevelKills = 0; Server.KingId = 0;
                Server.GunKingKill();
                Assert.Equal(1, Server.GunLevel);
                Server.GunKingKill();
                Assert.Equal(2, Server.GunLevel);
                // Rising to level 2 switches the client to weapon 2 and makes it king.
                Assert.Equal(2, Server.CurrentWeapon);
                Assert.Equal(Server.SelfId, Server.KingId);
                for (int i = 0; i < 3; i++) Server.GunKingKill();
                Assert.Equal(3, Server.GunLevel);
                Assert.False(Server.Over);
                Server.GunKingKill();
                Assert.True(Server.Over);
            }
            finally { Server.RaceType = raceType; Server.Over = false; Server.CurrentWeapon = 1; }
        }
    }
}
