using System;
using Xunit;

namespace Tests.BattleEvents
{
    /// <summary>
    /// A battle with a teammate (GAMESERVER_TEAMMATES=1) from the start command, through a death match room: the kills the
    /// client and the teammate share give assists (ASSISTSNUM) and the teammate's friendliness (updatePlayerFriendly).
    /// </summary>
    [Collection("BattleTeamRunTests runs")]
    public class BattleTeamRunTests
    {
        [Fact]
        public void TheClientsHitOnATeammatesKill_IsItsAssist_AndEachSharedKillRaisesTheTeammatesFriendliness()
        {
            string[] steps =
            {
                // death match (12): a body hit from beside the line; the teammate joins in and kills
                "[GameServer.Battle] sent 13", "wait 3\nkey D 4\nwait 1\nkey Mouse0 3",
                "[GameServer.Battle] sent 57", "wait 1\nshow",
                // after the relive: a body hit, the teammate's (it fires once a second), then the client's head shot kills
                "[GameServer.Battle] enemy1 relives", "wait 1\nkey Mouse0 3",
                "[GameServer.Battle] mate1 hits enemy1 for 25, hp 40", "key A 4\nkey Mouse0 3",
                "[GameServer.Battle] mate1's friendliness 2", "wait 1\nshow",
            };
            var log = RoomBattle.Run(RoomBattle.DeathMatch, 12, run => run.Env["GAMESERVER_TEAMMATES"] = "1", steps);
            int at = 0;
            foreach (var part in new[] { "[GameServer.Battle] hero1 hits enemy1 for 35, hp 65", "[GameServer.Battle] mate1 kills enemy1",
                "[GameServer.Battle] hero1 assists mate1 in killing enemy1, assists 1", "[GameServer.Battle] mate1's friendliness 1",
                "[GameServer.Battle] sent 28", "[GameServer.Battle] sent 57", "KillInfoText1a text=\"mate1\"", "KillTextBg\n    LanguageText text=\"助攻\"",
                "favornum text=\"1\"",
                "[GameServer.Battle] enemy1 relives", "[GameServer.Battle] mate1 hits enemy1", "[GameServer.Battle] hero1 kills enemy1",
                "[GameServer.Battle] mate1 assists hero1 in killing enemy1, assists 1", "[GameServer.Battle] mate1's friendliness 2",
                "favornum text=\"2\"" })
            {
                int i = log.IndexOf(part, at, StringComparison.Ordinal);
                Assert.True(i >= 0, "missing after position " + at + ": " + part + "\n" + log);
                at = i + part.Length;
            }
        }
    }
}
