/*
 * Declares the callback signatures for the TCP and UDP socket wrappers, plus SocketPhase, which
 * records the stage a socket operation had reached when an error or disconnect was reported.
 * Connect, listen and bind callbacks carry a result code together with the socket error code and
 * message. Receive callbacks carry a length and a byte buffer, and the UDP one also carries the
 * remote address and port.
 */
using System.Net.Sockets;
using SSJJ.Util;
using SSJJ.Manager;
using SSJJ.Server;

namespace SSJJ.Network {
	public delegate void TcpSocketReceiveDelegate ( int len , byte[] data );
	public delegate void TcpSocketSendDelegate ( int len );
	public delegate void TcpSocketConnectDelegate ( int code , int socketCode , string socketMessage );
	public delegate void TcpSocketClientConnectedDelegate ( Socket socket );
	public delegate void TcpSocketListenDelegate ( int code , int socketCode , string socketMessage );
	public delegate void TcpSocketDisconnectDelegate ( CloseType type , SocketPhase phase , int socketCode , string socketMessage );
	public delegate void TcpSocketErrorDelegate ( SocketPhase phase , int socketCode , string socketMessage );

	public delegate void UdpSocketReceiveDelegate ( int len , byte[] data , string remoteAddress , int remotePort );
	public delegate void UdpSocketBindDelegate ( int code , int socketCode , string socketMessage );
	public delegate void UdpSocketListenDelegate ( int code , int socketCode , string socketMessage );
	public delegate void UdpSocketErrorDelegate ( SocketPhase phase , int socketCode , string socketMessage );

	/// <summary>
	/// UNKNOWN is 0, so an unset phase reads as UNKNOWN; most later members come as BEGIN and END
	/// pairs for each operation.
	/// </summary>
	public enum SocketPhase
	{
		UNKNOWN = 0 ,
		BIND ,
		BEGIN_LISTEN ,
		END_LISTEN ,
		ACCEPT ,
		BEGIN_CONNECT ,
		END_CONNECT ,
		BEGIN_SEND ,
		END_SEND ,
		BEGIN_RECEIVE ,
		END_RECEIVE ,
		BEGIN_DISCONNECT ,
		END_DISCONNECT ,
		CLOSE
	}

}
