extern alias gs;
using Xunit;
using Server = gs::GameServer.BattleServer;

namespace Tests.BattleEvents
{
    /// <summary>The stand-in battle server's fight rules: what a shot hits, the damage, death at zero health.</summary>
    [Collection("Battle runs")]
    public class BattleFightRulesTests
    {
        [Fact]
        public void AShotHitsTheBodyOrHeadItPasses_AndOneThatPassesWideOrOutOfRangeDoesNot()
        {
            Server.Fighters = Server.NewFighters();
            var self = Server.Self;
            var enemy = Server.Fighters[1];
            bool head;
            Assert.Same(enemy, Server.Trace(self, 0, Server.GunRange, out head));
            Assert.True(head);
            self.X = 8;
            Assert.Same(enemy, Server.Trace(self, 0, Server.GunRange, out head));
            Assert.False(head);
            self.X = 20;
            Assert.Null(Server.Trace(self, 0, Server.GunRange, out head));
            // along the view: turned away, or with a knife's reach, the stand-in ahead is not hit
            self.X = 0;
            Assert.Null(Server.Trace(self, 180, Server.GunRange, out head));
            Assert.Null(Server.Trace(self, 0, enemy.Z - 1, out head));
            enemy.X = 60; enemy.Z = 0;
            Assert.Same(enemy, Server.Trace(self, 90, Server.GunRange, out head));
            enemy.Dead = true;
            Assert.Null(Server.Trace(self, 90, Server.GunRange, out head));
        }

        [Fact]
        public void HitsTakeHealth_AndTheHitThatReachesZeroKillsAndScores()
        {
            Server.Fighters = Server.NewFighters();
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
    }
}
