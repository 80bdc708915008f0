using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Controls;

namespace EvvoNor.Utils
{
    /// <summary>
    /// 本机网络设备
    /// </summary>
    public static class DeviceUtility
    {
        /// <summary>
        /// 在文本框里填上本机第一个已连接网卡的 IPv4 地址（文本框已有内容时不改）
        /// </summary>
        public static void GetAllNetWorkAdapters(TextBox text)
        {
            // Text already in the box, typed or saved, always wins.
            if (!string.IsNullOrEmpty(text.Text))
            {
                return;
            }
            // Interface enumeration order picks the adapter; with none up the result is null and
            // the box stays empty.
            var address = (from adapter in NetworkInterface.GetAllNetworkInterfaces()
                           where adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback
                           from ip in adapter.GetIPProperties().UnicastAddresses
                           where ip.Address.AddressFamily == AddressFamily.InterNetwork
                           select ip.Address).FirstOrDefault();
            if (address != null)
            {
                text.Text = address.ToString();
            }
        }
    }
}
