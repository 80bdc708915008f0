using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace EvvoNor.Utils
{
    /// <summary>
    /// 局域网里的显示终端：查询用的地址段与本机地址
    /// </summary>
    public static class LanScreenService
    {
        /// <summary>
        /// 同网段地址段：ip 所在网段里从 ip 到末段为 last 的地址（last 比 ip 的末段小时两端互换）
        /// </summary>
        public static void IpInterval(string ip, int last, out string startIP, out string endIP)
        {
            // ip must have at least four dot-separated parts with a number in the fourth, or Split
            // indexing or int.Parse throws.
            string[] parts = ip.Split('.');
            string prefix = string.Join(".", parts, 0, 3);
            int first = int.Parse(parts[3]);
            startIP = prefix + "." + System.Math.Min(first, last);
            endIP = prefix + "." + System.Math.Max(first, last);
        }

        /// <summary>
        /// 本机已连接网卡的 IPv4 地址（不含回环）
        /// </summary>
        public static List<IPAddress> GetLocalIPAddress()
        {
            // Empty list when no adapter is up; order follows interface enumeration.
            return (from adapter in NetworkInterface.GetAllNetworkInterfaces()
                    where adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback
                    from ip in adapter.GetIPProperties().UnicastAddresses
                    where ip.Address.AddressFamily == AddressFamily.InterNetwork
                    select ip.Address).ToList();
        }
    }
}
