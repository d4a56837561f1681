/*
 * BindRemoteEndPoint closes any earlier socket, resolves the remote address and binds a socket of
 * the remote's address family. BeginReceive starts an asynchronous receive, and OnReceive copies
 * each datagram out, raises ReceiveEvent with the sender's address and port, and starts the next
 * receive. Send writes synchronously to the remembered end point. Because Stop clears the field
 * before closing, a rebind or stop ends the old receive loop.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace SSJJ.Network
{
    /// <summary>
    /// The battle connection's datagram socket: bound to a local port and tied to one remote end
    /// point. Datagrams from that end point are passed to ReceiveEvent on the socket's thread;
    /// errors go to ErrorEvent and never close the socket by themselves.
    /// </summary>
    public class RowUdpSocket
    {
        /// <summary>
        /// Null when stopped or unbound; OnReceive compares against it to drop callbacks from a
        /// replaced socket.
        /// </summary>
        private Socket socket;
        private IPEndPoint remoteEndPoint;
        /// <summary>
        /// Reused by every receive; OnReceive copies each datagram out before starting the next
        /// receive.
        /// </summary>
        private readonly byte[] receiveBuffer = new byte[64 * 1024];

        public UdpSocketReceiveDelegate ReceiveEvent;
        public UdpSocketErrorDelegate ErrorEvent;

        public string RemoteAddress { get; private set; }
        public int RemotePort { get; private set; }
        public int LocalPort { get; private set; }

        /// <summary>
        /// Binds localPort (0 picks a free one) and remembers the remote end point. With
        /// autoRebind a taken port falls back to a free one. False when the address or bind fails.
        /// </summary>
        public bool BindRemoteEndPoint(string remoteAddress, int remotePort, int localPort, bool autoRebind)
        {
            // Closes the previous socket first, so its pending receive ends and is ignored.
            Stop();
            IPAddress address;
            if (!IPAddress.TryParse(remoteAddress, out address))
            {
                try
                {
                    // A host name uses its first resolved address; lookup failures, including an
                    // empty result, are reported as a bind error.
                    address = Dns.GetHostAddresses(remoteAddress)[0];
                }
                catch (Exception e)
                {
                    RaiseError(SocketPhase.BIND, -1, e.Message);
                    return false;
                }
            }
            RemoteAddress = remoteAddress;
            RemotePort = remotePort;
            remoteEndPoint = new IPEndPoint(address, remotePort);
            try
            {
                socket = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
                try
                {
                    // Binds the wildcard address of the remote's family, so an IPv6 remote gets an
                    // IPv6 socket.
                    socket.Bind(new IPEndPoint(address.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, localPort));
                }
                catch (SocketException)
                {
                    // Without autoRebind, or when port 0 already failed, the exception reaches the
                    // outer handler.
                    if (!autoRebind || localPort == 0)
                        throw;
                    socket.Bind(new IPEndPoint(address.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0));
                }
                // The port actually bound, e.g. the system-chosen one when 0 was asked for.
                LocalPort = ((IPEndPoint)socket.LocalEndPoint).Port;
                return true;
            }
            catch (SocketException e)
            {
                RaiseError(SocketPhase.BIND, e.ErrorCode, e.Message);
                Stop();
                return false;
            }
        }

        public bool BeginReceive()
        {
            if (socket == null)
                return false;
            try
            {
                EndPoint from = new IPEndPoint(remoteEndPoint.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0);
                socket.BeginReceiveFrom(receiveBuffer, 0, receiveBuffer.Length, SocketFlags.None, ref from, OnReceive, socket);
                return true;
            }
            catch (Exception e)
            {
                RaiseError(SocketPhase.BEGIN_RECEIVE, (e as SocketException) != null ? ((SocketException)e).ErrorCode : 0, e.Message);
                return false;
            }
        }

        private void OnReceive(IAsyncResult result)
        {
            var current = (Socket)result.AsyncState;
            // A callback from a socket that Stop or a rebind replaced ends here, which stops that
            // loop.
            if (current != socket)
                return;
            int len;
            EndPoint from = new IPEndPoint(remoteEndPoint.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0);
            try
            {
                len = current.EndReceiveFrom(result, ref from);
            }
            catch (ObjectDisposedException)
            {
                // The socket was closed while the receive was pending.
                return;
            }
            catch (SocketException e)
            {
                // A datagram that bounced (port unreachable) ends this receive only: keep listening.
                RaiseError(SocketPhase.END_RECEIVE, e.ErrorCode, e.Message);
                BeginReceive();
                return;
            }
            var sender = (IPEndPoint)from;
            if (len > 0 && ReceiveEvent != null)
            {
                // A fresh array per datagram, so handlers may keep it after the buffer is reused.
                var data = new byte[len];
                Array.Copy(receiveBuffer, data, len);
                try
                {
                    ReceiveEvent(len, data, sender.Address.ToString(), sender.Port);
                }
                catch (Exception e)
                {
                    // A throwing handler is reported but does not stop receiving.
                    RaiseError(SocketPhase.END_RECEIVE, 0, e.Message);
                }
            }
            // Re-arms the loop; BeginReceive returns false and stops it once the socket is null.
            BeginReceive();
        }

        public void Send(byte[] data, int len)
        {
            // Does nothing before a bind or after Stop; send errors are reported, not thrown.
            if (socket == null || remoteEndPoint == null)
                return;
            try
            {
                socket.SendTo(data, 0, len, SocketFlags.None, remoteEndPoint);
            }
            catch (Exception e)
            {
                RaiseError(SocketPhase.BEGIN_SEND, (e as SocketException) != null ? ((SocketException)e).ErrorCode : 0, e.Message);
            }
        }

        public void Stop()
        {
            // The field is cleared before Close so OnReceive sees the mismatch; errors from Close
            // are ignored.
            var current = socket;
            socket = null;
            if (current != null)
            {
                try { current.Close(); }
                catch (Exception) { }
            }
        }

        private void RaiseError(SocketPhase phase, int code, string message)
        {
            if (ErrorEvent != null)
                ErrorEvent(phase, code, message);
        }
    }
}
