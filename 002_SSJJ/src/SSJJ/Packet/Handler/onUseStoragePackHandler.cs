/*
 * Raises onUseStoragePack with the first APC parameter, which must be a boxed int, as the pack
 * type.
 */
using SSJJ.Manager;
using SSJJ.Utility;
using common.net;

namespace SSJJ.Packet.Handler
{
	public class onUseStoragePackHandler : TcpPacketHandler
    {
        public override void HandleTcpPacket(TcpPacket packet)
        {
			APC apc=packet.GetAPCData();
			if(apc!=null)
			{
				int type=(int)apc.parameters[0];
				EventManager.Instance.RaiseEvent("onUseStoragePack",type);
			}
        }
    }
}
