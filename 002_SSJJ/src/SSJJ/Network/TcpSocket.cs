/*
 * Wraps a System.Net.Sockets.Socket in the .NET Begin/End asynchronous pattern for both ends of a
 * TCP link. StartListen binds and keeps accepting, passing each new Socket out through
 * ClientConnectedEvent, while ConnectIOS and Connect open an outgoing link. Each Begin call pairs
 * with a private callback that ends the operation and reports through the public delegate fields.
 * Those delegates can therefore run on a thread-pool thread rather than Unity's main thread.
 * Nothing in this class starts the first read; once BeginReceive is called, receive re-arms itself
 * after each chunk. The shared manualClose flag lets receive tell a local close from a remote
 * drop.
 */
using System;
using Loader;
using System.Net;
using UnityEngine;
using System.Net.Sockets;

namespace SSJJ.Network
{
  public class TcpSocket
  {

    private string remoteAddress;

    public string RemoteAddress { get { return remoteAddress; } }

    private int remotePort;

    public int RemotePort { get { return remotePort; } }

    private string localAddress;

    public string LocalAddress { get { return localAddress; } }

    private int localPort;

    public int LocalPort { get { return localPort; } }

    private Socket socket;

    /// <summary>
    /// Set only by ConnectIOS when it builds an IPv6 socket, and connect then skips reading
    /// LocalEndPoint; nothing resets it, so it stays true for later connects on the same instance.
    /// </summary>
    private bool ipv6 = false;

    public bool IsConnected
    {
      get
      {
        try
        {
          if (socket == null) { }

          if (socket != null && socket.Connected) return true;

          return false;
        }
        catch
        {
          return false;
        }
      }
    }

    private AsyncCallback acceptCallback;

    private AsyncCallback connectCallback;

    private AsyncCallback sendCallback;

    /// <summary>
    /// One buffer is reused for every read: ReceiveEvent gets this same array and the next read
    /// starts right after the handler returns, so a handler must copy the first length bytes if it
    /// keeps them.
    /// </summary>
    private byte[] receiveBuffer = new byte[5 * 1024]; // 5k

    private AsyncCallback receiveCallback;

    private AsyncCallback disconnectCallback;

    /// <summary>
    /// Set by StopListen and Disconnect, cleared by StartListen, ConnectIOS and Connect; receive
    /// checks it so the failed or empty read caused by a local close raises no disconnect.
    /// </summary>
    private bool manualClose = false;

    public TcpSocketListenDelegate ListenEvent;

    public TcpSocketConnectDelegate ConnectEvent;

    public TcpSocketClientConnectedDelegate ClientConnectedEvent;

    public TcpSocketDisconnectDelegate DisconnectEvent;

    public TcpSocketReceiveDelegate ReceiveEvent;

    public TcpSocketSendDelegate SendEvent;

    public TcpSocketErrorDelegate ErrorEvent;

    /// <summary>
    /// Pass the Socket delivered by ClientConnectedEvent to get a wrapper with its endpoint
    /// properties filled at once; with null, nothing is opened until StartListen, ConnectIOS or
    /// Connect.
    /// </summary>
    public TcpSocket(Socket so = null)
    {

      // Built once so every later Begin call routes back into the matching private method below.
      acceptCallback = new AsyncCallback(accept);
      connectCallback = new AsyncCallback(connect);
      sendCallback = new AsyncCallback(send);
      receiveCallback = new AsyncCallback(receive);
      disconnectCallback = new AsyncCallback(disconnect);

      if (so != null)
      {
        socket = so;

        IPEndPoint ipEndPoint = (socket.RemoteEndPoint as IPEndPoint);
        remoteAddress = ipEndPoint.Address.ToString();
        remotePort = ipEndPoint.Port;

        IPEndPoint localIpEndPoint = (socket.LocalEndPoint as IPEndPoint);
        localAddress = localIpEndPoint.Address.ToString();
        localPort = localIpEndPoint.Port;
      }
    }

    /// <summary>
    /// Returns false after raising ListenEvent and ErrorEvent if bind, listen or the first
    /// BeginAccept throws; queue is the backlog given to Listen.
    /// </summary>
    public bool StartListen(int port, int queue = 1000)
    {
      // Only the reported address; the bind below uses IPAddress.Any, so every IPv4 interface is
      // bound.
      localAddress = "127.0.0.1";
      localPort = port;

      socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
      manualClose = false;
      try
      {
        socket.Bind(new IPEndPoint(IPAddress.Any, localPort));
        socket.Listen(queue);
        socket.BeginAccept(acceptCallback, null);
      }
      catch (SocketException e)
      {
        if (ListenEvent != null)
          ListenEvent((int)SocketState.EXCEPTION, e.ErrorCode, e.Message);

        raiseTcpSocketError(SocketPhase.BEGIN_LISTEN, e.ErrorCode, e.Message);

        return false;
      }
      catch (Exception e)
      {
        if (ListenEvent != null)
          ListenEvent((int)SocketState.FAILURE, 0, e.Message);

        raiseTcpSocketError(SocketPhase.BEGIN_LISTEN, 0, e.Message);

        return false;
      }

      if (ListenEvent != null)
        ListenEvent((int)SocketState.SUCCESS, 0, "");

      return true;
    }

