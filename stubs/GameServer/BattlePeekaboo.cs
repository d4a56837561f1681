// Stand-in for the game's battle server, the peekaboo mode (race type 25): a player the client kills watches the
// battle on and gives the client a like; the client hears its likes so far (peekabooLikesCount).
namespace GameServer
{
    public partial class BattleServer
    {
        public const int Peekaboo = 25, PeekabooLikesCount = 81;
        public static int Likes;

        public static void PeekabooKill(Fighter killer, Fighter dead)
        {
            if (RaceType != Peekaboo || killer != Self || dead == Self) return;
            Likes++;
            if (BattleLog != null) BattleLog(dead.Name + " likes " + killer.Name + ", likes " + Likes);
            Queue(PeekabooLikesCount, Message(PeekabooLikesCount, "PeekabooGetLikesData", "LikesCount", Likes).Value);
        }
    }
}
