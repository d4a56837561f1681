/*
 * On a player's login, records the player's ID and character ID in the player info list. Then,
 * unless the player is a bot in a PvE race, it raises HeroWeaponChange with a FriendlyData marked
 * as logged in.
 */
using SSJJ.Battle;
using SSJJ.Manager;
using UnityEngine;
using SSJJ.Data;
using SSJJ.Model;
namespace SSJJ.Packet.Handler
{
    public class PlayerLoginHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
            PlayerLoginData data = packet.GetAPCData("PlayerLoginData") as PlayerLoginData;
			BattleGameManager.Instance.PlayerInfoList.addIdList(data.Id,data.CharacterId);                         
            // Bots are skipped only in PvE races; in other race types bots are reported too.
            if (!data.IsBot || !Rule.isPve(BattleGameManager.Instance.RaceType)) {
                long cid = data.CharacterId;
                FriendlyData fd = new FriendlyData();
                fd.cid = cid;
                fd.heroWeapon = data.HeroWeapon;
                fd.isObserver = data.IsObserver;
                fd.playerName = data.PlayerName;
                fd.team = data.Team;
                fd.login = true;
                EventManager.Instance.RaiseEvent("HeroWeaponChange", fd);
            }
        }
    }
}