    public bool isIPV4(string addr)
    {
      string[] seg = addr.Split(new char[] { '.' });
      if (seg.Length != 4)
        return false;

      int num;
      foreach (string s in seg)
      {
        if (!int.TryParse(s.Trim(), out num)) return false;
      }

      return true;
    }

    /// <summary>
    /// True for two or more colons, so "::1" passes and "host:80" fails; ConnectIOS asks this only
    /// after isIPV4 has failed.
    /// </summary>
    public bool isIPV6(string addr)
    {
      int count = 0;
      char[] arr = addr.ToCharArray();
      foreach (char c in arr)
      {
        if (c == ':') count++;
      }

      return count > 1;
    }

	/// <summary>
	/// The text returned by DeviceManager.Device.GetIPV6, not addr, picks the address family; text
	/// matching neither test raises ErrorEvent with code -1 and no ConnectEvent.
	/// </summary>
	public void ConnectIOS(string addr,int pt)
	{
		remoteAddress = DeviceManager.Device.GetIPV6(addr);
		remotePort = pt;
		manualClose = false;
		
		if (isIPV4(RemoteAddress))
		{
			Debug.Log("connect ipv4 address : " + RemoteAddress + ", port : " + RemotePort);
			socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);	
		}
		else if (isIPV6(RemoteAddress))
		{	
			ipv6 = true;
			Debug.Log("connect ipv6 address : " + RemoteAddress + ", port : " + RemotePort);
			socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);	
		}
		else 
		{
			Debug.LogError("ip address error : " + RemoteAddress);
			raiseTcpSocketError(SocketPhase.BEGIN_CONNECT, -1, "ip address error : " + RemoteAddress);
			return;
		}
			
	
		// Only failures to start are caught here; the outcome of the connect itself arrives later
		// in connect.
		try
		{
			socket.BeginConnect(remoteAddress, remotePort, connectCallback, null);
			}
			catch (SocketException e)
			{
				if (ConnectEvent != null)
					ConnectEvent((int)SocketState.EXCEPTION, e.ErrorCode, e.Message);

				raiseTcpSocketError(SocketPhase.BEGIN_CONNECT, e.ErrorCode, e.Message);
			}
			catch (Exception e)
			{
				if (ConnectEvent != null)
					ConnectEvent((int)SocketState.FAILURE, 0, e.Message);

				raiseTcpSocketError(SocketPhase.BEGIN_CONNECT, 0, e.Message);
			}
	}

    /// <summary>
    /// The family comes from the parsed address or, for a host name, from the first DNS result,
    /// resolved synchronously on the calling thread; BeginConnect still gets the original string.
    /// </summary>
    public void Connect(string addr, int pt)
    {
      remoteAddress = addr;
      remotePort = pt;

      IPAddress ipAdd = null;
      if (IPAddress.TryParse(addr, out ipAdd))
      {
        socket = new Socket(ipAdd.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
      }
      else
      {
        var testAdds = Dns.GetHostAddresses(addr);
        string test = "DNS resolve result is ";
        for (int i = 0; i < testAdds.Length; i++)
        {
          test += testAdds[i].ToString();
        }
        Debug.Log(test);
        ipAdd = testAdds[0];
        socket = new Socket(ipAdd.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
      }
      Debug.Log(ipAdd + " Address Family is " + ipAdd.AddressFamily);

      manualClose = false;
      try
      {
        socket.BeginConnect(remoteAddress, remotePort, connectCallback, null);
      }
      catch (SocketException e)
      {
        if (ConnectEvent != null)
          ConnectEvent((int)SocketState.EXCEPTION, e.ErrorCode, e.Message);

        raiseTcpSocketError(SocketPhase.BEGIN_CONNECT, e.ErrorCode, e.Message);
      }
      catch (Exception e)
      {
        if (ConnectEvent != null)
          ConnectEvent((int)SocketState.FAILURE, 0, e.Message);

        raiseTcpSocketError(SocketPhase.BEGIN_CONNECT, 0, e.Message);
      }
    }

    /// <summary>
    /// The current socket is passed as state so receive can end the read on that socket and drop
    /// its result if the field has since been replaced.
    /// </summary>
    public void BeginReceive()
    {
      try
      {
        socket.BeginReceive(receiveBuffer, 0, receiveBuffer.Length, SocketFlags.None, receiveCallback, socket);
      }

      catch (SocketException e)
      {
        raiseTcpSocketError(SocketPhase.BEGIN_RECEIVE, e.ErrorCode, e.Message);
      }
      catch (Exception e)
      {
        raiseTcpSocketError(SocketPhase.BEGIN_RECEIVE, 0, e.Message);
      }
    }

    /// <summary>
    /// The whole array is queued; send later reports the byte count through SendEvent, or closes
    /// the socket on failure.
    /// </summary>
    public void Send(byte[] data)
    {
      try
      {
        socket.BeginSend(data, 0, data.Length, SocketFlags.None, sendCallback, null);
      }
      catch (SocketException e)
      {
        raiseTcpSocketError(SocketPhase.BEGIN_SEND, e.ErrorCode, e.Message);
      }
      catch (Exception e)
      {
        raiseTcpSocketError(SocketPhase.BEGIN_SEND, 0, e.Message);
      }
    }

    /// <summary>
    /// Closes whichever socket this instance holds, listening or connected, without raising
    /// DisconnectEvent.
    /// </summary>
    public void StopListen()
    {
      manualClose = true;
      try
      {
        if (socket != null) socket.Close();
      }
      catch (SocketException e)
      {
        raiseTcpSocketError(SocketPhase.END_LISTEN, e.ErrorCode, e.Message);
      }
      catch (Exception e)
      {
        raiseTcpSocketError(SocketPhase.END_LISTEN, 0, e.Message);
      }
    }

    /// <summary>
    /// Does nothing unless IsConnected is true; disconnect then raises DisconnectEvent with
    /// MY_POSSITIVE whether or not ending the disconnect succeeds.
    /// </summary>
    public void Disconnect()
    {
      if (!IsConnected) return;

      manualClose = true;
      try
      {
        socket.BeginDisconnect(false, disconnectCallback, null);
      }
      catch (SocketException e)
      {
        raiseTcpSocketError(SocketPhase.BEGIN_DISCONNECT, e.ErrorCode, e.Message);
      }
      catch (Exception e)
      {
        raiseTcpSocketError(SocketPhase.BEGIN_DISCONNECT, 0, e.Message);
      }
    }

    /// <summary>
    /// Re-arms BeginAccept before raising ClientConnectedEvent so the next client can be taken
    /// while the handler runs; if EndAccept or the re-arm throws, no socket is handed out and no
    /// further accept is queued.
    /// </summary>
    private void accept(IAsyncResult iar)
    {
      Socket accepted = null;
      try
      {
        accepted = socket.EndAccept(iar);
        socket.BeginAccept(acceptCallback, null);
      }
      catch (SocketException e)
      {
        raiseTcpSocketError(SocketPhase.ACCEPT, e.ErrorCode, e.Message);

        return;
      }
      catch (Exception e)
      {
        raiseTcpSocketError(SocketPhase.ACCEPT, 0, e.Message);

        return;
      }

      if (ClientConnectedEvent != null)
        ClientConnectedEvent(accepted);
    }

    /// <summary>
    /// Success fills LocalAddress and LocalPort and raises ConnectEvent with SUCCESS; a failure
    /// raises ConnectEvent with 3 or 4 and then ErrorEvent.
    /// </summary>
    private void connect(IAsyncResult iar)
    {
      try
      {
        socket.EndConnect(iar);

        if (!ipv6) //apple's tcp connection has bug, ip4 is moren 6
        {
          IPEndPoint ipEndPoint = (socket.LocalEndPoint as IPEndPoint);
          localAddress = ipEndPoint.Address.ToString();
          localPort = ipEndPoint.Port;
        }
      }
      catch (SocketException e)
      {
        if (ConnectEvent != null)
          ConnectEvent(3, e.ErrorCode, e.Message);

        raiseTcpSocketError(SocketPhase.END_CONNECT, e.ErrorCode, e.Message);
        return;
      }
      catch (Exception e)
      {
        if (ConnectEvent != null)
          ConnectEvent(4, 0, e.Message);

        raiseTcpSocketError(SocketPhase.END_CONNECT, 0, e.Message);
        return;
      }

      if (ConnectEvent != null)
        ConnectEvent((int)SocketState.SUCCESS, 0, "");
    }

    /// <summary>
    /// A failed EndSend closes the socket and raises DisconnectEvent with THEIR_PASSIVE before
    /// ErrorEvent, without consulting manualClose.
    /// </summary>
    private void send(IAsyncResult iar)
    {
      int length = 0;
      try
      {
        length = socket.EndSend(iar);
      }
      catch (SocketException e)
      {
        socket.Close();

        raiseTcpSocketDisconnect(SSJJ.Server.CloseType.THEIR_PASSIVE, SocketPhase.END_SEND, e.ErrorCode, e.Message);
        raiseTcpSocketError(SocketPhase.END_SEND, e.ErrorCode, e.Message);

        return;
      }
      catch (Exception e)
      {
        socket.Close();

        raiseTcpSocketDisconnect(SSJJ.Server.CloseType.THEIR_PASSIVE, SocketPhase.END_SEND, 0, e.Message);
        raiseTcpSocketError(SocketPhase.END_SEND, 0, e.Message);

        return;
      }

      if (SendEvent != null)
        SendEvent(length);
    }

    private void receive(IAsyncResult iar)
    {
      // The socket is taken from the state set in BeginReceive, not from the field, so a read
      // started on a replaced socket is ended on its own socket.
      Socket so = iar.AsyncState as Socket;
      int length = 0;
      try
      {
        length = so.EndReceive(iar);
        // A completion that belongs to an earlier connection is dropped silently.
        if (so != socket) return;
        // Zero bytes means the peer shut down its side, so the socket is closed and
        // DisconnectEvent gets THEIR_POSSITIVE with code 0.
        if (length == 0)
        {
          if (manualClose) return;//sock.close would also cause receive callback
            socket.Close();

          raiseTcpSocketDisconnect(SSJJ.Server.CloseType.THEIR_POSSITIVE, SocketPhase.END_RECEIVE, 0, "");

          return;
        }
      }
      catch (SocketException e)
      {
        if (manualClose || so != socket) return;//sock.close would also cause receive callback
          socket.Close();

        raiseTcpSocketDisconnect(SSJJ.Server.CloseType.THEIR_POSSITIVE, SocketPhase.END_RECEIVE, e.ErrorCode, e.Message);
        raiseTcpSocketError(SocketPhase.END_RECEIVE, e.ErrorCode, e.Message);

        return;
      }
      catch (Exception e)
      {
        if (manualClose || so != socket) return;//sock.close would also cause receive callback
          socket.Close();

        raiseTcpSocketDisconnect(SSJJ.Server.CloseType.THEIR_POSSITIVE, SocketPhase.END_RECEIVE, 0, e.Message);
        raiseTcpSocketError(SocketPhase.END_RECEIVE, 0, e.Message);

        return;
      }

      // Reached only for a positive length on the current socket; only the first length bytes of
      // the shared buffer belong to this read.
      if (ReceiveEvent != null)
        ReceiveEvent(length, receiveBuffer);

      // Reading restarts only after the handler returns, so reads never overlap and slow handling
      // delays the next read.
      BeginReceive();
    }

    /// <summary>
    /// Closes only after EndDisconnect succeeds; DisconnectEvent is raised on every path, before
    /// ErrorEvent when one is raised.
    /// </summary>
    private void disconnect(IAsyncResult iar)
    {
      try
      {
        socket.EndDisconnect(iar);

        socket.Close();
      }
      catch (SocketException e)
      {
        raiseTcpSocketDisconnect(SSJJ.Server.CloseType.MY_POSSITIVE, SocketPhase.END_DISCONNECT, e.ErrorCode, e.Message);
        raiseTcpSocketError(SocketPhase.END_DISCONNECT, e.ErrorCode, e.Message);

        return;
      }
      catch (Exception e)
      {
        raiseTcpSocketDisconnect(SSJJ.Server.CloseType.MY_POSSITIVE, SocketPhase.END_DISCONNECT, 0, e.Message);
        raiseTcpSocketError(SocketPhase.END_DISCONNECT, 0, e.Message);

        return;
      }

      raiseTcpSocketDisconnect(SSJJ.Server.CloseType.MY_POSSITIVE, SocketPhase.END_DISCONNECT, 0, "");
    }

    private void raiseTcpSocketDisconnect(SSJJ.Server.CloseType type, SocketPhase phase, int socketCode, string socketMessage)
    {
      if (DisconnectEvent != null)
        DisconnectEvent(type, phase, socketCode, socketMessage);
    }

    /// <summary>
    /// Each error is logged with Debug.LogError before the optional ErrorEvent, so it shows in the
    /// log even with no subscriber.
    /// </summary>
    private void raiseTcpSocketError(SocketPhase phase, int socketCode, string socketMessage)
    {
      Debug.LogError("tcp socket error, phase : " + phase + ", code : " + socketCode + ", msg : " + socketMessage);

      if (ErrorEvent != null)
        ErrorEvent(phase, socketCode, socketMessage);
    }

  }


}
