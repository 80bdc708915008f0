namespace EvvoNor.Common
{
    /// <summary>
    /// 程序所配的硬件平台（程序设置 Platform）
    /// </summary>
    public enum PlatformStatus
    {
        /// <summary>
        /// 全系列：设备升级按 M1 主控升级
        /// </summary>
        X_ALL,

        /// <summary>
        /// 16-30 一体机：提示文字不带“-”
        /// </summary>
        Un_16_30,
    }
}
