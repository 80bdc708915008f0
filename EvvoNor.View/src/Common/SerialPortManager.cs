namespace EvvoNor.Common
{
    /// <summary>
    /// 串口发送的节奏：连续发送 Uart_RestSteps 步后歇 Uart_RestTime 毫秒
    /// </summary>
    public static class SerialPortManager
    {
        public static int Uart_RestSteps { get; set; }

        public static int Uart_RestTime { get; set; }
    }
}
