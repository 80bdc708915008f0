namespace EvvoNor.Common
{
    /// <summary>
    /// 设备升级的网络设置（程序设置 ServerBroadCastPort、ServerIP）
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// 设备搜索广播与升级指令的 UDP 端口
        /// </summary>
        public static int serverBroadCastPort = ProgramSettings.GetInt("ServerBroadCastPort", 6000);

        /// <summary>
        /// 服务器本机地址：从它来的搜索应答不算设备（空为不排除）
        /// </summary>
        public static string serverIP = ProgramSettings.GetString("ServerIP", string.Empty);
    }
}
