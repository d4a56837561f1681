/*
 * On a player's logout, removes the player's entry from the player info list. Unless the player is
 * a bot in a PvE race, it then raises HeroWeaponChange with a FriendlyData marked as logged out.
 */
using SSJJ.Battle;
using SSJJ.Manager;
using SSJJ.Data;
using SSJJ.Model;
namespace SSJJ.Packet.Handler
{
    public class PlayerLogoutHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            PlayerLogoutData data = packet.GetAPCData("PlayerLogoutData") as PlayerLogoutData;
            BattleGameManager.Instance.PlayerInfoList.removeInfo(data.Id);              
            if (!data.IsBot || !Rule.isPve(BattleGameManager.Instance.RaceType)) {
                // Unlike login, cid here comes from the logout data's Id.
                long cid = data.Id;
                FriendlyData fd = new FriendlyData();
                fd.cid = cid;
                fd.heroWeapon = data.HeroWeapon;
                fd.isObserver = data.IsObserver;
                fd.playerName = data.Name;
                fd.team = data.Team;
                fd.login = false;
                EventManager.Instance.RaiseEvent("HeroWeaponChange", fd);
            }
        }
    }
}
