/*
 * Holds the upstream proxy's type, address, port and optional credentials, which each session
 * reads as it connects.
 */
using System.Net;
using System.Net.Sockets;

namespace PxyTester.Proxyer.TServer
{
    class ProxyInfo
    {
        public bool IsHttpProxy;
        public IPAddress ProxySvrIP = IPAddress.Any;
        public int ProxySvrPort;
        public bool UseUsrPass;
        public string User = string.Empty;
        public string Pass = string.Empty;
    }
}
