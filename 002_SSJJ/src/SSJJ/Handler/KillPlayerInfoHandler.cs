/*
 * Reacts to a kill report in three steps. First it plays a death sound for a non-mech victim.
 * Next, if the local player died in a race type that enters observer mode, it sets the observer
 * text. Last, it maps the weapon name and forwards the report while the game is in the Gaming
 * state. The sound step needs the victim to be found among third persons and the local entity to
 * exist. The observer and forward steps do not depend on that lookup.
 */
using SSJJ.Data;
using SSJJ.Manager;
using SSJJ.Render;
using SSJJ.Battle;
using SSJJ.Model.Weapon;
using SSJJ.Model;

namespace SSJJ.Handler
{
	public class KillPlayerInfoHandler : Packet.IPacketHandler
	{
		#region IPacketHandler 成员

		public void HandlePacket(Packet.PacketBase ipacket)
		{
			Packet.TcpPacket packet = ipacket as Packet.TcpPacket;
			KillPlayerInfoData data = packet.GetAPCData("KillPlayerInfoData") as KillPlayerInfoData;
			if (data.BeKillPlayerIdSpecified)
			{
				ThirdPerson p = ThirdPlayerManager.Instance.GetThirdPersonWithId(data.BeKillPlayerId);
				if (p != null && p.entity!=null && MyPlayerManager.Instance.MyEntity != null)
				{
                    // Mech careers get no death sound from this handler.
                    if (!PlayerCareerConstant.isMech(p.entity.Career))
                    {
                        // When the local player is the victim, the sound is picked from their own
                        // career: "dead", or "dead_woman" for a non-man career. Any other victim
                        // plays its own dead sound.
                        if (data.BeKillPlayerId == MyPlayerManager.Instance.MyEntity.ID)
                        {
                            string deadSoundName = "dead";
                            if (!PlayerCareerConstant.isMan(MyPlayerManager.Instance.MyEntity.Career))
                            {
                                deadSoundName += "_woman";
                            }

                            SSJJ.Sound.SoundManager.PlayBattleSound(deadSoundName);
                        }
                        else
                        {
                            if (p != null)
                            {
                                if (data.Darkkill)
                                {
                                }

                                p.PlayDeadSound();
                            }
                        }
                    }
				}
			}

            if (Rule.IsEnterObserverMode(BattleGameManager.Instance.RaceType) && MyPlayerManager.Instance.MyEntity != null && data.BeKillPlayerId == MyPlayerManager.Instance.MyEntity.ID)
            {
                // Strips a bracketed prefix. For example, "[Team]Name" splits on '[' and ']' into
                // "", "Team" and "Name", so index 2 is "Name". A name without brackets gives one
                // piece and is used whole.
                string[] sstr = data.KillPlayerName.Split(new char[]{'[' , ']'});
                if (sstr.Length > 2)
                {
                    EventManager.Instance.RaiseEvent("SetObserverText", sstr[2]);
                }
                else
                {
                    EventManager.Instance.RaiseEvent("SetObserverText", data.KillPlayerName);
                }
            }
			// The name is mapped before the event so listeners get the channel weapon name. It is
			// rewritten even when the event is not raised.
			data.WeaponName = WeaponConstant.getChannelWeaponName(data.WeaponName);
            if(BattleGameManager.Instance.State == BattleGameState.Gaming)
                EventManager.Instance.RaiseEvent("KillPlayerInfo", data);
		}

		#endregion
	}
}
