using System.Net;
using System.Net.Sockets;

namespace EvvoNor.Utils
{
    /// <summary>
    /// 网络地址检查
    /// </summary>
    public static class NetWorkApi
    {
        /// <summary>
        /// 是否为单播 IPv4 地址：不是 0.x.x.x，也不是组播（224-239）、保留或广播地址（240 以上）
        /// </summary>
        public static bool IsUnicastAddress(string ip)
        {
            IPAddress address;
            // IPv6 addresses and unparsable strings are false.
            if (!IPAddress.TryParse(ip, out address) || address.AddressFamily != AddressFamily.InterNetwork)
            {
                return false;
            }
            byte first = address.GetAddressBytes()[0];
            return first != 0 && first < 224;
        }
    }
}
