namespace SSJJ.Server
{
    /// <summary>
    /// One connected peer as a server-side ClientQueue keeps it: the queue numbers each client
    /// with a ConnectionID when it is added, and a TcpPacket names the client that sent it.
    /// </summary>
    public class BaseClient
    {
        public int ConnectionID { get; set; }

        /// <summary>The client's connection.</summary>
        public SSJJ.Network.TcpSocket TcpSocket { get; set; }
    }
}
