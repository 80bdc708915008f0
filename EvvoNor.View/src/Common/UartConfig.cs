namespace EvvoNor.Common
{
    /// <summary>
    /// 串口的发送间隔设置
    /// </summary>
    public class UartConfig
    {
        /// <summary>
        /// 连续发送多少步后歇一次
        /// </summary>
        public int A_IntervalTime { get; set; }

        /// <summary>
        /// 每次歇的时间（毫秒）
        /// </summary>
        public int S_IntervalTime { get; set; }
    }
}
