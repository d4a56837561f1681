
/*
 * Answers a policy request by sending a policy response packet back on the requesting client's TCP
 * socket.
 */
namespace SSJJ.Packet.Handler
{
public class PolicyRequestHandler : TcpPacketHandler
{
	public override void HandleTcpPacket (TcpPacket packet)
	{		
		TcpPacket p = TcpPacket.CreatePolicyResponsePacket ();
		packet.Client.TcpSocket.Send (p.FinalData);
	}
}
}
