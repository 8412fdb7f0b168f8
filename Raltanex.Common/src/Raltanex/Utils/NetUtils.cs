/*
 * Turns a host name or an address literal into one IPv4 address, resolving names through DNS.
 */
using System.Net;
using System.Net.Sockets;

namespace Raltanex.Utils
{
    public static class NetUtils
    {
        public static IPAddress GetIpv4Address(string host)
        {
            IPAddress address;
            // A literal is returned as it stands, even an IPv6 one.
            if (IPAddress.TryParse(host, out address))
            {
                return address;
            }
            foreach (IPAddress hostAddress in Dns.GetHostAddresses(host))
            {
                if (hostAddress.AddressFamily == AddressFamily.InterNetwork)
                {
                    return hostAddress;
                }
            }
            // Thrown when DNS returns only non-IPv4 addresses.
            throw new SocketException((int)SocketError.HostNotFound);
        }
    }
}
